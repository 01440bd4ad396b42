/*
 * Updates one product's files, and its router files, from the update server. The constructor turns
 * the product key into server query addresses and local version-file paths. StartDownload compares
 * the local versions with the server's, fetches the JSON file lists, keeps files that are missing
 * or whose MD5 differs, downloads each by hash and checks it again. The new version files are
 * written only when every file succeeded. Progress accumulates across the whole run and is
 * reported through ShowPercent and PropertyChanged, and DownloadComplete is raised at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using WpfTemplate.SoftBox_Core;
using Newtonsoft.Json;
namespace quaravel.IntegratedMarketing.Core.Service
{
    public class downLoadFile : INotifyPropertyChanged
    {
        #region  定义委托
        /// <summary>
        /// Raised from DownloadFile after every chunk with the overall percentage for the run.
        /// </summary>
        public event TShowPercent ShowPercent;
        /// <summary>
        /// Raised with the constructor's sender once StartDownload finishes without an exception.
        /// </summary>
        public event TComplete DownloadComplete;
        #endregion
        #region 绑定属性

        private object sender;
        /// <summary>
        /// Every product folder lies under this root; IsUnderProductPath measures paths against
        /// BasicPath combined with ProductsKey.
        /// </summary>
        private string BasicPath = Application.StartupPath + @"\Res\Application";
        /// <summary>
        /// Maps the product key passed to the constructor to the skey the server expects. An
        /// unmapped key gives null, which string.Format writes as an empty string.
        /// </summary>
        Hashtable ProductName = new Hashtable();
        public downLoadFile(object sender,string ProductsKey)
        {
            ProductName["QQCaiji"] = "caiji";
            ProductName["QQGroup"] = "tqqcy";
            ProductName["BusinessDirectory"] = "qymlss";
            ProductName["QQ"] = "qqqf";
            ProductName["BizQQ"] = "qyqqqf";
            ProductName["WeiXin"] = "weixin";
            ProductName["EmailSend"] = "yjqf";
            ProductName["qiyeqq2"] = "qiyeqq2";
            ProductName["alibaba"] = "alibaba";
            ProductName["taobao"] = "taobao";
            ProductName["yyqunfa"] = "yyqunfa";

            this.ProductsKey = ProductsKey;
            //文件列表与哈希经 https 取得, 下载的文件按哈希校验
            GetUpdateUrl = new Uri(string.Format("https://update.vendor.example/CheckUpdate.php?skey={0}&isFull=True", ProductName[ProductsKey]));
            GetCheckString = new Uri(string.Format("https://update.vendor.example/CheckUpdate.php?skey={0}", ProductName[ProductsKey]));
            CheckRouterUrl = new Uri("https://update.vendor.example/CheckUpdate.php?skey=router");
            GetRouterUrl = new Uri("https://update.vendor.example/CheckUpdate.php?skey=router&isFull=True");
            // The first line of this file holds the installed version; whether the file exists is
            // what CheckSetUp reports.
            VersionFilePath = Path.Combine(BasicPath, ProductsKey, "VersionConfig.cfg");
            // The router version file sits inside the product folder, under the same save\Routers\
            // subfolder that router files are downloaded into.
            VersionRouterPath = BasicPath + @"\" + ProductsKey + @"\save\Routers\VersionConfig.cfg";
            this.sender = sender;
        }
        private string ProductsKey;
        private Uri GetUpdateUrl;
        private Uri GetCheckString;
        private Uri CheckRouterUrl;
        private Uri GetRouterUrl;
        private string VersionFilePath;
        private string VersionRouterPath;
        /// <summary>
        /// Base addresses and versions from the latest file lists, kept in fields so that the
        /// download loop and the final version writes can use them after parsing.
        /// </summary>
        private string baseurl;
        private string RouterBaseurl;
        private string version;
        private string RouterVersion;
        /// <summary>
        /// Counts and byte totals for the current run, reset at its start. FileCurName is kept so
        /// that the exception log can name the file in progress.
        /// </summary>
        private int FileCount;
        private int FileCurCount;
        private string FileCurName;
        private double FileSize;
        private double FileCurSize;
        private int _Precent = 0;
        public int Precent
        {
            get
            {
                return _Precent;
            }
            set
            {
                // Notifies only on a real change, so chunks that round to the same percentage
                // raise no PropertyChanged.
                if (_Precent == value) return;
                _Precent = value;
                if (this.PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Precent"));
            }
        }

        #endregion

        #region 开始下载
        public void StartDownload()
        {
            try{
            // The private CheckUpdate returns true when the installed version matches the
            // server's, so negating it gives whether each part needs an update; e.g. a missing
            // version file counts as needing one.
            bool CheckMain = !CheckUpdate(GetCheckString, VersionFilePath);
            bool CheckRouter = !CheckUpdate(CheckRouterUrl, VersionRouterPath);
            if (!CheckMain && !CheckRouter) return;            
            // The field is set directly, so no PropertyChanged is raised for the drop back to
            // zero.
            _Precent = 0;
            FileCurCount = 0;
            FileSize = FileCurSize = 0;
            UpdateFileList UpdateList = new UpdateFileList();
            List<string> DirList = new List<string>();
            if (CheckMain)
            {
                string returnStr = GetUrlText(GetUpdateUrl);//网络获得字符串
                // A null or unparsable response throws here, and the outer catch ends the whole
                // run with only a log entry.
                UpdateFileList filelist = JsonConvert.DeserializeObject<UpdateFileList>(returnStr);//转换为对象
                if (filelist.files != null)
                {
                    baseurl = filelist.baseurl;
                    version = filelist.version;
                    // dirs must be present whenever files is, because a null dirs list throws in
                    // this loop.
                    foreach (string Dir in filelist.dirs)
                    {
                        DirList.Add(Dir);
                    }
                    foreach (UpdateFile item in filelist.files)
                    {
                        UpdateList.files.Add(item);
                    }
                }
            }
            if (CheckRouter)
            {
                string returnStr = GetUrlText(GetRouterUrl);
                UpdateFileList filelist = JsonConvert.DeserializeObject<UpdateFileList>(returnStr);
                if (filelist.files != null)
                {
                    RouterVersion = filelist.version;
                    RouterBaseurl = filelist.baseurl;
                    DirList.Add(@"save\Routers\");
                    foreach (UpdateFile item in filelist.files)
                    {
                        // The prefix places router files under save\Routers\ locally, and the
                        // download loop later uses the same prefix to pick the router base
                        // address.
                        item.filename = @"save\Routers\" + item.filename;
                        UpdateList.files.Add(item);
                    }
                }
            }
            foreach (string Dir in DirList)
            {
                // Listed directories that resolve outside the product folder are logged and
                // skipped rather than created.
                if (!IsUnderProductPath(Path.Combine(BasicPath, ProductsKey, Dir)))
                {
                    SaveLog(Dir + "目录路径无效！", null);
                    continue;
                }
                if (!Directory.Exists(Path.Combine(BasicPath, ProductsKey, Dir)))
                {
                    Directory.CreateDirectory(Path.Combine(BasicPath, ProductsKey, Dir));
                }
            }
            // Filtering also rewrites marker names and drops paths outside the product folder, so
            // the totals below count only files that will really be fetched.
            UpdateFileList DiffList = CheckFileDiff(UpdateList);
            foreach (UpdateFile item in DiffList.files)
            {
                // Each size must parse as a number, or the run stops in the outer catch. The sum
                // is the denominator of the overall percentage.
                FileSize += double.Parse(item.size);
            }
            FileCount = DiffList.files.Count;
            // An empty version file is created before any download, so CheckSetUp reports true
            // from here on, while the private CheckUpdate still treats empty content as needing an
            // update.
            if (!File.Exists(VersionFilePath)) { WriteVersionFile(VersionFilePath, ""); }
            bool AllDownloaded = true;
            foreach (UpdateFile item in DiffList.files)
            {
                FileCurCount++;
                FileCurName = item.filename;
                //生成存储本地的目的路径
                string desFile = Path.Combine(BasicPath, ProductsKey, item.filename);
                //下载一次文件
                System.Console.WriteLine(item.filename + " " + _Precent);
                //路由文件取自路由自己的地址; 内容与哈希不符的文件不保留
                string fileBaseurl = item.filename.StartsWith(@"save\Routers\") ? RouterBaseurl : baseurl;
                // A file counts only if the download finished and its MD5 equals the listed hash.
                // Because of the short-circuit, the hash is computed only after a successful
                // download.
                bool downloadGoon = DownloadFile(desFile, Path.Combine(fileBaseurl, item.hash + ".file"))
                    && GetMD5HashFromFile(desFile) == item.hash;
                if (!downloadGoon)
                {
                    SaveLog(item.filename+"下载失败！", null);
                    // Deleting a partial or mismatched file means the next run sees it as missing
                    // and fetches it again.
                    File.Delete(desFile);
                    AllDownloaded = false;
                }
            }
            //全部文件下载成功后才重新写入Version文件, 否则下次检测仍提示更新
            if (CheckMain && AllDownloaded)
            {
                // One shared flag gates both writes, so a failed router file also keeps the main
                // version from being recorded.
                WriteVersionFile(VersionFilePath, version);
            }
            if (CheckRouter && AllDownloaded)
            {
                WriteVersionFile(VersionRouterPath, RouterVersion);
            }
            //创建Res文件夹
            if (!Directory.Exists(Application.StartupPath + @"\Res\Application\" + ProductsKey + @"\Res"))
            {
                Directory.CreateDirectory(Application.StartupPath + @"\Res\Application\" + ProductsKey + @"\Res");
            }
            //Copy OEM文件
            if (CheckMain && !File.Exists(Application.StartupPath + @"\Res\Application\" + ProductsKey + @"\Res\OEM2"))
            {
                // The OEM file is copied from the application's Res folder only on main updates
                // and only when the product's copy is missing. The Res folder created just above
                // must exist first.
                File.Copy(Application.StartupPath + @"\Res\OEM2", Application.StartupPath + @"\Res\Application\" + ProductsKey + @"\Res\OEM2", true);
            }
            DownloadComplete(sender);
            }
            catch (Exception ex)
            {
                // Any exception skips the remaining files and DownloadComplete, and the log
                // records the last file name reached.
                SaveLog(string.Format("异常消息：{0}，异常堆栈信息：{1},当前下载的文件：{2}", ex.Message, ex.StackTrace,FileCurName), null);
            }
        }

        //写入版本号信息
        private void WriteVersionFile(string VersionFilePath, string VersionStr)
        {
            if (File.Exists(VersionFilePath))
            {
                File.Delete(VersionFilePath);
            }

            using (FileStream fs = new FileStream(VersionFilePath, FileMode.Create))
            {
                // Encoding.UTF8 writes a byte order mark; the StreamReader in the private
                // CheckUpdate detects and drops it, so ReadLine returns the bare version.
                StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8);//使用UTF-8格式保存    
                try
                {
                    sw.Write(VersionStr);//写版本号  
                }
                catch
                {
                    Console.Write("写入版本信息出错！");
                }
                finally
                {
                    sw.Close();
                    fs.Close();
                }
            }
        }
        
        /// <summary>
        /// True once a version file exists, even the empty one that StartDownload creates before
        /// downloading.
        /// </summary>
        public bool CheckSetUp()
        {
            if (File.Exists(VersionFilePath))
            {
                return true;
            }
            return false;
        }
        //检查是否可升级版本
        public bool CheckUpdate()
        {
            // Each call yields true only when that part is current, so the method returns true
            // when at least one part needs an update.
            bool CheckMain = CheckUpdate(GetCheckString, VersionFilePath);
            bool CheckRouter = CheckUpdate(CheckRouterUrl, VersionRouterPath);
            if (CheckMain && CheckRouter)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        private bool CheckUpdate(Uri GetCheckString, string CheckUpdateFilePath)
        {
            // No local version file means not current, which makes StartDownload fetch the full
            // list.
            if (!File.Exists(CheckUpdateFilePath)) return false;
            // A failed request yields null, which never equals a non-empty local version, so
            // network failures look like a pending update.
            string sVersion = GetUrlText(GetCheckString);//获得网站上的版本号
            using (StreamReader sr = new StreamReader(CheckUpdateFilePath))
            {
                // Only the first line is compared, and the comparison is exact; e.g. a local 1.2
                // against a server reply of 1.2 followed by a newline counts as different.
                string sLocalVersion = sr.ReadLine();
                if (sLocalVersion == "" || sLocalVersion == null)
                {
                    return false;
                }
                if (sLocalVersion == sVersion)
                {
                    return true;
                }
                return false;
            }
        }

        #endregion
        #region helper

        //检查文件差异，仅下载不一样的文件
        private UpdateFileList CheckFileDiff(UpdateFileList ufl)
        {
            string DiffName;
            string noexe;//用来判断通用exe文件

            UpdateFileList DiffList = new UpdateFileList();
            foreach (UpdateFile item in ufl.files)
            {

                noexe = item.filename;
                // Marker tokens in listed names become a fixed program name, with or without .exe.
                // The rewritten name is stored back on the item, so the download and its target
                // path use it.
                if (noexe.IndexOf("|MainNF|") >= 0)
                {
                    noexe = noexe.Replace("|MainNF|", "启动程序.exe");
                }
                if (noexe.IndexOf("|MainNWE|") >= 0)
                {
                    noexe = noexe.Replace("|MainNWE|", "启动程序");
                }
              
                DiffName = Path.Combine(BasicPath, ProductsKey, noexe);
                item.filename = noexe;
                // Names that resolve outside the product folder are logged and left out of the
                // result, so they are never downloaded.
                if (!IsUnderProductPath(DiffName))
                {
                    SaveLog(noexe + "文件路径无效！", null);
                    continue;
                }

                // A missing file, or one whose lowercase hex MD5 differs from the listed hash, is
                // queued. A file that cannot be opened makes GetMD5HashFromFile throw out of this
                // method.
                if (File.Exists(DiffName))
                {
                    if (GetMD5HashFromFile(DiffName) != item.hash)
                        DiffList.files.Add(item);
                }
                else
                {
                    DiffList.files.Add(item);
                }
            }
            return DiffList;

        }

        //判断路径是否位于当前产品目录内
        private bool IsUnderProductPath(string path)
        {
            // Both paths are normalized and given a trailing separator before the prefix test.
            // E.g. with root ...\QQ\, the path ...\QQ\..\x becomes ...\x\ and fails, and ...\QQ2\
            // also fails, though a bare prefix test on ...\QQ would pass it. The root itself
            // passes.
            string sep = Path.DirectorySeparatorChar.ToString();
            string root = Path.GetFullPath(Path.Combine(BasicPath, ProductsKey));
            if (!root.EndsWith(sep)) root += sep;
            string full = Path.GetFullPath(path);
            if (!full.EndsWith(sep)) full += sep;
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// One entry of the server's file list: the local relative name, the MD5 used both as the
        /// download name and for checking, and the size as text, summed for progress.
        /// </summary>
        public class UpdateFile
        {
            public string filename
            {
                set;
                get;
            }
            public string hash
            {
                set;
                get;
            }
            public string remode
            {
                set;
                get;
            }
            public string size
            {
                set;
                get;
            }
        }
        /// <summary>
        /// Shape of the JSON the server returns. files starts as an empty list, so locally built
        /// lists can be filled with Add.
        /// </summary>
        public class UpdateFileList
        {
            public List<string> dirs
            {
                set;
                get;
            }
            public string version
            {
                set;
                get;
            }
            public string versionstr
            {
                set;
                get;
            }
            public string log
            {
                set;
                get;
            }
            public string mustrestart
            {
                set;
                get;
            }
            public string baseurl
            {
                set;
                get;
            }
            public List<UpdateFile> files=new List<UpdateFile>();
        }
        //获取网页数据
        public static string GetUrlText(Uri Uri)
        {
            // Behaves like PublicFunction.GetUrlText: default encoding, a 30-second timeout, and
            // null for non-text content or any failure.
            return GetUrlText(Uri, Encoding.Default, 30);
        }
        public static string GetUrlText(Uri Uri, Encoding Coding, int TimeOut)
        {
            WebResponse Response=null;
            Stream stream=null;
            StreamReader Sr=null;
            try
            {
                //网络连接的调用
                HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(Uri);
                Request.Timeout = TimeOut * 1000;//设置超时时间
                Response = Request.GetResponse();
                if (!Response.ContentType.ToLower().StartsWith("text/") && Response.ContentType.ToLower().IndexOf("javascript") < 0)
                    return null;//如果返回的不是文本格式 就不返回内容

                //返回内容的处理
                stream = Response.GetResponseStream();
                Sr = new StreamReader(stream, Coding);
                string All = Sr.ReadToEnd();
                return All;
            }
            catch (WebException)
            {
                return null;
            }
            catch (IOException)
            {
                return null;
            }
            catch
            {
                return null;
            }
            finally
            {
                if(Sr!=null)
                {
                    Sr.Close();
                }
                if(stream!=null)
                {
                    stream.Close();
                }
                if(Response!=null)
                {
                    Response.Close();
                }
            }
        }
        //获取文件的md5
        public static string GetMD5HashFromFile(string fileName)
        {
            try
            {
                // Every failure, e.g. a missing or locked file, is rethrown as a plain Exception
                // that keeps only the original message.
                FileStream file = new FileStream(fileName, FileMode.Open);
                MD5 md5 = new MD5CryptoServiceProvider();
                byte[] retVal = md5.ComputeHash(file);
                file.Close();

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < retVal.Length; i++)
                {
                    // Two lowercase hex digits per byte give 32 characters for MD5, so listed
                    // hashes must be lowercase for the equality checks to match.
                    sb.Append(retVal[i].ToString("x2"));
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception("GetMD5HashFromFile() fail,error:" + ex.Message);
            }
        }

        //文件的下载主体方法
        public bool DownloadFile(string strFileName, string file)
        {
            bool bResult = false;
            long startPosition = 0;
            FileStream fileWriter;
            Stream st = null;
            //判断目标文件是否已经存在
            if (File.Exists(strFileName))
            {
                File.Delete(strFileName);
                fileWriter = new FileStream(strFileName, System.IO.FileMode.Create);
                startPosition = 0;//新建下载这个文件
            }
            else
            {
                fileWriter = new FileStream(strFileName, System.IO.FileMode.Create);
                startPosition = 0;//新建下载这个文件
            }
            try
            {
                HttpWebRequest Myrq = (HttpWebRequest)HttpWebRequest.Create(file);
                if (startPosition > 0)
                {
                    Myrq.AddRange((int)startPosition);//如果不是新建下载文件的话,那么设置当前类.
                }

                st = Myrq.GetResponse().GetResponseStream();
                // Reads in 512-byte chunks until Read returns 0.
                byte[] byteBuffer = new byte[512];
                int nSizeTemp = 0;
                nSizeTemp = st.Read(byteBuffer, 0, byteBuffer.Length);
                while (nSizeTemp > 0)
                {
                    fileWriter.Write(byteBuffer, 0, nSizeTemp);
                    nSizeTemp = st.Read(byteBuffer, 0, byteBuffer.Length);
                    FileCurSize += nSizeTemp;
                    // The percentage is the bytes counted so far in the whole run over the run's
                    // total; e.g. 250 of 1000 bytes gives 25.
                    Precent = (int)Math.Round(FileCurSize / FileSize * 100, 0);
                    ShowPercent(this._Precent);

                }
                fileWriter.Close();
                st.Close();
                bResult = true;


            }
            catch (WebException webEx)
            {
                // Failures are logged and reported as false; StartDownload then deletes the target
                // and marks the run incomplete.
                SaveLog(string.Format("异常消息：{0}，异常堆栈信息：{1}", webEx.Message, webEx.StackTrace), null);
                bResult = false;
            }
            catch (Exception ex)
            {
                SaveLog(string.Format("异常消息：{0}，异常堆栈信息：{1}", ex.Message, ex.StackTrace), null);
                bResult = false;
            }
            finally
            {
                // Closing in finally also covers the failure paths; closing a stream that is
                // already closed does nothing.
                fileWriter.Close();
                if (st != null)
                {
                    st.Close();
                }
            }
            return bResult;
        }

        
        /// <summary>
        /// Logs the same way as PublicFunction.SaveLog; passing null selects the SyncLog folder.
        /// </summary>
        private static void SaveLog(string Msg, string sCustomDirName)
        {
            string sSaveLogPath = string.Empty;
            if (string.IsNullOrEmpty(sCustomDirName))
            {
                sSaveLogPath = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "SyncLog");
            }
            else
            {
                sSaveLogPath = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, sCustomDirName);
            }
            if (!Directory.Exists(sSaveLogPath))
            {
                Directory.CreateDirectory(sSaveLogPath);
            }
            sSaveLogPath = string.Format(@"{0}\{1}", sSaveLogPath, DateTime.Now.ToString("yyyyMMdd") + ".log");
            try
            {
                File.AppendAllText(sSaveLogPath, "[" + DateTime.Now.ToString() + "]" + Msg + "\r\n");
            }
            catch
            { }
        }
        #endregion
        
        #region 绑定属性
    
        /// <summary>
        /// Raised by the Precent setter for data binding.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
