using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Reflection;
using System.ComponentModel;

namespace MyLib
{
	/// <summary>
	/// Summary description for IconBox.
	/// </summary>
	public class IconBox : System.Windows.Forms.PictureBox
	{
		private System.Reflection.Assembly  asm;
		private System.Drawing.Bitmap  MyBitmap;
		private System.ComponentModel.IContainer components;
		private String  CurDir = "";
		private String  ResourceFolder = "";
		private bool  InitOnce = true;
		private String m_BmpFile = "";
		private String m_CeBmpFile = "";

		public IconBox()
		{
			InitializeComponent();
			// The embedded bitmaps are looked up in this assembly.
			asm = Assembly.GetExecutingAssembly();
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			if(InitOnce)
			{
				InitOnce = false;
			}

			// Until a resource has loaded, neither the bitmap nor the caption is drawn.
			if(MyBitmap != null)
				DrawTransparentImage(MyBitmap, 0, 0, pe);
			base.OnPaint (pe);				
		}

		private void DrawTransparentImage(Bitmap bmp, int x, int y, PaintEventArgs e)
		{
			// The top-left pixel is taken as the transparency colour.
			DrawTransparentImage(bmp, x, y, e, bmp.GetPixel(0, 0));
		}

		private void DrawTransparentImage(Bitmap bmp, int x, int y, PaintEventArgs e, Color transparencyColor)
		{
			System.Drawing.Imaging.ImageAttributes ImgAttributes = new System.Drawing.Imaging.ImageAttributes();
			ImgAttributes.SetColorKey(transparencyColor, transparencyColor);
			// Drawn at natural size and centred with integer division, the key colour left out. A
			// 32x32 bitmap in a 48x40 client lands at (8, 4). A larger bitmap gets negative offsets
			// and is clipped.
			e.Graphics.DrawImage(bmp, new Rectangle((this.ClientRectangle.Width-bmp.Width)/2, (this.ClientRectangle.Height-bmp.Height)/2, bmp.Width, bmp.Height),
				0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel, ImgAttributes);

			Font myFont = new Font("Tahoma", 12, FontStyle.Regular);
			StringFormat strFormat = new StringFormat();
			strFormat.Alignment = StringAlignment.Center;
			strFormat.LineAlignment = StringAlignment.Center;
			strFormat.FormatFlags = StringFormatFlags.NoWrap;

			SolidBrush solidBrush = new SolidBrush(Color.Black);
			// The caption is the resource name, drawn on one line centred over the bitmap.
			e.Graphics.DrawString(m_CeBmpFile, myFont, solidBrush, this.ClientRectangle, strFormat);
			solidBrush.Dispose();
			strFormat.Dispose();
			myFont.Dispose();
			ImgAttributes.Dispose();
		}

		public String BitmapFile
		{
			get {
				return m_BmpFile;
			}
			set {m_BmpFile = value;}
		}
		public String CeBitmapFile
		{
			get {
				return m_CeBmpFile;
			}
			// Only a changed name reloads. "Logo" loads the embedded resource
			// "Startup.Resources.Logo.bmp" in place of the previous bitmap, which is disposed. If no
			// such resource exists, the previous bitmap stays while the caption shows the new name.
			set {
				if(m_CeBmpFile != value)
				{
					m_CeBmpFile = value;
					System.IO.Stream MyStream = asm.GetManifestResourceStream("Startup.Resources." + value + ".bmp");
					if(MyStream != null)
					{
						if(MyBitmap != null)
							MyBitmap.Dispose();
						MyBitmap = new Bitmap(MyStream);
					}
					this.Invalidate();
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose (disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion	
	}
}
