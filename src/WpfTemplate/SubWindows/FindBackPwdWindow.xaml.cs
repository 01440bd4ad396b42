/*
 * Shows a password-recovery web page for the given username inside a hosted WinForms WebBrowser.
 * An HtmlPublic bound to this window is set as the page's script object. When the page calls its
 * SendMail, that method casts its owner to this window and calls CallBack, which closes the
 * window.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace WpfTemplate.SubWindows
{
	/// <summary>
	/// FindBackPwdWindow.xaml 的交互逻辑
	/// </summary>
	public partial class FindBackPwdWindow
	{
		public System.Windows.Forms.WebBrowser fwb;
		private string username;
		private WebBrowserOverlay wbo;
		private HtmlPublic htmlPublicObj;
		public FindBackPwdWindow(string username)
		{
			InitializeComponent();
			this.username = username;
			// This is created with this window as its placement target, so HtmlPublic's SendMail
			// casts its owner to FindBackPwdWindow.
			htmlPublicObj = new HtmlPublic(this);
		}

		private void btn_Close_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}
		private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			DragMove();
		}
		public void CallBack()
		{
			Close();
		}
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{


			wbo = new WebBrowserOverlay(BdBrowser);
			// Scroll bars are turned off on the hosted browser.
			wbo._wb.ScrollBarsEnabled = false;

			wbo._wb.DocumentCompleted += delegate (object so, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs se)
			{
				BdBrowser.Visibility = Visibility.Visible;
				txt_Loading.Visibility = Visibility.Hidden;

			};
			fwb = wbo.WebBrowser;
			// The script object is set before Navigate, so the page can call it as soon as it
			// loads.
			fwb.ObjectForScripting = htmlPublicObj;
			// The username is escaped because it becomes a path segment of the URL.
			fwb.Navigate(new Uri("https://admin.example/index.php/soft/Register/email/username/" + Uri.EscapeDataString(username)));
			// Unlike the complaint window, the browser area is shown at once. The loading text
			// stays until DocumentCompleted hides it.
			BdBrowser.Visibility = Visibility.Visible;

		}

	}
}
