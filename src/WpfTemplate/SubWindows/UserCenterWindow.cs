/*
 * Opens the personal-centre page for the signed-in user in a hosted WinForms browser and lets that
 * page log the user out. On load the overlay is created, and a completion handler swaps the
 * loading text for the browser. The script bridge is then attached and the page is requested.
 * CallBack forwards a logout to the owning MainWindow.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Newtonsoft.Json;
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using WpfTemplate.SoftBox_Core;

namespace WpfTemplate.SubWindows
{
    /// <summary>
    /// UserCenterWindow.xaml 的交互逻辑
    /// </summary>
    public partial class UserCenterWindow : System.Windows.Window
    {
        private WebBrowserOverlay wbo;

        public System.Windows.Forms.WebBrowser fwb;

        private HtmlPublic htmlPublicObj;

        public UserCenterWindow(System.Windows.FrameworkElement placementTarget)
        {
            this.InitializeComponent();
            this.htmlPublicObj = new HtmlPublic(this);
            Window window = Window.GetWindow(placementTarget);
            this.Owner = window;
        }

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.wbo = new WebBrowserOverlay(this.BdBrowser);
            this.wbo._wb.ScrollBarsEnabled = false;
            this.wbo._wb.DocumentCompleted += (object so, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs se) =>
            {
                this.BdBrowser.Visibility = System.Windows.Visibility.Visible;
                this.txt_Loading.Visibility = System.Windows.Visibility.Hidden;
            };
            this.fwb = this.wbo.WebBrowser;
            this.fwb.ObjectForScripting = this.htmlPublicObj;
            // User name and password come from UserService and are escaped with EscapeDataString,
            // so characters such as slashes or spaces stay inside their own path segment.
            this.fwb.Navigate(new Uri("https://backend.example/index.php/soft/PersonalCenter/index/username/" + Uri.EscapeDataString(UserService.UserName)
                + "/password/" + Uri.EscapeDataString(UserService.UserPwd)));
        }

        public void CallBack()
        {
            // The cast throws InvalidCastException unless the owner set in the constructor is a
            // MainWindow.
            MainWindow mainWindow = (MainWindow)this.Owner;
            mainWindow.menuLogOut_Click(this, new RoutedEventArgs());
            // Logout runs on the owner first, then this window closes.
            this.Close();
        }

        private void btn_Close_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
    }
}
