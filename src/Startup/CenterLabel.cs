using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Startup {
	/// <summary>
	/// Summary description for CenterLabel.
	/// </summary>
	public class CenterLabel : System.Windows.Forms.Control {
		private System.ComponentModel.IContainer components = null;    

		public CenterLabel() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();          
		}

		/// <summary>
		/// Paints background and text itself, centring the measured string both ways.
		/// </summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe) {
			using (SolidBrush back = new SolidBrush(BackColor))
				pe.Graphics.FillRectangle(back, ClientRectangle);
			SizeF size;
			float x, y;
			size = pe.Graphics.MeasureString(this.Text, this.Font);
			// For example, a 100x20 client with 60x14 text draws at (20, 3). Text larger than the
			// client gets a negative offset and is clipped on both sides.
			y = this.ClientRectangle.Top + (this.ClientRectangle.Height - size.Height)/2;
			x = this.ClientRectangle.Left + (this.ClientRectangle.Width - size.Width)/2;
			using (SolidBrush fore = new SolidBrush(ForeColor))
				pe.Graphics.DrawString(Text, Font, fore, x, y);
		}
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
