// Stand-in for the vendor's RWXComLibrary SDK (OEM branding, sign-in, per-product paid status,
// announcements), which no package registry serves. It holds only the members WpfTemplate calls.
// Its OEM check and sign-in are licence checks, so it always refuses: GetOemInfo never answers
// Ok, LoginForBox signs nobody in and grants no product, and there are no announcements.
using System.Collections.Generic;
using RWXComLibrary.APISdk.EnumData;
using RWXComLibrary.Service;

namespace RWXComLibrary
{
    public class RWXComClass
    {
        public List<AnnounceItem> Announce_Pop { get; private set; }
        public List<AnnounceItem> Announces_NoPop { get; private set; }

        public void Init(object owner, int softId, string softKey, string oemKey, int timeout)
        {
            Announce_Pop = new List<AnnounceItem>();
            Announces_NoPop = new List<AnnounceItem>();
        }
    }
}

namespace RWXComLibrary.Service
{
    public class AnnounceItem
    {
        public string Context { get; set; }
        public string Url { get; set; }
    }
}

namespace RWXComLibrary.APISdk.EnumData
{
    public enum Enum_ExcuteCode
    {
        Ok,
        UserNotIn,
        UserOrPasswordError,
        ServiceUnavailable
    }
}

namespace RWXComLibrary.APISdk.Model.UCenterOutput
{
    public class OutputForOem
    {
        public Enum_ExcuteCode ExcuteCode { get; set; }
        public Dictionary<string, Dictionary<string, string>> dictOemSetting { get; set; }
    }

    public class SoftPermItem
    {
        public string SoftID { get; set; }
        public string SoftName { get; set; }
        public string ExpiryTime { get; set; }
        public string IsOemAgent { get; set; }
        public string ProUser { get; set; }
    }

    public class OutputForUpdateAPIForBox
    {
        public Enum_ExcuteCode ExcuteCode { get; set; }
        public Dictionary<string, SoftPermItem> SoftPerm { get; set; }
        public string ServerTime { get; set; }
    }
}

namespace RWXComLibrary.APISdk.ServiceAPI
{
    using RWXComLibrary.APISdk.Model.UCenterOutput;

    public static class OemUtil
    {
        public static OutputForOem GetOemInfo(string oemKey, int softId)
        {
            return new OutputForOem
            {
                ExcuteCode = Enum_ExcuteCode.ServiceUnavailable,
                dictOemSetting = new Dictionary<string, Dictionary<string, string>>()
            };
        }
    }

    public static class AccountValidateUtil
    {
        public static OutputForUpdateAPIForBox LoginForBox(string userName, string userPwd, int softId, string oemKey)
        {
            return new OutputForUpdateAPIForBox
            {
                ExcuteCode = Enum_ExcuteCode.ServiceUnavailable,
                SoftPerm = new Dictionary<string, SoftPermItem>(),
                ServerTime = ""
            };
        }
    }
}
