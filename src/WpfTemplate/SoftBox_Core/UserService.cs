/*
 * Keeps the logged-in user's state in static properties and persists remembered accounts. Login
 * calls the remote box login. On success it records the user, sets VIP if any permission has
 * ProUser "1", and rebuilds the per-product permission list. SaveUserInfo writes the current user
 * to settings and merges it into a JSON list at UserDataPath, and GetUserInfo reads both back.
 * Passwords are plaintext in memory but DPAPI-protected for the current Windows user in settings
 * and on disk.
 */
using RWXComLibrary;
using RWXComLibrary.APISdk;
using RWXComLibrary.APISdk.Model;
using RWXComLibrary.APISdk.Model.UCenterOutput;
using RWXComLibrary.APISdk.ServiceAPI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace WpfTemplate.SoftBox_Core
{
    #region 用户缓存数据
    /// <summary>
    /// 用户缓存数据
    /// </summary>
    public class UserModel
    {
        /// <summary>
        /// 用户名称
        /// </summary>
        public string UserName { get; set; }
        
        /// <summary>
        /// 用户密码
        /// </summary>
        public string UserPwd { get; set; }

        /// <summary>
        /// 是否记住密码
        /// </summary>
        public string isSaveInfo { get; set; }
        
        /// <summary>
        /// 是否自动登陆
        /// </summary>
        public string isAutoLogin { get; set; }
        
        /// <summary>
        /// 用户主题
        /// </summary>
        public string UserTheme { get; set; }

        /// <summary>
        /// Formatting a UserModel with ToString yields only its user name.
        /// </summary>
        public override string ToString()
        {
            return UserName;
        }
    }
    #endregion

    /// <summary>
    /// 对数据操作的一个服务
    /// 这里通过服务，来获取软件信息提供给界面调用
    /// </summary>
    public static class UserService
    {
        #region 对数据操作的一个服务 对当前用户信息管理
        /// <summary>
        /// 当前登陆用户名称
        /// </summary>
        public static string UserName { get; set; }
        /// <summary>
        /// 当前登陆用户密码
        /// </summary>
        public static string UserPwd { get; set; }
        /// <summary>
        /// 是否记住密码
        /// </summary>
        public static string isSaveInfo { get; set; }
        /// <summary>
        /// 是否自动登陆
        /// </summary>
        public static string isAutoLogin { get; set; }
        /// <summary>
        /// 用户主题
        /// </summary>
        public static string UserTheme { get; set; }
        /// <summary>
        /// 用户类型
        /// </summary>
        public static enumUserType UserType { get; set; }
        /// <summary>
        /// 返回登陆结果
        /// </summary>
        public static string ReturnLoginResult { get; set; }

        /// <summary>
        /// 服务器时间,1450666667
        /// </summary>
        public static string ServerTime { get; set; }

        /// <summary>
        /// 记录用户缓存数据的集合
        /// </summary>
        public static List<UserModel> lstUserData = new List<UserModel>();

        /// <summary>
        /// 保存用户信息
        /// </summary>
        public static void SaveUserInfo()
        {
            // Only the password is transformed before saving; the other settings are stored as
            // they are.
            PublicFunction.SaveSetting("UserName", UserName);
            PublicFunction.SaveSetting("UserPwd", ProtectPwd(UserPwd));
            PublicFunction.SaveSetting("isSaveInfo", isSaveInfo);
            PublicFunction.SaveSetting("isAutoLogin", isAutoLogin);
            PublicFunction.SaveSetting("UserTheme", UserTheme);

            if (lstUserData == null)
            {
                lstUserData = new List<UserModel>();
            }

            // Removes any entry with the same user name, then appends, so the latest save moves to
            // the end: saving "a" into [a, b] gives [b, a].
            if (lstUserData.Any(c => c.UserName == UserName))
            {
                lstUserData.Remove(lstUserData.Where(l => l.UserName == UserName).FirstOrDefault());
            }

            UserModel uData = new UserModel
                {
                    UserName = UserName,
                    UserPwd = UserPwd,
                    isAutoLogin = isAutoLogin,
                    isSaveInfo = isSaveInfo,
                    UserTheme = UserTheme
                };
            lstUserData.Add(uData);
            //序列化列表
            if (!File.Exists(UserDataPath))
            {
                File.Create(UserDataPath).Close();
            }
            //文件中的密码是加密的, 内存中的列表不变
            string sJsonUserData = PublicFunction.SerializeObject(lstUserData.Select(u => new UserModel
                {
                    UserName = u.UserName,
                    UserPwd = ProtectPwd(u.UserPwd),
                    isAutoLogin = u.isAutoLogin,
                    isSaveInfo = u.isSaveInfo,
                    UserTheme = u.UserTheme
                }).ToList());

            // UTF-8 bytes of the JSON written from a copy with protected passwords; the in-memory
            // list still holds plaintext.
            byte[] bytearr = System.Text.Encoding.UTF8.GetBytes(sJsonUserData);

            // FileMode.Create truncates an existing file, so no tail of a longer older list
            // remains.
            using (FileStream sw = new FileStream(UserDataPath, FileMode.Create))
            {
                sw.Write(bytearr, 0, bytearr.Length);
            }
            Console.WriteLine("SaveUserInfo");
        }

        /// <summary>
        /// 读取用户信息
        /// </summary>
        public static void GetUserInfo()
        {
            UserName = PublicFunction.GetSetting("UserName");
            // A stored password that cannot be unprotected, or no stored password, becomes "".
            UserPwd = UnprotectPwd(PublicFunction.GetSetting("UserPwd"));
            isSaveInfo = PublicFunction.GetSetting("isSaveInfo");
            isAutoLogin = PublicFunction.GetSetting("isAutoLogin");
            UserTheme = PublicFunction.GetSetting("UserTheme");
            if (File.Exists(UserDataPath))
            {
                using (FileStream fs = new FileStream(UserDataPath, FileMode.Open))
                {
                    int len = (int)fs.Length;
                    var buffer = new byte[len];
                    fs.Read(buffer, 0, buffer.Length);
                    string sJsonUserData = Encoding.UTF8.GetString(buffer);
                    // Replaces the whole in-memory list with the file contents; if deserialization
                    // yields null, the list stays null until SaveUserInfo recreates it.
                    lstUserData = PublicFunction.DeserializeObject<List<UserModel>>(sJsonUserData);
                }
                if (lstUserData != null)
                {
                    foreach (UserModel u in lstUserData)
                    {
                        // Passwords are decrypted in place; any that fail become "".
                        u.UserPwd = UnprotectPwd(u.UserPwd);
                    }
                }

            }
        }

        /// <summary>
        /// 密码以当前 Windows 用户的 DPAPI 加密后保存
        /// </summary>
        private static string ProtectPwd(string pwd)
        {
            // Null or empty passwords pass through unchanged. Otherwise the result is Base64 of
            // DPAPI ciphertext, which only the same Windows user account can decrypt.
            return string.IsNullOrEmpty(pwd) ? pwd : Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(pwd), null, DataProtectionScope.CurrentUser));
        }

        /// <summary>
        /// 解密保存的密码; 解不开的(如旧版保存的明文)当作没有保存
        /// </summary>
        private static string UnprotectPwd(string pwd)
        {
            try
            {
                // Null input, text that is not Base64, or data protected for another user all
                // throw, and the catch turns these into "".
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(pwd), null, DataProtectionScope.CurrentUser));
            }
            catch
            {
                return "";
            }
        }

        #endregion

        public static String SoftBasePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
        /// <summary>
        /// Per-user application data folder, so each Windows account has its own remembered-user
        /// list.
        /// </summary>
        public static String UserDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "UserData.json");

        /// <summary>
        /// 登陆验证入口函数
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="UserPwd"></param>
        /// <returns></returns>
        public static String Login(string UserName, string UserPwd)
        {
            // Returns "1" on success. For a missing user or a wrong password it returns a fixed
            // message, and for any other code it returns the enum name.
            OutputForUpdateAPIForBox ouput = AccountValidateUtil.LoginForBox(UserName, UserPwd, 0, PublicVariablesService.OemKey);
            String reason = "1";
            if (ouput.ExcuteCode != RWXComLibrary.APISdk.EnumData.Enum_ExcuteCode.Ok)
            {
                if (ouput.ExcuteCode == RWXComLibrary.APISdk.EnumData.Enum_ExcuteCode.UserNotIn)
                {
                    reason = "用户不存在！";
                }
                else if (ouput.ExcuteCode == RWXComLibrary.APISdk.EnumData.Enum_ExcuteCode.UserOrPasswordError)
                {
                    reason = "用户或密码错误！";

                }
                else
                {
                    reason = ouput.ExcuteCode.ToString();
                }
            }
            else
            {
                // User state changes only on a successful login; a failed attempt leaves the
                // previous values in place.
                UserService.UserName = UserName;
                UserService.UserPwd = UserPwd;
                UserType = enumUserType.User;

                // VIP if any permission entry, including the "box" one, has ProUser "1"; the loop
                // stops at the first such entry.
                foreach (var item in ouput.SoftPerm)
                {
                    if (ouput.SoftPerm[item.Key].ProUser == "1")
                    {
                        UserType = enumUserType.VIP;
                        break;
                    }
                }

                ServerTime = ouput.ServerTime;

                List<SoftInfo> tlist = new List<SoftInfo>();
                // The "box" entry is excluded here. The flags are true only for the exact string
                // "1".
                foreach (var item in ouput.SoftPerm)
                {
                    if (item.Key != "box")
                    {
                        SoftInfo sInfo = new SoftInfo
                        {
                            sSoftId = item.Value.SoftID,
                            sExpiryTime = item.Value.ExpiryTime,
                            sProductName = item.Value.SoftName,
                            isAgent = (item.Value.IsOemAgent == "1" ? true : false),
                            isOpen = (item.Value.ProUser == "1" ? true : false)

                        };
                        tlist.Add(sInfo);
                    }
                }
                // Replaces the previous list rather than merging into it.
                lstProductInfo = new List<SoftInfo>(tlist);

            }
            return reason;
        }



        /// <summary>
        /// 当前用户登陆
        /// </summary>
        public static event TUserLogin EUserLogin;




        /// <summary>
        /// Null until the first successful Login.
        /// </summary>
        public static List<SoftInfo> lstProductInfo { get; set; }
        /// <summary>
        /// One product permission as the login returned it: id, expiry time and name as strings,
        /// plus agent and pro flags.
        /// </summary>
        public class SoftInfo
        {
            public String sSoftId;
            public String sExpiryTime;
            public Boolean isAgent;
            public String sProductName;
            public Boolean isOpen;
        }
    }
}
