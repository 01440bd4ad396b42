/*
 * Shows the disclaimer text and closes from either button. A left mouse press drags the window.
 */
namespace WpfTemplate.SubWindows
{
	/// <summary>
	/// DisclaimerWindow.xaml 的交互逻辑
	/// </summary>
	public partial class DisclaimerWindow
	{
		public DisclaimerWindow()
		{
			InitializeComponent();
		}

		private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			DragMove();
		}

		private void btn_Close_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Close();
		}

		private void btn_Ok_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Close();
		}
	}
}
