/*
 * Hosts a WinForms WebBrowser over the BdBrowser area through WebBrowserOverlay and opens the
 * complaint page. The loading text is replaced by the browser once a document finishes loading.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace WpfTemplate.SubWindows
{
	/// <summary>
	/// ComplaintsWindow.xaml 的交互逻辑
	/// </summary>
	public partial class ComplaintsWindow
	{
		public System.Windows.Forms.WebBrowser fwb;
		private WebBrowserOverlay wbo;
		public ComplaintsWindow()
		{
			InitializeComponent();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			wbo = new WebBrowserOverlay(BdBrowser);
			// DocumentCompleted can fire more than once, and the handler only sets visibility, so
			// repeated calls are harmless.
			wbo._wb.DocumentCompleted += delegate (object so, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs se)
			{
				BdBrowser.Visibility = Visibility.Visible;
				txt_Loading.Visibility = Visibility.Hidden;
			};

			// fwb is kept public so other code can reach the hosted browser after Loaded has run.
			fwb = wbo.WebBrowser;
			fwb.Navigate(new Uri("http://admin.example/index.php/admin/Complain/addComplain/softid/box2"));

		}
		private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			DragMove();
		}

		private void btn_Close_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Close();
		}

		private void WbBrowser_Navigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
		{

		}

	}
}
