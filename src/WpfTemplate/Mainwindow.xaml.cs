/*
 * Builds the main window's row of software tiles in ProductFrame, one per installed software id,
 * and runs each tile's download, update, run, repair, cancel and uninstall actions through
 * SoftService objects. Each tile's Tag holds its softid, and the same id keys dicButton and
 * dicSoftService, which the handlers add to and remove from together. HadSoft carries the
 * installed ids as a comma list that is sent to the embedded web pages. Callbacks that may arrive
 * on other threads (update check, download completion, announcement rotation) re-invoke themselves
 * on the UI thread before touching controls. Download progress is written to saveprecent.cfg on
 * close and read back when tiles are refreshed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WpfTemplate.SoftBox_Core;
using SoftBox.Core.Product;
using System.Windows.Forms.Integration;
using System.Windows.Media.Animation;
using WpfTemplate.SubWindows;
using RWXComLibrary.Service;

namespace WpfTemplate
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// 已安装软件的ID集合
        /// </summary>
        public string HadSoft = "";
        /// <summary>
        /// webBrowser控件承载体
        /// </summary>
        private WebBrowserOverlay wbo;
        /// <summary>
        /// 缓存webBrowser控件
        /// </summary>
        public System.Windows.Forms.WebBrowser fwb;

        /// <summary>
        /// webBrowser1控件承载体
        /// </summary>
        WebBrowserOverlay wbo1;
        /// <summary>
        /// 缓存webBrowser1控件
        /// </summary>
        public System.Windows.Forms.WebBrowser fwb1;
        /// <summary>
        /// webBrowser2控件承载体
        /// </summary>
        WebBrowserOverlay wbo2;
        /// <summary>
        /// 缓存webBrowser2控件
        /// </summary>
        public System.Windows.Forms.WebBrowser fwb2;
        /// <summary>
        /// webBrowser_mysoft控件承载体
        /// </summary>
        WebBrowserOverlay wbo_mysoft;
        /// <summary>
        /// 缓存webBrowser_mysoft控件
        /// </summary>
        public System.Windows.Forms.WebBrowser fwb_mysoft;
        /// <summary>
        /// 给页面执行Jscript脚本的对象
        /// </summary>
        private HtmlPublic htmlPublicObj;
        /// <summary>
        /// 一个按钮，给检查软件更新函数 反向更新TabItem的显示
        /// </summary>
        private Button tempButton;
        /// <summary>
        /// “软件添加”按钮，添加完软件后，会被重新添加到最后
        /// </summary>
        private Button AddButton;
        /// <summary>
        /// 按钮  和  softservice信息类的字典
        /// </summary>
        private Dictionary<int, Button> dicButton = new Dictionary<int, Button>();
        /// <summary>
        /// 软件ID 和 SoftService信息的字典
        /// </summary>
        private Dictionary<int, SoftService> dicSoftService = new Dictionary<int, SoftService>();
        /// <summary>
        /// 弹公告窗口
        /// </summary>
        private PopAnnounc popannounc;
        /// <summary>
        /// 皮肤窗口
        /// </summary>
        private SkinWindow sw;
        /// <summary>
        /// 主构造函数
        /// </summary>
        public MainWindow()
        {
            // InitializeComponent must run first, because the lines below write to named XAML
            // elements such as txt_Title and lab_Verion.
            InitializeComponent();
            //应用标题
            txt_Title.Text = PublicVariablesService.Title ?? "快推宝";

            // One HtmlPublic instance, built with this window, is later set as ObjectForScripting
            // on all four embedded browsers in Window_Loaded, so script in every page calls into
            // the same object.
            htmlPublicObj = new HtmlPublic(this);

            // The "f1" format gives one decimal place, so a version of 2 shows as "2.0".
            lab_Verion.Content = "版本：V " + PublicVariablesService.SoftVersion.ToString("f1") + " " ;
            // 程序标题
            this.Title = PublicVariablesService.Title ?? "快推宝";

            // The agent id is derived from the stored user name here, before Window_Loaded builds
            // the page address and the customer-service lookup that include it.
            PublicVariablesService.Agentid = PublicFunction.getAgentid(UserService.UserName);
            
            TabItem_init();
        }
        /// <summary>
        /// TabItem初始化
        /// </summary>
        private void TabItem_init()
        {
            // Tabs are placed by hand: the first visible tab starts 220 pixels from the left and
            // each following one is 99 pixels further along.
            int left = 220;
            List<TabItem> tabItems = new List<TabItem>()
            {
                tab_Yingxiaosoft,
                tab_Yingxiaoxitong,
                tab_Yingxiaofangan,
                tab_Mysoft,
                tab_Website,
            };

            // When isKutuibao() is false, this tab is dropped from the list before margins are
            // assigned, so the remaining tabs close up instead of leaving a gap. For example,
            // tab_Mysoft then gets index 2 and a left margin of 220 + 198 = 418 instead of 517.
            // The dropped tab is hidden, and its margin is left unchanged.
            if (!PublicFunction.isKutuibao())
            {
                tabItems.Remove(tab_Yingxiaoxitong);
                tab_Yingxiaoxitong.Visibility = Visibility.Hidden;
            }
            // Five margins cover the longest possible list. The loop reads only as many as there
            // are tabs, so with four tabs the last entry is unused.
            List<Thickness> margins = new List<Thickness>
            {

                new Thickness(left,5,0,0),
                new Thickness(left + 99,5,0,0),
                new Thickness(left + 99 * 2,5,0,0),
                new Thickness(left + 99 * 3,5,0,0),
                new Thickness(left + 99 * 4,5,0,0),

            };
            for (int i = 0; i < tabItems.Count; i++)
            {
                tabItems[i].Margin = margins[i];
            }
        }
        /// <summary>
        /// 窗口拖动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //拖动窗口就关闭 皮肤窗口
            if (sw != null)
            {
                // Any open skin window is closed and sw is cleared before the drag begins, so
                // btn_Skin_Click will create a new one next time.
                sw.Close();
                sw = null;
            }
            this.DragMove();
        }
        /// <summary>
        /// 右上角    菜单按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Menu_Click(object sender, RoutedEventArgs e)
        {
            Menu.IsOpen = true;
        }
        /// <summary>
        /// 右上角    按钮   - 关闭程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 右上角    按钮 - 最小化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Min_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// 软件按钮状态检查
        /// </summary>
        public void SoftButton_StatCheck()
        {

            // Refreshes the purchase badges of every tile from UserService.lstProductInfo and
            // rebinds each button; it runs after login, logout and each finished download. Each
            // tile looks up products whose sSoftId string equals its SoftService.SoftId. If
            // several match, the last one decides; if none match, the badges keep their previous
            // values.
            foreach (int softid in dicSoftService.Keys)
            {

                // With no product list (for example after menuLogOut_Click sets it to null), only
                // IsFree is hidden, and IsGoumai keeps whatever it was.
                if (UserService.lstProductInfo != null)
                {
                    IEnumerable<UserService.SoftInfo> temp = from soft in UserService.lstProductInfo
                                                 where soft.sSoftId == dicSoftService[softid].SoftId.ToString()
                                                 select soft;

                    var query = from soft in temp
                                select new { isOpen = soft.isOpen };
                    foreach (var item in query)
                    {
                        // An open product shows IsGoumai and hides IsFree, and a closed one does
                        // the reverse, so exactly one of the two is visible after a match.
                        dicSoftService[softid].IsGoumai = item.isOpen ? Visibility.Visible : Visibility.Hidden;
                        dicSoftService[softid].IsFree = item.isOpen ? Visibility.Hidden : Visibility.Visible;
                    }
                }
                else
                    dicSoftService[softid].IsFree = Visibility.Hidden;

                // Both dictionaries are always filled and emptied together, so the button for this
                // key exists. Assigning the dictionary's SoftService here also replaces any object
                // that menuRepair_Click bound to the tile.
                dicButton[softid].DataContext = dicSoftService[softid];
            }
        }
        #region 驱软件图标 更新需要的方法和委托
        /// <summary>
        /// 检查更新完成后，显示更新状态
        /// </summary>
        /// <param name="btn"></param>
        /// <param name="isUpdate"></param>
        private void UpdateStatShow(object btn, bool isUpdate)
        {
            // Update checks run on the thread started in ProductAdd, so this callback re-enters
            // itself on the UI thread with Dispatcher.Invoke. The worker waits until that call
            // finishes, and the rest of the method runs only on the UI thread.
            if (Thread.CurrentThread != this.Dispatcher.Thread)
            {
                this.Dispatcher.Invoke(new Action<object, bool>(UpdateStatShow), btn, isUpdate);
                return;
            }
            // The btn argument is the boxed softid, not a Button. It is unboxed to int and
            // compared with the string form of each tile's Tag.
            Button button = new Button();
            int softid = (int)btn;
            //找到对应的软件图标
            foreach (object _button in ProductFrame.Children)
            {
                if (_button is Button)
                {
                    button = (Button)_button;
                    // The add-software tile has no Tag, so the null check skips it.
                    if (button.Tag != null && button.Tag.ToString() == softid.ToString())
                    {
                        // Uses the same badge rule as SoftButton_StatCheck, applied to this one
                        // id.
                        if (UserService.lstProductInfo != null)
                        {
                            IEnumerable<UserService.SoftInfo> temp = from soft in UserService.lstProductInfo
                                                         where soft.sSoftId == softid.ToString()
                                                         select soft;

                            var query = from soft in temp
                                        select new { isOpen = soft.isOpen };
                            foreach (var item in query)
                            {
                                dicSoftService[softid].IsGoumai = item.isOpen ? Visibility.Visible : Visibility.Hidden;
                                dicSoftService[softid].IsFree = item.isOpen ? Visibility.Hidden : Visibility.Visible;
                            }
                        }

                        //首先检查要显示的按钮是否是断点续传或者下载的未完成的
                        List<SaveJindu> savejindulist = ConfigXML.Deserialize<List<SaveJindu>>(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "saveprecent.cfg"));

                        //显示已下载的软件进度条
                        if (savejindulist != null)
                        {
                            foreach (var item in savejindulist)
                            {
                                // Only a partly finished download, strictly between 0 and 100
                                // percent, puts the tile into the CanCountinue state. A saved 45
                                // shows the progress bar at 45 and hides the update badge, while 0
                                // or 100 leave the tile unchanged.
                                if (item.Precent != 0 && item.Precent != 100 && item.Softid == softid)
                                {
                                    dicSoftService[softid].CompletePrecent = item.Precent;
                                    dicSoftService[softid].isJinduShow = Visibility.Visible;
                                    dicSoftService[softid].BtnStat = enmBtnSta.CanCountinue;
                                    //如果显示继续按钮则不显示更新
                                    dicSoftService[softid].IsUpdate = Visibility.Hidden;
                                }
                            }
                        }

                        //再设置是否显示更新按钮
                        if (dicSoftService[softid].BtnStat != enmBtnSta.CanCountinue)
                        {
                            dicSoftService[softid].IsUpdate = isUpdate ? Visibility.Visible : Visibility.Hidden;
                        }
                        button.DataContext = dicSoftService[softid];
                    }
                }
            }
        }
        #endregion 远程更新需要的方法和委托

        /// <summary>
        /// 无进度条的软件添加【添加软件指令】
        /// </summary>
        /// <param name="softid"></param>
        /// <param name="AddMode"></param>
        public void ProductAdd(int softid, enmProductAddMode AddMode)
        {
            // Passes a progress of 0; that value is read only in Countinue mode.
            ProductAdd(softid, AddMode, 0);
        }
        /// <summary>
        /// 后台按钮   鼠标移到上面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_MouseOver(object sender, RoutedEventArgs e)
        {
            // The Tag was set to the softid in ProductAdd, and the add tile never gets these hover
            // handlers, so every sender here has a numeric Tag.
            Button tempb = sender as Button;
            int softid = Convert.ToInt32(tempb.Tag.ToString());

            // Hovering a paused download swaps the progress bar for the continue indicator, and
            // button_MouseLeave swaps them back. Tiles in any other state are left unchanged.
            if (dicSoftService[softid].BtnStat == enmBtnSta.CanCountinue)
            {
                dicSoftService[softid].isJinduShow = Visibility.Hidden;
                dicSoftService[softid].IsCountinue = Visibility.Visible;
            }
        }
        /// <summary>
        /// 后台按钮  鼠标移开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_MouseLeave(object sender, RoutedEventArgs e)
        {
            Button tempb = sender as Button;
            int softid = Convert.ToInt32(tempb.Tag.ToString());
            if (dicSoftService[softid].BtnStat == enmBtnSta.CanCountinue)
            {
                dicSoftService[softid].isJinduShow = Visibility.Visible;
                dicSoftService[softid].IsCountinue = Visibility.Hidden;
            }
        }

        /// <summary>
        /// 有进度条的软件添加
        /// </summary>
        public void ProductAdd(int softid, enmProductAddMode AddMode, int jindu)
        {
            // A softid of 0 is ignored, so no tile and no dictionary entry is created for it.
            if (softid == 0)
                return;
            #region 添加
            //添加按钮模板
            Style mystyle = (Style)FindResource("Buttonlist");
            Button newButton = new Button();
            SoftService SoftobjSmall = new SoftService(softid, softid);
            //检查下载
            if (AddMode == enmProductAddMode.Setup)
            {
                // In Setup mode, the update check starts on its own thread before the icon is
                // validated and before the tile is added. Its result comes back through
                // UpdateStatShow.
                SoftobjSmall.ReturnCheckUpdate += new TReturnCheckUpdate(this.UpdateStatShow);
                Thread thr = new Thread(SoftobjSmall.Check_Update);
                thr.Start();
            }
            // An empty icon path aborts with a message box. No tile is created and neither
            // dictionary gets an entry, although in Setup mode the update-check thread has already
            // started.
            if (SoftobjSmall.SoftImagePath == "")
            {
                System.Windows.MessageBox.Show("安装失败！软件图标地址未找到！");
                return;
            }
            ImageBrush imgSmall = new ImageBrush()
            {
                ImageSource = new BitmapImage(new Uri(SoftobjSmall.SoftImagePath, UriKind.Relative)),
                Stretch = Stretch.Uniform
            };

            // Every tile is 110 wide, uses the Buttonlist style, shows the icon as a uniformly
            // stretched background and takes its caption from SoftName.
            newButton = new Button()
            {
                Content = SoftobjSmall.SoftName,
                Style = mystyle,
                Width = 110,
                Background = imgSmall,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,

            };
            // Left click, right click and hover all rely on the Tag set below.
            // ProductButton_MouseLeft later repeats the DownloadComplete subscription with a
            // remove-then-add, so clicks do not stack extra subscriptions.
            newButton.Click += new RoutedEventHandler(ProductButton_MouseLeft);
            newButton.MouseRightButtonDown += new MouseButtonEventHandler(ProductButton_MouseRight);
            newButton.MouseEnter += new MouseEventHandler(this.button_MouseOver);
            newButton.MouseLeave += new MouseEventHandler(this.button_MouseLeave);

            SoftobjSmall.DownloadComplete += new TComplete(dele_DownloadComplete);
            newButton.DataContext = SoftobjSmall;
            // The Tag holds the softid as a boxed int; every click, hover and menu handler
            // converts it back to find the dictionary entries.
            newButton.Tag = softid;
            ProductFrame.Children.Add(newButton);
            #endregion
            //下载
            if (AddMode == enmProductAddMode.Setup)
            {
                //新下载的软件 不显示 更新
                SoftobjSmall.IsUpdate = Visibility.Hidden;
                // HadSoft always gets a leading comma here, so an empty list becomes ",9" and
                // "3,7" becomes "3,7,9".
                HadSoft = HadSoft + "," + softid;
                SoftobjSmall.Soft_Download(newButton);
                // Removing and re-adding AddButton moves the add-software tile behind the new one,
                // so it stays last. Add mode skips this, because Softbutton_init creates the add
                // tile only after all installed tiles.
                ProductFrame.Children.Remove(AddButton);
                ProductFrame.Children.Add(AddButton);
            }
            //如果添加属性选择的是继续下载
            if (AddMode == enmProductAddMode.Countinue)
            {
                // Continue mode restores the saved percentage and shows both the progress bar and
                // the continue indicator, without starting a download.
                SoftobjSmall.CompletePrecent = jindu;
                SoftobjSmall.IsCountinue = Visibility.Visible;
                HadSoft = HadSoft + "," + softid;
                SoftobjSmall.isJinduShow = Visibility.Visible;
                ProductFrame.Children.Remove(AddButton);
                ProductFrame.Children.Add(AddButton);
            }
            // Dictionary.Add throws ArgumentException if the softid is already present, so an id
            // cannot be added twice while its entry exists. By this point the tile is already in
            // ProductFrame.
            dicButton.Add(softid, newButton);
            dicSoftService.Add(softid, SoftobjSmall);
        }
        #region 曲软件图标  更新状态  刷新页面
        /// <summary>
        /// 下载更新完成后，显示更新和完成
        /// </summary>
        /// <param name="sender"></param>
        private void dele_DownloadComplete(object sender)
        {
            // The sender is the tile that was passed to Soft_Download. It is cast before the
            // thread check and passed on unchanged when the method re-invokes itself on the UI
            // thread.
            Button button = (Button)sender;
            if (Thread.CurrentThread != this.Dispatcher.Thread)
            {
                this.Dispatcher.Invoke(new Action<object>(dele_DownloadComplete), sender);
                return;
            }
            // Re-enables the tile that ProductButton_MouseLeft or menuRepair_Click disabled and
            // hides the update badge on the dictionary entry. It then refreshes every tile's
            // badges and bindings.
            button.IsEnabled = true;
            dicSoftService[Convert.ToInt32(button.Tag)].IsUpdate = Visibility.Hidden;
            SoftButton_StatCheck();
        }
        #endregion 刷新页面

        /// <summary>
        /// 添加按钮
        /// </summary>
        private void ButtonSoftAdd_init()
        {
            // The add-software tile uses the same style and width as product tiles. It gets an
            // empty SoftService with the update badge hidden and no Tag, so Tag-based lookups
            // never match it.
            Style mystyle = (Style)FindResource("Buttonlist");
            Button newButton = new Button();
            SoftService tempSoftobj = new SoftService();
            ImageBrush img = new ImageBrush()
            {
                ImageSource = new BitmapImage(new Uri("Img\\Product\\Soft_Add.png", UriKind.Relative)),
                Stretch = Stretch.Uniform
            };

            newButton = new Button()
            {
                Content = "添加软件",
                Style = mystyle,
                Width = 110,
                Background = img,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left
            };
            // Clicking it calls Soft_add_Click, which switches TabMain to its first tab.
            newButton.Click += new RoutedEventHandler(Soft_add_Click);

            //这个按钮不需要更新
            tempSoftobj.IsUpdate = Visibility.Hidden;
            newButton.DataContext = tempSoftobj;

            ProductFrame.Children.Add(newButton);
            // Kept so that ProductAdd can move this tile back to the end after each new one.
            AddButton = newButton;
        }
        /// <summary>
        /// 软件 初始化
        /// </summary>
        private string Softbutton_init()
        {

            // Builds tiles for installed software and returns their ids as a comma list with no
            // leading comma. For installed ids 3, 5 and 8 the result is "3,5,14,8", because id 5
            // is always followed by 14.
            string ret = "";
            SoftService SoftobjSmall;
            foreach (var softid in PublicVariablesService.lstSoftid)
            {
                SoftobjSmall = new SoftService(softid);
                // Only ids that IsSoft_Setup reports as installed get a tile. They are added in
                // Add mode, which starts no download and no update check.
                if (SoftobjSmall.IsSoft_Setup())
                {
                    ProductAdd(softid, enmProductAddMode.Add);
                    //初始化安装的软件ID
                    if (ret == "")
                        ret += softid.ToString();
                    else
                        ret += "," + softid.ToString();

                    if (softid == 5)
                        ret += ",14";
                }
            }
            // The add tile is created last, so it appears after all installed tiles.
            ButtonSoftAdd_init();
            return ret;
        }
        /// <summary>
        /// 软件图标的点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProductButton_MouseLeft(object sender, RoutedEventArgs e)
        {
            // A left click is ignored while the tile is downloading. Otherwise it either starts
            // the update download or runs the software.
            Button button = (Button)sender;
            int id = Convert.ToInt32(button.Tag);
            if (dicSoftService[id].BtnStat == enmBtnSta.DownLoading)
                return;
            //只订阅一次
            dicSoftService[id].DownloadComplete -= new TComplete(dele_DownloadComplete);
            dicSoftService[id].DownloadComplete += new TComplete(dele_DownloadComplete);
            // Rebinding to the dictionary entry also undoes a repair object set by
            // menuRepair_Click.
            button.DataContext = dicSoftService[id];
            // When an update is available, the tile is disabled until dele_DownloadComplete
            // re-enables it.
            if (dicSoftService[id].IsSoft_Update())
            {
                button.IsEnabled = false;
                dicSoftService[id].Soft_Download(button);
                //如果下载窗口显示了下载继续  则WebBroswer的 鼠标移动导致更新条不会消失
                //需要添加消失  和继续下载进度条的点击事件
                dicSoftService[id].IsCountinue = Visibility.Hidden;
            }
            else
            {
                //按钮可运行
                //调用运行程序 软件包括通知中心的运行
                if (dicSoftService[id].isRunning != Visibility.Visible)
                {
                    // The run is skipped while isRunning is Visible, so a second click does not
                    // start the software again through this path.
                    dicSoftService[id].Soft_Run();
                }
                else
                    return;
            }
        }

        /// <summary>
        /// 跳转上下文   上下文 如 软件后台
        /// </summary>
        public void Tiaozhuan()
        {
            // Selects TabMain's fourth tab by position, so changing the tab order in the XAML
            // changes where this goes.
            TabMain.SelectedIndex = 3;
        }
        #region 右键操作安装 口碑 卸载 修复

        /// <summary>
        /// 图标右键弹窗
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProductButton_MouseRight(object sender, RoutedEventArgs e)
        {
            // Stores the right-clicked tile in tempButton, which the menu handlers read, and opens
            // one of two pop-up menus.
            Button button = sender as Button;
            int softid = Convert.ToInt32(button.Tag);
            //正在下载的软件右键    取消
            if (dicSoftService[softid].isJinduShow == Visibility.Visible)
            {
                // A visible progress bar means the download is active or paused, so only the
                // cancel menu is offered.
                this.tempButton = button;
                ButtonPopMenu_Cancel.IsOpen = true;
            }
            else
            {
                this.tempButton = button;//保存起来
                ButtonPopMenu.IsOpen = true;
            }
            return;
        }
        #endregion 右键操作安装 口碑 卸载 修复

        #region 程序退出
        /// <summary>
        /// 程序退出前保存各种信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closed(object sender, EventArgs e)
        {
            //保存安装进度 安装状态的软件 
            List<SaveJindu> saveJinduList = new List<SaveJindu>();
            // The announcement pop-up is closed together with the main window.
            if (popannounc != null)
            { popannounc.Close(); }
            
            //1.在能完成的线程里 把进度存入文件
            foreach (var softid in dicSoftService.Keys)
            {
                // Every tile's current percentage is saved, including 0 and 100, but
                // UpdateStatShow restores only values in between. The file is rewritten from the
                // dictionary each time, so tiles removed during the session drop out of it.
                SaveJindu jindutemp = new SaveJindu
                {
                    Softid = dicSoftService[softid].SoftId,
                    Precent = dicSoftService[softid].CompletePrecent
                };
                saveJinduList.Add(jindutemp);
            }
            ConfigXML.Serialize(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "saveprecent.cfg"), saveJinduList);
        }
        #endregion 窗口关闭

        #region 页面加载主方法
        /// <summary>
        /// 加载主要方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // All loading steps share one try block. An exception at any step skips the remaining
            // steps and is only written to the log.
            try
            {
                //程序后备线程启动
                Thread t = new Thread(new ThreadStart(AnnounceToggleFunc));
                // As a background thread, the announcement rotation does not keep the process
                // alive after the window closes.
                t.IsBackground = true;
                t.Name = "公告切换进程";
                t.Start();

                // Tiles are built before the browsers, because the page addresses below carry
                // HadSoft.
                HadSoft = Softbutton_init();



                #region 点击桌面添加按钮  文件初始化
                // An init.ini file next to the executable may hold a single softid to install. It
                // is installed only if it parses as an integer and is not already in HadSoft, and
                // only then is the file deleted; otherwise the file stays in place.
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "init.ini");
                if (File.Exists(path))
                {
                    string Content_init = File.ReadAllText(path, Encoding.UTF8);
                    int i = 0;
                    if (int.TryParse(Content_init, out i))
                    {
                        // Splitting on commas makes this an exact item match, so "3,5,14" contains
                        // "14" but not "1".
                        if (Array.IndexOf(HadSoft.Split(','), i.ToString()) < 0)
                        {
                            if (HadSoft == "")
                                HadSoft += i.ToString();
                            else
                                HadSoft = HadSoft + "," + i.ToString();
                            ProductAdd(i, enmProductAddMode.Setup);
                            File.Delete(path);
                        }
                    }
                }
                #endregion 添加初始   ini  文件

                #region  官方推荐的html代码
                // Each of the four browser areas follows the same pattern. An overlay built on the
                // WPF placeholder supplies a Windows Forms WebBrowser, DocumentCompleted swaps the
                // loading text for the browser, and the shared HtmlPublic object is exposed to
                // page script.
                wbo = new WebBrowserOverlay(BdBrowser);
                // The handler runs for every completed document, so after the first page the
                // loading text stays hidden on later navigations.
                wbo._wb.DocumentCompleted += delegate(object so, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs se)
                {
                    //delegate 为 wpf webbroswer 的DocumentCompleted事件赋值
                    this.txt_Loading.Visibility = Visibility.Hidden;
                    this.BdBrowser.Visibility = Visibility.Visible;
                };
                fwb = wbo.WebBrowser;
                //指定把C#的HtmlPublic类 赋值给网页的JS变量 csharpobj
                //易区分格式====网页中的JS变量 = C#中的对象 指定句柄或后台构造函数所在的类或对象
                fwb.ObjectForScripting = htmlPublicObj;
                // The recommended page receives the installed ids, agent id and recommendation
                // string as query parameters. menuRemove_Click and menuCancel_Click reload it with
                // type=del after a removal.
                fwb.Navigate(new Uri(@"https://backend.example/index.php/Soft/NewsBfb?installedsoft=" + HadSoft + "&type=new&agentid="+PublicVariablesService.Agentid)
                    + @"&tuijian=" + PublicVariablesService.getTuijianStr());
                #endregion  官方推荐的html代码

                #region 专区html代码
                wbo1 = new WebBrowserOverlay(BdBrowser1);
                wbo1._wb.DocumentCompleted += delegate(object so, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs se)
                {
                    //delegate 为 wpf webbroswer 的DocumentCompleted事件赋值
                    this.txt_Loading1.Visibility = Visibility.Hidden;
                    this.BdBrowser1.Visibility = Visibility.Visible;


                };
                fwb1 = wbo1.WebBrowser;
                //指定把C#的HtmlPublic类 赋值给网页的JS变量 csharpobj
                //易区分格式====网页中的JS变量 = C#中的对象 指定句柄或后台构造函数所在的类或对象
                fwb1.ObjectForScripting = htmlPublicObj;
                // This page's address is fixed and does not depend on the installed list or the
                // user's agent id.
                fwb1.Navigate(new Uri(@"https://backend.example/index.php/Soft/newsBfb/package/agentid/220560"));

                #endregion

                #region 推荐html代码
                wbo2 = new WebBrowserOverlay(BdBrowser2);
                wbo2._wb.DocumentCompleted += delegate(object so, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs se)
                {
                    //delegate 为 wpf webbroswer 的DocumentCompleted事件赋值
                    this.txt_Loading2.Visibility = Visibility.Hidden;
                    this.BdBrowser2.Visibility = Visibility.Visible;


                };
                fwb2 = wbo2.WebBrowser;
                //指定把C#的HtmlPublic类 赋值给网页的JS变量 csharpobj
                //易区分格式=== 网页中的JS变量 = C#中的对象 指定句柄或后台构造函数所在的类或对象
                fwb2.ObjectForScripting = htmlPublicObj;
                fwb2.Navigate(new Uri(@"https://backend.example/index.php/Soft/newsBfb/zonghe/"));
                #endregion

                #region 我的软件右侧html代码
                wbo_mysoft = new WebBrowserOverlay(BdBrowser_mysoft);
                wbo_mysoft._wb.DocumentCompleted += delegate(object so, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs se)
                {
                    //delegate 为 wpf webbroswer 的DocumentCompleted事件赋值
                    this.txt_Loading_mysoft.Visibility = Visibility.Hidden;
                    this.BdBrowser_mysoft.Visibility = Visibility.Visible;


                };
                fwb_mysoft = wbo_mysoft.WebBrowser;
                // Only this side panel has its scroll bars turned off.
                fwb_mysoft.ScrollBarsEnabled = false;
                //指定把C#的HtmlPublic类 赋值给网页的JS变量 csharpobj
                //易区分格式=== 网页中的JS变量 = C#中的对象 指定句柄或后台构造函数所在的类或对象
                fwb_mysoft.ObjectForScripting = htmlPublicObj;
                // The side panel receives HadSoft only at load time; later installs and removals
                // do not reload it.
                fwb_mysoft.Navigate(@"https://backend.example/index.php/soft/newsBfb/right?installedsoft=" + HadSoft);
                #endregion 我的软件右侧html代码

                //启动时获取用户信息
                UserService.GetUserInfo();

                // The customer-service number is fetched once here and reused by qqKefu_Click.
                PublicVariablesService.Kefuqq = PublicFunction.GetUrlText(new Uri("http://members.example/index.php/Home/QqKefuInterface/QqKefu/agentid/" + PublicVariablesService.Agentid));

                //公告提示
                popannounc = new PopAnnounc();

                // The announcement pop-up is kept in popannounc so that Window_Closed can close
                // it.
                popannounc.Show();
            }
            catch (Exception ex)
            {
                // Message, source and stack trace are combined into one log line.
                PublicFunction.SaveLog(string.Format("主界面加载后产生的错误：错误内容：{0}；错误源：{1}；堆栈信息：{2}。", ex.Message, ex.Source, ex.StackTrace));
            }

        }
        #endregion 页面加载主方法

        //自动登录和检查已安装软件
        private void AutoLogin()
        {
            // If called off the UI thread, the method re-invokes itself there before touching
            // btn_Login.
            if (Thread.CurrentThread != this.Dispatcher.Thread)
            {
                this.Dispatcher.Invoke(new Action(AutoLogin));
                return;
            }

            string result = UserService.Login(UserService.UserName, UserService.UserPwd);
            // Login reports success with the string "1". Any other string is shown to the user as
            // the error text.
            if (result == "1")//登录成功
            {
                // On success, the button shows a greeting with the user name, tiles are refreshed
                // with the user's products, and the skin is applied.
                btn_Login.Content = PublicFunction.getHello() + " " + UserService.UserName + " ";
                SoftButton_StatCheck();
                PublicFunction.SetSkin();
            }
            else
            {
                // btn_Login_Click tests for this exact text, spaces included, so it must stay
                // identical.
                btn_Login.Content = " 登录 ";
                MessageBox.Show(result);
                LoginWindow login = new LoginWindow(this);
                login.ShowDialog();
            }
        }

        /// <summary>
        /// 公告切换功能的后台线程
        /// </summary>
        private void AnnounceToggleFunc()
        {
            // Runs on the background thread started in Window_Loaded. With no announcements, it
            // shows a placeholder once and ends.
            if (PublicVariablesService.Announces_NoPop == null || PublicVariablesService.Announces_NoPop.Count < 1)
            {
                this.SetAnnounceLab("（暂无公告）", null);
                return;
            }
            //tem用于标记下标
            int tem = 0;
            int failtime = 0;//木有找到公告切换时，报错
            while (true)
            {
                // Count is re-read on every pass, so the index wraps to 0 even if the list
                // shrinks.
                if (tem >= PublicVariablesService.Announces_NoPop.Count)
                {
                    tem = 0;//回归下标
                }
                AnnounceItem item = PublicVariablesService.Announces_NoPop[tem];
                // Each non-null announcement is shown for 15 seconds. Null entries are skipped
                // without waiting, and four nulls in a row end the thread, while any shown item
                // resets the count. For example, a list [a, null] never ends, while a list holding
                // a single null stops after four passes.
                if (item != null)
                {
                    failtime = 0;
                    this.SetAnnounceLab(item.Context, item.Url);
                    tem++;

                    Thread.Sleep(15000);
                }
                else
                {
                    failtime++;
                    if (failtime >= 4)
                        break;
                    tem++;
                }
            }
        }
        /// <summary>
        /// 公告标签控制
        /// </summary>
        /// <param name="Content"></param>
        /// <param name="Link"></param>
        private void SetAnnounceLab(string Content, string Link)
        {
            // Called from the rotation thread, so it re-invokes itself on the label's dispatcher
            // before changing it.
            if (Thread.CurrentThread != this.Ann_Nopop.Dispatcher.Thread)
            {
                Ann_Nopop.Dispatcher.Invoke(new Action<string, string>(this.SetAnnounceLab), Content, Link);
                return;
            }
            this.Ann_Nopop.Text = Content;
            // The link is kept in Tag for Ann_Nopop_MouseLeftButtonDown; a null link is stored as
            // is.
            this.Ann_Nopop.Tag = Link;
        }

        #region 皮肤 登录相关
        /// <summary>
        /// 皮肤按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Skin_Click(object sender, RoutedEventArgs e)
        {
            // A new skin window replaces sw each time, so dragging the main window closes only the
            // most recently opened one.
            sw = new SkinWindow(this);
            sw.Show();
        }
        /// <summary>
        /// 登录按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Login_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Login state is read from the button text. " 登录 " and " 登录中 " open the login
                // dialog; any other text, such as the greeting, opens the user menu.
                if (btn_Login.Content.ToString() != " 登录 " && btn_Login.Content.ToString() != " 登录中 ")
                {
                    MenuUser.IsOpen = true;
                }
                else
                {
                    LoginWindow login = new LoginWindow(this);
                    login.ShowDialog();
                }

            }
            catch (Exception ex)
            {
                // Any exception from opening the menu or dialog is shown in a message box.
                MessageBox.Show(ex.Message + ex.Source + ex.TargetSite.ToString());
            }

        }
        #endregion 皮肤 登录相关
        /// <summary>
        /// 软件添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Soft_add_Click(object sender, RoutedEventArgs e)
        {
            // Index 0 is the first tab in TabMain.
            TabMain.SelectedIndex = 0;
        }
        /// <summary>
        /// 退出登录
        /// </summary>
        public void menuLogOut_Click(object sender, RoutedEventArgs e)
        {
            // User info is saved before the fields are cleared. Because lstProductInfo is then
            // null, SoftButton_StatCheck hides every tile's IsFree badge.
            UserService.SaveUserInfo();
            btn_Login.Content = " 登录 ";
            UserService.UserName = "";
            UserService.UserPwd = "";
            UserService.lstProductInfo = null;
            UserService.UserTheme = null;
            PublicFunction.SetSkin();
            SoftButton_StatCheck();
            MenuUser.IsOpen = false;
            // The main window is closed before the modal login dialog opens, and this instance is
            // passed to the dialog.
            Close();//关闭窗口
            LoginWindow login = new LoginWindow(this);
            login.ShowDialog();
        }

        #region 卸载修复
        /// <summary>
        /// 卸载软件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuRemove_Click(object sender, RoutedEventArgs e)
        {
            // Asks for confirmation using the right-clicked tile's caption. The pop-up menu is
            // closed whatever the answer.
            if (MessageBox.Show("确定要卸载" + this.tempButton.Content.ToString() + "软件吗？", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                string id = tempButton.Tag.ToString();
                // Removal goes through a new SoftService for the id, not through the dictionary's
                // instance.
                SoftService SoftObj = new SoftService(Convert.ToInt32(id));
                SoftObj.Soft_Remove();
                ProductFrame.Children.Remove(tempButton);
                dicButton.Remove(Convert.ToInt32(id));
                dicSoftService.Remove(Convert.ToInt32(id));
                // The rebuilt HadSoft has a comma after every kept item, so removing 7 from
                // "3,7,9" gives "3,9,". Empty items from a leading comma are kept too, so ",9"
                // minus 9 gives ",".
                string[] list = HadSoft.Split(',');
                string hs = "";
                foreach (string i in list)
                {
                    if (i != id)
                        hs += i + ",";
                }
                HadSoft = hs;
                // Only the recommended page is reloaded, with type=del.
                fwb.Navigate(new Uri(@"https://backend.example/index.php/Soft/NewsBfb?installedsoft=" + HadSoft) + "&type=del&agentid=" + PublicVariablesService.Agentid
                    + @"&tuijian=" + PublicVariablesService.getTuijianStr());
            }
            ButtonPopMenu.IsOpen = false;
        }
        /// <summary>
        /// 运行软件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuRun_Click(object sender, RoutedEventArgs e)
        {
            // Reuses the left-click logic for the stored tile, so a tile with an available update
            // downloads it instead of running.
            ProductButton_MouseLeft(this.tempButton, e);
            ButtonPopMenu.IsOpen = false;
        }
        /// <summary>
        /// 修复软件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuRepair_Click(object sender, RoutedEventArgs e)
        {
            // Repair uses a fresh SoftService that copies only the purchase badges from the tile's
            // current binding, and the dictionary entry is left as it was. When the download
            // completes, dele_DownloadComplete rebinds the tile to the dictionary object.
            Button button = tempButton;
            SoftService tempSoftObj = new SoftService(Convert.ToInt32(button.Tag));
            SoftService tempSoft = (SoftService)button.DataContext;
            tempSoftObj.IsGoumai = tempSoft.IsGoumai;
            tempSoftObj.IsFree = tempSoft.IsFree;
            tempSoftObj.DownloadComplete += new TComplete(dele_DownloadComplete);
            button.IsEnabled = false;
            button.DataContext = tempSoftObj;
            // Soft_Repair runs before Soft_Download on the same object, and the tile stays
            // disabled until the completion callback re-enables it.
            tempSoftObj.Soft_Repair();
            tempSoftObj.Soft_Download(button);
            ButtonPopMenu.IsOpen = false;
        }
        #endregion 卸载修复

        /// <summary>
        /// 显示免责声明界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Disclaimer_Click(object sender, RoutedEventArgs e)
        {
            // Opens as a modal dialog, so the main window waits until it is closed.
            DisclaimerWindow diswin = new DisclaimerWindow();
            diswin.ShowDialog();
        }
        /// <summary>
        /// 提起维权
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Complaints_Click(object sender, RoutedEventArgs e)
        {
            ComplaintsWindow comwin = new ComplaintsWindow();
            comwin.ShowDialog();
        }
        /// <summary>
        /// 关于软件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_About_Click(object sender, RoutedEventArgs e)
        {
            AboutWindow abwin = new AboutWindow();
            abwin.ShowDialog();
        }

        /// <summary>
        /// 用户中心
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserCenter_Click(object sender, RoutedEventArgs e)
        {
            // The user center receives this window, as the login dialog does.
            UserCenterWindow ucw = new UserCenterWindow(this);
            ucw.ShowDialog();
        }

        private void btn_Back_Click(object sender, RoutedEventArgs e)
        {
        }


        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Fresh_Click(object sender, RoutedEventArgs e)
        {
            // Refresh and forward act only on fwb, the browser showing the recommended page.
            fwb.Refresh();
        }
        /// <summary>
        /// 前进按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Go_Click(object sender, RoutedEventArgs e)
        {
            fwb.GoForward();
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// qq客服点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void qqKefu_Click(object sender, RoutedEventArgs e)
        {
            // Creates a new HtmlPublic for this call instead of using htmlPublicObj, and passes
            // the number fetched in Window_Loaded.
            HtmlPublic ht = new HtmlPublic(this);
            ht.OpenQQ(PublicVariablesService.Kefuqq);
        }

        /// <summary>
        /// 公告Label的摸摸事件，文章打开连接
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Ann_Nopop_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Opens the stored link through the shell. A null link or a failed start is
                // swallowed by the empty catch.
                System.Diagnostics.Process.Start(this.Ann_Nopop.Tag.ToString());
            }
            catch { }
        }

        private void Ann_Nopop_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hovering turns the text blue with a hand cursor; Ann_Nopop_MouseLeave resets only
            // the colour.
            this.Ann_Nopop.Foreground = new SolidColorBrush(Colors.Blue);
            this.Ann_Nopop.Cursor = System.Windows.Input.Cursors.Hand;

        }

        private void Ann_Nopop_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Ann_Nopop.Foreground = new SolidColorBrush(Colors.Black);
        }

        /// <summary>
        /// Opens PublicVariablesService.Website in an external process and marks the event handled
        /// so it stops routing.
        /// </summary>
        private void TabItem_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            System.Diagnostics.Process.Start(PublicVariablesService.Website);
            e.Handled = true;
        }

        /// <summary>
        /// Cancels an active or paused download from the cancel menu. The dictionary entry is still
        /// needed for Soft_Remove and Download_Cancel, so it is removed from both dictionaries only
        /// after those calls. HadSoft is rebuilt as in menuRemove_Click, with a trailing comma, and
        /// the recommended page is reloaded.
        /// </summary>
        private void menuCancel_Click(object sender, RoutedEventArgs e)
        {
            Button button = tempButton;
            int id = Convert.ToInt32(button.Tag);
            ProductFrame.Children.Remove(button);
            dicSoftService[id].Soft_Remove();
            ButtonPopMenu_Cancel.IsOpen = false;

            string[] list = HadSoft.Split(',');
            string hs = "";
            foreach (string i in list)
            {
                if (i != id.ToString())
                    hs += i + ",";
            }
            HadSoft = hs;

            dicSoftService[id].Download_Cancel();

            // Removing both entries together keeps dicButton and dicSoftService aligned for
            // SoftButton_StatCheck.
            dicButton.Remove(id);
            dicSoftService.Remove(id);
            fwb.Navigate(new Uri(@"https://backend.example/index.php/Soft/NewsBfb?installedsoft=" + HadSoft) + "&type=del&agentid=" + PublicVariablesService.Agentid
                + @"&tuijian=" + PublicVariablesService.getTuijianStr());
        }
    }
}
