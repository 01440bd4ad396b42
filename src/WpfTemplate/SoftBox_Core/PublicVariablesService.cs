/*
 * Holds global static state for the whole box: constant service URL prefixes, branding strings and
 * announcements fetched from the OEM service, and a fixed product catalog. The catalog is built
 * lazily on the first read of lstSoftInfo, and SoftService reads it for every name, key or folder
 * lookup. getOemInfo needs OemKey to be set first. It fills outOEMValue, the branding properties
 * and the announcement lists, and getTuijianStr then reads outOEMValue to build the
 * recommended-product id list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RWXComLibrary;
using RWXComLibrary.APISdk.ServiceAPI;
using RWXComLibrary.Service;
using RWXComLibrary.APISdk.Model.UCenterOutput;



namespace WpfTemplate.SoftBox_Core
{
    /// <summary>
    /// 公共变量和操作服务
    /// 维护整个软件盒的公共变量和对这些变量的操作函数
    /// 封装具体的实现
    /// </summary>
    public static class PublicVariablesService
    {
        #region 软件当前的版本信息
        /// <summary>
        /// Shared library instance; LoadAnnounceItems copies its two announcement lists.
        /// </summary>
        public static RWXComLibrary.RWXComClass RwxCom = new RWXComClass();

        public static int softid = 0;
        public static string Agentid = "YOUR_AGENT_ID";
        public const double SoftVersion = 1.5;

        #endregion

        #region 网站地址信息
        /// <summary>
        /// 主域名
        /// </summary>
        public const string Domain = "http://houtai.example/";

        /// <summary>
        /// 投诉链接
        /// </summary>
        public const string ComplaintsUri = Domain + "index.php/admin/Complain/addComplain/softid/box2";

        /// <summary>
        /// These URL constants end in a parameter name or a query key, so callers append the value,
        /// such as a user name or an installed-software list.
        /// </summary>
        public const string UserCenterUri = Domain + "index.php/soft/PersonalCenter/index/username/";
        public const string RegUri = Domain + "index.php/soft/Register/index/agentid/YOUR_AGENT_ID";

        public const string FindBackUri = Domain + "index.php/soft/Register/email/username/";

        public const string SoftMarketUri = Domain + "index.php/Soft/News?installedsoft=";

        public const string YingXiaoFanganUri = Domain + "index.php/Soft/news/package/agentid/YOUR_AGENT_ID";

        public const string YingxiaoxitongUri = Domain + "index.php/Soft/news/zonghe/";

        /// <summary>
        /// Also ends in a parameter name; the caller appends the value.
        /// </summary>
        public const string getKefuqqUri = "http://kefu.example/index.php/Home/QqKefuInterface/QqKefu/agentid/";

        /// <summary>
        /// 访问官网的地址
        /// </summary>
        public const string GuanWangUri = "";

        /// <summary>
        /// 获取AgentID的API接口
        /// </summary>
        public const string getAgentid_Url = "http://api.houtai.example/CommonAPI/getagentid.ashx?username=";
        /// <summary>
        /// Prefix ending in a query key; the caller appends the installed-software value.
        /// </summary>
        public const string Right_Url = Domain + "index.php/soft/news/right?installedsoft=";

        /// <summary>
        /// Key sent to the OEM info request in getOemInfo and to the box login in
        /// UserService.Login.
        /// </summary>
        public static string OemKey;

        public static string Kefuqq
        {
            get;
            set;
        }

        public static string HelpLink
        {
            get;
            set;
        }

        /// <summary>
        /// Title, Website, reglink, ForgetPWLink and changepwlink are set by getOemInfo from the
        /// "box" section and become "" when a key is missing.
        /// </summary>
        public static String Title
        {
            get;
            set;
        }

        public static String Website
        {
            get;
            set;
        }

        public static String reglink
        {
            get;
            set;
        }

        public static String ForgetPWLink
        {
            get;
            set;
        }

        public static String changepwlink
        {
            get;
            set;
        }

        /// <summary>
        /// Set to a message containing the execute code when getOemInfo fails.
        /// </summary>
        public static string ErrInfo {
            get;
            set;
        }

        /// <summary>
        /// After LoadAnnounceItems runs, this list and Announces_Pop are never null; at worst they
        /// are empty.
        /// </summary>
        public static List<AnnounceItem> Announces_NoPop
        {
            get;
            set;
        }
        public static List<AnnounceItem> Announces_Pop
        {
            get;
            set;
        }
        #endregion

        #region 软件实体
        /// <summary>
        /// 选项卡数据
        /// </summary>
        public static List<Int32> lstSoftid = new List<int>()
        {
            1,//taobao
            3,//aliqunfa
            5,//qqqunfa
            6,//emailqunfa
            9,//qiyeqq
            10,//qunchengyuan,
            13,//qiyeminglu
            16,//weixin
            17,//qqinfocaiji,
            26,//qiyeqq2
            27//yyqunfa

        };

        /// <summary>
        /// <para>软件信息</para>
        /// <para>用于判断软件目录是否已存在</para>
        /// <para>选择启动的子程序名</para>
        /// <para>软件图标地址</para>
        /// <para>软件目录名称</para>
        /// <para>前台展现软件名称</para>
        /// </summary>
        public static List<SoftModel> lstSoftInfo
        {
            // Built on first access, so there is no separate initialisation call to make.
            get
            {
                if (_lstSoftInfo == null)
                {
                    Softinfo_init();
                }
                return _lstSoftInfo;
            }
        }

        private static List<SoftModel> _lstSoftInfo = null;

        /// <summary>
        /// Adds twelve entries, while lstSoftid lists eleven ids; id 14 is the extra one, and it
        /// reuses the name, icon and folder "QQ" of id 5.
        /// </summary>
        private static void Softinfo_init()
        {

            _lstSoftInfo = new List<SoftModel>();

            _lstSoftInfo.Add(new SoftModel { SoftId = 1, SoftKey = "taobao", SoftName = "旺旺营销软件", SoftImagePath = @"Img\Product\Icon_taobao.png", SoftSetupPath = "taobao" });
            _lstSoftInfo.Add(new SoftModel { SoftId = 3, SoftKey = "alibaba", SoftName = "阿里巴巴营销软件", SoftImagePath = @"Img\Product\Icon_alibaba.png", SoftSetupPath = "alibaba" });
            _lstSoftInfo.Add(new SoftModel { SoftId = 5, SoftKey = "qqqunfa", SoftName = "QQ综合营销", SoftImagePath = @"Img\Product\Icon_QQ.png", SoftSetupPath = "QQ" });
            _lstSoftInfo.Add(new SoftModel { SoftId = 6, SoftKey = "emailqunfa", SoftName = "邮件综合营销", SoftImagePath = @"Img\Product\Icon_Email.png", SoftSetupPath = "EmailSend" });
            _lstSoftInfo.Add(new SoftModel { SoftId = 9, SoftKey = "qiyeqq", SoftName = "营销QQ辅助软件", SoftImagePath = @"Img\Product\Icon_BizQQ.png", SoftSetupPath = "BizQQ" });
            _lstSoftInfo.Add(new SoftModel { SoftId = 10, SoftKey = "qunchengyuan", SoftName = "不加群提取群成员", SoftImagePath = @"Img\Product\Icon_Qunchengyuan.png", SoftSetupPath = "QQGroup" });
            _lstSoftInfo.Add(new SoftModel { SoftId = 13, SoftKey = "qiyeminglu", SoftName = "客户综合采集", SoftImagePath = @"Img\Product\Icon_Qiyeminglu.png", SoftSetupPath = "BusinessDirectory" });
            _lstSoftInfo.Add(new SoftModel { SoftId = 14, SoftKey = "qqqunfa2", SoftName = "QQ综合营销", SoftImagePath = @"Img\Product\Icon_QQ.png", SoftSetupPath = "QQ" });
            _lstSoftInfo.Add(new SoftModel { SoftId = 16, SoftKey = "weixin", SoftName = "微信营销软件", SoftImagePath = @"Img\Product\Icon_WeChat.png", SoftSetupPath = "WeiXin" });
            _lstSoftInfo.Add(new SoftModel { SoftId = 17, SoftKey = "caiji", SoftName = "QQ综合采集", SoftImagePath = @"Img\Product\Icon_QQCaiji.png", SoftSetupPath = "QQCaiji" });
            _lstSoftInfo.Add(new SoftModel { SoftId = 26, SoftKey = "qiyeqq2", SoftName = "企业QQ营销软件", SoftImagePath = @"Img\Product\Icon_qiyeqq2.png", SoftSetupPath = "qiyeqq2" });
            _lstSoftInfo.Add(new SoftModel { SoftId = 27, SoftKey = "yyqunfa", SoftName = "YY营销软件", SoftImagePath = @"Img\Product\Icon_yyqunfa.png", SoftSetupPath = "yyqunfa" });
        }

        /// <summary>
        /// 获取获取首页软件的推荐字段
        /// </summary>
        /// <returns></returns>
        public static string getTuijianStr()
        {
            // Treats each OEM section name as a product key. A section counts only if it has both
            // "enablecustommenuname" and "adlink" and the first equals "1". The ids are joined
            // with commas in dictionary order, so qualifying sections "weixin" then "caiji" give
            // "16,17". A section name that is not a catalog key adds "0".
            string Str = "";
            foreach (string dictoemkey in outOEMValue.dictOemSetting.Keys)
            {
                if (outOEMValue.dictOemSetting[dictoemkey].Keys.Contains("enablecustommenuname")
                     && outOEMValue.dictOemSetting[dictoemkey].Keys.Contains("adlink")
                    && outOEMValue.dictOemSetting[dictoemkey]["enablecustommenuname"] == "1")
                {
                    // An empty SoftService is used here only to reach getSoftId.
                    SoftBox.Core.Product.SoftService ss = new SoftBox.Core.Product.SoftService();
                    string s = ss.getSoftId(dictoemkey).ToString();
                    // The first id is written without a leading comma, and later ones are prefixed
                    // with one.
                    if (Str == "" )
                    {
                        Str = s;
                    }else
                    {
                        Str += "," + s;
                    }
                }
            }

            return Str;
        }
        #endregion

        #region 从远程获取OEM信息
        public static OutputForOem outOEMValue { get; set; }

        /// <summary>
        /// On a non-Ok execute code, it stores the message in ErrInfo and returns false, leaving
        /// the branding properties and announcements untouched. On success, it reads the "box"
        /// section, then loads the announcements, and returns true.
        /// </summary>
        public static Boolean getOemInfo()
        {
            outOEMValue = OemUtil.GetOemInfo(OemKey, 0);
            if (outOEMValue.ExcuteCode != RWXComLibrary.APISdk.EnumData.Enum_ExcuteCode.Ok)
            {
                ErrInfo = "错误,软件信息获取失败:" + outOEMValue.ExcuteCode;
                return false;
            }

            Dictionary<String, String> boxinfo = outOEMValue.dictOemSetting["box"];
            
            // The helper already maps missing keys to ""; the ?? also covers a key that is present
            // with a null value.
            Title = GetTryDictionaryValue(boxinfo, "Title") ?? "";
            Website = GetTryDictionaryValue(boxinfo, "Website") ?? "";
            reglink = GetTryDictionaryValue(boxinfo, "reglink") ?? "";
            ForgetPWLink = GetTryDictionaryValue(boxinfo, "ForgetPWLink") ?? "";
            changepwlink = GetTryDictionaryValue(boxinfo, "changepwlink") ?? "";

            //公告信息进行反序列化
            LoadAnnounceItems();
            return true;
        }

        /// <summary>
        /// 读取公告信息
        /// </summary>
        public static void LoadAnnounceItems()
        {
            // Null lists from the library become empty lists, so consumers can iterate without
            // null checks.
            if (RwxCom.Announce_Pop != null)
            {
                Announces_Pop = RwxCom.Announce_Pop;
            }
            else
            {
                Announces_Pop = new List<AnnounceItem>();
            }
            if (RwxCom.Announces_NoPop != null)
            {
                Announces_NoPop = RwxCom.Announces_NoPop;
            }else
            {
                Announces_NoPop = new List<AnnounceItem>();
            }
        }


        /// <summary>
        /// Returns "" for a null dictionary or a missing key; a present key returns its stored
        /// value unchanged.
        /// </summary>
        private static String GetTryDictionaryValue(Dictionary<String, String> dict, String sKey)
        {
            if (dict == null)
            {
                return "";
            }
            String out_value = "";
            Boolean b = dict.TryGetValue(sKey, out out_value);
            if (!b)
            {
                return "";
            }
            return out_value;
        }
        #endregion
    }

    /// <summary>
    /// One catalog row linking an id, a key, a display name, an icon path and an install subfolder.
    /// </summary>
    public class SoftModel
    {
        /// <summary>
        /// 产品的ID号
        /// </summary>
        public int SoftId { get; set; }
        /// <summary>
        /// 产品的关键字
        /// </summary>
        public string SoftKey { get; set; }
        /// <summary>
        /// 产品的名称
        /// </summary>
        public string SoftName { get; set; }
        /// <summary>
        /// 产品的图片路径
        /// </summary>
        public string SoftImagePath { get; set; }
        /// <summary>
        /// 产品安装的子路径
        /// </summary>
        public string SoftSetupPath { get; set; }
    }

}
