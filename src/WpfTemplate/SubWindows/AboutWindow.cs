/*
 * Shows the program version and closes from either button. A left mouse press anywhere drags the
 * window.
 */
namespace WpfTemplate.SubWindows
{
	/// <summary>
	/// AboutWindow.xaml 的交互逻辑
	/// </summary>
	public partial class AboutWindow
	{
		public AboutWindow()
		{
			InitializeComponent();
            // "f1" gives one decimal place, so a version of 3 displays as "版本：V 3.0 ".
            this.txt_Verion.Text = "版本：V " + SoftBox_Core.PublicVariablesService.SoftVersion.ToString("f1") + " ";
		}
		private void btn_Ok_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Close();
		}
		private void btn_Close_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Close();
		}
		private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			DragMove();
		}
	}
}
