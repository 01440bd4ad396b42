/*
 * Hosts a Windows Forms browser over a WPF element to show the registration web page. The page can
 * call back into the app through an HtmlPublic object, which is set as the browser's script
 * object. When the page reports a new account through RegCallBack, the user name is written into
 * the login window that opened this one, and this window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
 
using System.Windows.Forms;

using WpfTemplate;

namespace WpfTemplate.SubWindows
{
    /// <summary>
    /// RegWindow.xaml 的交互逻辑
    /// </summary>
    public partial class RegWindow : Window
    {
        Window owner = new Window();

        HtmlPublic htmlPublicObj;
        public System.Windows.Forms.WebBrowser fwb;
        WebBrowserOverlay wbo;
        public RegWindow(FrameworkElement placementTarget)
        {
            InitializeComponent();
            //注册部分

            htmlPublicObj = new HtmlPublic(this);

            // The placement target must sit inside a LoginWindow, because RegCallBack casts this
            // owner to LoginWindow.
            owner = Window.GetWindow(placementTarget);         

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            wbo = new WebBrowserOverlay(BdBrowser);
            wbo._wb.ScrollBarsEnabled = false;

            // The loading text is hidden, and the browser shown, once the page has finished
            // loading.
            wbo._wb.DocumentCompleted += (so, se) =>
            {
                BdBrowser.Visibility = Visibility.Visible;
                txt_Loading.Visibility = Visibility.Hidden;
            };
            fwb = wbo.WebBrowser;//可操作的Browser

            // Set before Navigate so the page's script can reach htmlPublicObj as soon as it runs.
            fwb.ObjectForScripting = htmlPublicObj;
            fwb.Navigate(new Uri("https://register.example/index.php/soft/Register/index/agentid/YOUR_AGENT_ID"));

            BdBrowser.Visibility = Visibility.Visible;//网页是否显示隐藏掉
            
        }

        /// <summary>
        /// 注册登录调用
        /// </summary>
        /// <param name="username"></param>
        public void RegCallBack(string username)
        {
            LoginWindow mywindow = (LoginWindow)owner;
            mywindow.txtUserName.Text = username;
            // The password box is cleared so the user types the password they just registered.
            mywindow.txtUserPwd.Password = "";

            this.Close();
        }
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void btn_Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
