/*
 * Checks the login page's refusals and a full round trip as admin: sign in, home page, sign out,
 * and the home page closed again.
 */
using System.Collections.Generic;
using Xunit;

namespace ulbempworkplan.Tests
{
    public class LoginTests
    {
        [Theory]
        [InlineData("", "", "Please provide the username and password.")]
        [InlineData("", "admin123", "Please provide the username.")]
        [InlineData("admin", "", "Please provide the password.")]
        [InlineData("admin", "wrong", "Your login attempt was not successful. Please try again.")]
        public void SignInRefusedShowsItsMessage(string strUser, string strPass, string strMessage)
        {
            WebSession objSession = new WebSession();
            objSession.Get("/Account/Login.aspx");
            objSession.Post(new Dictionary<string, string> { ["txtUserName"] = strUser, ["txtUserPass"] = strPass, ["cmdLogin"] = "Login" });
            // A refused sign-in stays on the login page with its reason in lblMsg; the cases cover
            // the three empty-field combinations and a wrong password.
            Assert.EndsWith("/Account/Login.aspx", objSession.Url);
            Assert.Equal(strMessage, objSession.Text("lblMsg"));
        }

        [Fact]
        public void SignInLandsHomeAndSignOutReturnsToLogin()
        {
            WebSession objSession = WebSession.SignedIn("admin", "admin123");
            Assert.Equal("Administrator", objSession.Text("lblUser"));
            Assert.Contains("href=\"workplan.aspx\"", objSession.Html);

            // LinkButton2 signs out and lands on the login form.
            objSession.PostBack("LinkButton2");
            Assert.Contains("/Account/Login.aspx", objSession.Url);
            Assert.Contains("id=\"txtUserName\"", objSession.Html);

            // Asking for the home page afterwards must redirect to login, showing the session
            // really ended.
            objSession.Get("/default.aspx");
            Assert.Contains("/Account/Login.aspx", objSession.Url);
        }
    }
}
