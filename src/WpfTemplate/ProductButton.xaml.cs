/*
 * A user control that exposes a visibility and three images for its normal, mouse-over and pressed
 * states, and raises PropertyChanged whenever one of them is set. The constructor makes the
 * control its own DataContext, so bindings in its XAML read these properties directly and refresh
 * when they change.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;

namespace WpfTemplate
{
    public partial class ProductButton : UserControl,INotifyPropertyChanged
    {
        private System.Windows.Media.ImageSource _NormalImgae = null;
        private System.Windows.Media.ImageSource _MouseOverImage = null;
        private System.Windows.Media.ImageSource _PressedImage = null;
        /// <summary>
        /// Starts Hidden, so the element bound to IsJinduShow stays invisible until a caller sets
        /// the property.
        /// </summary>
        System.Windows.Visibility isJinduShow = System.Windows.Visibility.Hidden;
        public System.Windows.Visibility IsJinduShow
        {
            get { return this.isJinduShow; }
            set
            {
                this.isJinduShow = value;
                // The string must match the property name exactly, or bindings to the property do
                // not refresh.
                OnPropertyChanged("IsJinduShow");
            }
        }

        #region INotifyPropertyChanged 成员
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string propertyName)
        {
            // The event is null when nothing has subscribed, for example before any binding
            // attaches.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion


        #region 图片属性

       public System.Windows.Media.ImageSource NormalImgae
        {
            get { return _NormalImgae; }
            set
            {
                _NormalImgae = value;
                OnPropertyChanged("NormalImgae");
            }
        }
       public System.Windows.Media.ImageSource MouseOverImage
        {
            get { return _MouseOverImage; }
            set
            {
                _MouseOverImage = value;
                OnPropertyChanged("MouseOverImage");
            }
        }
       public System.Windows.Media.ImageSource PressedImage
        {
            get { return _PressedImage; }
            set
            {
                _PressedImage = value;
                OnPropertyChanged("PressedImage");
            }
        }

        #endregion

        public ProductButton()
        {
            this.InitializeComponent();

            // Using itself as DataContext lets XAML bindings without an explicit source resolve
            // these properties. Any DataContext inherited from a parent is overridden.
            this.DataContext = this;
        }
    }
}
