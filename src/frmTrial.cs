/*
 * Trial-limit dialog that shows how many runs remain. The caller sets RunTimesLeft before showing
 * it and reads IsOK after it closes. OK sets IsOK to true. Registration opens frmR modally and
 * copies its IsR result into IsOK. Closing the form any other way leaves IsOK false.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SlyPictures;

namespace SlyPictures
{
	/// <summary>
	/// Summary description for frmTrial.
	/// </summary>
	public class frmTrial : System.Windows.Forms.Form
	{
		internal System.Windows.Forms.Button cmdRegistration;
		private System.Windows.Forms.Label lblRunTimesLeft;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		internal System.Windows.Forms.Button cmdOK;

		private int runTimesLeft;
		private bool isOK = false;


		public frmTrial()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cmdRegistration = new System.Windows.Forms.Button();
			this.cmdOK = new System.Windows.Forms.Button();
			this.lblRunTimesLeft = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			// 
			// cmdRegistration
			// 
			this.cmdRegistration.Location = new System.Drawing.Point(103, 224);
			this.cmdRegistration.Size = new System.Drawing.Size(129, 32);
			this.cmdRegistration.Text = "Registration...";
			this.cmdRegistration.Click += new System.EventHandler(this.cmdRegistration_Click);
			// 
			// cmdOK
			// 
			this.cmdOK.Location = new System.Drawing.Point(6, 224);
			this.cmdOK.Size = new System.Drawing.Size(92, 32);
			this.cmdOK.Text = "OK";
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// lblRunTimesLeft
			// 
			this.lblRunTimesLeft.Font = new System.Drawing.Font("Verdana", 15.75F, System.Drawing.FontStyle.Bold);
			this.lblRunTimesLeft.ForeColor = System.Drawing.Color.Red;
			this.lblRunTimesLeft.Location = new System.Drawing.Point(80, 100);
			this.lblRunTimesLeft.Size = new System.Drawing.Size(64, 25);
			this.lblRunTimesLeft.Text = "9";
			this.lblRunTimesLeft.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(32, 62);
			this.label1.Size = new System.Drawing.Size(160, 20);
			this.label1.Text = "You can run this program";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(68, 142);
			this.label2.Size = new System.Drawing.Size(88, 20);
			this.label2.Text = "more times.";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(40, 24);
			this.label3.Size = new System.Drawing.Size(144, 20);
			this.label3.Text = "Shareware limitation";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// frmTrial
			// 
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblRunTimesLeft);
			this.Controls.Add(this.cmdRegistration);
			this.Controls.Add(this.cmdOK);
			this.Text = "frmTrial";
			this.Load += new System.EventHandler(this.frmTrial_Load);

		}
		#endregion

		internal bool IsOK
		{
			get
			{
				return this.isOK;
			}
		}

		/// <summary>
		/// Write-only, and it must be set before the form loads, because frmTrial_Load reads it.
		/// </summary>
		internal int RunTimesLeft
		{
			set
			{
				runTimesLeft = value;
			}
		}

		private void frmTrial_Load(object sender, System.EventArgs e)
		{
			this.Text = Localization.GetMessage(Localization.Messages.msg_Registration);
			this.cmdOK.Text = Localization.GetMessage(Localization.Messages.msg_OK);
			this.cmdRegistration.Text = Localization.GetMessage(Localization.Messages.msg_Registration);

			// With no runs left the OK button is hidden, so IsOK can become true only through a
			// successful registration.
			if(runTimesLeft == 0)
			{
				this.cmdOK.Visible = false;
			}
			this.lblRunTimesLeft.Text = runTimesLeft.ToString();
		}

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			this.isOK = true;
			this.Close();
		}

		private void cmdRegistration_Click(object sender, System.EventArgs e)
		{
			frmR newr = new frmR();
			newr.ShowDialog();
			// The dialog closes after registration either way, so a failed registration returns
			// false even if runs remain.
			this.isOK = newr.IsR;
			this.Close();
		}
	}
}
