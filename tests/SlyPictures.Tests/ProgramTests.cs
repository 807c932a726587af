/*
 * Checks features around the game through the running program, with dialogs answered by queued
 * actions: a sound at each game start that a menu item turns off for good, a language switch that
 * relabels the program at once and survives a restart, the shape of every .lng file, and the help
 * and About commands, whose outside programs are replaced by logging scripts.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SlyPictures.Tests
{
	public class ProgramTests
	{
		static string TempDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "slypictures-" + Guid.NewGuid());
			Directory.CreateDirectory(dir);
			return dir;
		}

		static int Lines(string file)
		{
			// Counts 0 while the file is missing, as the sound log is before any sound plays.
			return File.Exists(file) ? File.ReadAllLines(file).Length : 0;
		}

		[Fact]
		public void SoundPlaysAtEachStartUntilTurnedOffAndStaysOff()
		{
			Ui.FreshInstall();
			Ui.Run(() =>
			{
				frmMain main = GameTests.StartPlaying();
				// The count before the first tap is the baseline; each game start should add one
				// line.
				int played = Lines(Ui.SoundsPlayed);
				GameTests.Tap(main, 0, 0);
				Assert.True(Ui.WaitFor(() => Lines(Ui.SoundsPlayed) == played + 1));
				Ui.Answer(ng => Ui.Click(ng, "cmdOK"));
				Ui.Menu(main, "Game", "New Game").PerformClick();
				GameTests.Tap(main, 0, 0);
				Assert.True(Ui.WaitFor(() => Lines(Ui.SoundsPlayed) == played + 2));

				Ui.Menu(main, "Game", "Sound").PerformClick();
				Ui.Answer(ng => Ui.Click(ng, "cmdOK"));
				Ui.Menu(main, "Game", "New Game").PerformClick();
				GameTests.Tap(main, 0, 0);
				// With sound off no line is expected, so the test waits a fixed second instead of
				// for a condition.
				Thread.Sleep(1000);
				Assert.Equal(played + 2, Lines(Ui.SoundsPlayed));
				main.Close();
			});
			// A second run starts the program anew, and the Sound item must still be unchecked.
			Ui.Run(() =>
			{
				frmMain main = GameTests.StartPlaying();
				Assert.False(Ui.Menu(main, "Game", "Sound").Checked);
				main.Close();
			});
		}

		[Fact]
		public void AChosenLanguageRelabelsTheProgramAtOnceAndIsKept()
		{
			Ui.FreshInstall();
			Ui.Run(() =>
			{
				frmMain main = GameTests.StartPlaying();
				MenuItem english = Ui.Menu(main, "Game", "Language", "english");
				MenuItem russian = Ui.Menu(main, "Game", "Language", "russian");
				Assert.Equal(2, Ui.Menu(main, "Game", "Language").MenuItems.Count);
				Assert.True(english.Checked && !russian.Checked);
				russian.PerformClick();
				Assert.True(russian.Checked && !english.Checked);
				Assert.Equal("Игра", main.Menu.MenuItems[0].Text);
				Assert.Equal("Коснитесь, чтобы разрезать", main.lblInfo.Text);
				main.Close();
			});
			// Resetting the static language shows that the second start takes Russian from stored
			// settings; a Russian start asks three questions, hence three right answers.
			frmMain.curLang = "english";
			Ui.Run(() =>
			{
				Ui.Answer(TrialTests.Answer(true), TrialTests.Answer(true), TrialTests.Answer(true));
				frmMain main = Ui.Start();
				Assert.Equal("Игра", main.Menu.MenuItems[0].Text);
				main.Close();
			});
		}

		[Fact]
		public void EveryLanguageFileHoldsTheEncodingAndOneLineForEachMessage()
		{
			int count = Enum.GetValues(typeof(Localization.Messages)).Length;
			foreach(string file in Directory.GetFiles(frmMain.strAppDir, "*.lng"))
			{
				string[] lines = File.ReadAllLines(file);
				// The line count must equal the number of Messages members exactly, with the
				// encoding name first and no empty line.
				Assert.Equal(count, lines.Length);
				Assert.Equal("utf-8", lines[0]);
				Assert.DoesNotContain("", lines);
			}
		}

		[Fact]
		public void HelpHowToRegisterAndTheAboutLinksOpenTheirPagesAndAddresses()
		{
			Ui.FreshInstall();
			string dir = TempDir();
			string opened = Path.Combine(dir, "opened.txt");
			foreach(string program in new[] { "iexplore.exe", "tmail.exe" })
			{
				// Each fake program is a shell script appending its name and arguments to
				// opened.txt; put first on PATH, it is found in place of the real program.
				File.WriteAllText(Path.Combine(dir, program), "#!/bin/sh\necho \"" + program + " $*\" >> '" + opened + "'\n");
				Process.Start("chmod", "+x " + Path.Combine(dir, program)).WaitForExit();
			}
			string path = Environment.GetEnvironmentVariable("PATH");
			Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
			string about = null;
			try
			{
				Ui.Run(() =>
				{
					frmMain main = GameTests.StartPlaying();
					Ui.Menu(main, "Help", "Contents").PerformClick();
					Ui.Answer(r => { Ui.Click(r, "cmdHowTo"); r.Close(); });
					Ui.Menu(main, "Help", "Registration").PerformClick();
					Ui.Answer(a =>
					{
						about = Ui.Get<Label>(a, "lblVersion").Text + (Ui.Get<PictureBox>(a, "picBall").Image != null);
						foreach(Control c in a.Controls)
						{
							if(c is slyLinkLabel)
							{
								Ui.Call(c, "OnClick", EventArgs.Empty);
							}
						}
						Ui.Click(a, "cmdOK");
					});
					Ui.Menu(main, "Help", "About").PerformClick();
					main.Close();
				});
				// Four launches are expected: the help page, the how-to-register page, and one for
				// each link in About.
				Assert.True(Ui.WaitFor(() => File.Exists(opened) && File.ReadAllLines(opened).Length == 4));
			}
			finally
			{
				// Restored even when the run fails, so later tests do not find the fake programs.
				Environment.SetEnvironmentVariable("PATH", path);
			}
			Assert.Equal("SlyPictures\nVersion 1.0.0.0True", about);
			string[] lines = File.ReadAllLines(opened);
			Assert.Contains("iexplore.exe " + frmMain.strAppDir + "spenglish.htm", lines);
			Assert.Contains("iexplore.exe " + frmMain.strAppDir + "howtoreg.htm", lines);
			Assert.Contains("iexplore.exe http://www.puzzlesoft.example", lines);
			Assert.Contains(lines, l => l.StartsWith("tmail.exe mailto:support@puzzlesoft.example?subject="));
			Assert.True(File.Exists(frmMain.strAppDir + "spenglish.htm") && File.Exists(frmMain.strAppDir + "howtoreg.htm"));
			Directory.Delete(dir, true);
		}
	}
}
