using System;
using System.Collections.Generic;
using System.Linq;
using lorlavan.src;
using lorlavan.src.LogIn;
using Xunit;

namespace lorlavan.Tests.Program
{
    /// <summary>
    /// Login, the user lists and the passwords on the database. Two users of grade 77 exist
    /// during each test. In the service collection, as the service tests use the logged-in user.
    /// </summary>
    [Collection("WebService")]
    public class UsersTests : IDisposable
    {
        private const string DELETE = "DELETE FROM users WHERE userName LIKE 'tcomm_%'";

        public UsersTests()
        {
            CommDbTests.Sql(DELETE, null);
            CommDbTests.Sql("INSERT INTO users (userName, firstName, lastName, password, grade) VALUES ('tcomm_a', 'Anna', 'A', @p, 77), ('tcomm_b', NULL, 'B', '', 77)",
                null, CSecurity.get().Encrypt("geheim ř"));
        }

        public void Dispose()
        {
            CommDbTests.Sql(DELETE, null);
            CUserController.Login(CGlobDefs.TMP_USER);
        }

        [Fact]
        public void Login_TemporaryUser_FillsUserData()
        {
            CUserController.Login("tcomm_a");
            CUserController.Login(CGlobDefs.TMP_USER);
            CUserData data = CUserData.Instance();
            Assert.Equal(new object[] { CGlobDefs.TMP_USER, "Temporary", "User", 0 }, new object[] { data.UserName, data.UserFirstName, data.UserLastName, CUsers.mGrade });
            Assert.Equal(CUsers.GetUsers()[CUsers.GetUserNames().IndexOf(CGlobDefs.TMP_USER)], data.UserId.ToString());
        }

        [Fact]
        public void Login_UnknownUserKeepsTheUser_LogoutGivesTemporary()
        {
            CUserController.Login("tcomm_b");
            CUserController.Login("nobody");
            Assert.Equal(new object[] { "tcomm_b", "", "B", 77 }, new object[] { CUserData.Instance().UserName, CUserData.Instance().UserFirstName, CUserData.Instance().UserLastName, CUsers.mGrade });

            CUserController.Logout();
            Assert.Equal(CGlobDefs.TMP_USER, CUserData.Instance().UserName);
            Assert.Equal(0, CUsers.mGrade);
        }

        /// <summary>
        /// As CLoginWindow: the index of a name in GetUserNames picks the record in GetUsers.
        /// </summary>
        [Fact]
        public void UserLists_InTheSameOrder_LoadUserDecryptsPassword()
        {
            CUserController.Login("tcomm_b");
            List<string> names = CUsers.GetUserNames(), ids = CUsers.GetUsers();
            Assert.Equal(new[] { "tcomm_a", "tcomm_b" }, names);
            List<CUser> users = ids.Select(id => { CUser u = new CUser(); u.LoadUser(id, CUsers.mGrade); return u; }).ToList();
            Assert.Equal(names, users.Select(u => u.mUserName));
            Assert.Equal(new[] { "geheim ř", "" }, users.Select(u => u.mPassword));
        }

        [Fact]
        public void LoadUser_UnknownOrOtherGrade_LeavesNull()
        {
            CUserController.Login("tcomm_a");
            CUser user = new CUser();
            user.LoadUser(CUsers.GetUsers()[0], 0);
            user.LoadUser("0", 77);
            Assert.Null(user.mUserName);
            Assert.Null(user.mPassword);
        }

        /// <summary>
        /// As CPasswordWindow: the old password is the logged-in user's own, and the new one is the
        /// one the login window checks for that user alone.
        /// </summary>
        [Fact]
        public void PasswordWindow_ChangesTheLoggedInUsersPassword()
        {
            CUserController.Login("tcomm_a");
            Assert.Equal("geheim ř", CSecurity.get().Decrypt(LorlaVan.mSettings.GetSetting("Password")));
            LorlaVan.mSettings.SetSetting("Password", CSecurity.get().Encrypt("neu"), true);
            LorlaVan.mSettings.Save();

            List<string> ids = CUsers.GetUsers();
            List<CUser> users = ids.Select(id => { CUser u = new CUser(); u.LoadUser(id, CUsers.mGrade); return u; }).ToList();
            Assert.Equal(new[] { "neu", "" }, users.Select(u => u.mPassword));
        }

        /// <summary>
        /// As CLoginWindow: the sample user of README is listed and his password is "heslo".
        /// </summary>
        [Fact]
        public void SampleUser_LogsInWithTheReadmePassword()
        {
            CUserController.Login(CGlobDefs.TMP_USER);
            CUser user = new CUser();
            user.LoadUser(CUsers.GetUsers()[CUsers.GetUserNames().IndexOf("jnovak")], CUsers.mGrade);
            Assert.Equal(new[] { "jnovak", "heslo" }, new[] { user.mUserName, user.mPassword });
        }
    }
}
