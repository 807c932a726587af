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
			Assert.Equal("9;8;", shown);
		}
	}
}
