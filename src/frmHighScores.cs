/*
 * Lays out a three-column table of board sizes 3x3 through 9x9, game counts and best scores,
 * localizes its headers on Load, and fills the count and score cells through ShowHighScores. The
 * header row sits at y 38, and the data rows start at y 61 and step down 21 pixels each, to y 187
 * for 9x9. The OK button and the Return key both close the form.
 */
namespace SlyPictures {
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

   public class frmHighScores : System.Windows.Forms.Form
   {
	   private System.Windows.Forms.Label lblSize;
	   private System.Windows.Forms.Label lblSize3;
	   private System.Windows.Forms.Label lblSize4;
	   private System.Windows.Forms.Label lblSize5;
	   private System.Windows.Forms.Label lblSize6;
	   private System.Windows.Forms.Label lblSize7;
	   private System.Windows.Forms.Label lblSize8;
	   private System.Windows.Forms.Label lblSize9;
	   private System.Windows.Forms.Label lblGame8;
	   private System.Windows.Forms.Label lblGame7;
	   private System.Windows.Forms.Label lblGame6;
	   private System.Windows.Forms.Label lblGame5;
	   private System.Windows.Forms.Label lblGame4;
	   private System.Windows.Forms.Label lblGame3;
	   private System.Windows.Forms.Label lblGame;
	   private System.Windows.Forms.Label lblGame9;
	   private System.Windows.Forms.Label lblScore9;
	   private System.Windows.Forms.Label lblScore8;
	   private System.Windows.Forms.Label lblScore7;
	   private System.Windows.Forms.Label lblScore6;
	   private System.Windows.Forms.Label lblScore5;
	   private System.Windows.Forms.Label lblScore4;
	   private System.Windows.Forms.Label lblScore3;
	   private System.Windows.Forms.Label lblScore;
	   internal System.Windows.Forms.Button cmdOK;

	   public frmHighScores()
	   {
		   InitializeComponent();
	   }

	   protected override void Dispose( bool disposing )
	   {
		   base.Dispose(disposing);
	   }

	   private void InitializeComponent()
	   {
		   this.cmdOK = new System.Windows.Forms.Button();
		   this.lblSize = new System.Windows.Forms.Label();
		   this.lblSize3 = new System.Windows.Forms.Label();
		   this.lblSize4 = new System.Windows.Forms.Label();
		   this.lblSize5 = new System.Windows.Forms.Label();
		   this.lblSize6 = new System.Windows.Forms.Label();
		   this.lblSize7 = new System.Windows.Forms.Label();
		   this.lblSize8 = new System.Windows.Forms.Label();
		   this.lblSize9 = new System.Windows.Forms.Label();
		   this.lblGame9 = new System.Windows.Forms.Label();
		   this.lblGame8 = new System.Windows.Forms.Label();
		   this.lblGame7 = new System.Windows.Forms.Label();
		   this.lblGame6 = new System.Windows.Forms.Label();
		   this.lblGame5 = new System.Windows.Forms.Label();
		   this.lblGame4 = new System.Windows.Forms.Label();
		   this.lblGame3 = new System.Windows.Forms.Label();
		   this.lblGame = new System.Windows.Forms.Label();
		   this.lblScore9 = new System.Windows.Forms.Label();
		   this.lblScore8 = new System.Windows.Forms.Label();
		   this.lblScore7 = new System.Windows.Forms.Label();
		   this.lblScore6 = new System.Windows.Forms.Label();
		   this.lblScore5 = new System.Windows.Forms.Label();
		   this.lblScore4 = new System.Windows.Forms.Label();
		   this.lblScore3 = new System.Windows.Forms.Label();
		   this.lblScore = new System.Windows.Forms.Label();
		   // 
		   // cmdOK
		   // 
		   this.cmdOK.Location = new System.Drawing.Point(64, 224);
		   this.cmdOK.Size = new System.Drawing.Size(112, 32);
		   this.cmdOK.Text = "OK";
		   this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		   // 
		   // lblSize
		   // 
           this.lblSize.Font = new System.Drawing.Font("Verdana", 9F, FontStyle.Regular);
		   this.lblSize.Location = new System.Drawing.Point(5, 38);
		   this.lblSize.Size = new System.Drawing.Size(60, 16);
		   this.lblSize.Text = "Size";
		   this.lblSize.TextAlign = ContentAlignment.MiddleCenter;
		   // 
		   // lblSize3
		   // 
           this.lblSize3.Font = new System.Drawing.Font("Verdana", 9F, FontStyle.Regular);
		   this.lblSize3.Location = new System.Drawing.Point(5, 61);
		   this.lblSize3.Size = new System.Drawing.Size(60, 15);
		   this.lblSize3.Text = "3x3";
		   this.lblSize3.TextAlign = ContentAlignment.MiddleCenter;
		   // 
		   // lblSize4
		   // 
           this.lblSize4.Font = new System.Drawing.Font("Verdana", 9F, FontStyle.Regular);
		   this.lblSize4.Location = new System.Drawing.Point(5, 82);
		   this.lblSize4.Size = new System.Drawing.Size(60, 15);
		   this.lblSize4.Text = "4x4";
		   this.lblSize4.TextAlign = ContentAlignment.MiddleCenter;
		   // 
		   // lblSize5
		   // 
           this.lblSize5.Font = new System.Drawing.Font("Verdana", 9F, FontStyle.Regular);
		   this.lblSize5.Location = new System.Drawing.Point(5, 103);
		   this.lblSize5.Size = new System.Drawing.Size(60, 15);
		   this.lblSize5.Text = "5x5";
		   this.lblSize5.TextAlign = ContentAlignment.MiddleCenter;
		   // 
		   // lblSize6
		   // 
           this.lblSize6.Font = new System.Drawing.Font("Verdana", 9F, FontStyle.Regular);
		   this.lblSize6.Location = new System.Drawing.Point(5, 124);
		   this.lblSize6.Size = new System.Drawing.Size(60, 15);
		   this.lblSize6.Text = "6x6";
		   this.lblSize6.TextAlign = ContentAlignment.MiddleCenter;
		   // 
		   // lblSize7
		   // 
           this.lblSize7.Font = new System.Drawing.Font("Verdana", 9F, FontStyle.Regular);
		   this.lblSize7.Location = new System.Drawing.Point(5, 145);
		   this.lblSize7.Size = new System.Drawing.Size(60, 15);
		   this.lblSize7.Text = "7x7";
		   this.lblSize7.TextAlign = ContentAlignment.MiddleCenter;
		   // 
		   // lblSize8
		   // 
           this.lblSize8.Font = new System.Drawing.Font("Verdana", 9F, FontStyle.Regular);
		   this.lblSize8.Location = new System.Drawing.Point(5, 166);
		   this.lblSize8.Size = new System.Drawing.Size(60, 15);
		   this.lblSize8.Text = "8x8";
		   this.lblSize8.TextAlign = ContentAlignment.MiddleCenter;
		   // 
		   // lblSize9
		   // 
           this.lblSize9.Font = new System.Drawing.Font("Verdana", 9F, FontStyle.Regular);
		   this.lblSize9.Location = new System.Drawing.Point(5, 187);
		   this.lblSize9.Size = new System.Drawing.Size(60, 15);
		   this.lblSize9.Text = "9x9";
		   this.lblSize9.TextAlign = ContentAlignment.MiddleCenter;
		   // 
		   // lblGame9
		   // 
           this.lblGame9.Font = new System.Drawing.Font("Verdana", 9F, FontStyle.Regular);
		   this.lblGame9.Location = new System.Drawing.Point(78, 187);
		   this.lblGame9.Size = new System.Drawing.Size(51, 15);
		   this.lblGame9.Text = "0";
		   this.lblGame9.TextAlign = ContentAlignment.MiddleCenter;
		   // 
		   // lblGame8
		   // 
           this.lblGame8.Font = new System.Drawing.Font("Verdana", 9F, FontStyle.Regular);
		   this.lblGame8.Location = new System.Drawing.Point(78, 166);
		   this.lblGame8.Size = new System.Drawing.Size(51, 15);
		   this.lblGame8.Text = "0";
		   this.lblGame8.TextAlign = ContentAlignment.MiddleCenter;
		   // 
		   // lblGame7
		   // 
           this.lblGame7.Font = new System.Drawing.Font("Verdana", 9F, FontStyle.Regular);
		   this.lblGame7.Location = new System.Drawing.Point(78, 145);
		   this.lblGame7.Size = new System.Drawing.Size(51, 15);
		   this.lblGame7.Text = "0";
		   this.lblGame7.TextAlign = ContentAlignment.MiddleCenter;
		   // 
		   // lblGame6
		   // 
           this.lblGame6.Font = new System.Drawing.Font("Verdana", 9F, FontStyle.Regular);
		   this.lblGame6.Location = new System.Drawing.Point(78, 124);
		   this.lblGame6.Size = new System.Drawing.Size(51, 15);
		   this.lblGame6.Text = "0";
		   this.lblGame6.TextAlign = ContentAlignment.MiddleCenter;
		   // 
		   // lblGame5
		   // 
           this.lblGame5.Font = new System.Drawing.Font("Verdana", 9F, FontStyle.Regular);
		   this.lblGame5.Location = new System.Drawing.Point(78, 103);
		   this.lblGame5.Size = new System.Drawing.Size(51, 15);
		   this.lblGame5.Text = "0";
		   this.lblGame5.TextAlign = ContentAlignment.MiddleCenter;
		   // 
		   // lblGame4
		   // 
           this.lblGame4.Font = new System.Drawing.Font("Verdana", 9F, FontStyle.Regular);
		   this.lblGame4.Location = new System.Drawing.Point(78, 82);
		   this.lblGame4.Size = new System.Drawing.Size(51, 15);
		   this.lblGame4.Text = "0";
		   this.lblGame4.TextAlign = ContentAlignment.MiddleCenter;
		   // 
		   // lblGame3
		   // 
           this.lblGame3.Font = new System.Drawing.Font("Verdana", 9F, FontStyle.Regular);
		   this.lblGame3.Location = new System.Drawing.Point(78, 61);
		   this.lblGame3.Size = new System.Drawing.Size(51, 15);
		   this.lblGame3.Text = "0";
		   this.lblGame3.TextAlign = ContentAlignment.MiddleCenter;
		   // 
		   // lblGame
		   // 
           this.lblGame.Font = new System.Drawing.Font("Verdana", 9F, FontStyle.Regular);
		   this.lblGame.Location = new System.Drawing.Point(78, 38);
		   this.lblGame.Size = new System.Drawing.Size(51, 16);
		   this.lblGame.Text = "Games";
		   this.lblGame.TextAlign = ContentAlignment.MiddleCenter;
		   // 
		   // lblScore9
		   // 
           this.lblScore9.Font = new System.Drawing.Font("Verdana", 9F, FontStyle.Regular);
		   this.lblScore9.Location = new System.Drawing.Point(141, 187);
		   this.lblScore9.Size = new System.Drawing.Size(89, 15);
		   this.lblScore9.Text = "0";
		   this.lblScore9.TextAlign = ContentAlignment.MiddleCenter;
		   // 
		   // lblScore8
		   // 
           this.lblScore8.Font = new System.Drawing.Font("Verdana", 9F, FontStyle.Regular);
		   this.lblScore8.Location = new System.Drawing.Point(141, 166);
		   this.lblScore8.Size = new System.Drawing.Size(89, 15);
		   this.lblScore8.Text = "0";
		   this.lblScore8.TextAlign = ContentAlignment.MiddleCenter;
		   // 
		   // lblScore7
		   // 
           this.lblScore7.Font = new System.Drawing.Font("Verdana", 9F, FontStyle.Regular);
		   this.lblScore7.Location = new System.Drawing.Point(141, 145);
		   this.lblScore7.Size = new System.Drawing.Size(89, 15);
		   this.lblScore7.Text = "0";
		   this.lblScore7.TextAlign = ContentAlignment.MiddleCenter;
		   // 
		   // lblScore6
		   // 
           this.lblScore6.Font = new System.Drawing.Font("Verdana", 9F, FontStyle.Regular);
		   this.lblScore6.Location = new System.Drawing.Point(141, 124);
		   this.lblScore6.Size = new System.Drawing.Size(89, 15);
		   this.lblScore6.Text = "0";
		   this.lblScore6.TextAlign = ContentAlignment.MiddleCenter;
		   // 
		   // lblScore5
		   // 
           this.lblScore5.Font = new System.Drawing.Font("Verdana", 9F, FontStyle.Regular);
		   this.lblScore5.Location = new System.Drawing.Point(141, 103);
		   this.lblScore5.Size = new System.Drawing.Size(89, 15);
		   this.lblScore5.Text = "0";
		   this.lblScore5.TextAlign = ContentAlignment.MiddleCenter;
		   // 
		   // lblScore4
		   // 
           this.lblScore4.Font = new System.Drawing.Font("Verdana", 9F, FontStyle.Regular);
		   this.lblScore4.Location = new System.Drawing.Point(141, 82);
		   this.lblScore4.Size = new System.Drawing.Size(89, 15);
		   this.lblScore4.Text = "0";
		   this.lblScore4.TextAlign = ContentAlignment.MiddleCenter;
		   // 
		   // lblScore3
		   // 
           this.lblScore3.Font = new System.Drawing.Font("Verdana", 9F, FontStyle.Regular);
		   this.lblScore3.Location = new System.Drawing.Point(141, 61);
		   this.lblScore3.Size = new System.Drawing.Size(89, 15);
		   this.lblScore3.Text = "0";
		   this.lblScore3.TextAlign = ContentAlignment.MiddleCenter;
		   // 
		   // lblScore
		   // 
           this.lblScore.Font = new System.Drawing.Font("Verdana", 9F, FontStyle.Regular);
		   this.lblScore.Location = new System.Drawing.Point(141, 38);
		   this.lblScore.Size = new System.Drawing.Size(89, 16);
		   this.lblScore.Text = "Best scores";
		   this.lblScore.TextAlign = ContentAlignment.MiddleCenter;
		   // 
		   // frmHighScores
		   // 
		   this.Controls.Add(this.lblScore9);
		   this.Controls.Add(this.lblScore8);
		   this.Controls.Add(this.lblScore7);
		   this.Controls.Add(this.lblScore6);
		   this.Controls.Add(this.lblScore5);
		   this.Controls.Add(this.lblScore4);
		   this.Controls.Add(this.lblScore3);
		   this.Controls.Add(this.lblScore);
		   this.Controls.Add(this.lblGame9);
		   this.Controls.Add(this.lblGame8);
		   this.Controls.Add(this.lblGame7);
		   this.Controls.Add(this.lblGame6);
		   this.Controls.Add(this.lblGame5);
		   this.Controls.Add(this.lblGame4);
		   this.Controls.Add(this.lblGame3);
		   this.Controls.Add(this.lblGame);
		   this.Controls.Add(this.lblSize9);
		   this.Controls.Add(this.lblSize8);
		   this.Controls.Add(this.lblSize7);
		   this.Controls.Add(this.lblSize6);
		   this.Controls.Add(this.lblSize5);
		   this.Controls.Add(this.lblSize4);
		   this.Controls.Add(this.lblSize3);
		   this.Controls.Add(this.lblSize);
		   this.Controls.Add(this.cmdOK);
		   this.Text = "High Scores";
		   this.KeyDown += new KeyEventHandler(this.frmHighScores_KeyDown);
		   this.Load += new EventHandler(this.frmHighScores_Load);
        }

		private void frmHighScores_Load(object sender, System.EventArgs e)
		{
			// Only the title, the three headers and the button are rewritten here; the cells
			// filled by ShowHighScores are left alone.
			this.Text = Localization.GetMessage(Localization.Messages.msg_HighScores);
			lblSize.Text = Localization.GetMessage(Localization.Messages.msg_Size);
			lblGame.Text = Localization.GetMessage(Localization.Messages.msg_Games);
			lblScore.Text = Localization.GetMessage(Localization.Messages.msg_BestScores);
			cmdOK.Text = Localization.GetMessage(Localization.Messages.msg_OK);
		}

		/// <summary>
		/// Row 0 of highScores feeds the game counts and row 1 the best scores, and column c maps
		/// to the (c+3)x(c+3) board, so highScores[1,2] fills lblScore5. The array needs at least 2
		/// rows and 7 columns, or the indexing throws IndexOutOfRangeException. Each value is shown
		/// through Convert.ToString, except that a score equal to 100000 is shown as "0". The
		/// result is the same whether this is called before or after Load.
		/// </summary>
		public void ShowHighScores(int[,] highScores) 
		{
			lblGame3.Text = Convert.ToString(highScores[0,0]);
			lblGame4.Text = Convert.ToString(highScores[0,1]);
			lblGame5.Text = Convert.ToString(highScores[0,2]);
			lblGame6.Text = Convert.ToString(highScores[0,3]);
			lblGame7.Text = Convert.ToString(highScores[0,4]);
			lblGame8.Text = Convert.ToString(highScores[0,5]);
			lblGame9.Text = Convert.ToString(highScores[0,6]);
			if(highScores[1,0] == 100000) {
				lblScore3.Text = "0";
			} else {
				lblScore3.Text = Convert.ToString(highScores[1,0]);
			}
			if(highScores[1,1] == 100000) {
				lblScore4.Text = "0";
			} else {
				lblScore4.Text = Convert.ToString(highScores[1,1]);
			}
			if(highScores[1,2] == 100000) {
				lblScore5.Text = "0";
			} else {
				lblScore5.Text = Convert.ToString(highScores[1,2]);
			}
			if(highScores[1,3] == 100000) {
				lblScore6.Text = "0";
			} else {
				lblScore6.Text = Convert.ToString(highScores[1,3]);
			}
			if(highScores[1,4] == 100000) {
				lblScore7.Text = "0";
			} else {
				lblScore7.Text = Convert.ToString(highScores[1,4]);
			}
			if(highScores[1,5] == 100000) {
				lblScore8.Text = "0";
			} else {
				lblScore8.Text = Convert.ToString(highScores[1,5]);
			}
			if(highScores[1,6] == 100000) {
				lblScore9.Text = "0";
			} else {
				lblScore9.Text = Convert.ToString(highScores[1,6]);
			}
		}

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void frmHighScores_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Return)
			{
				Close();
			}
		}

    }
}
