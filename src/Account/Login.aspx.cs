/*
 * Signs a user in against the user_master table and resets a forgotten password by mail. Page_Load
 * opens the database connections on every request. On a first visit it also sends anyone who
 * already has a user_id in session to the start page. cmdLogin_Click checks the two boxes, logs
 * the client details and calls ValidateUser, which leaves the matched row in dtUserInfo; the
 * handler then copies user_id, name and role from that row into the session.
 * LinkButtonCantLogIn_Click stores a hash of a new random password and hands the plain text to
 * sendMail, whose 1 or 0 result tells whether the mail went out.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Diagnostics;
using MySql.Data.MySqlClient;

namespace ulbempworkplan.Account
{
    public partial class Login : System.Web.UI.Page
    {
        int intVisitor = 0;
        /// <summary>
        /// One connection helper per page instance. ASP.NET raises Load before postback events, so
        /// Page_Load's createDbConnections call always runs before any click handler queries
        /// through it.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// Shared between ValidateUser and its callers: ValidateUser fills it, and cmdLogin_Click
        /// reads Rows[0] only after a true result, which means a row was found.
        /// </summary>
        DataTable dtUserInfo = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                objDataTransaction.createDbConnections();
                if (!IsPostBack)
                {
                    txtUserName.Focus();
                    // An existing user_id means a signed-in session; passing true ends the
                    // request, so the login form is not rendered for that user.
                    if (Session["user_id"] != null)
                    {
                        Response.Redirect("~/default.aspx", true);
                    }
                }
            }
            catch (System.Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        private bool ValidateUser(string userName, string passWord)
        {

            string strUserPass = null;
           
            try
            {   
                // The row is looked up by user_id alone; the password is checked afterwards
                // against the stored hash, not in the SQL.
                dtUserInfo = objDataTransaction.SelectDataTable("select * from user_master where user_id='"+MySqlHelper.EscapeString(userName)+"'");
                if (!dtUserInfo.Equals(null))
                {
                    // When no user matches, Rows[0] throws and the exception is logged below.
                    // strUserPass then stays null, so the method returns false instead of failing
                    // the click.
                    strUserPass = dtUserInfo.Rows[0]["password"].ToString();
                    
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("[ValidateUser] Exception " + ex.Message);
                clsLogWriter.writeEx(ex, this);
            }
            if (null == strUserPass)
                return false;

            // The stored value is a salted hash: the typed password is hashed with its salt and
            // compared.

            return clsContant.verifyPassword(passWord, strUserPass);
        }
        protected void cmdLogin_Click(object sender, EventArgs e)
        {
            try
            {
               
                // The three checks compare with the empty string without trimming, so a box
                // holding only spaces counts as filled and goes on to validation.
                if (txtUserName.Text.Equals("") && txtUserPass.Text.Equals(""))
                {
                    lblMsg.Text = "Please provide the username and password.";
                    return;
                }
                else if (txtUserName.Text.Equals("") && !txtUserPass.Text.Equals(""))
                {
                    lblMsg.Text = "Please provide the username.";
                    return;
                }
                else if (!txtUserName.Text.Equals("") && txtUserPass.Text.Equals(""))
                {
                    lblMsg.Text = "Please provide the password.";
                    return;
                }

                HttpBrowserCapabilities browser = Request.Browser;
                string s = "Browser Capabilities: " + browser.Browser.ToString();

                System.Web.HttpRequest Request1 = System.Web.HttpContext.Current.Request;
                string strIPAddress = string.Empty;

                // X-Forwarded-For is preferred when present, so behind a proxy the logged address
                // is the header value, which may be a comma-separated chain, not the proxy's own
                // address.
                if (System.Web.HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"] != null)
                    strIPAddress = System.Web.HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"].ToString();
                else if (System.Web.HttpContext.Current.Request.UserHostAddress.Length != 0)
                    strIPAddress = System.Web.HttpContext.Current.Request.UserHostAddress;

                clsLogWriter.writeExMsg("UserName : " + txtUserName.Text.ToString() + " : Browser : " + browser.Browser.ToString() + " : Version : " + browser.Version.ToString() + " : IP : " + strIPAddress, this);

                if (ValidateUser(txtUserName.Text, txtUserPass.Text))
                {
                    // The other pages redirect when name is missing and call ToString on role, so
                    // all three keys are set together from the same row.
                    Session["user_id"] = dtUserInfo.Rows[0]["user_id"].ToString();
                    Session["name"] = dtUserInfo.Rows[0]["name"].ToString();
                    Session["role"] = dtUserInfo.Rows[0]["role"].ToString();
                    // Passing true makes the forms authentication cookie persistent across browser
                    // sessions.
                    FormsAuthentication.RedirectFromLoginPage(txtUserName.Text, true); //creates the authentication ticket
                    Response.Redirect("~/default.aspx", false);
                    
                }
                else
                {
                    lblMsg.Text = "Your login attempt was not successful. Please try again.";
                    clsLogWriter.writeExMsg("Login Failed", this);
                }
            }
            catch (System.Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        protected void LinkButtonCantLogIn_Click(object sender, EventArgs e)
        {
            lblMsg.Visible = false;

            try
            {
                // A user name is required because the reset is keyed on it; lblMsg was hidden
                // above so a message from an earlier postback does not linger.
                if (txtUserName.Text.ToString() == "")
                {
                    lblMsg.Text = "Please Enter User.";
                    lblMsg.Visible = true;
                    return;
                }

                string emailId = null;
                string strUserPass = null;

                // This lookup reads users_info, while the update below writes user_master, linked
                // only by the user_id taken from this row.
                dtUserInfo = objDataTransaction.SelectDataTable("select a.user_id, a.disp_name,a.password, a.email_id from users_info AS a where a.user_id = '" + MySqlHelper.EscapeString(txtUserName.Text.ToString()) + "'");

                if (!dtUserInfo.Equals(null))
                {
                    if(dtUserInfo.Rows.Count !=0)
                    {
                        // A database NULL arrives as DBNull, not null, so it passes this test and
                        // then reads as an empty string, which skips the reset without showing any
                        // message.
                        if(dtUserInfo.Rows[0]["email_id"] != null)
                        {
                            emailId = dtUserInfo.Rows[0]["email_id"].ToString();

                            if (emailId != "")
                            {
                                // Only a hash of the password is kept, so a new random one is
                                // stored and mailed.
                                byte[] arrNewPass = new byte[9];
                                using (System.Security.Cryptography.RandomNumberGenerator objRandom = System.Security.Cryptography.RandomNumberGenerator.Create())
                                    objRandom.GetBytes(arrNewPass);
                                // Nine random bytes encode to exactly 12 Base64 characters with no
                                // padding, because 9 is a multiple of 3.
                                strUserPass = Convert.ToBase64String(arrNewPass);

                                // The update is parameterized and stores only the hash. n is 1
                                // only when exactly one row changed, and only then is the mail
                                // sent. sendMail's return value is reused as the success flag, so
                                // the stored hash changes before sending and a failed send leaves
                                // it changed with no success message.
                                int n = objDataTransaction.executeNonSelectSQL("update user_master set password=@password where user_id=@user_id",
                                    new MySqlParameter("@password", clsContant.hashPassword(strUserPass)), new MySqlParameter("@user_id", dtUserInfo.Rows[0]["user_id"].ToString()));
                                if (n == 1)
                                    n = sendMail(emailId, "Forgot Password", "Your Password is " + strUserPass);

                                if (n == 1)
                                {
                                    lblMsg.Text = "Password has been sent to your email address.";
                                    lblMsg.Visible = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        lblMsg.Text = "Unauthorized User.";
                        lblMsg.Visible = true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("[ValidateUser] Exception " + ex.Message);
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Returns 1 once the message has been handed to the SMTP server and 0 after logging any
        /// exception. SmtpMail.SmtpServer is a static setting, so the value set here applies
        /// process-wide.
        /// </summary>
        public int sendMail(string mailTo, string mailSub, string mailBody)
        {
            try
            {
                System.Web.Mail.SmtpMail.SmtpServer = "mail.workplan.example";
                System.Web.Mail.MailMessage objMessage = new System.Web.Mail.MailMessage();

                objMessage.From = "noreply@workplan.example";
                objMessage.To = mailTo;
                objMessage.Subject = mailSub;
                objMessage.Body = mailBody;

                lblMsg.Text = "Please wait.....";
                lblMsg.Visible = true;
                System.Web.Mail.SmtpMail.Send(objMessage);
                lblMsg.Visible = false;

                return 1;
            }
            catch (System.Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                return 0;
            }
        }
    }
}
