/*
 * Gathers application-wide helpers: settings kept in the registry and in INI files, an agent id
 * lookup, the skin switch, a time-based greeting, text download over HTTP, JSON wrapping,
 * launching another program and daily log files. getAgentid ties several of them together: it
 * reads the registry through GetSetting, on a miss calls GetUrlText and Json.NET, then stores the
 * result with SaveSetting. Several helpers catch their own exceptions and return an empty, null or
 * status value instead.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using quaravel.IntegratedMarketing.Core.Service;
using System.Xml.Serialization;
using Microsoft.VisualBasic;
using Newtonsoft.Json;
using System.Net.NetworkInformation;
using System.Net.Sockets;
namespace WpfTemplate.SoftBox_Core
{
    public static class PublicFunction
    {
        #region IniFile

        /// <summary>
        ///  写INI文件
        /// </summary>
        /// <param name="section">节</param>
        /// <param name="key">键</param>
        /// <param name="val">值</param>
        /// <param name="filePath">INI文件路径</param>
        /// <returns></returns>
        [DllImport("kernel32")]
        private static extern int WritePrivateProfileString(string section, string key, string val, string filePath);
        /// <summary>
        ///  读INI文件
        /// </summary>
        /// <param name="section">节</param>
        /// <param name="key">键</param>
        /// <param name="def">值</param>
        /// <param name="retVal">返回值的容器</param>
        /// <param name="size">容器的大小</param>
        /// <param name="filePath">INI文件路径</param>
        /// <returns></returns>
        [DllImport("kernel32")]
        private static extern long GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        #endregion
        #region 系统注册表
        /// <summary>
        /// Interaction.SaveSetting stores the value in the current user's Visual Basic program
        /// settings area of the registry, under the same fixed application and section names that
        /// GetSetting reads.
        /// </summary>
        public static void SaveSetting(String key, String value)
        {
            Interaction.SaveSetting(@"box2", @"userinfo", key, value);
        }
        public static String GetSetting(String key)
        {
            // Interaction.GetSetting returns an empty string when the key is absent, which is the
            // case getAgentid tests for.
            return Interaction.GetSetting(@"box2", @"userinfo", key);
        }
        public static Boolean isKutuibao()
        {
            // Compares against the same fixed id that getAgentid falls back to when no id can be
            // found.
            return PublicVariablesService.Agentid == "220560";
        }
        public static string getAgentid(string username)
        {
            string AgentId = "";
            try
            {
                //先去注册表里面查找,没有再去网站里面找
                AgentId = GetSetting(username);
                // An empty registry value means no cached id; the id fetched from the web is then
                // written back so later calls skip the request.
                if (AgentId == "")
                {
                    string returnStr = GetUrlText(new Uri("http://api.vendor.example/CommonAPI/getagentid.ashx?username=" + Uri.EscapeDataString(username)));//网络获得字符串
                    // If GetUrlText returned null or the body does not yield an object, the
                    // deserialize call or the AgentID read throws and the catch below applies.
                    agentid agent = JsonConvert.DeserializeObject<agentid>(returnStr);//转换为对象
                    AgentId = agent.AgentID;
                    SaveSetting(username, AgentId);
                }
            }
            catch
            {
                //取不到AgentId走直接走默认程序
                AgentId = "220560";
            }
            // The fallback id is not saved to the registry, so the next call for the same user
            // tries the web again.
            return AgentId;
        }
        #endregion
        public class agentid
        {
            /// <summary>
            /// Filled by Json.NET from the response's AgentID member.
            /// </summary>
            public string AgentID;
        }
        #region 设置皮肤
        public static void SetSkin()
        {
            try
            {
                // A null theme is replaced by the blue skin path and kept in UserService, so later
                // calls reuse it.
                if (UserService.UserTheme == null)
                {
                    UserService.UserTheme = "skin\\BackgrondStyle_Blue.xaml";
                }
                // Replaces the first merged dictionary in place, so the application must already
                // have one there. With none, the index throws and the catch leaves the current
                // resources unchanged.
                Application.Current.Resources.MergedDictionaries[0] = new ResourceDictionary()
                {
                    Source = new Uri(UserService.UserTheme, UriKind.Relative)
                };
            }catch { }
        }
        #endregion
        #region 问候语
        public static string getHello()
        {
            string hello = "";
            int hour = DateTime.Now.Hour;
            // Hours run 0 to 23. Hours 0 through 12 give the morning greeting, 13 through 17 the
            // afternoon one and 18 through 23 the evening one; e.g. 12:30 has hour 12 and is still
            // morning.
            if (hour <= 12)
            {
                hello = "上午好";
            }
            if (hour > 12 && hour < 18)
            {
                hello = "下午好";
            }
            if (hour >= 18)
            {
                hello = "晚上好";
            }
            return hello;
        }
        #endregion
        #region 网页数据

        public static string GetUrlText(Uri Uri)
        {
            // Uses the system's default encoding and a 30-second timeout.
            return GetUrlText(Uri, Encoding.Default, 30);
        }
        public static string GetUrlText(Uri Uri, Encoding Coding, int TimeOut)
        {
            WebResponse Response = null;
            Stream stream = null;
            StreamReader Sr = null;
            try
            {
                //网络连接的调用
                HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(Uri);
                // TimeOut is in seconds and HttpWebRequest expects milliseconds, so 30 becomes
                // 30000.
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
                // The reader, the stream and the response are closed on every path, including the
                // early null return, in reverse order of opening.
                if (Sr != null)
                {
                    Sr.Close();
                }
                if (stream != null)
                {
                    stream.Close();
                }
                if (Response != null)
                {
                    Response.Close();
                }
            }
        }
        #endregion
        #region json反序列化 反序列化
        /// <summary>
        /// json反序列化
        /// </summary>
        /// <typeparam name="T">反序列化的对象类型</typeparam>
        /// <param name="sJsonString">反序列化的json字符串</param>
        /// <returns></returns>
        public static T DeserializeObject<T>(string sJsonString)
        {
            // Null or empty input yields default(T) without calling Json.NET. Other malformed text
            // lets Json.NET's exception reach the caller.
            if (string.IsNullOrEmpty(sJsonString))
            {
                return default(T);
            }
            T eData = JsonConvert.DeserializeObject<T>(sJsonString);
            return eData;
        }
        #endregion

        #region  序列化
        /// <summary>
        /// json序列化
        /// </summary>
        /// <typeparam name="T">序列化的对象类型</typeparam>
        /// <param name="eData">需要序列化的对象实例</param>
        /// <returns></returns>
        public static string SerializeObject<T>(T eData)
        {
            string sJsonString = JsonConvert.SerializeObject(eData);
            return sJsonString;
        }
        #endregion

        #region 启动软件
        public static StartSubStatusEnum RunSoft(string RunPath, string AppName)
        {
            try
            {
                // A missing executable is reported as FileCannotFind before anything is started.
                // Any other failure, including Start throwing, maps to Error.
                if (!File.Exists(RunPath))
                {
                    return StartSubStatusEnum.FileCannotFind;
                }
                //用户名,密码,进程标记
                string sq = UserService.UserName + "," + UserService.UserPwd+",0";
                //转换为base64-tostring
                byte[] bytes = Encoding.Default.GetBytes(sq);
                string sq1 = Convert.ToBase64String(bytes);
                
                // Starts the program in its own folder, so relative paths inside it resolve there,
                // and passes the base64 text as the only argument. The method returns OK without
                // waiting for the process.
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.StartInfo = new System.Diagnostics.ProcessStartInfo()
                {
                    FileName = RunPath,
                    WorkingDirectory = Path.GetDirectoryName(RunPath),
                    Arguments = sq1
                };
                p.Start();
                return StartSubStatusEnum.OK;
            }
            catch
            {
                return StartSubStatusEnum.Error;
            }
        }
        #endregion
        #region 读写INI文件
        public static string ReadIniData(string Section, string Key, string NoText, string iniFilePath)
        {
            if (File.Exists(iniFilePath))
            {
                // The API cuts values longer than the 1023 characters that fit with the
                // terminator. A missing file returns an empty string rather than NoText, while a
                // missing key in an existing file returns NoText.
                StringBuilder temp = new StringBuilder(1024);
                GetPrivateProfileString(Section,Key ,NoText, temp, 1024, iniFilePath);
                return temp.ToString();
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// 写入INI文件
        /// </summary>
        /// <param name="Section">项目名称(如 [TypeName] )</param>
        /// <param name="Key">键</param>
        /// <param name="Value">值</param>
        public static bool WriteIniData(string Section, string Key, string Value,string iniFilePath)
        {
            // Writes only into an existing file, so this never creates a new INI file. The API
            // returns zero on failure, which becomes false.
            if (File.Exists(iniFilePath))
            {
                int written = WritePrivateProfileString(Section, Key, Value, iniFilePath);
                if (written == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region 保存日志
        public static void SaveLog(string Msg)
        {
            SaveLog(Msg, "");
        }
        public static void SaveLog(string Msg, string sCustomDirName)
        {
            string sSaveLogPath = string.Empty;
            // A null or empty folder name selects the SyncLog folder under the application base
            // directory.
            if (string.IsNullOrEmpty(sCustomDirName))
            {
                sSaveLogPath = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "SyncLog");
            }
            else
            {
                sSaveLogPath = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, sCustomDirName);
            }
            // Directory creation is outside the try, so a failure there throws to the caller,
            // while failures when appending are silently dropped.
            if (!Directory.Exists(sSaveLogPath))
            {
                Directory.CreateDirectory(sSaveLogPath);
            }
            // There is one file per day, named with the yyyyMMdd pattern. Each entry is prefixed
            // with the current time in brackets and ends with CRLF.
            sSaveLogPath = string.Format(@"{0}\{1}", sSaveLogPath, DateTime.Now.ToString("yyyyMMdd") + ".log");
            try
            {
                File.AppendAllText(sSaveLogPath, "[" + DateTime.Now.ToString() + "]" + Msg + "\r\n");
            }
            catch
            { }
        }
        #endregion
    }
}
