/*
 * Shows the first pop-up announcement from PublicVariablesService in a small window placed at the
 * bottom-right of the work area, and closes it after about thirty seconds. A background thread
 * checks the time elapsed since StartTime every two seconds and marshals Close to the UI thread
 * through the Dispatcher. Hovering turns the text blue and restores the saved brush on leave.
 * Clicking opens the announcement's Url, but only when it parses as an absolute http or https
 * address.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using WpfTemplate.SoftBox_Core;


namespace WpfTemplate
{
    /// <summary>
    /// PopAnnounc.xaml 的交互逻辑
    /// </summary>
    public partial class PopAnnounc : Window
    {
        /// <summary>
        /// Set when the window is constructed, so the thirty-second limit counts from creation
        /// rather than from when the window is shown.
        /// </summary>
        DateTime StartTime = DateTime.Now;
        
        public PopAnnounc()
        {
            InitializeComponent();

            //检测关闭时间的进程
            Thread thrClose = new Thread(CheckCloseFunc);
            thrClose.ApartmentState = ApartmentState.STA;
            // Background, so the polling thread does not keep the process alive once the
            // foreground threads end.
            thrClose.IsBackground = true;
            thrClose.Name = "弹窗关闭检测线程";
            thrClose.Start();


            if (PublicVariablesService.Announces_Pop != null 
                && PublicVariablesService.Announces_Pop.Count > 0)
            {
                PopAnnounc_text.Text = PublicVariablesService.Announces_Pop[0].Context;
                PopAnnounc_text.Tag = PublicVariablesService.Announces_Pop[0].Url;
            }
            else
            {
                this.Close();
            }
            
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
        
        void CheckCloseFunc()
        {
            while (true)
            {
                // The check runs every two seconds, so the close happens between 30 and 32 seconds
                // after StartTime.
                if ((DateTime.Now - StartTime).TotalSeconds >= 30)
                {
                    this.Dispatcher.Invoke(new Action(this.Close));
                    break;
                }
                //sleep
                Thread.Sleep(1000 * 2);
            }
            
        }

        private void btn_Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //工作区以与窗口相同的设备无关单位计
            Rect WorkingArea = SystemParameters.WorkArea;

            // Work-area height minus window height puts the bottom edge on the work area's height.
            // For example, a 1040-high area and a 200-high window give Top 840. Left leaves a
            // 15-unit gap from the right edge.
            this.Top = WorkingArea.Height - this.Height;
            this.Left = WorkingArea.Width - this.Width - 15;
        }

        Brush AnnForeGround;
        private void PopAnnounc_text_MouseEnter(object sender, MouseEventArgs e)
        {
            //鼠标悬浮情况 文字改变
            AnnForeGround = PopAnnounc_text.Foreground;
            // The previous brush was saved just above, so MouseLeave can put it back.
            PopAnnounc_text.Foreground = new SolidColorBrush(Colors.Blue);
        }

        private void PopAnnounc_text_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Uri link;
                // Tag holds the Url set in the constructor. If Tag is null, ToString throws and
                // the catch ignores the click.
                if (Uri.TryCreate(PopAnnounc_text.Tag.ToString(), UriKind.Absolute, out link)
                    && (link.Scheme == Uri.UriSchemeHttp || link.Scheme == Uri.UriSchemeHttps))
                {
                    System.Diagnostics.Process.Start(link.AbsoluteUri);
                }
            }
            catch
            {
            }
        }

        private void PopAnnounc_text_MouseLeave(object sender, MouseEventArgs e)
        {
            PopAnnounc_text.Foreground = AnnForeGround;
        }
    }
}
