/*
 * Dialog that collects the settings for a new game: grid size, theme, an optional picture file and
 * the static-piece option. The caller fills MinPieces, MaxPieces, XYSize, Theme and UseStaticPiece
 * before showing it, and the Load handler copies them into the controls and fills both lists from
 * files in frmMain.strAppDir. OK or Enter copies the controls back into the same fields and
 * closes. Cancel only sets MeCancel, so after a cancel the other properties still hold the
 * caller's values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace SlyPictures
{
	/// <summary>
	/// Summary description for frmNewGame.
	/// </summary>
	public class frmNewGame : System.Windows.Forms.Form
	{
		internal System.Windows.Forms.Button cmdCancel;
		internal System.Windows.Forms.Label lblCutTo;
		internal System.Windows.Forms.NumericUpDown udPieces1;
		internal System.Windows.Forms.NumericUpDown udPieces2;
		internal System.Windows.Forms.Label label1;
		internal System.Windows.Forms.Label lblpieces;
		private System.Windows.Forms.ListBox lstThemes;
		internal System.Windows.Forms.Label lblThemes;
		private System.Windows.Forms.ListBox lstFiles;
		internal System.Windows.Forms.Label lblFiles;
		private System.Windows.Forms.CheckBox chkStaticBlock;
		internal System.Windows.Forms.Button cmdOK;
		private bool meCancel = false;
		/// <summary>
		/// Side length of the cut, shared by both spinners, which always show the same value; 4
		/// means the 4 x 4 shown as "4 x 4 pieces".
		/// </summary>
		private int  xySize;
		private int  minPieces;
		private int  maxPieces;
		private string theme;
		private bool   useStaticPiece;
		private string pictureFileName;

		public frmNewGame()
		{
			InitializeComponent();
		}
		protected override void Dispose( bool disposing )
		{
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cmdOK = new System.Windows.Forms.Button();
			this.lblCutTo = new System.Windows.Forms.Label();
			this.udPieces1 = new System.Windows.Forms.NumericUpDown();
			this.udPieces2 = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.lblpieces = new System.Windows.Forms.Label();
			this.lstThemes = new System.Windows.Forms.ListBox();
			this.lblThemes = new System.Windows.Forms.Label();
			this.lstFiles = new System.Windows.Forms.ListBox();
			this.lblFiles = new System.Windows.Forms.Label();
			this.chkStaticBlock = new System.Windows.Forms.CheckBox();
			// 
			// cmdCancel
			// 
			this.cmdCancel.Location = new System.Drawing.Point(124, 235);
			this.cmdCancel.Size = new System.Drawing.Size(112, 32);
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// cmdOK
			// 
			this.cmdOK.Location = new System.Drawing.Point(4, 235);
			this.cmdOK.Size = new System.Drawing.Size(112, 32);
			this.cmdOK.Text = "OK";
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// lblCutTo
			// 
			this.lblCutTo.Location = new System.Drawing.Point(5, 178);
			this.lblCutTo.Size = new System.Drawing.Size(68, 16);
			this.lblCutTo.Text = "Cut to:";
			// 
			// udPieces1
			// 
			this.udPieces1.Location = new System.Drawing.Point(75, 176);
			this.udPieces1.Maximum = new decimal(new int[] {
															   9,
															   0,
															   0,
															   0});
			this.udPieces1.Minimum = new decimal(new int[] {
															   2,
															   0,
															   0,
															   0});
			this.udPieces1.Size = new System.Drawing.Size(40, 20);
			this.udPieces1.Value = new decimal(new int[] {
															 4,
															 0,
															 0,
															 0});
			this.udPieces1.ValueChanged += new System.EventHandler(this.udPieces1_ValueChanged);
			// 
			// udPieces2
			// 
			this.udPieces2.Location = new System.Drawing.Point(123, 176);
			this.udPieces2.Maximum = new decimal(new int[] {
															   9,
															   0,
															   0,
															   0});
			this.udPieces2.Minimum = new decimal(new int[] {
															   2,
															   0,
															   0,
															   0});
			this.udPieces2.Size = new System.Drawing.Size(40, 20);
			this.udPieces2.Value = new decimal(new int[] {
															 4,
															 0,
															 0,
															 0});
			this.udPieces2.ValueChanged += new System.EventHandler(this.udPieces2_ValueChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(115, 178);
			this.label1.Size = new System.Drawing.Size(8, 16);
			this.label1.Text = "x";
			// 
			// lblpieces
			// 
			this.lblpieces.Location = new System.Drawing.Point(165, 178);
			this.lblpieces.Size = new System.Drawing.Size(75, 16);
			this.lblpieces.Text = "pieces.";
			// 
			// lstThemes
			// 
			this.lstThemes.Location = new System.Drawing.Point(8, 22);
			this.lstThemes.Size = new System.Drawing.Size(224, 67);
			// 
			// lblThemes
			// 
			this.lblThemes.Location = new System.Drawing.Point(8, 4);
			this.lblThemes.Size = new System.Drawing.Size(216, 16);
			this.lblThemes.Text = "Themes:";
			// 
			// lstFiles
			// 
			this.lstFiles.Location = new System.Drawing.Point(8, 108);
			this.lstFiles.Size = new System.Drawing.Size(224, 67);
			// 
			// lblFiles
			// 
			this.lblFiles.Location = new System.Drawing.Point(8, 90);
			this.lblFiles.Size = new System.Drawing.Size(216, 16);
			this.lblFiles.Text = "Load File:";
			// 
			// chkStaticBlock
			// 
			this.chkStaticBlock.Location = new System.Drawing.Point(5, 205);
			this.chkStaticBlock.Size = new System.Drawing.Size(219, 20);
			this.chkStaticBlock.Text = "Use static piece";
			this.Controls.Add(this.chkStaticBlock);
			this.Controls.Add(this.lblFiles);
			this.Controls.Add(this.lstFiles);
			this.Controls.Add(this.lblThemes);
			this.Controls.Add(this.lstThemes);
			this.Controls.Add(this.lblpieces);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.udPieces2);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.lblCutTo);
			this.Controls.Add(this.udPieces1);
			this.KeyPreview = true;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmNewGame_KeyDown);
			this.Load += new System.EventHandler(this.frmNewGame_Load);

		}
		public string Theme
		{
			get {return theme;}
			set {theme = value;}
		}
		public bool UseStaticPiece
		{
			get {return useStaticPiece;}
			set {useStaticPiece = value;}
		}
		public string PictureFileName
		{
			get {return pictureFileName;}
			set {pictureFileName = value;}
		}
		public bool MeCancel 
		{
			get {return meCancel;}
		}
		public int XYSize
		{
			get {return xySize;}
			set {xySize = value;}
		}
		public int MinPieces
		{
			get {return minPieces;}
			set {minPieces = value;}
		}
		public int MaxPieces
		{
			get {return maxPieces;}
			set {maxPieces = value;}
		}

		private void frmNewGame_Load(object sender, System.EventArgs e)
		{
			this.Text = Localization.GetMessage( Localization.Messages.msg_mnuGameNew );	
			lblCutTo.Text = Localization.GetMessage( Localization.Messages.msg_CutTo );										  
			lblpieces.Text = Localization.GetMessage( Localization.Messages.msg_pieces );										  
			lblThemes.Text = Localization.GetMessage( Localization.Messages.msg_Themes );
			chkStaticBlock.Text = Localization.GetMessage( Localization.Messages.msg_UseStaticPiece );
			lblFiles.Text = Localization.GetMessage( Localization.Messages.msg_LoadFile );										  
			cmdOK.Text = Localization.GetMessage( Localization.Messages.msg_OK );
			cmdCancel.Text = Localization.GetMessage( Localization.Messages.msg_Cancel );

			// Minimum and Maximum are set before Value because assigning a Value outside
			// Minimum..Maximum throws ArgumentOutOfRangeException, so XYSize must lie within
			// MinPieces..MaxPieces. Assigning Value also raises udPieces1_ValueChanged, which
			// copies it to udPieces2.
			udPieces1.Minimum = udPieces2.Minimum = minPieces;
			udPieces1.Maximum = udPieces2.Maximum = maxPieces;
			udPieces1.Value    = xySize;
			chkStaticBlock.Checked = useStaticPiece;
			
			PopulateThemeList();
			// If Theme matches no list entry, nothing is selected and OK later returns a null
			// Theme.
			lstThemes.SelectedItem = theme;	

			PopulateFilesList();			
			// Preselects the localized "none" entry that PopulateFilesList puts first, so pressing
			// OK without choosing a file returns that text as PictureFileName.
			lstFiles.SelectedItem = Localization.GetMessage( Localization.Messages.msg_None );
		}

		private void udPieces1_ValueChanged(object sender, System.EventArgs e)
		{
			// Keeps the two spinners equal. The mirror assignment in udPieces2_ValueChanged does
			// not loop, because NumericUpDown raises ValueChanged only when the value actually
			// changes.
			udPieces2.Value = udPieces1.Value;
			// Below 4 the static-piece option is cleared and locked; for example, 3 unchecks and
			// disables it. At 4 or more it is re-enabled but not re-checked.
			if( udPieces1.Value < 4 )
			{
				chkStaticBlock.Checked = false;
				chkStaticBlock.Enabled = false;
			}
			else
				chkStaticBlock.Enabled = true;
		}

		private void udPieces2_ValueChanged(object sender, System.EventArgs e)
		{
			udPieces1.Value = udPieces2.Value;
		}

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			xySize = (int)udPieces1.Value;
			meCancel = false;
			theme = (string)lstThemes.SelectedItem;
			useStaticPiece = chkStaticBlock.Checked;
			pictureFileName = (string)lstFiles.SelectedItem;
			this.Close();
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			meCancel = true;
			this.Close();
		}

		private void frmNewGame_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview lets the form see these keys before the focused control does.
			switch(e.KeyData)
			{
				case Keys.Right:
					// The value is checked against the bounds first, because stepping Value past
					// Maximum or Minimum would throw.
					if( udPieces1.Value < maxPieces )
						udPieces1.Value++;
					break;
				case Keys.Left:
					if( udPieces1.Value > minPieces )
						udPieces1.Value--;
					break;
				case Keys.Enter:
					// Same steps as cmdOK_Click, so Enter accepts the dialog from any control.
					xySize = (int)udPieces1.Value;
					meCancel = false;
					theme = (string)lstThemes.SelectedItem;
					useStaticPiece = chkStaticBlock.Checked;
					pictureFileName = (string)lstFiles.SelectedItem;
					this.Close();
					break;
			}
		}

		private void PopulateThemeList()
		{
			lstThemes.Items.Clear();

			DirectoryInfo di = new DirectoryInfo( frmMain.strAppDir );
			FileInfo[] fil = di.GetFiles( "*.res" );
			foreach( FileInfo fi in fil )
			{
				// Strips the extension by removing four characters starting at the first dot, so
				// "Nature.res" becomes "Nature".
				lstThemes.Items.Add( fi.Name.Remove( fi.Name.IndexOf("."), 4 ) );	
			}			
		}

		private void PopulateFilesList()
		{
			lstFiles.Items.Clear();
			// The localized "none" entry comes first so a game can start without a picture. Files
			// follow as bare names, not paths, grouped jpg, then gif, then bmp.
			lstFiles.Items.Add( Localization.GetMessage(Localization.Messages.msg_None) );

			DirectoryInfo di = new DirectoryInfo( frmMain.strAppDir );
			FileInfo[] fil = di.GetFiles( "*.jpg" );
			foreach( FileInfo fi in fil )
				lstFiles.Items.Add( fi.Name );

			fil = di.GetFiles( "*.gif" );
			foreach( FileInfo fi in fil )
				lstFiles.Items.Add( fi.Name );

			fil = di.GetFiles( "*.bmp" );
			foreach( FileInfo fi in fil )
				lstFiles.Items.Add( fi.Name );
		}

	}
}
