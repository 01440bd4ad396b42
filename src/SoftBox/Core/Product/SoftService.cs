/*
 * Wraps one catalog product, chosen by an integer id, as a bindable view model for a WPF product
 * tile. Name, key, image and setup folder are not stored: each read looks them up again in
 * PublicVariablesService.lstSoftInfo, and the setup folder goes id to key to folder. The actions
 * run, check update, remove, repair and download all build paths from SoftBasePath plus that setup
 * folder, then hand the work to downLoadFile or PublicFunction. Running and downloading happen on
 * separate threads, so PropertyChanged for IsRunning, CompletePrecent, isJinduShow and BtnStat can
 * be raised off the UI thread. The download thread is kept in ts, which is what Download_Cancel
 * acts on.
 */
namespace SoftBox.Core.Product
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.Remoting.Messaging;
    using System.Threading;
    using System.Windows;
    using System.Windows.Media.Animation;
    using WpfTemplate.SoftBox_Core;
    using quaravel.IntegratedMarketing.Core.Service;

    /// <summary>
    /// 对于产品界面的操作和维护，通过根据不同的产品进行操作和互动
    /// </summary>
    public class SoftService : INotifyPropertyChanged
    {
        #region 事件
        /// <summary>
        /// Raised by Download_Complete, after the bound state has been reset, with the sender
        /// object that the downloader passed back.
        /// </summary>
        public event TComplete DownloadComplete;
        /// <summary>
        /// 当检测完更新后返回原窗体
        /// </summary>
        public event TReturnCheckUpdate ReturnCheckUpdate;
        #endregion

        /// <summary>
        /// 所属窗体
        /// </summary>
        private object sender;

        /// <summary>
        /// 商品ID号
        /// </summary>
        private int softid;

        #region 商品ID
        /// <summary>
        /// 商品ID
        /// </summary>
        public int SoftId
        {
            get { return this.softid; }
        }
    
        /// <summary>
        /// 商品Key
        /// </summary>
        public string SoftKey
        {
            // Resolved again on every read by a linear scan of the catalog; an id with no catalog
            // entry yields "".
            get { return getSoftKey(this.softid); }
        }
        #endregion

        #region 商品名称
        /// <summary>
        /// 商品名称
        /// </summary>
        public string SoftName
        {
            get { return getSoftName(this.softid); }
        }
    
        /// <summary>
        /// 商品图片
        /// </summary>
        public string SoftImagePath
        {
            get { return getSoftImagePath(this.softid); }
        }

        /// <summary>
        /// 商品路径
        /// </summary>
        public string SoftSetupPath
        {
            // Two lookups, id to key and then key to folder. For example, id 5 gives key "qqqunfa"
            // and then folder "QQ". Id 14 also maps to "QQ", so both products share one install
            // folder. An unknown id gives key "", no entry has that key, and the result is "".
            get { return getSoftSetupPath(this.SoftKey); }
        }

        /// <summary>
        /// 商品状态
        /// 由后台按钮动态识别、调用
        /// </summary>
        public enmBtnSta BtnStat
        {
            get
            {
                return this.btnStat;
            }
            set
            {
                // Notifies only on a real change, so assigning the same state again does not
                // retrigger bindings; the other bindable setters below follow the same rule.
                if (this.btnStat != value)
                {
                    this.btnStat = value;
                    this.OnPropertyChanged("BtnStat");//绑定按钮动态交付后台识别
                }
            }
        }

        /// <summary>
        /// 商品安装根目录
        /// </summary>
        public string SoftBasePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Res", "Application");
        /// <summary>
        /// 运行提示窗显示
        /// </summary>
        public Visibility isRunning = Visibility.Hidden;
        /// <summary>
        /// 进度条显示
        /// </summary>
        private Visibility _isJinduShow = Visibility.Hidden;

        /// <summary>
        /// 按钮状态
        /// </summary>
        private Visibility isCountinue = Visibility.Hidden;

        /// <summary>
        /// 按钮状态
        /// </summary>
        private Visibility isGoumai = Visibility.Hidden;

        /// <summary>
        /// 按钮状态
        /// </summary>
        private Visibility isFree = Visibility.Hidden;

        /// <summary>
        /// 按钮状态
        /// </summary>
        private Visibility isUpdate = Visibility.Hidden;

        #endregion

        #region 构造函数
        /// <summary>
        /// 空构造函数
        /// </summary>
        public SoftService() { }

        /// <summary>
        /// 构造函数一
        /// </summary>
        /// <param name="sender">所属窗体</param>
        /// <param name="softid">商品ID号</param>
        public SoftService(object sender, int softid)
        {
            // The stored sender is what Check_Update passes to ReturnCheckUpdate.
            this.softid = softid;
            this.sender = sender;
        }

        /// <summary>
        /// 构造函数二
        /// </summary>
        /// <param name="softid">商品ID号</param>
        public SoftService(int softid)
        {
            // Leaves sender null, so ReturnCheckUpdate receives null as its sender for objects
            // built this way.
            this.softid = softid;
        }
        #endregion

        #region 操作后台函数
        /// <summary>
        /// 异步回调
        /// </summary>
        /// <param name="result">异步返回参数</param>
        private void isUpdateCallBack(IAsyncResult result)
        {
            // Completion callback for an asynchronous BeginInvoke of an IsUpdateCallBack. It
            // recovers the delegate from AsyncResult, calls EndInvoke to get the bool, and maps
            // true to a visible update button.
            AsyncResult ar = (AsyncResult)result;
            IsUpdateCallBack isUpdateDelegate = (IsUpdateCallBack)ar.AsyncDelegate;
            IsUpdate = isUpdateDelegate.EndInvoke(result) ? Visibility.Visible : Visibility.Hidden;
            Console.WriteLine(this.softid);
        }

        /// <summary>
        /// Parameterless bool signature that the asynchronous invocation handled by
        /// isUpdateCallBack must have.
        /// </summary>
        private delegate bool IsUpdateCallBack();

        /// <summary>
        /// 启动软件
        /// </summary>
        public void Soft_Run()
        {
            // The running hint is shown first, on the caller's thread; launching and the timed
            // hide run on a new thread so the caller is not blocked.
            this.IsRunning = Visibility.Visible;

            Thread t = new Thread(this.isRunning_Change);
            t.Start();
        }

        /// <summary>
        /// 异步方法
        /// </summary>
        private void isRunning_Change()
        {
            // Launcher path is the install root, then the product's setup folder, then the fixed
            // executable name.
            string path = Path.Combine(this.SoftBasePath, this.SoftSetupPath, "启动程序.exe");

            PublicFunction.RunSoft(path, null);

            // Polls every 2 seconds and hides the hint once at least 8 seconds have passed. Checks
            // fall at about 0, 2, 4 and 6 seconds, which are all under 8, and the hint is hidden
            // at about 8 seconds. The setter then raises PropertyChanged on this worker thread.
            DateTime dtime = DateTime.Now;
            while (true)
            {
                if ((DateTime.Now - dtime).TotalSeconds >= 8)
                {
                    this.IsRunning = Visibility.Hidden;
                    break;
                }

                Thread.Sleep(1000 * 2);
            }
        }

        /// <summary>
        /// Delegates the installed check to downLoadFile for this product's setup folder, passing
        /// this object as its sender.
        /// </summary>
        public bool IsSoft_Setup()
        {
            downLoadFile d = new downLoadFile(this, this.SoftSetupPath);
            return d.CheckSetUp();
        }

        /// <summary>
        /// 版本检测更新，通过事件返回检测结果
        /// </summary>
        public void Check_Update()
        {
            // Runs synchronously on the caller's thread, updates the update button from the
            // result, and then reports the result through ReturnCheckUpdate.
            downLoadFile dlf = new downLoadFile(this, this.SoftSetupPath);
            //获取比对完后的成功获取信息

            Boolean isUp = dlf.CheckUpdate();

            this.IsUpdate = isUp ? Visibility.Visible : Visibility.Hidden;
            this.ReturnCheckUpdate(sender, isUp);
            Console.WriteLine(this.softid);
        }

        /// <summary>
        /// 检测并返回状态
        /// </summary>
        public bool IsSoft_Update()
        {
            // Same check as Check_Update, but it returns the result instead of raising the event.
            downLoadFile dlf = new downLoadFile(this, this.SoftSetupPath);
            //获取比对完后的成功获取信息

            Boolean isUp = dlf.CheckUpdate();

            this.IsUpdate = isUp ? Visibility.Visible : Visibility.Hidden;
            Console.WriteLine(this.softid);
            return isUp;
        }

        /// <summary>
        /// 软件移除
        /// </summary>
        public void Soft_Remove()
        {
            try
            {
                string path = Path.Combine(this.SoftBasePath, this.SoftSetupPath);
                //未找到的商品没有安装路径, 不能删除整个安装根目录
                if (this.SoftSetupPath != "" && Directory.Exists(path))
                {
                    // Deletes the whole product folder recursively. Any exception, for example a
                    // file still in use, is caught and ignored, so the method returns normally
                    // whether or not the delete worked.
                    Directory.Delete(path, true);
                }
                // 成功返回
            }
            catch
            {
                // 失败放回
            }
        }

        /// <summary>
        /// 软件修复
        /// 删除VersionConfig.cfg
        /// </summary>
        public void Soft_Repair()
        {
            // Repair only removes this version file from the product folder; nothing else in the
            // folder is touched.
            string path = Path.Combine(this.SoftBasePath, this.SoftSetupPath, "VersionConfig.cfg");
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// 软件下载所有
        /// 软件的修复和下载
        /// </summary>
        public void Soft_Download(object sender)
        {
            // State is switched before the thread starts: the button shows downloading, the
            // progress bar appears and the update badge is hidden.
            this.BtnStat = enmBtnSta.DownLoading;
            // The downloader gets this method's sender argument, not the sender stored by the
            // constructor.
            downLoadFile dlf = new downLoadFile(sender, this.SoftSetupPath);
            this.isJinduShow = Visibility.Visible;
            this.IsUpdate = Visibility.Hidden;
            // LastPrecent keeps the starting percent so progress resumes from there. The new value
            // is Last + (100 - Last) * sp / 100 in integer math. With Last 40 and sp 50, that is
            // 40 + 3000 / 100 = 70, and sp 100 always gives 100.
            this.LastPrecent = this.CompletePrecent;
            dlf.ShowPercent += (sp) => { this.CompletePrecent = this.LastPrecent + ((100 - this.LastPrecent) * sp) / 100; };
            dlf.DownloadComplete += this.Download_Complete;
            //开启线程下载文件
            ts = new Thread(dlf.StartDownload) {IsBackground = true};
            // A background thread does not keep the process alive at exit; ts is kept so
            // Download_Cancel can reach it.
            ts.Start();
        }

        /// <summary>
        /// 终止线程
        /// </summary>
        public void Download_Cancel()
        {
            // Acts on the most recent download thread, if one was ever started; ts is not cleared
            // after completion.
            if (ts != null)
            {
                ts.Abort();
            }
        }

        /// <summary>
        /// 下载完成会执行该方法
        /// </summary>
        /// <param name="sender"></param>
        private void Download_Complete(object sender)
        {
            // Runs on whatever thread the downloader raises completion from. It restores the
            // button, forces the bar to 100, hides it, and only then forwards to DownloadComplete.
            this.BtnStat = enmBtnSta.Normal;
            this.CompletePrecent = 100;
            this.isJinduShow = Visibility.Hidden;
            this.DownloadComplete(sender);
        }

        #endregion

        #region 数据交互
        /// <summary>
        /// 安装运行线程
        /// </summary>
        public System.Threading.Thread ts;
        /// <summary>
        /// Percent at the moment the current download started; used as the baseline in the
        /// ShowPercent handler.
        /// </summary>
        private int LastPrecent;
        /// <summary>
        /// 按钮状态
        /// </summary>
        private enmBtnSta btnStat;
        /// <summary>
        /// 安装进度
        /// </summary>
        private int completePrecent;
        /// <summary>
        /// 安装进度
        /// </summary>
        public int CompletePrecent
        {
            get
            {
                return completePrecent;
            }
            set
            {
                if (value != completePrecent)
                {
                    completePrecent = value;
                    OnPropertyChanged("CompletePrecent");
                }
            }
        }
        /// <summary>
        /// 进度条显示
        /// </summary>
        public Visibility isJinduShow
        {
            get
            {
                return _isJinduShow;
            }
            set
            {
                if (value != _isJinduShow)
                {
                    _isJinduShow = value;
                    OnPropertyChanged("isJinduShow");
                }
            }
        }

        /// <summary>
        /// 按钮状态
        /// </summary>
        public Visibility IsCountinue
        {
            get
            {
                return isCountinue;
            }
            set
            {
                if (isCountinue != value)
                {
                    isCountinue = value;
                    OnPropertyChanged("IsCountinue");
                }
            }
        }

        /// <summary>
        /// 按钮状态
        /// </summary>
        public Visibility IsGoumai
        {
            get { return isGoumai; }
            set
            {
                if (isGoumai != value)
                {
                    isGoumai = value;
                    OnPropertyChanged("IsGoumai");
                }
            }
        }

        /// <summary>
        /// 按钮状态
        /// </summary>
        public Visibility IsFree
        {
            get
            {
                return isFree;
            }
            set
            {
                if (isFree != value)
                {
                    isFree = value;
                    OnPropertyChanged("IsFree");
                }
            }
        }

        /// <summary>
        /// 按钮状态
        /// </summary>
        public Visibility IsUpdate
        {
            get
            {
                return isUpdate;
            }
            set
            {
                if (isUpdate != value)
                {
                    isUpdate = value;
                    OnPropertyChanged("IsUpdate");
                }
            }
        }

        /// <summary>
        /// 运行提示窗
        /// </summary>
        public Visibility IsRunning
        {
            get
            {
                return isRunning;
            }
            set
            {
                if (isRunning != value)
                {
                    isRunning = value;
                    OnPropertyChanged("IsRunning");
                }
            }
        }

        /// <summary>
        /// 异步更改
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 异步更改
        /// </summary>
        /// <param name="propertyName">异步方法名</param>
        public void OnPropertyChanged(string propertyName)
        {
            // Source is always this object; with no subscribers nothing happens.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// 获取产品名称
        /// </summary>
        /// <param name="softid">产品ID</param>
        /// <returns>产品名称</returns>
        public string getSoftName(int softid)
        {
            // The first catalog entry with a matching id wins; "" when none matches.
            foreach (SoftModel sModel in PublicVariablesService.lstSoftInfo)
            {
                if (sModel.SoftId == softid)
                {
                    return sModel.SoftName;
                }   
            }
            return "";
        }

        /// <summary>
        /// 获取产品图片路径
        /// </summary>
        /// <param name="softid">产品ID</param>
        /// <returns>产品图片路径</returns>
        public string getSoftImagePath(int softid)
        {
            foreach (SoftModel sModel in PublicVariablesService.lstSoftInfo)
            {
                if (sModel.SoftId == softid)
                {
                    return sModel.SoftImagePath;
                }
            }
            return "";
        }

        /// <summary>
        /// 获取产品关键字路径
        /// </summary>
        /// <param name="softid">产品ID</param>
        /// <returns>产品关键字</returns>
        public string getSoftKey(int softid)
        {
            // Same first-match scan by id as getSoftName; "" for an unknown id.
            foreach (SoftModel sModel in PublicVariablesService.lstSoftInfo)
            {
                if (sModel.SoftId == softid)
                {
                    return sModel.SoftKey;
                }
            }
            return "";
        }

        /// <summary>
        /// 获取产品ID
        /// </summary>
        /// <param name="softkey">产品关键字</param>
        /// <returns>产品ID</returns>
        public int getSoftId(string softkey)
        {
            // Reverse lookup by exact, case-sensitive key; 0 is returned when no key matches, and
            // 0 is not an id in the catalog.
            foreach (SoftModel sModel in PublicVariablesService.lstSoftInfo)
            {
                if (sModel.SoftKey == softkey)
                {
                    return sModel.SoftId;
                }
            }
            return 0;
        }

        /// <summary>
        /// 获取产品子路径
        /// </summary>
        /// <param name="softkey">产品关键字</param>
        /// <returns>产品子路径</returns>
        public string getSoftSetupPath(string softkey)
        {
            // Exact key match; "" means no folder, and Soft_Remove checks for that before
            // deleting.
            foreach (SoftModel sModel in PublicVariablesService.lstSoftInfo)
            {
                if (sModel.SoftKey == softkey)
                {
                    return sModel.SoftSetupPath;
                }
            }
            return "";
        }

        #endregion
    }

}
