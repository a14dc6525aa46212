/*
 * Drives the sign-in, change-password and forgotten-password screens through WebSession against
 * the running site, and checks the alerts and label messages that come back. Users are inserted
 * straight into user_master with the mysql client, each with a random id and the stored hash of
 * old1, so no test depends on another's password changes. The mail test reads the site's outgoing
 * mail from run/mail.log, found by walking up from the test output directory.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace ulbempworkplan.Tests
{
    public class AccountTests
    {
        /// <summary>old1 as user_master keeps it: iterations$salt$hash of PBKDF2 with SHA-256.</summary>
        private const string Old1Hash = "100000$UbELMe3eE/GVtSYbUkMHgw==$fs0dj35Z8AybW682JLGCxK6lhgiVeRsVnxz994Rj95g=";

        private static string Mysql(string strSql)
        {
            // -N suppresses the column header, so a query's output is only its values; stdout is
            // read to the end before WaitForExit so the client can't stall on a full pipe.
            Process objMysql = Process.Start(new ProcessStartInfo("mysql", new[] { "ulbempworkplan", "-N", "-e", strSql }) { RedirectStandardOutput = true });
            string strOut = objMysql.StandardOutput.ReadToEnd().Trim();
            objMysql.WaitForExit();
            // A non-zero exit fails the calling test here, not later as a puzzling sign-in
            // failure.
            Assert.Equal(0, objMysql.ExitCode);
            return strOut;
        }

        /// <summary>A user of the test's own with the password old1, since no screen creates users.</summary>
        private static string CreateUser()
        {
            // pw plus 12 hex digits of a new GUID, such as pw3f9a0c1b2d4e, gives a user id unique
            // to this run.
            string strUser = "pw" + Guid.NewGuid().ToString("N").Substring(0, 12);
            Mysql("INSERT INTO user_master (user_id, name, role, password, email_id) VALUES ('" + strUser + "', 'Tester " + strUser + "', 'ULB', '" + Old1Hash + "', '" + strUser + "@workplan.example')");
            return strUser;
        }

        private static string ChangePassword(WebSession objSession, string strOld, string strNew, string strConfirm)
        {
            // The page is fetched first so Post can send back its hidden view state fields.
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
            string strUser = CreateUser();
            Assert.Contains(strAlert, ChangePassword(WebSession.SignedIn(strUser, "old1"), strOld, strNew, strConfirm));
            // Signing in with old1 again proves the refused change left the stored password alone.
            WebSession.SignedIn(strUser, "old1");
        }

        [Fact]
        public void ChangedPasswordSignsInAndTheOldOneNoLonger()
        {
            string strUser = CreateUser();
            Assert.Contains("alert('Password Changed Successfully')", ChangePassword(WebSession.SignedIn(strUser, "old1"), "old1", "new1", "new1"));
            // The column must hold a hash, not the new password as typed.
            Assert.NotEqual("new1", Mysql("SELECT password FROM user_master WHERE user_id='" + strUser + "'"));

            WebSession.SignedIn(strUser, "new1");
            WebSession objSession = new WebSession();
            objSession.Get("/Account/Login.aspx");
            objSession.Post(new Dictionary<string, string> { ["txtUserName"] = strUser, ["txtUserPass"] = "old1", ["cmdLogin"] = "Login" });
            // The old password must now fail with the login page's usual message.
            Assert.Equal("Your login attempt was not successful. Please try again.", objSession.Text("lblMsg"));
        }

        [Theory]
        [InlineData("", "Please Enter User.")]
        [InlineData("nobody", "Unauthorized User.")]
        public void ForgottenPasswordRefusesWithItsMessage(string strUser, string strMessage)
        {
            WebSession objSession = new WebSession();
            objSession.Get("/Account/Login.aspx");
            // The link posts back through __EVENTTARGET, with only the user name filled in.
            objSession.PostBack("LinkButtonCantLogIn", new Dictionary<string, string> { ["txtUserName"] = strUser });
            Assert.Equal(strMessage, objSession.Text("lblMsg"));
        }

        /// <summary>Only a hash is kept, so a new password is set and mailed; it signs in.</summary>
        [Fact]
        public void ForgottenPasswordIsMailedToTheUsersAddress()
        {
            string strUser = CreateUser();
            string strDir = AppContext.BaseDirectory;
            // Walks up from the test output directory to the first ancestor holding run/mail.log.
            while (!File.Exists(Path.Combine(strDir, "run", "mail.log")))
                strDir = Path.GetDirectoryName(strDir);
            string strMailLog = Path.Combine(strDir, "run", "mail.log");
            // Only mail appended after this offset belongs to this test; earlier messages in the
            // shared log are skipped.
            long lngStart = new FileInfo(strMailLog).Length;

            WebSession objSession = new WebSession();
            objSession.Get("/Account/Login.aspx");
            objSession.PostBack("LinkButtonCantLogIn", new Dictionary<string, string> { ["txtUserName"] = strUser });
            Assert.Equal("Password has been sent to your email address.", objSession.Text("lblMsg"));

            string strMail = "";
            // Polls up to 50 times, 100 ms apart, about five seconds, until the END MESSAGE marker
            // shows the message was written in full.
            for (int i = 0; i < 50 && !strMail.Contains("END MESSAGE"); i++, Thread.Sleep(100))
            {
                // FileShare.ReadWrite lets the log be opened while the mail writer still holds it
                // for writing.
                using (FileStream objFile = new FileStream(strMailLog, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    objFile.Seek(lngStart, SeekOrigin.Begin);
                    strMail = new StreamReader(objFile).ReadToEnd();
                }
            }
            Assert.Contains("To: <" + strUser + "@workplan.example>", strMail);
            // The stored hash must not be what is mailed.
            Assert.DoesNotContain(Old1Hash, strMail);
            // The password after "Your Password is" must sign the user in.
            WebSession.SignedIn(strUser, Regex.Match(strMail, "Your Password is (\\S+)").Groups[1].Value);
        }

        [Fact]
        public void SignedInUserOpeningTheLoginPageLandsHome()
        {
            WebSession objSession = WebSession.SignedIn("admin", "admin123");
            objSession.Get("/Account/Login.aspx");
            // An already signed-in visitor to the login page is sent on to default.aspx.
            Assert.EndsWith("/default.aspx", objSession.Url);
        }
    }
}
