/*
 * Tests the non-WPF parts of the WPF program. UserService saves accounts to a JSON file and reads
 * them back. ConfigXML saves download progress to a file and reads it back. The tests set
 * UserService's static fields directly and then clear them, so the values they check must come
 * from the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WpfTemplate.SoftBox_Core;
using Xunit;

namespace WpfTemplate.Tests
{
    /// <summary>
    /// The parts of the WPF program's jobs that run without WPF.
    /// </summary>
    public class SoftBoxCoreTests
    {
        /// <summary>
        /// Each test instance gets its own temporary folder.
        /// </summary>
        private readonly string Dir = Path.Combine(Path.GetTempPath(), "softbox-tests-" + Guid.NewGuid().ToString("N"));

        public SoftBoxCoreTests()
        {
            Directory.CreateDirectory(Dir);
        }

        [Fact]
        public void SavedAccountsAreReadBackOncePerUser()
        {
            UserService.UserDataPath = Path.Combine(Dir, "UserData.json");
            UserService.lstUserData = new List<UserModel>();
            UserService.UserName = "alice";
            UserService.UserPwd = "old";
            UserService.isSaveInfo = "true";
            UserService.isAutoLogin = "false";
            UserService.UserTheme = "skin\\BackgrondStyle_Blue.xaml";
            // Alice is saved twice, the second time with a new password, and Bob is saved in
            // between.
            UserService.SaveUserInfo();
            UserService.UserName = "bob";
            UserService.SaveUserInfo();
            UserService.UserName = "alice";
            UserService.UserPwd = "new";
            UserService.SaveUserInfo();

            // Clearing the in-memory state makes GetUserInfo rebuild everything from the file.
            UserService.lstUserData = null;
            UserService.UserName = UserService.UserPwd = null;
            UserService.GetUserInfo();

            Assert.Equal("alice", UserService.UserName);
            Assert.Equal("new", UserService.UserPwd);
            Assert.NotEqual("new", PublicFunction.GetSetting("UserPwd"));
            // Neither the setting nor the JSON file may hold the password as plain "new".
            Assert.DoesNotContain("\"UserPwd\":\"new\"", File.ReadAllText(UserService.UserDataPath));
            // Alice's second save replaced her first entry and moved her after Bob, so each user
            // appears once.
            Assert.Equal(new[] { "bob", "alice" }, UserService.lstUserData.Select(u => u.UserName));
            Assert.Equal("new", UserService.lstUserData.Last().UserPwd);
        }

        [Fact]
        public void DownloadProgressIsKeptThroughConfigXml()
        {
            string file = Path.Combine(Dir, "saveprecent.cfg");
            List<SaveJindu> saved = new List<SaveJindu> { new SaveJindu { Softid = 5, Precent = 40 }, new SaveJindu { Softid = 16, Precent = 85 } };
            Assert.True(ConfigXML.Serialize(file, saved));
            List<SaveJindu> read = ConfigXML.Deserialize<List<SaveJindu>>(file);
            Assert.Equal(new[] { "5:40", "16:85" }, read.Select(j => j.Softid + ":" + j.Precent));
            // A file that does not exist reads as null, not as an empty list.
            Assert.Null(ConfigXML.Deserialize<List<SaveJindu>>(Path.Combine(Dir, "missing.cfg")));
        }
    }
}
