using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SlyPictures.Tests
{
	/// <summary>
	/// Runs the program in this process as its user does, on a registry of its own: each dialog
	/// that opens is answered in turn by the next queued action.
	/// </summary>
	static class Ui
	{
		static readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
		static readonly List<Form> answered = new List<Form>();
		static readonly List<string> unexpected = new List<string>();
		public static readonly List<string> Messages = new List<string>();

		static readonly string dir = Path.Combine(Path.GetTempPath(), "slypictures-tests-" + Guid.NewGuid());

		/// <summary>
		/// The sound device writes a line here for each sound it is opened for, then takes the sound in.
		/// </summary>
		public static readonly string SoundsPlayed = Path.Combine(dir, "played.txt");

		static Ui()
		{
			Directory.CreateDirectory(dir);
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", dir);
			string config = Path.Combine(dir, "asound.conf");
			File.WriteAllText(config, "pcm.!default { type file slave.pcm { type null } file \"|echo >> " + SoundsPlayed + "; cat >/dev/null\" format raw }\n");
			Environment.SetEnvironmentVariable("ALSA_CONFIG_PATH", config);
			Application.Idle += AnswerDialog;
			// An error the program leaves uncaught fails the test, not only Mono's error dialog.
			Application.ThreadException += (s, e) => { throw e.Exception; };
		}

		/// <summary>
		/// A new install: no settings file and no key; the language is the one a new process has.
		/// </summary>
		public static void FreshInstall()
		{
			File.Delete(frmMain.strAppDir + frmMain.strAssemblyName + ".ini");
			Registry.LocalMachine.DeleteSubKeyTree(frmMain.RegPath, false);
			frmMain.curLang = "english";
		}

		/// <summary>
		/// Runs the steps on a thread of their own, as a new process would, so that one program's
		/// exit leaves the next alone.
		/// </summary>
		public static void Run(Action steps)
		{
			Exception failure = null;
			Thread t = new Thread(() =>
			{
				try
				{
					steps();
					Assert.True(unexpected.Count == 0, "unexpected dialog " + string.Join(", ", unexpected));
				}
				catch(Exception e) { failure = e; }
				finally { answers.Clear(); answered.Clear(); unexpected.Clear(); }
			});
			t.SetApartmentState(ApartmentState.STA);
			t.Start();
			t.Join();
			if(failure != null)
			{
				throw new Exception(failure.Message, failure);
			}
		}

		public static void Answer(params Action<Form>[] actions)
		{
			foreach(Action<Form> a in actions)
			{
				answers.Enqueue(a);
			}
		}

		static void AnswerDialog(object sender, EventArgs e)
		{
			List<Form> open = new List<Form>();
			foreach(Form f in Application.OpenForms)
			{
				open.Add(f);
			}
			foreach(Form f in open)
			{
				if(f.Visible && f.Modal && !answered.Contains(f))
				{
					answered.Add(f);
					if(answers.Count == 0)
					{
						unexpected.Add(f.GetType().Name);
						f.Close();
						return;
					}
					object text = Get(f, "msgbox_text");
					if(text != null)
					{
						Messages.Add((string)text);
					}
					answers.Dequeue()(f);
					if(f.Visible)
					{
						unexpected.Add(f.GetType().Name + " left open");
						f.Close();
					}
					return;
				}
			}
		}

		/// <summary>
		/// Starts the program as Main does; returns its main form once Load is over.
		/// </summary>
		public static frmMain Start()
		{
			frmMain main = new frmMain();
			try
			{
				main.Show();
			}
			catch(ObjectDisposedException)
			{
				// Load ended the program, as Main allows.
				Assert.True(main.IsDisposed);
			}
			Application.DoEvents();
			return main;
		}

		public static MenuItem Menu(Form form, params string[] path)
		{
			Menu.MenuItemCollection items = form.Menu.MenuItems;
			MenuItem item = null;
			foreach(string text in path)
			{
				item = null;
				foreach(MenuItem m in items)
				{
					if(m.Text == text)
					{
						item = m;
					}
				}
				Assert.True(item != null, "no menu item " + text);
				items = item.MenuItems;
			}
			return item;
		}

		public static void Tap(Form form, int x, int y)
		{
			Call(form, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
		}

		public static void Key(Form form, Keys key)
		{
			Call(form, "OnKeyDown", new KeyEventArgs(key));
		}

		public static void Click(Form form, string button)
		{
			Get<Button>(form, button).PerformClick();
		}

		/// <summary>
		/// A key pressed while the control has the focus: its form sees it first if it previews keys.
		/// </summary>
		public static void KeyIn(Control focused, Keys key)
		{
			Message m = Message.Create(focused.Handle, 0x100, (IntPtr)key, IntPtr.Zero);
			Call(focused, "ProcessKeyPreview", m);
		}

		/// <summary>
		/// Waits, keeping the program's messages going, until the condition holds or 5 s pass.
		/// </summary>
		public static bool WaitFor(Func<bool> condition)
		{
			DateTime end = DateTime.Now.AddSeconds(5);
			while(!condition() && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return condition();
		}

		public static object Get(object o, string field)
		{
			for(Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo fi = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if(fi != null)
				{
					return fi.GetValue(o);
				}
			}
			return null;
		}

		public static T Get<T>(object o, string field)
		{
			return (T)Get(o, field);
		}

		public static void Set(object o, string field, object value)
		{
			o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);
		}

		public static object Call(object o, string method, params object[] args)
		{
			return o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
				.Invoke(o, args);
		}
	}
}
