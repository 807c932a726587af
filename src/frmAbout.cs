/*
 * Builds an about dialog whose controls are laid out in InitializeComponent and whose text is
 * filled in on Load from Localization and frmMain's static assembly name, version and language.
 * The constructor then adds two slyLinkLabel controls, one for the web address and one for the
 * mail address. Both share one click handler, which tells them apart by their Text. The OK button
 * and the Return key both close the form.
 */
namespace SlyPictures {
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Reflection;

	public class frmAbout : System.Windows.Forms.Form
	{
		internal System.Windows.Forms.Label    lblAuthor;
		internal System.Windows.Forms.Label    lblVersion;
		internal System.Windows.Forms.PictureBox picBall;
		internal System.Windows.Forms.Button   cmdOK;
		/// <summary>
		/// Holds only the most recently created link label, which is the mail one after the
		/// constructor, because CreateLinkLabel overwrites it on each call.
		/// </summary>
		internal slyLinkLabel   aLinkLabel;
		/// <summary>
		/// aLinkLabel_Click compares a clicked label's Text with this value, so the web label's
		/// text must stay equal to it for the browser branch to run.
		/// </summary>
		private string myURL = "www.puzzlesoft.example";
		private string myEmail = "support@puzzlesoft.example";

		public frmAbout()
		{
			InitializeComponent();
			// Both labels sit between lblAuthor (y 84 to 124) and the OK button (y 224). The web
			// label is at (71,132), sized 178x20, and the mail label is 20 pixels lower at
			// (63,152), sized 120x20.
			CreateLinkLabel(myURL,71,132,178,20);
			CreateLinkLabel(myEmail,63,152,120,20);
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose(disposing);

		}

		private void InitializeComponent()
		{
			this.lblAuthor = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.cmdOK = new System.Windows.Forms.Button();
			this.picBall = new System.Windows.Forms.PictureBox();
			// 
			// lblAuthor
			// 
			this.lblAuthor.Location = new System.Drawing.Point(16, 84);
			this.lblAuthor.Size = new System.Drawing.Size(208, 40);
			this.lblAuthor.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// lblVersion
			// 
			this.lblVersion.Location = new System.Drawing.Point(53, 24);
			this.lblVersion.Size = new System.Drawing.Size(176, 36);
			// 
			// cmdOK
			// 
			this.cmdOK.Location = new System.Drawing.Point(64, 224);
			this.cmdOK.Size = new System.Drawing.Size(112, 32);
			this.cmdOK.Text = "OK";
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// picBall
			// 
			this.picBall.Location = new System.Drawing.Point(16, 24);
			this.picBall.Size = new System.Drawing.Size(29, 29);
			// 
			// frmAbout
			// 
			this.Controls.Add(this.picBall);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.lblAuthor);
			this.Controls.Add(this.lblVersion);
			this.Text = "About";
			this.KeyDown += new KeyEventHandler(this.frmAbout_KeyDown);
			this.Load += new EventHandler(this.frmAbout_Load);
		}

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void frmAbout_Load(object sender, System.EventArgs e)
		{
			string strAuthorName,strAuthorCountry;

			// Any curLang value other than "russian" takes the English strings, and
			// aLinkLabel_Click makes the same choice.
			if(frmMain.curLang == "russian") {
				strAuthorName = "Иван Петров";
				strAuthorCountry = "Ставрополь, Россия";
			} else {
				strAuthorName = "PuzzleSoft Group";
				strAuthorCountry = "Stavropol, Russia";
			}

			this.Text = Localization.GetMessage(Localization.Messages.msg_mnuHelpAbout);
			lblVersion.Text = frmMain.strAssemblyName+"\n"+Localization.GetMessage(Localization.Messages.msg_Version)+" "+frmMain.strAssemblyVersion;
			lblAuthor.Text = Localization.GetMessage(Localization.Messages.msg_DesignedBy)+" (c) "+strAuthorName+"\n"+strAuthorCountry+" 2004";
			cmdOK.Text = Localization.GetMessage(Localization.Messages.msg_OK);
			// The resource name is frmMain.strAssemblyName plus ".icon.gif", so renaming the
			// assembly requires the embedded resource name to match.
			picBall.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(frmMain.strAssemblyName+".icon.gif"));
		}

		private void frmAbout_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Return)
			{
				Close();
			}
		}

		private void CreateLinkLabel(string lnkText, int x, int y, int width, int height)
		{
			// Creates a new instance of slyLinkLabel.
			this.aLinkLabel = new slyLinkLabel();

			// Sets its bounds.
			this.aLinkLabel.Location = new System.Drawing.Point(x, y);
			this.aLinkLabel.Size = new System.Drawing.Size(width, height);

			// Sets its text.
			this.aLinkLabel.Text = lnkText;

			// Adds the instance to the form.
			this.Controls.Add(this.aLinkLabel);

			// Adds OnClick handler
			this.aLinkLabel.Click +=new EventHandler(this.aLinkLabel_Click);
		}

		private void aLinkLabel_Click(object sender, System.EventArgs e)
		{
			// Any label whose text is not myURL, including the mail label, takes the mail branch,
			// which starts a process with a mailto URI carrying a subject and body chosen by
			// curLang.
			if(((Control)sender).Text == myURL) {
				// launch web browser
				ShowHelp.RunProcess("iexplore.exe","http://"+myURL);
			} else {
				// launch mail agent
                if(frmMain.curLang == "russian") {
					ShowHelp.RunProcess("tmail.exe","mailto:"+myEmail+"?subject=Еще один восторженный отзыв о "+frmMain.strAssemblyName+"&body=Ваша программа "+frmMain.strAssemblyName+" просто восхитительна, огромное спасибо за Ваш труд, Ваши усилия, потраченные на написание такой чудесной программы , но хотелось бы скромно заметить, что ... ");
				} else {
					ShowHelp.RunProcess("tmail.exe","mailto:"+myEmail+"?subject=Another glorious remark about "+frmMain.strAssemblyName+"&body=Your program "+frmMain.strAssemblyName+" is splendid and delightful, thank you for your time and efforts in developing this wonderful program, but I want to say ... ");
				}
			}
		}
	}
}
