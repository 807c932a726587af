/*
 * A bare Control that clears itself to BackColor, paints its Text in blue from its top-left
 * corner, and raises Click as a base control does.
 */
namespace SlyPictures {
	using System;
	using System.Drawing; 
	using System.Windows.Forms;

	public class slyLinkLabel:System.Windows.Forms.Control 
	{ 
		protected override void OnClick(System.EventArgs e)
		{
			base.OnClick(e); 
		} 
			
		protected override void OnPaint(PaintEventArgs e) 
		{
			SolidBrush TextBrush = new SolidBrush(Color.Blue);

			e.Graphics.Clear(this.BackColor);

			e.Graphics.DrawString(this.Text, this.Font, TextBrush, 0, 0);
			TextBrush.Dispose();
			base.OnPaint(e);
		}
	}
}
