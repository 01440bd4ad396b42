/*
 * A short-lived window that appears over the window containing a given element. It shows one
 * product icon chosen by an integer id and builds a curved path that starts near the mouse cursor.
 * The window is its own DataContext, so XAML bindings read Path and Pimage, and both raise
 * PropertyChanged when they change. On Loaded it moves to the owner's top-left corner, then picks
 * the icon, then builds the path. A background thread closes it about two seconds after it is
 * created.
 */
using SoftBox.Core.Product;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using WpfTemplate.SoftBox_Core;

namespace WpfTemplate
{
	/// <summary>
	/// AnimationWindow.xaml 的交互逻辑
	/// </summary>
	public partial class AnimationWindow : Window, INotifyPropertyChanged
	{
		public AnimationWindow(FrameworkElement placementTarget, int softid)
		{
			InitializeComponent();
			// The timer thread starts before Owner is set. It measures from StartTime, and field
			// initializers run before this constructor body, so the two seconds count from
			// construction. The thread is a background thread, so it does not keep the process
			// alive.
			new Thread(new ThreadStart(CheckCloseFunc)) { ApartmentState = ApartmentState.STA, IsBackground = true, Name = "关闭检测线程" }.Start();
			Owner = GetWindow(placementTarget);
			this.softid = softid;
			this.DataContext = this;
		}
		private int softid;
		private string pimage;
		public System.Windows.Media.PathGeometry Path
		{
			set
			{
				// This compares references, so assigning the same geometry instance raises no
				// notification. Parabola_init edits the existing geometry's Figures instead of
				// calling this setter, so it raises no Path change either.
				if (value != this.pathGeometry)
				{
					pathGeometry = value;
					OnPropertyChanged("Path");
				}
			}
			get
			{
				return pathGeometry;
			}
		}
		public string Pimage
		{
			set
			{
				if (value != pimage)
				{
					pimage = value;
					OnPropertyChanged("Pimage");
				}
			}
			get
			{
				return pimage;
			}
		}

		private DateTime StartTime = DateTime.Now;
		private System.Windows.Media.PathGeometry pathGeometry = new System.Windows.Media.PathGeometry();

		#region Function

		private void DW1_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				// If placementTarget had no window, Owner is null and this line throws. The catch
				// then writes the message to trace and skips both the icon and path setup.
				this.Left = Owner.Left;
				this.Top = Owner.Top;
				Pimage_init();
				Parabola_init();
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.Message);
			}
		}
		private void Pimage_init()
		{
			// Each case sets Pimage to the name of the XAML element it reveals, and ids 5 and 14
			// share one icon. Any other id leaves Pimage null and no icon is made visible here.
			switch (softid)
			{
				case 5:
				case 14:
					Pimage = "qqqy";
					qqqy.Visibility = Visibility.Visible;
					break;
				case 6:
					Pimage = "email";
					email.Visibility = Visibility.Visible;
					break;
				case 9:
					Pimage = "bizqq";
					bizqq.Visibility = Visibility.Visible;
					break;
				case 10:
					Pimage = "qunchengyuan";
					qunchengyuan.Visibility = Visibility.Visible;
					break;
				case 13:
					Pimage = "qiyeminglu";
					qiyeminglu.Visibility = Visibility.Visible;
					break;
				case 16:
					Pimage = "wechat";
					wechat.Visibility = Visibility.Visible;
					break;
				case 17:
					Pimage = "qqcaiji";
					qqcaiji.Visibility = Visibility.Visible;
					break;
				case 26:
					Pimage = "qiyeqq2";
					qiyeqq2.Visibility = Visibility.Visible;
					break;
				case 1:
					Pimage = "taobao";
					taobao.Visibility = Visibility.Visible;
					break;
				case 3:
					Pimage = "alibaba";
					alibaba.Visibility = Visibility.Visible;
					break;
				case 27:
					Pimage = "yyqunfa";
					yyqunfa.Visibility = Visibility.Visible;
					break;
			}
		}
		/// <summary>
		/// Path的坐标
		/// </summary>
		private void Parabola_init()
		{
			//抛物线起始点位button按钮坐标,x,y是相对应的屏幕上的坐标
			Win32.POINTAPI p = new Win32.POINTAPI();
			// GetCursorPos gives screen coordinates, and ScreenToClient converts them into this
			// window's client area. The start point is 40 px up and left of that. For example, a
			// cursor at client (500,300) gives a start of (460,260).
			Win32.GetCursorPos(ref p);
			IntPtr handle = new System.Windows.Interop.WindowInteropHelper(this).Handle;
			Win32.ScreenToClient((int)handle, ref p);//转换相应窗口
			Point point1 = new Point();
			point1.X = p.X - 40;
			point1.Y = p.Y - 40;

			//创建PathGeometry实例pathgeometry，PathGeometry定义对象图形的几何形状
			//PathFigure定义PathGeometry的子路径
			//PathSegment抽象类 描述PathGeometry中部分或者某路径
			//PolyBezierSegment，创建一个或多个Bezier内插值曲线

			System.Windows.Media.PathFigure pathfigure = new System.Windows.Media.PathFigure();
			System.Windows.Media.PathSegmentCollection pathsegmentcollection = new System.Windows.Media.PathSegmentCollection();
			System.Windows.Media.PolyBezierSegment polybeziersegment = new System.Windows.Media.PolyBezierSegment();
			System.Windows.Media.PointCollection pointcollection = new System.Windows.Media.PointCollection();

			// The start's X picks which side the control points sit on. With the example start at
			// X=460, the right-hand pair (720,120) and (500,-80) is used, so the curve arcs back
			// toward the middle.
			if (point1.X <= 450)
			{
				pointcollection.Add(new Point(220, 120));
				pointcollection.Add(new Point(400, -80));
			}
			else
			{
				pointcollection.Add(new Point(720, 120));
				pointcollection.Add(new Point(500, -80));
			}

			// With three points, the PolyBezierSegment forms one cubic Bezier: two control points,
			// then this end point.
			if (PublicFunction.isKutuibao())
				pointcollection.Add(new Point(539, 25));
			else
				pointcollection.Add(new Point(450, 25));
			polybeziersegment.Points = pointcollection;
			pathsegmentcollection.Add(polybeziersegment);
			pathfigure.Segments = pathsegmentcollection;
			pathfigure.StartPoint = point1;

			pathGeometry.Figures = new System.Windows.Media.PathFigureCollection() { pathfigure };
		}
		/// <summary>
		/// Copies an image element from a WinForms WebBrowser through the clipboard. It first saves
		/// every format already on the clipboard, then runs the MSHTML "Copy" command on a control
		/// range holding the element, and reads the image back. Finally it restores the saved
		/// formats, with the copy flag set so they remain after the program exits.
		/// </summary>
		private System.Drawing.Image GetWebImage(System.Windows.Forms.WebBrowser WebCtl, System.Windows.Forms.HtmlElement ImageTag)
		{
			var WebDoc = (mshtml.HTMLDocument)WebCtl.Document.DomDocument;
			var WebBody = (mshtml.HTMLBody)WebDoc.body;

			var objControl = (mshtml.IHTMLControlRange)WebBody.createControlRange();
			var ControlEle = (mshtml.IHTMLControlElement)ImageTag.DomElement;

			//复制剪切板原有的各种格式的内容(不只图片)
			var ClipData = new System.Windows.Forms.DataObject();//Begin
			var OldData = System.Windows.Forms.Clipboard.GetDataObject();
			// GetFormats(false) lists only native formats, so formats the clipboard can merely
			// convert to are not saved.
			foreach (string format in OldData.GetFormats(false))
				ClipData.SetData(format, OldData.GetData(format, false));
			objControl.add(ControlEle);
			objControl.execCommand("Copy", false, null);
			var NewImg = System.Windows.Forms.Clipboard.GetImage();//End
			System.Windows.Forms.Clipboard.SetDataObject(ClipData, true);// 还原剪切板

			return NewImg;
		}
		#endregion

		#region 检测关闭
		/// <summary>
		/// Polls every 100 ms, so the window closes between 2.0 and 2.1 seconds after creation.
		/// Dispatcher.Invoke runs Close synchronously on the UI thread, and the loop then ends.
		/// </summary>
		private void CheckCloseFunc()
		{
			while (true)
			{
				if ((DateTime.Now - StartTime).TotalSeconds >= 2)
				{
					this.Dispatcher.Invoke(new Action(Close));
					break;
				}
				Thread.Sleep(100);
			}
		}
		#endregion

		#region INotifyPropertyChanged Members
		public event PropertyChangedEventHandler PropertyChanged;

		public void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
	}
}
