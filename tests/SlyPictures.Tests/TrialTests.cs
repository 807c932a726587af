/*
 * Checks the start-up gate: the trial dialog counting down unregistered runs, the registration
 * dialog refusing a wrong or empty serial, and the questions of a Russian start, where one wrong
 * answer ends the program. RTests call R directly on the registry Ui sets up.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace SlyPictures.Tests
{
	public class TrialTests
	{
		[Fact]
		public void EachUnregisteredStartShowsOneRunFewerAndOkGoesOnToTheGame()
		{
			Ui.FreshInstall();
			string shown = null;
			Ui.Run(() =>
			{
				for(int start = 0; start < 2; start++)
				{
					Ui.Answer(f => { shown += Ui.Get<Label>(f, "lblRunTimesLeft").Text + ";"; Ui.Click(f, "cmdOK"); });
					frmMain main = Ui.Start();
					Assert.NotNull(Ui.Get(main, "gameField"));
					Assert.Equal("Tap the picture to take it apart", main.lblInfo.Text);
					main.Close();
				}
			});
			// R hands out the stored count and writes one fewer, so a fresh install shows 9 and
			// the next start 8.
			Assert.Equal("9;8;", shown);
		}

		[Fact]
		public void WithNoRunsLeftOnlyRegistrationGoesOnAndAWrongSerialEndsTheProgram()
		{
			Ui.FreshInstall();
			// With 0 stored, R writes nothing back; OK must be hidden, and the wrong serial ends
			// the program before the game field exists, with no "r" saved.
			Registry.LocalMachine.CreateSubKey(frmMain.RegPath).SetValue("t", 0);
			// Messages is static and shared, so it is cleared before each run it is checked in.
			Ui.Messages.Clear();
			Ui.Run(() =>
			{
				bool okShown = true;
				string id = null;
				Ui.Answer(
					trial => { okShown = ((frmTrial)trial).cmdOK.Visible; Ui.Click(trial, "cmdRegistration"); },
					r => { id = Ui.Get<Label>(r, "lblUniqueValue").Text; Ui.Get<TextBox>(r, "txtSerial").Text = "0000-0000-0000-0000"; Ui.Click(r, "cmdOK"); },
					message => message.Close());
				frmMain main = Ui.Start();
				Assert.False(okShown);
				Assert.Equal(R.UniqueID, id);
				Assert.Null(Ui.Get(main, "gameField"));
				Assert.True(main.IsDisposed);
			});
			Assert.Equal(new[] { "Serial number is not valid!" }, Ui.Messages);
			Assert.Null(Registry.LocalMachine.OpenSubKey(frmMain.RegPath).GetValue("r"));
		}

		[Fact]
		public void HelpRegistrationRefusesAnEmptySerial()
		{
			Ui.FreshInstall();
			Ui.Messages.Clear();
			Ui.Run(() =>
			{
				Ui.Answer(trial => Ui.Click(trial, "cmdOK"));
				frmMain main = Ui.Start();
				bool isR = true;
				Ui.Answer(r => { Ui.Click(r, "cmdOK"); isR = ((frmR)r).IsR; }, message => message.Close());
				Ui.Menu(main, "Help", "Registration").PerformClick();
				Assert.False(isR);
				Assert.NotNull(Ui.Menu(main, "Help", "Registration"));
				main.Close();
			});
			Assert.Equal(new[] { "Serial number is not valid!" }, Ui.Messages);
		}

		[Fact]
		public void InRussianThreeRightAnswersGoOnAndAWrongOneEndsTheProgram()
		{
			Ui.FreshInstall();
			frmMain.curLang = "russian";
			Ui.Run(() =>
			{
				Ui.Answer(Answer(true), Answer(true), Answer(true));
				frmMain main = Ui.Start();
				Assert.NotNull(Ui.Get(main, "gameField"));
				main.Close();
			});
			Ui.Run(() =>
			{
				Ui.Answer(Answer(true), Answer(false));
				Assert.True(Ui.Start().IsDisposed);
			});
		}

		/// <summary>
		/// Taps the right answer, or the first wrong one.
		/// </summary>
		internal static System.Action<Form> Answer(bool right)
		{
			// Reads the current question's answer through private fields and clicks the first
			// button whose text matches it, or for a wrong answer the first that does not.
			return q =>
			{
				System.Array all = Ui.Get<System.Array>(q, "Questions");
				object current = all.GetValue(Ui.Get<int>(q, "m_curQuestion"));
				string answer = Ui.Get<string>(current, "theAnswer");
				foreach(string b in new[] { "cmdAnswer1", "cmdAnswer2", "cmdAnswer3", "cmdAnswer4" })
				{
					if((Ui.Get<Button>(q, b).Text == answer) == right)
					{
						Ui.Click(q, b);
						return;
					}
				}
			};
		}
	}

	public class RTests
	{
		[Fact]
		public void RunsLeftStopAtZeroAndAStoredSerialOfAnotherKindIsNoRegistration()
		{
			Ui.FreshInstall();
			RegistryKey key = Registry.LocalMachine.CreateSubKey(frmMain.RegPath);
			key.SetValue("t", 1);
			key.SetValue("r", R.UniqueID);
			// The first R reads 1 and writes 0; the next two read 0 and write nothing.
			int[] left = { new R(frmMain.RegPath).RunTimesLeft, new R(frmMain.RegPath).RunTimesLeft, new R(frmMain.RegPath).RunTimesLeft };
			Assert.Equal(new[] { 1, 0, 0 }, left);
			Assert.False(new R(frmMain.RegPath).IsR);
		}

		[Fact]
		public void TheUniqueIdStaysAndNoOtherTextPassesAsItsSerial()
		{
			Assert.NotEmpty(R.UniqueID);
			Assert.Equal(R.UniqueID, R.UniqueID);
			// A valid serial hashes the assembly name with the ID, so the ID itself fails, and the
			// comparison is exact, so the lowercase form of the uppercase hex fails too.
			foreach(string serial in new[] { null, "", " ", R.UniqueID, R.UniqueID.ToLower() })
			{
				Assert.False(R.CheckRValidity(serial));
			}
		}
	}
}
