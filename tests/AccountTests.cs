using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace ulbempworkplan.Tests
{
    public class AccountTests
    {
        /// <summary>A user of the test's own, since no screen creates users.</summary>
        private static string CreateUser(string strPass)
        {
            string strUser = "pw" + Guid.NewGuid().ToString("N").Substring(0, 12);
            Process objMysql = Process.Start(new ProcessStartInfo("mysql", new[] { "ulbempworkplan", "-e",
                "INSERT INTO user_master (user_id, name, role, password, email_id) VALUES ('" + strUser + "', 'Tester " + strUser + "', 'ULB', '" + strPass + "', '" + strUser + "@workplan.example')" }));
            objMysql.WaitForExit();
            Assert.Equal(0, objMysql.ExitCode);
            return strUser;
        }

        private static string ChangePassword(WebSession objSession, string strOld, string strNew, string strConfirm)
        {
            objSession.Get("/ChangePassword.aspx");
            return objSession.Post(new Dictionary<string, string> { ["txtOldPasswrd"] = strOld, ["txtNewPassord"] = strNew, ["txtConfirmNewPassord"] = strConfirm, ["btnSave"] = "Save" });
        }

        [Theory]
        [InlineData("", "new1", "new1", "alert('Old Password can\\'t left empty')")]
        [InlineData("old1", "", "new1", "alert('New Password can\\'t left empty')")]
        [InlineData("old1", "new1", "", "alert('Confirm New Password can\\'t left empty')")]
        [InlineData("wrong", "new1", "new1", "alert('Old Password not valid')")]
        [InlineData("old1", "new1", "new2", "alert('New Passowrd and Confirm Password missmatched')")]
        public void ChangePasswordRefusesWithItsAlert(string strOld, string strNew, string strConfirm, string strAlert)
        {
            string strUser = CreateUser("old1");
            Assert.Contains(strAlert, ChangePassword(WebSession.SignedIn(strUser, "old1"), strOld, strNew, strConfirm));
            WebSession.SignedIn(strUser, "old1");
        }

        [Fact]
        public void ChangedPasswordSignsInAndTheOldOneNoLonger()
        {
            string strUser = CreateUser("old1");
            Assert.Contains("alert('Password Changed Successfully')", ChangePassword(WebSession.SignedIn(strUser, "old1"), "old1", "new1", "new1"));

            WebSession.SignedIn(strUser, "new1");
            WebSession objSession = new WebSession();
            objSession.Get("/Account/Login.aspx");
            objSession.Post(new Dictionary<string, string> { ["txtUserName"] = strUser, ["txtUserPass"] = "old1", ["cmdLogin"] = "Login" });
            Assert.Equal("Your login attempt was not successful. Please try again.", objSession.Text("lblMsg"));
        }

        [Theory]
        [InlineData("", "Please Enter User.")]
        [InlineData("nobody", "Unauthorized User.")]
        public void ForgottenPasswordRefusesWithItsMessage(string strUser, string strMessage)
        {
            WebSession objSession = new WebSession();
            objSession.Get("/Account/Login.aspx");
            objSession.PostBack("LinkButtonCantLogIn", new Dictionary<string, string> { ["txtUserName"] = strUser });
            Assert.Equal(strMessage, objSession.Text("lblMsg"));
        }

        [Fact]
        public void ForgottenPasswordIsMailedToTheUsersAddress()
        {
            string strDir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(strDir, "run", "mail.log")))
                strDir = Path.GetDirectoryName(strDir);
            string strMailLog = Path.Combine(strDir, "run", "mail.log");
            long lngStart = new FileInfo(strMailLog).Length;

            WebSession objSession = new WebSession();
            objSession.Get("/Account/Login.aspx");
            objSession.PostBack("LinkButtonCantLogIn", new Dictionary<string, string> { ["txtUserName"] = "admin" });
            Assert.Equal("Password has been sent to your email address.", objSession.Text("lblMsg"));

            string strMail = "";
            for (int i = 0; i < 50 && !strMail.Contains("END MESSAGE"); i++, Thread.Sleep(100))
            {
                using (FileStream objFile = new FileStream(strMailLog, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    objFile.Seek(lngStart, SeekOrigin.Begin);
                    strMail = new StreamReader(objFile).ReadToEnd();
                }
            }
            Assert.Contains("To: <admin@workplan.example>", strMail);
            Assert.Contains("Your Password is admin123", strMail);
        }

        [Fact]
        public void SignedInUserOpeningTheLoginPageLandsHome()
        {
            WebSession objSession = WebSession.SignedIn("admin", "admin123");
            objSession.Get("/Account/Login.aspx");
            Assert.EndsWith("/default.aspx", objSession.Url);
        }
    }
}
