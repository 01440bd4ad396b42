/*
 * Collects credentials for a login through UserService and pre-fills them from the stored account
 * list that UserService loads. On success it hands control to a modal MainWindow. The constructor
 * fills the user-name combo box and the check boxes before Window_Loaded runs; Window_Loaded then
 * restores the password and may trigger auto-login, but only when the window was built with the
 * parameterless constructor. Selecting, typing or deleting an account in the combo box keeps the
 * password box and both check boxes in step with the matching stored entry. The remember-password
 * and auto-login choices are written back to UserService as the strings "true" or "false" before
 * SaveUserInfo is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Web;
using System.Threading;

using WpfTemplate;
using WpfTemplate.SubWindows;
using WpfTemplate.SoftBox_Core;


namespace WpfTemplate
{
    /// <summary>
    /// Login.xaml 的交互逻辑
    /// </summary>
    public partial class LoginWindow : Window
    {
        /// <summary>
        /// True when the window is built through the parameterless constructor. Window_Loaded
        /// auto-logs in only when this is true, so a window opened with a placement target never
        /// logs in on its own.
        /// </summary>
        bool Startnew;
        /// <summary>
        /// 点击显示登录界面带入
        /// </summary>
        /// <param name="placementTarget"></param>
        public LoginWindow(FrameworkElement placementTarget)
            : this()
        {
            // This runs after the parameterless constructor has set the flag to true, so it
            // overrides that value.
            this.Startnew = false;
        }
        /// <summary>
        /// 显示登录界面
        /// </summary>
        public LoginWindow()
        {
            InitializeComponent();
            this.Startnew = true;
            // Called after InitializeComponent because it writes to the named controls.
            UserInfo_init();
        }

        /// <summary>
        /// 窗体拖动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws InvalidOperationException if the left button is no longer
                // pressed, and the empty catch swallows that.
                this.DragMove();
            }
            catch
            {

            }
        }

        private void btn_Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btn_Login_Click(object sender, RoutedEventArgs e)
        {
            // Both checks return before User_Login, so the service is only called with a non-empty
            // name and password.
            if (txtUserName.Text == "")
            {
                MessageBox.Show("用户名不能为空！");
                return;
            }
            if (txtUserPwd.Password == "")
            {
                MessageBox.Show("密码不能为空！");
                return;
            }

            User_Login();
        }

        private void User_Login()
        {
            try
            {
                //判断线程
                if (Thread.CurrentThread != this.Dispatcher.Thread)
                {
                    // Re-enters this same method on the UI thread, since the controls read below
                    // may only be touched from it. The return stops the calling thread from also
                    // running the body.
                    this.Dispatcher.Invoke(new Action(User_Login));
                    return;
                }
                MainWindow main = new MainWindow();
                main.btn_Login.Content = " 登陆中 ";
                string res = UserService.Login(txtUserName.Text, txtUserPwd.Password);

                // The service reports success as the string "1"; any other string is shown to the
                // user as the error text.
                if (res == "1")
                {
                    UserService.UserName = txtUserName.Text;
                    UserService.UserPwd = txtUserPwd.Password;
                    // Stored as strings to match the == "true" comparisons in UserInfo_init and in
                    // the selection handler.
                    UserService.isSaveInfo = chkSavePwd.IsChecked == true ? "true" : "false";
                    UserService.isAutoLogin = chkAutoLogin.IsChecked == true ? "true" : "false";

                    main = new MainWindow();
                    main.btn_Login.Content = PublicFunction.getHello() + " " + txtUserName.Text + " ";
                    PublicFunction.SetSkin();
                    main.SoftButton_StatCheck();
                    //保存登录信息
                    UserService.SaveUserInfo();
                    // The login window is closed first and ShowDialog runs after it, so this
                    // method stays blocked until the main window is closed.
                    this.Close();

                    main.ShowDialog();
                }
                else
                {
                    MessageBox.Show(res);
                    //按钮文本恢复
                    main.btn_Login.Content = " 登陆 ";
                    //登录窗口显示
                    this.Show();
                }

            }
            catch (Exception ex)
            {
                // Any exception from the service or from creating the window is shown as a message
                // box instead of propagating.
                MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// 用户账号密码将填充
        /// </summary>
        private void UserInfo_init()
        {
            // Loads from storage only when no user name is held in memory yet, so a later login
            // window reuses the values already in UserService.
            if (string.IsNullOrEmpty(UserService.UserName))
            {
                UserService.GetUserInfo();
            }
            if (!string.IsNullOrEmpty(UserService.UserName))
            {
                txtUserName.Text = UserService.UserName;

                chkSavePwd.IsChecked = UserService.isSaveInfo == "true";
                chkAutoLogin.IsChecked = UserService.isAutoLogin == "true";
            }
            if (UserService.lstUserData != null)
            {
                //组合框数据绑定(倒序的副本, 保存的顺序不变)
                List<UserModel> lstShow = new List<UserModel>(UserService.lstUserData);
                // The copy is reversed for display, so the last saved entry appears first. For
                // example, a saved order of A, B, C shows as C, B, A.
                lstShow.Reverse();

                txtUserName.ItemsSource = lstShow;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The password is restored here rather than in UserInfo_init, and it comes from
            // UserService.UserPwd, the password loaded or last logged in with.
            if (chkSavePwd.IsChecked == true)
                txtUserPwd.Password = UserService.UserPwd;
            else txtUserPwd.Password = "";

            // Both the checked auto-login box and the parameterless constructor are needed. For
            // example, a window reopened through the placement-target constructor does not
            // auto-login even if the box is checked.
            if (chkAutoLogin.IsChecked == true && Startnew)
                User_Login();
        }

        /// <summary>
        /// 组合情确定选择项后 更新密码框与自动登录框数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtUserName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Matches stored entries by comparing each UserName with the selected item's
                // ToString. If SelectedItem is null, ToString throws and the empty catch leaves
                // the controls unchanged.
                var good = from user in UserService.lstUserData
                           where user.UserName == txtUserName.SelectedItem.ToString()
                           select new
                           {
                               UserName = user.UserName,
                               UserPwd = user.UserPwd,
                               isSaveInfo = user.isSaveInfo,
                               isAutoLogin = user.isAutoLogin
                           };
                // If several stored entries share the name, each one is applied in turn and the
                // last one wins.
                foreach (var item in good)
                {
                    chkSavePwd.IsChecked = item.isSaveInfo == "true";
                    chkAutoLogin.IsChecked = item.isAutoLogin == "true";

                    if (chkSavePwd.IsChecked == true)
                        txtUserPwd.Password = item.UserPwd;
                    else
                        txtUserPwd.Password = "";
                }
                Console.WriteLine(txtUserName.SelectedItem);
            }
            catch
            {
            }

        }

        private void RegLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Passing this window lets RegWindow use it as the owner it writes the registered name
            // back into.
            RegWindow regWind = new RegWindow(this);
            regWind.ShowDialog();
            return;
        }

        /// <summary>
        /// 忘记密码按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ForgetPwd_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Hands the typed name to the recovery window.
            FindBackPwdWindow winFindBackPwd = new FindBackPwdWindow(txtUserName.Text);
            winFindBackPwd.ShowDialog();
            return;
        }


        /// <summary>
        /// 登录界面
        ///实现功能为当清除文本框时将保存的用户账号密码信息给清楚掉
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            if (UserService.lstUserData != null)
            {
                // When the text changes to a name that is not in the list, the password and both
                // check boxes are reset, so saved credentials are not shown against another name.
                if (!UserService.lstUserData.Any(c => c.UserName == txtUserName.Text))
                {
                    chkSavePwd.IsChecked = false;
                    chkAutoLogin.IsChecked = false;
                    txtUserPwd.Password = "";
                }
            }
            Console.WriteLine("comboBoxTextChanged");
        }



        /// <summary>
        /// 点击交叉图标删除账号密码信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_dele_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Border btn_sender = sender as Border;
                // The delete icon is a Border inside each item's template, so its DataContext is
                // that row's UserModel.
                UserModel user = (UserModel)btn_sender.DataContext;

                // Removes the entry from UserService's in-memory list. Nothing here calls
                // SaveUserInfo, so stored data changes only when a later successful login saves.
                UserService.lstUserData.Remove(user);

                txtUserName.Items.Refresh();
            }
            catch
            {
            }
        }
    }
}
