/*
 * Shows a WinForms WebBrowser over a WPF element. The browser fills a borderless form owned by the
 * element's window. The form is shown at once and follows the element on screen. Moves, layout
 * updates and visibility changes of the window or element each call Follow, which matches the
 * form's visibility, position and size.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Media;

namespace WpfTemplate
{
    /// <summary>
    /// 在WPF的Border上覆盖一个WinForms的WebBrowser:
    /// 浏览器放在一个无边框的窗体里, 窗体的位置、大小和可见性跟随Border(切换选项卡时也一样)
    /// </summary>
    public class WebBrowserOverlay
    {
        private readonly FrameworkElement _placementTarget;
        private readonly Window _owner;
        private readonly Form _form = new Form();
        public readonly System.Windows.Forms.WebBrowser _wb = new System.Windows.Forms.WebBrowser();

        public System.Windows.Forms.WebBrowser WebBrowser
        {
            get { return _wb; }
        }

        public WebBrowserOverlay(FrameworkElement placementTarget)
        {
            _placementTarget = placementTarget;
            // The element must already be inside a window, because the owner handle and
            // PresentationSource come from that window.
            _owner = Window.GetWindow(placementTarget);

            _form.FormBorderStyle = FormBorderStyle.None;
            _form.ShowInTaskbar = false;
            _form.StartPosition = FormStartPosition.Manual;
            _wb.Dock = DockStyle.Fill;
            _form.Controls.Add(_wb);

            _owner.LocationChanged += delegate { Follow(); };
            // Closing the form with its window keeps the browser from outliving it.
            _owner.Closed += delegate { _form.Close(); };
            _placementTarget.LayoutUpdated += delegate { Follow(); };
            _placementTarget.IsVisibleChanged += delegate { Follow(); };

            // Showing the form as owned by the WPF window's handle keeps it above that window.
            _form.Show(new OwnerHandle(new WindowInteropHelper(_owner).Handle));
            Follow();
        }

        /// <summary>
        /// 把窗体移到Border在屏幕上的位置, Border不可见时隐藏窗体
        /// </summary>
        private void Follow()
        {
            // Visibility is matched first, so a hidden element hides the form and nothing is
            // moved.
            _form.Visible = _placementTarget.IsVisible;
            HwndSource source = PresentationSource.FromVisual(_owner) as HwndSource;
            if (!_form.Visible || source == null)
                return;
            // Converts WPF units to device pixels; at 144 DPI the factor is 1.5, so a 200 by 100
            // element becomes 300 by 150 pixels.
            Matrix toDevice = source.CompositionTarget.TransformToDevice;
            Win32.POINT location = new Win32.POINT(toDevice.Transform(_placementTarget.TranslatePoint(new Point(), _owner)));
            Win32.POINT size = new Win32.POINT(toDevice.Transform(new Point(_placementTarget.ActualWidth, _placementTarget.ActualHeight)));
            // The element's offset is relative to the window, so it is turned into screen
            // coordinates before the borderless form is moved and sized.
            Win32.ClientToScreen(source.Handle, ref location);
            Win32.MoveWindow(_form.Handle, location.X, location.Y, size.X, size.Y, true);
        }

        private class OwnerHandle : System.Windows.Forms.IWin32Window
        {
            public OwnerHandle(IntPtr handle)
            {
                Handle = handle;
            }

            public IntPtr Handle { get; private set; }
        }
    }
}
