/*
 * Lets the user pick an application skin. Hovering a colour button previews its resource
 * dictionary, and clicking commits it and closes the window. Previews go through ChangeSkin and
 * replace the first merged dictionary of the application resources. MainSkin keeps the committed
 * dictionary, which the mouse-leave handler puts back. Each click handler stores a new dictionary
 * for the chosen file in MainSkin and records the same path in UserService.UserTheme. Loading
 * positions the window against its owner, so the constructor needs a target that sits inside a
 * window.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Newtonsoft.Json;
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using WpfTemplate.SoftBox_Core;

namespace WpfTemplate
{
    /// <summary>
    /// SkinWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SkinWindow : System.Windows.Window
    {
        /// <summary>
        /// Committed skin dictionary. It starts as the one active when the window opened, and a
        /// preview is rolled back to it.
        /// </summary>
        private System.Windows.ResourceDictionary MainSkin;

        public SkinWindow(System.Windows.FrameworkElement placementTarget)
        {
            this.InitializeComponent();
            // If placementTarget is not inside a window, GetWindow returns null and Owner stays
            // unset, which makes Window_Loaded fail when it reads Owner.
            Window window = Window.GetWindow(placementTarget);
            this.Owner = window;
            // Index 0 is treated as the skin slot throughout; an application with no merged
            // dictionaries makes this throw ArgumentOutOfRangeException.
            this.MainSkin = System.Windows.Application.Current.Resources.MergedDictionaries[0];
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void ChangeSkin(string SkinPath)
        {
            // Replacing the slot rather than editing it lets resources looked up dynamically
            // refresh across the application at once; the path is resolved as a relative Uri.
            System.Windows.Application.Current.Resources.MergedDictionaries[0] = new System.Windows.ResourceDictionary()
            {
                Source = new System.Uri(SkinPath, System.UriKind.Relative)
            };
        }

        private void btn_Close_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            base.Close();
        }

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Places the window near the owner's right edge: with owner Left 100, owner Width 800
            // and this Width 300, Left is 100 + 800 - 300 - 105 = 495, and Top sits 25 below the
            // owner's top.
            this.Left = this.Owner.Left + this.Owner.Width - this.Width - 105.0;
            this.Top = this.Owner.Top + 25.0;
        }

        private void btn_skin_hei_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The click does not write the merged dictionary itself, so the skin on screen stays
            // the one applied by the hover preview. MainSkin takes a fresh dictionary for the same
            // file, so a later restore keeps this choice.
            this.MainSkin = new System.Windows.ResourceDictionary()
            {
                Source = new System.Uri("skin\\BackgrondStyle_Black.xaml", UriKind.Relative)
            };
            // UserTheme receives the same relative path as the dictionary above, keeping the
            // recorded theme and MainSkin in step.
            WpfTemplate.SoftBox_Core.UserService.UserTheme = "skin\\BackgrondStyle_Black.xaml";
            base.Close();
        }

        private void btn_Blue_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.MainSkin = new System.Windows.ResourceDictionary()
            {
                Source = new System.Uri("skin\\BackgrondStyle_Blue.xaml", UriKind.Relative)
            };
            WpfTemplate.SoftBox_Core.UserService.UserTheme = "skin\\BackgrondStyle_Blue.xaml";
            base.Close();
        }

        private void btn_Green_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.MainSkin = new System.Windows.ResourceDictionary()
            {
                Source = new System.Uri("skin\\BackgrondStyle_Green.xaml", System.UriKind.Relative)
            };
            WpfTemplate.SoftBox_Core.UserService.UserTheme = "skin\\BackgrondStyle_Green.xaml";
            base.Close();
        }

        private void btn_Pink_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.MainSkin = new System.Windows.ResourceDictionary()
            {
                Source = new System.Uri("skin\\BackgrondStyle_Pink.xaml", System.UriKind.Relative)
            };
            WpfTemplate.SoftBox_Core.UserService.UserTheme = "skin\\BackgrondStyle_Pink.xaml";
            base.Close();
        }

        private void btn_Purple_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.MainSkin = new System.Windows.ResourceDictionary()
            {
                Source = new System.Uri("skin\\BackgrondStyle_Purple.xaml", System.UriKind.Relative)
            };
            WpfTemplate.SoftBox_Core.UserService.UserTheme = "skin\\BackgrondStyle_Purple.xaml";
            base.Close();
        }

        private void btn_Red_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.MainSkin = new System.Windows.ResourceDictionary()
            {
                Source = new System.Uri("skin\\BackgrondStyle_Red.xaml", System.UriKind.Relative)
            };
            WpfTemplate.SoftBox_Core.UserService.UserTheme = "skin\\BackgrondStyle_Red.xaml";
            base.Close();
        }

        private void btn_Green_MouseEnter(object sender, MouseEventArgs e)
        {
            this.ChangeSkin("skin\\BackgrondStyle_Green.xaml");
        }

        private void btn_Pink_MouseEnter(object sender, MouseEventArgs e)
        {
            this.ChangeSkin("skin\\BackgrondStyle_Pink.xaml");
        }

        private void btn_Purple_MouseEnter(object sender, MouseEventArgs e)
        {
            this.ChangeSkin("skin\\BackgrondStyle_Purple.xaml");
        }

        private void btn_Red_MouseEnter(object sender, MouseEventArgs e)
        {
            this.ChangeSkin("skin\\BackgrondStyle_Red.xaml");
        }

        private void btn_Black_MouseEnter(object sender, MouseEventArgs e)
        {
            this.ChangeSkin("skin\\BackgrondStyle_Black.xaml");
        }

        private void btn_Blue_MouseEnter(object sender, MouseEventArgs e)
        {
            this.ChangeSkin("skin\\BackgrondStyle_Blue.xaml");
        }

        private void btn_Blue_MouseLeave(object sender, MouseEventArgs e)
        {
            // Undoes a preview by putting back MainSkin, which is either the skin from opening
            // time or the last one clicked.
            System.Windows.Application.Current.Resources.MergedDictionaries[0] = this.MainSkin;
        }
    }
}
