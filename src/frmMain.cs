/*
 * Runs a sliding-picture puzzle on a maximized form. On load, the form builds the language menu,
 * reads the settings and high scores from a binary .ini file next to the program, applies the
 * chosen language, runs a registration or trial check, and builds the first board. The first click
 * or key after a board is built starts a timed game. Moves go through Game15Field, and a solved
 * board ends the game and updates the high scores. On closing, the settings and scores are written
 * back to the .ini file in the same field order they were read.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography;
using System.Resources;
using System.Reflection;

namespace SlyPictures
{
	public class frmMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MenuItem mnuGame;
		private System.Windows.Forms.MenuItem mnuHelp;
		private System.Windows.Forms.MenuItem mnuGameExit;
		private System.Windows.Forms.MenuItem mnuHelpAbout;
		private System.Windows.Forms.MenuItem mnuHelpContents;
		private System.Windows.Forms.MenuItem mnuGameSound;
		private System.Windows.Forms.MenuItem mnuGameLanguage;
		private System.Windows.Forms.MenuItem mnuGameNew;
		internal System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.Timer gameTimer;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem mnuGameHighScores;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem mnuHelpRegistration;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MainMenu mainMenu1;
		/// <summary>
		/// Rebuilt from scratch on every InitGame. OnPaint skips drawing while it is null, but the
		/// input and menu handlers use it without a null check.
		/// </summary>
		private Game15Field gameField;
		public const string RegPath = @"Software\Microsoft\Windows CE Services\sp";
		/// <summary>
		/// Counts timer ticks. With the 100 ms interval set in StartGame, it grows by 10 per
		/// second.
		/// </summary>
		private int gameTime;
		/// <summary>
		/// True while Enter is showing the solved picture during play. Moves are ignored and the
		/// timer is stopped until Enter is pressed again.
		/// </summary>
		private bool fullPictureIsShown;
		/// <summary>
		/// File name relative to strAppDir, taken from the New Game dialog.
		/// </summary>
		private string pictureFileName;
		/// <summary>
		/// Chooses the picture source for InitGame. GameOver clears it, so after a file picture is
		/// solved the next board goes back to the theme pictures.
		/// </summary>
		private bool pictureIsOpenedFromFile;
		/// <summary>
		/// Column index is xySize - xySizeMin. Row 0 is the number of wins and row 1 is the best
		/// time.
		/// </summary>
		private int[,] highScores;
		/// <summary>
		/// Both sounds are read from embedded resources whose names begin with strAssemblyName.
		/// That static field is initialized before any instance is created.
		/// </summary>
		private Sound mergeSound = new Sound(Assembly.GetExecutingAssembly().
			GetManifestResourceStream(strAssemblyName+".sounds.merge.wav"));
		private Sound splitSound = new Sound(Assembly.GetExecutingAssembly().
			GetManifestResourceStream(strAssemblyName+".sounds.split.wav"));
		/// <summary>
		/// Ends with a directory separator so that file names can be appended directly.
		/// </summary>
		public static string strAppDir = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath) + Path.DirectorySeparatorChar;
		public static string strAssemblyName = Assembly.GetExecutingAssembly().GetName().Name;
		public static string strAssemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
		public static string curLang = "english";
		/// <summary>
		/// Limits of the board size, passed to the New Game dialog. They also fix the number of
		/// high-score columns: 9 - 3 + 1 = 7.
		/// </summary>
		private int xySizeMin = 3;
		private int xySizeMax = 9;
		/// <summary>
		/// Number of pieces along each side of the board.
		/// </summary>
		private int xySize = 4;
		private bool soundON = true;
		private string curTheme = "ppc_faces";
		/// <summary>
		/// Picture number within the current theme, running from 1 to 10.
		/// </summary>
		private int curPicture = 1;
		/// <summary>
		/// Passed to the field and to the New Game dialog. The arrow-key handler also reads it to
		/// refuse moves that would push the static piece.
		/// </summary>
		private bool useStaticPiece = false;

		public frmMain()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent() 
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.mnuGame = new System.Windows.Forms.MenuItem();
			this.mnuGameNew = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuGameHighScores = new System.Windows.Forms.MenuItem();
			this.mnuGameSound = new System.Windows.Forms.MenuItem();
			this.mnuGameLanguage = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.mnuGameExit = new System.Windows.Forms.MenuItem();
			this.mnuHelp = new System.Windows.Forms.MenuItem();
			this.mnuHelpAbout = new System.Windows.Forms.MenuItem();
			this.mnuHelpContents = new System.Windows.Forms.MenuItem();
			this.lblInfo = new System.Windows.Forms.Label();
			this.gameTimer = new System.Windows.Forms.Timer();
			this.mnuHelpRegistration = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.mnuGame);
			this.mainMenu1.MenuItems.Add(this.mnuHelp);
			// 
			// mnuGame
			// 
			this.mnuGame.MenuItems.Add(this.mnuGameNew);
			this.mnuGame.MenuItems.Add(this.menuItem1);
			this.mnuGame.MenuItems.Add(this.mnuGameHighScores);
			this.mnuGame.MenuItems.Add(this.mnuGameSound);
			this.mnuGame.MenuItems.Add(this.mnuGameLanguage);
			this.mnuGame.MenuItems.Add(this.menuItem2);
			this.mnuGame.MenuItems.Add(this.mnuGameExit);
			this.mnuGame.Text = "&Game";
			// 
			// mnuGameNew
			// 
			this.mnuGameNew.Text = "&New Game";
			this.mnuGameNew.Click += new System.EventHandler(this.mnuGameNew_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "-";
			// 
			// mnuGameHighScores
			// 
			this.mnuGameHighScores.Text = "&High Scores";
			this.mnuGameHighScores.Click += new System.EventHandler(this.mnuGameHighScores_Click);
			// 
			// mnuGameSound
			// 
			this.mnuGameSound.Checked = true;
			this.mnuGameSound.Text = "&Sound";
			this.mnuGameSound.Click += new System.EventHandler(this.mnuGameSound_Click);
			// 
			// mnuGameLanguage
			// 
			this.mnuGameLanguage.Text = "&Language";
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "-";
			// 
			// mnuGameExit
			// 
			this.mnuGameExit.Text = "&Exit";
			this.mnuGameExit.Click += new System.EventHandler(this.mnuGameExit_Click);
			// 
			// mnuHelp
			// 
			this.mnuHelp.MenuItems.Add(this.mnuHelpAbout);
			this.mnuHelp.MenuItems.Add(this.mnuHelpContents);
			this.mnuHelp.MenuItems.Add(this.menuItem4);
			this.mnuHelp.MenuItems.Add(this.mnuHelpRegistration);
			this.mnuHelp.Text = "&Help";
			// 
			// mnuHelpAbout
			// 
			this.mnuHelpAbout.Text = "&About...";
			this.mnuHelpAbout.Click += new System.EventHandler(this.mnuHelpAbout_Click);
			// 
			// mnuHelpContents
			// 
			this.mnuHelpContents.Text = "&Contents";
			this.mnuHelpContents.Click += new System.EventHandler(this.mnuHelpContents_Click);
			// 
			// lblInfo
			// 
			this.lblInfo.Font = new System.Drawing.Font("Verdana", 9F);
			this.lblInfo.ForeColor = System.Drawing.Color.Lime;
			this.lblInfo.Location = new System.Drawing.Point(0, 250);
			this.lblInfo.Size = new System.Drawing.Size(240, 16);
			this.lblInfo.Text = "Info";
			// 
			// gameTimer
			// 
			this.gameTimer.Tick += new System.EventHandler(this.gameTimer_Tick);
			// 
			// mnuHelpRegistration
			// 
			this.mnuHelpRegistration.Text = "&Registration";
			this.mnuHelpRegistration.Click += new System.EventHandler(this.mnuHelpRegistration_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Text = "-";
			// 
			// frmMain
			// 
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.lblInfo);
			this.Menu = this.mainMenu1;
			this.Text = "Sly Pictures";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyDown);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmMain_MouseDown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
			this.Load += new System.EventHandler(this.frmMain_Load);

		}
		#endregion

		static void Main() 
		{
			frmMain main = new frmMain();
			try
			{
				Application.Run(main);
			}
			catch(ObjectDisposedException)
			{
				// Under Mono, when Load ends the program the form is disposed before Run shows it.
				if(!main.IsDisposed)
				{
					throw;
				}
			}
		}
		/// <summary>
		/// Stops the clock and records the win for the current size. For example, with xySize 5 it
		/// updates column 2. A time replaces the best only if it is strictly lower, and the initial
		/// 100000 is beaten by any time the tick handler can produce.
		/// </summary>
		private void GameOver()
		{
			gameTimer.Enabled = false;
			highScores[0,xySize - xySizeMin]++;
			if(gameTime<highScores[1,xySize - xySizeMin])
			{
				highScores[1,xySize - xySizeMin] = gameTime;
			}
			gameField.ShowOriginalField(this.CreateGraphics());
			if(soundON)
			{
				mergeSound.Play();
			}
			gameField.GameIsStarted = false;
			gameField.LevelIsOver = true;
			this.lblInfo.Text = Localization.GetMessage(Localization.Messages.msg_WellDone) + " " +
				Localization.GetMessage(Localization.Messages.msg_TakenTime) + " " + gameTime;
			// Theme pictures advance in turn, 1 through 10 and then back to 1. A picture opened
			// from a file does not move the counter.
			if(pictureIsOpenedFromFile)
			{
				pictureIsOpenedFromFile = false;
			}
			else
			{
				curPicture++;
				if(curPicture > 10)
				{
					curPicture = 1;
				}
			}			
		}
		/// <summary>
		/// Builds a fresh field and shows the intact picture. It then clears LevelIsOver and
		/// fullPictureIsShown, so the next click or key press starts a new game through StartGame.
		/// </summary>
		private void InitGame()
		{
			gameField=null;
			gameField = new Game15Field();
			// The board is square and uses the shorter client side minus one. For example, a 240 x
			// 268 client area gives a FieldSize of 239.
			if((this.ClientSize.Width) <= (this.ClientSize.Height))
			{
				gameField.FieldSize = this.ClientSize.Width - 1;  
			}
			else 
			{
                gameField.FieldSize = this.ClientSize.Height - 1; 
			}
			gameField.UseStaticPiece = this.useStaticPiece;
			if(pictureIsOpenedFromFile)
			{
				gameField.InitGame(xySize, new Bitmap(strAppDir + pictureFileName),true);
			}
			else
			{
				gameField.InitGame(xySize, GetPictureFromResourceFile(curPicture),false);
			}
			gameField.ShowOriginalField(this.CreateGraphics());
			this.lblInfo.Text = Localization.GetMessage(Localization.Messages.msg_ToTakePicApart);
			gameField.LevelIsOver = false;
            fullPictureIsShown = false;
		}

		/// <summary>
		/// Marks the game as started, plays the split sound and repaints. Because GameIsStarted is
		/// now true, OnPaint draws the shuffled field instead of the intact picture.
		/// </summary>
		private void StartGame()
		{
			gameField.GameIsStarted = true;
			if(soundON)
			{
				splitSound.Play();
			}
			this.Refresh();
			this.lblInfo.Text = Localization.GetMessage(Localization.Messages.msg_Time) + ": 0";

			// Ten ticks per second gives an interval of 1000 / 10 = 100 ms.
			int interval = 10; 
			gameTimer.Interval = 1000 / interval;
			gameTime = 0;
			gameTimer.Enabled = true;
		}
		private void LoadLanguages()
		{
			
			DirectoryInfo di = new DirectoryInfo(strAppDir);
			string lng;
			foreach(FileInfo fi in di.GetFiles("*.lng"))
			{
				// Removes the first dot and the three characters after it. For example,
				// "english.lng" becomes "english", which is the value stored in curLang.
				lng = fi.Name.Remove(fi.Name.IndexOf("."),4);
				MenuItem mnu = new MenuItem();
				mnu.Text = lng;
				this.mnuGameLanguage.MenuItems.Add(mnu);
				mnu.Click += new EventHandler(this.mnuLanguage_Click);
			}
		}
		/// <summary>
		/// Loads the message table for curLang from its .lng file and then relabels every menu item
		/// and the info label. Any text that is not refreshed here keeps the previous language.
		/// </summary>
		private void SetupLocalization()
		{
            Localization.GetMessagesFromFile(strAppDir + curLang + ".lng");
			this.mnuGame.Text = Localization.GetMessage(Localization.Messages.msg_mnuGame);
			this.mnuGameNew.Text = Localization.GetMessage(Localization.Messages.msg_mnuGameNew);
			this.mnuGameExit.Text = Localization.GetMessage(Localization.Messages.msg_mnuGameExit);
			this.mnuGameSound.Text = Localization.GetMessage(Localization.Messages.msg_mnuGameSound);
			this.mnuGameLanguage.Text=Localization.GetMessage(Localization.Messages.msg_mnuGameLanguage);
			this.mnuGameHighScores.Text=Localization.GetMessage(Localization.Messages.msg_mnuGameHighScores);
			this.mnuHelp.Text = Localization.GetMessage(Localization.Messages.msg_mnuHelp);
			this.mnuHelpAbout.Text = Localization.GetMessage(Localization.Messages.msg_mnuHelpAbout);
			this.mnuHelpContents.Text =Localization.GetMessage(Localization.Messages.msg_mnuHelpContents);
			this.mnuHelpRegistration.Text =Localization.GetMessage(Localization.Messages.msg_Registration);
			this.lblInfo.Text=Localization.GetMessage(Localization.Messages.msg_ToTakePicApart);	
		}
		/// <summary>
		/// Loads the saved settings and scores, or creates the file with the current defaults. It
		/// then checks the language menu item whose text matches curLang. Any exception is
		/// swallowed, so whatever was read before a failure remains in effect.
		/// </summary>
		private void CheckFileGameSettings()
		{
			FileStream fs = null;
			try
			{
				// One column per board size from xySizeMin to xySizeMax (3 to 9 gives 7). Row 0
				// counts games won and row 1 holds the best time for that size. It is allocated
				// before any file access so it exists even if reading fails, with no best time yet.
				highScores = new int[2, xySizeMax - xySizeMin + 1];
				for(int j=0; j< xySizeMax - xySizeMin + 1; j++ )
				{
					highScores[1,j] = 100000;
				}
				// The record layout is: sound flag, language, board size, picture number, theme,
				// static-piece flag. After that come a count and a best time for each of the seven
				// sizes. frmMain_Closing writes the same layout.
				if(!File.Exists(strAppDir+strAssemblyName+".ini"))
				{
					// create file
					fs = new FileStream(strAppDir+strAssemblyName+".ini", FileMode.Create, FileAccess.Write);
					BinaryWriter w = new BinaryWriter(fs);
					w.Write(soundON);
					w.Write(curLang);
					w.Write(xySize);
					w.Write(curPicture);
					w.Write(curTheme);
					w.Write(useStaticPiece);
					for(int j=0; j< xySizeMax - xySizeMin + 1; j++ )
					{
						w.Write(0);
						w.Write(100000);             
						highScores[0,j] = 0;
						highScores[1,j] = 100000;             
					}
					fs.Close();          
				}
				else
				{
					// read file
					fs = new FileStream(strAppDir+strAssemblyName+".ini", FileMode.Open, FileAccess.Read);
					BinaryReader r = new BinaryReader(fs);
					this.soundON = r.ReadBoolean();
					this.mnuGameSound.Checked = soundON;  
					curLang = r.ReadString();
					this.xySize = r.ReadInt32();
					this.curPicture = r.ReadInt32();
					this.curTheme = r.ReadString();
					this.useStaticPiece = r.ReadBoolean();
					
					// The outer loop runs over sizes and the inner loop over rows. This matches
					// the per-size order of count then best time.
					for(int j=0; j < xySizeMax - xySizeMin+1; j++)
					{
						for(int i = 0; i < 2; i++)
						{
							highScores[i,j] = r.ReadInt32();
						}
					}
					fs.Close();                
				}
			}
			catch
			{
			}
			finally
			{
				// A failed read or write leaves the file open until here.
				if(fs != null)
				{
					fs.Close();
				}
				// Runs even after a failure. This keeps the check marks in line with curLang,
				// whether that value was read from the file or left at its default.
				foreach(MenuItem mnuItem in this.mnuGameLanguage.MenuItems)
				{
					if(mnuItem.Text == curLang)
					{
						mnuItem.Checked = true;
					}
					else
					{
						mnuItem.Checked = false;
					}
				}
			}
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			// Nothing to draw until InitGame has made the field.
			if(gameField == null)
			{
				return;
			}
			// Before the game starts, after a win, and while Enter shows it, the intact picture is
			// drawn.
			if(gameField.GameIsStarted & !fullPictureIsShown)
			{
				gameField.ShowField(e.Graphics);
			}
			else
			{
				gameField.ShowOriginalField(e.Graphics);				
			}
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// To avoid form being flashing while repainting
		}

		/// <summary>
		/// Pauses the clock while the dialog is open. On OK, the dialog values are copied back and
		/// a new board is built.
		/// </summary>
		private void mnuGameNew_Click(object sender, System.EventArgs e)
		{
			gameTimer.Enabled = false;
			frmNewGame frmNG = new frmNewGame();
			frmNG.MinPieces = xySizeMin;
			frmNG.MaxPieces = xySizeMax;
			frmNG.XYSize = xySize;
			frmNG.Theme = curTheme;
			frmNG.UseStaticPiece = useStaticPiece;
			frmNG.ShowDialog();
			if(frmNG.MeCancel == false)
			{
				xySize = frmNG.XYSize;
				// A change of theme restarts at picture 1 of the new theme.
				if(frmNG.Theme != curTheme)
				{
					curTheme = frmNG.Theme;
					curPicture = 1;
				}
				useStaticPiece = frmNG.UseStaticPiece;
				pictureFileName = frmNG.PictureFileName;
				// The dialog reports no file by returning the localized "None" text. Any other
				// value is treated as a picture file name.
				if(pictureFileName != (Localization.GetMessage(Localization.Messages.msg_None)))
				{
					pictureIsOpenedFromFile  = true;
				}
				else
				{
					pictureIsOpenedFromFile = false;
				}
				InitGame();
			}
			else
			{
				// On cancel, the timer resumes only if a game was running before the dialog
				// opened and the whole picture is not shown.
				if(gameField.GameIsStarted & !fullPictureIsShown)
				{
					gameTimer.Enabled = true;
				}
			}
		}

		private void mnuGameExit_Click(object sender, System.EventArgs e)
		{
			this.Close();	
		}

		private void mnuGameSound_Click(object sender, System.EventArgs e)
		{
			mnuGameSound.Checked = !mnuGameSound.Checked;
			this.soundON = mnuGameSound.Checked;	
		}

		/// <summary>
		/// Opens the help page for the current language, or the English page if that file does not
		/// exist. The clock is paused around the call.
		/// </summary>
		private void mnuHelpContents_Click(object sender, System.EventArgs e)
		{
			gameTimer.Enabled = false;
			if(File.Exists(strAppDir+"sp"+curLang+".htm"))
			{
				ShowHelp.RunProcess("iexplore.exe",strAppDir + "sp" + curLang + ".htm");
			}
			else
			{
				ShowHelp.RunProcess("iexplore.exe",strAppDir + "spenglish.htm");
			}
			if (gameField.GameIsStarted & !fullPictureIsShown)
			{
				gameTimer.Enabled = true;
			}
			this.Invalidate();
		}

		/// <summary>
		/// The clicked item's text becomes curLang. Only that item stays checked, and the whole UI
		/// is relabeled from the matching .lng file.
		/// </summary>
		private void mnuLanguage_Click(object sender, System.EventArgs e)
		{
			MenuItem mnuItem = (MenuItem)sender;
			curLang = mnuItem.Text;
			foreach(MenuItem mnuMenuItem in this.mnuGameLanguage.MenuItems)
			{
				if(mnuMenuItem.Text == curLang)
				{
					mnuMenuItem.Checked = true;
				}
				else
				{
					mnuMenuItem.Checked = false;
				}
			}
			SetupLocalization();
		}

		/// <summary>
		/// Order matters. The language items must exist before CheckFileGameSettings sets their
		/// check marks. The settings must be read before SetupLocalization so that the saved
		/// language is applied.
		/// </summary>
		private void frmMain_Load(object sender, System.EventArgs e)
		{
			LoadLanguages();
			CheckFileGameSettings();
			SetupLocalization();
			// When IsR is false, the next step depends on the language: with curLang "russian",
			// three questions are asked; otherwise a trial dialog is shown. That dialog exits the
			// program when RunTimesLeft is 0 and it was not confirmed with OK.
			R rCheck = new R(RegPath);
			int lRunTimesLeft;
			if(rCheck.IsR == false)
			{
				if (curLang == "russian")
				{
					AskQuestions();
				}
				else
				{
					frmTrial frmT = new frmTrial();
					lRunTimesLeft = rCheck.RunTimesLeft;
					frmT.RunTimesLeft = lRunTimesLeft;
					frmT.ShowDialog();
					if((lRunTimesLeft == 0) & (frmT.IsOK == false))
					{
						Cursor.Current = Cursors.Default;
						Application.Exit();
						return;
					}
				}
			}
			else
			{
				// When IsR is true, the Registration item and its separator are removed from the
				// Help menu.
				this.mnuHelp.MenuItems.Remove(this.mnuHelpRegistration);
				this.mnuHelp.MenuItems.Remove(this.menuItem4);
			}
			Cursor.Current = Cursors.WaitCursor;
			InitGame();
			Cursor.Current = Cursors.Default;
		}
		
		/// <summary>
		/// Shows up to three question dialogs in turn. The first wrong answer hides the form and
		/// exits the application.
		/// </summary>
		private void AskQuestions()
		{
			for(int i = 1;i <= 3;i++)
			{
				frmQuestion frmQ = new frmQuestion();
				frmQ.ShowDialog();
				if(frmQ.RightAnswer == false)
				{
					frmQ = null;
					this.Hide();
					Application.Exit();
					return;
				}
			}	
		}

		private void mnuHelpAbout_Click(object sender, System.EventArgs e)
		{
			gameTimer.Enabled = false;
			frmAbout frmA = new frmAbout();
			frmA.ShowDialog();
			if(gameField.GameIsStarted & !fullPictureIsShown)
			{
				gameTimer.Enabled = true;
			}
		}

		/// <summary>
		/// Overwrites the .ini file in the layout that CheckFileGameSettings reads. Write errors
		/// are ignored, so a failure does not stop the form from closing.
		/// </summary>
		private void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
            try
			{
				// create file
				FileStream fs = new FileStream(strAppDir+strAssemblyName+".ini", FileMode.Create, 
                    FileAccess.Write);
				BinaryWriter w = new BinaryWriter(fs);
				w.Write(soundON);
				w.Write(curLang);
				w.Write(xySize);
				w.Write(curPicture);
				w.Write(curTheme);
				w.Write(useStaticPiece);
				for(int j=0; j< xySizeMax - xySizeMin + 1; j++ )
				{
					for(int i = 0; i < 2; i++)
					{
						w.Write(highScores[i,j]);
					}
				}
				fs.Close();          
			}
			catch
			{
			}
		}

		/// <summary>
		/// After 99999 the counter resets to 0 and the increment makes it 1. Because of this, a
		/// stored best time never reaches the 100000 placeholder.
		/// </summary>
		private void gameTimer_Tick(object sender, System.EventArgs e)
		{
			if(gameTime == 99999)
			{
				gameTime = 0;
			}
			gameTime ++;
			this.lblInfo.Text = Localization.GetMessage(Localization.Messages.msg_Time) + ": " +
				gameTime;
		}

		/// <summary>
		/// Clicks to the right of or below the square board are ignored. A finished level is
		/// replaced by a new board. An unstarted game is started, and the same click then goes on
		/// to try a move.
		/// </summary>
		private void frmMain_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if((e.X > gameField.FieldSize) | (e.Y > gameField.FieldSize))
			{
				return;
			}
			if(gameField.LevelIsOver)
			{
				InitGame();
				return;
			}
			if(gameField.GameIsStarted == false)
			{
				StartGame();
			}
			if(fullPictureIsShown)
			{
				return;
			}
			int lXBlock;
			int lYBlock;
			bool isOutsideField;
			bool isSwapped;
			isOutsideField = false;
			// The cell is the pixel position divided by the cell width. For example, with
			// FieldSize 239 and xySize 4, cells are 59 pixels wide, so x = 238 gives 4, which is
			// outside the board.
			lXBlock = e.X / (gameField.FieldSize/xySize);
			if(lXBlock >= xySize)
			{
				isOutsideField = true;
			}
			lYBlock = e.Y / (gameField.FieldSize/xySize);
			if(lYBlock >= xySize)
			{
				isOutsideField = true;
			}
			if(isOutsideField)
			{
				return;
			}
			// A false result means the clicked piece was not moved, so nothing is redrawn and the
			// board is not tested for completion.
			isSwapped = gameField.Swap(lXBlock,lYBlock);
			if(isSwapped == false)
			{
				return;
			}
			gameField.SwapVisually(this.CreateGraphics());
			if(gameField.AllPiecesOnPlace())
			{
				GameOver();
			}
		}

		/// <summary>
		/// A key press on a finished level builds a new board. On an unstarted game it only starts
		/// the game and makes no move.
		/// </summary>
		private void frmMain_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(gameField.LevelIsOver)
			{
				InitGame();
				return;
			}
			if(gameField.GameIsStarted == false)
			{
				StartGame();
				return;
			}
			int lXBlank = gameField.BlackX;
			int lYBlank = gameField.BlackY;
			int lXStatic = gameField.StaticX;
			int lYStatic = gameField.StaticY;
			switch(e.KeyData)
			{
				// Each arrow key slides the piece on the opposite side of the blank into it. For
				// example, Left moves the piece at BlackX + 1. The move is refused when the blank
				// is at that edge or when the piece to be moved is the static piece.
				case Keys.Left:
					if(fullPictureIsShown)
					{
						return;
					}
					if(lXBlank == (xySize-1))
					{
						return; 
					}
					if(useStaticPiece == true)
					{
						if( ((lXStatic - 1 == lXBlank) & (lYStatic == lYBlank) ) )
						{
							return;
						}
					}
					gameField.Swap(lXBlank + 1, lYBlank,
						lXBlank, lYBlank);
					gameField.SwapVisually(this.CreateGraphics());
					break;
				case Keys.Right:
					if(fullPictureIsShown)
					{
						return;
					}
					if(lXBlank == (0))
					{
						return; 
					}
					if(useStaticPiece == true)
					{
						if( ((lXStatic + 1 == lXBlank) & (lYStatic == lYBlank) ) )
						{
							return;
						}
					}
					gameField.Swap(lXBlank - 1, lYBlank,
						lXBlank, lYBlank);
					gameField.SwapVisually(this.CreateGraphics());
					break; 
				case Keys.Up:
					if(fullPictureIsShown)
					{
						return;
					}
					if(lYBlank == (xySize-1))
					{
						return; 
					}
					if(useStaticPiece == true)
					{
						if( ((lXStatic  == lXBlank) & (lYStatic - 1 == lYBlank)))
						{
							return;
						}
					}
					gameField.Swap(lXBlank, lYBlank + 1,
						lXBlank, lYBlank);
					gameField.SwapVisually(this.CreateGraphics());
					break; 
				case Keys.Down:
					if(fullPictureIsShown)
					{
						return;
					}
					if(lYBlank == 0)
					{
						return; 
					}
					if(useStaticPiece == true)
					{
						if( ((lXStatic == lXBlank) & (lYStatic + 1 == lYBlank ) ))
						{
							return;
						}
					}
					gameField.Swap(lXBlank, lYBlank - 1,
						lXBlank, lYBlank);
					gameField.SwapVisually(this.CreateGraphics());
					break; 
				// Enter toggles between the intact picture, which stops the clock, and the current
				// board, which resumes the clock if the game is running.
				case Keys.Enter:
					if(fullPictureIsShown)
					{
						gameField.SwapVisually(this.CreateGraphics());
						if (gameField.GameIsStarted)
						{
							gameTimer.Enabled = true;
						}
					}
					else
					{
						gameField.ShowOriginalField(this.CreateGraphics());
						gameTimer.Enabled = false;
					}
					fullPictureIsShown = !fullPictureIsShown;
					break;
			} //switch
			// The completion check runs after every handled key, including Enter and any other
			// key.
			if(gameField.AllPiecesOnPlace())
			{
				GameOver();
			}
		}

		/// <summary>
		/// Shows the score table with the clock paused. The clock resumes only if a game is in
		/// progress and the whole picture is not being shown.
		/// </summary>
		private void mnuGameHighScores_Click(object sender, System.EventArgs e)
		{
			gameTimer.Enabled = false;
			frmHighScores frmHS = new frmHighScores();
			frmHS.ShowHighScores(highScores);
			frmHS.ShowDialog();
			if (gameField.GameIsStarted & !fullPictureIsShown)
			{
				gameTimer.Enabled = true;
			}
		}

		/// <summary>
		/// Scans the theme's .res file for the entry whose key is the picture number written as
		/// text, for example picture 3 has the key "3". The reader is closed before the image is
		/// returned.
		/// </summary>
		private System.Drawing.Image GetPictureFromResourceFile(int curPicture)
		{
			IResourceReader rr = new ResourceReader(strAppDir + curTheme + ".res");
			IDictionaryEnumerator idenum = rr.GetEnumerator();

			string key = Convert.ToString(curPicture);
			while(idenum.MoveNext())
			{
				if((string)idenum.Key == key)
				{
					break;
				}
			}
			Image img = (Image)idenum.Value;
			rr.Close();
			return img;
		}

		/// <summary>
		/// Opens the registration dialog with the clock paused. The clock resumes only for a
		/// running game that is not showing the whole picture.
		/// </summary>
		private void mnuHelpRegistration_Click(object sender, System.EventArgs e)
		{
			gameTimer.Enabled = false;
			frmR frmR1 = new frmR();
			frmR1.ShowDialog();
			if (gameField.GameIsStarted & !fullPictureIsShown)
			{
				gameTimer.Enabled = true;
			}
		}
	}
}
