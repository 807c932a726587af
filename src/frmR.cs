/*
 * Registration dialog: it shows the device's unique ID and passes the entered serial to
 * R.CheckRValidity. A serial that passes is stored under the registry value "r" and sets IsR,
 * which the caller reads after ShowDialog returns. The form closes after OK whether or not the
 * serial passed. Load and Activated focus the serial box and show the soft input panel, and
 * Closing hides it.
 */
using System;
using System.Security.Cryptography;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing.Imaging;
using SlyPictures;

namespace SlyPictures
{
	/// <summary>
	/// Summary description for frmR.
	/// </summary>
	public class frmR : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblUniqueText;
		internal System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Label lblUniqueValue;
		private System.Windows.Forms.Label lblSerial;
		private System.Windows.Forms.Button cmdHowTo;
		private System.Windows.Forms.TextBox txtSerial;

		private bool isR;

		private const uint SIPF_OFF = 0;
		private const uint SIPF_ON = 1;

		/// <summary>
		/// SipShowIM from coredll.dll shows or hides the Windows CE on-screen input panel: SIPF_ON
		/// shows it and SIPF_OFF hides it.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("coredll.dll")]
		private static extern void SipShowIM(uint dwFlag);

		public frmR()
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
			this.lblUniqueText = new System.Windows.Forms.Label();
			this.lblUniqueValue = new System.Windows.Forms.Label();
			this.txtSerial = new System.Windows.Forms.TextBox();
			this.cmdOK = new System.Windows.Forms.Button();
			this.lblSerial = new System.Windows.Forms.Label();
			this.cmdHowTo = new System.Windows.Forms.Button();
			// 
			// lblUniqueText
			// 
			this.lblUniqueText.Location = new System.Drawing.Point(4, 37);
			this.lblUniqueText.Size = new System.Drawing.Size(68, 16);
			this.lblUniqueText.Text = "Unique ID:";
			// 
			// lblUniqueValue
			// 
			this.lblUniqueValue.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
			this.lblUniqueValue.Location = new System.Drawing.Point(1, 59);
			this.lblUniqueValue.Size = new System.Drawing.Size(236, 20);
			// 
			// txtSerial
			// 
			this.txtSerial.Location = new System.Drawing.Point(1, 107);
			this.txtSerial.Size = new System.Drawing.Size(236, 20);
			this.txtSerial.Text = "";
			// 
			// cmdOK
			// 
			this.cmdOK.Location = new System.Drawing.Point(60, 141);
			this.cmdOK.Size = new System.Drawing.Size(112, 32);
			this.cmdOK.Text = "OK";
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// lblSerial
			// 
			this.lblSerial.Location = new System.Drawing.Point(4, 85);
			this.lblSerial.Size = new System.Drawing.Size(100, 16);
			this.lblSerial.Text = "Serial Number:";
			// 
			// cmdHowTo
			// 
			this.cmdHowTo.Location = new System.Drawing.Point(80, 6);
			this.cmdHowTo.Size = new System.Drawing.Size(152, 22);
			this.cmdHowTo.Text = "How to Register";
			this.cmdHowTo.Click += new System.EventHandler(this.cmdHowTo_Click);
			// 
			// frmR
			// 
			this.Controls.Add(this.cmdHowTo);
			this.Controls.Add(this.lblSerial);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.txtSerial);
			this.Controls.Add(this.lblUniqueValue);
			this.Controls.Add(this.lblUniqueText);
			this.Text = "frmR";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmR_Closing);
			this.Load += new System.EventHandler(this.frmR_Load);
			this.Activated += new System.EventHandler(this.frmR_Activated);

		}
		#endregion

		internal bool IsR
		{
			get
			{
				return this.isR;
			}
		}

		private void frmR_Load(object sender, System.EventArgs e)
		{
			this.Text = Localization.GetMessage(Localization.Messages.msg_Registration);
			this.cmdOK.Text = Localization.GetMessage(Localization.Messages.msg_OK);
			this.cmdHowTo.Text = Localization.GetMessage(Localization.Messages.msg_HowToRegister);

			lblUniqueValue.Text = R.UniqueID;
			this.txtSerial.Focus();
			frmR.SipShowIM(SIPF_ON);
		}

		private void frmR_Activated(object sender, System.EventArgs e)
		{
			// This is repeated here so that each time the form is activated again, such as after a
			// message box, the serial box has focus and the panel is shown.
			this.txtSerial.Focus();
			frmR.SipShowIM(SIPF_ON);
		}

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			if(R.CheckRValidity(this.txtSerial.Text))
			{
				MessageBox.Show("Thank you for registration!");
				RegistryKey key;

				// CreateSubKey opens the key if it already exists, so registering again overwrites
				// the stored serial.
				key = Registry.LocalMachine.CreateSubKey("Software\\Microsoft\\Windows CE Services\\sp");
				key.SetValue("r",this.txtSerial.Text);
				this.isR = true;
				Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows CE Services\\sp").Flush();
				key.Close();
			}
			else
			{
				MessageBox.Show("Serial number is not valid!");
				// Reset so that a failed attempt reports false to the caller.
				this.isR = false;
			}
			this.Close();
		}

		private void frmR_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			frmR.SipShowIM(SIPF_OFF);
		}

		private void cmdHowTo_Click(object sender, System.EventArgs e)
		{
			// The path is built by plain concatenation, so strAppDir must end with a directory
			// separator.
			ShowHelp.RunProcess("iexplore.exe",frmMain.strAppDir + "howtoreg.htm");
		}
	}
}
