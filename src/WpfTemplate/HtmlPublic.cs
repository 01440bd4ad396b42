/*
 * The object handed to a WinForms WebBrowser as ObjectForScripting. Page script calls its public
 * methods by name. The constructor captures the window that contains the given element. Each
 * method then casts that window to the one window type it expects, so a method only works when
 * hosted by that type; any other window throws InvalidCastException.
 */
using Newtonsoft.Json;
using SoftBox.Core.Product;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows;
using WpfTemplate.SoftBox_Core;
using WpfTemplate.SubWindows;

namespace WpfTemplate
{
    //本类用于js调用QQ客户端使用
    [ComVisible(true)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public  class HtmlPublic:IDisposable
    {
        public HtmlPublic(FrameworkElement placementTarget)
        {
            owner = Window.GetWindow(placementTarget);
        }

        /// <summary>
        /// The constructor replaces this initial value with the window found from placementTarget.
        /// </summary>
        private Window owner = new Window();
        public void Dispose()
        {
        }

        public void Product_Add(int softId)
        {
            MainWindow leader = (MainWindow)owner;
            List<string> LtHadSoft = new List<string>(){ };
            // HadSoft is a comma-separated id list, and matching is by whole string. For example,
            // "5,14" splits into "5" and "14", so softId 14 returns early but softId 1 does not.
            // Ids not yet present show the fly-in window, then start the product setup.
            LtHadSoft.AddRange(leader.HadSoft.Split(','));
            if (LtHadSoft.Contains(softId.ToString()))  return;
           
            var window = new AnimationWindow(owner, softId);
            window.Show();
                  
            leader.ProductAdd(softId, enmProductAddMode.Setup);

        }
        public void Open_Url(string url)
        {
            Uri uri;
            // Only absolute http or https URLs reach Process.Start; any other scheme, or a
            // malformed string, is ignored.
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                return;
            Process.Start(url);
        }
        public void RegCallBack(string username)
        {
            SubWindows.RegWindow leader = (SubWindows.RegWindow)owner;
            leader.RegCallBack(username);
            Console.WriteLine("注册回调函数");
        }
        public void ChangePwd(bool result)
        {
            UserCenterWindow leader = (UserCenterWindow)owner;
            leader.CallBack();
        }
        public void SendMail(bool result)
        {
            FindBackPwdWindow leader = (FindBackPwdWindow)owner;
            leader.CallBack();
        }

        public void Tuijian(int softid)
        {
            SoftService soft = new SoftService(softid);
            // The recommendation window only opens when OEM settings exist for this product's key
            // and contain an "adlink" entry. ShowDialog blocks until that window closes.
            if (!PublicVariablesService.outOEMValue.dictOemSetting.Keys.Contains(soft.SoftKey))
                return;
            if (!PublicVariablesService.outOEMValue.dictOemSetting[soft.SoftKey].Keys.Contains("adlink"))
                return;

            TuijianWindow win = new TuijianWindow(PublicVariablesService.outOEMValue.dictOemSetting[soft.SoftKey]["adlink"]);
            win.ShowDialog();
            Console.WriteLine("Tuijian" + softid);
        }
        public class QQNumbers
        {
            public string kefuqq;
            public string online;
        }
        public void OpenQQ(string qqNumber)
        {
            if (qqNumber == null)
            {
                return;
            }
            // The input is a JSON array of objects with kefuqq and online fields. Entries whose
            // online is not "0", including a missing online, are preferred. For example,
            // [{"kefuqq":"a","online":"0"},{"kefuqq":"b","online":"1"}] offers only "b".
            List<QQNumbers> infos = JsonConvert.DeserializeObject<List<QQNumbers>>(qqNumber);
            if (infos == null)
            {
                return;
            }
            List<string> ltCanChooseNumbers = new List<string>();
            foreach (QQNumbers item in infos)
            {
                if (item.online != "0")
                {
                    ltCanChooseNumbers.Add(item.kefuqq);
                }
            }
            //当全部客服不在线，随机打开其中一个客服
            if (ltCanChooseNumbers.Count == 0)
            {
                foreach (QQNumbers item in infos)
                {
                    ltCanChooseNumbers.Add(item.kefuqq);
                }
            }
            if (ltCanChooseNumbers.Count == 0)
            {
                return;
            }
            // Next(0, Count) returns an index from 0 to Count-1, so every candidate can be chosen.
            int tt = new Random().Next(0, ltCanChooseNumbers.Count);
            string qq = ltCanChooseNumbers[tt];
            Process.Start("tencent://message/?uin=" + Uri.EscapeDataString(qq ?? ""));
        }
        public void Tiaozhuan()
        {
            MainWindow leader = (MainWindow)owner;
            leader.Tiaozhuan();
            Console.WriteLine("Tiaozhuan()");
        }
    }
}
