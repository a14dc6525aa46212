/*
 * Lets a signed-in user replace their password after proving the old one. Page_Load sends users
 * without a name in session to the login page, opens the database connections and shows the name;
 * on first load it also clears the form through SetZero. btnSave_Click checks the three boxes and
 * reads the user's row by session name and user_id. It verifies the old password against the
 * stored hash and writes the new hash only if that row still holds the hash it read. LocalDateTime
 * and DatabaseDateTime convert slash-separated date strings and fall back to the input when
 * parsing fails.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Web.Configuration; // Required for accessing WebConfigurationManager
using MySql.Data.MySqlClient;



namespace ulbempworkplan
{
    public partial class ChangePassword : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strCurCode = "";

        int intFlag = 0;

        /// <summary>
        /// Created with the page; Page_Load calls createDbConnections before btnSave_Click uses it,
        /// since Load precedes postback events.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;


        protected void Page_Load(object sender, EventArgs e)
        {
            // The redirect ends the request. This matters because the lines below call ToString on
            // the session name and role, which would throw for a signed-out user.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }

            objDataTransaction.createDbConnections();

            lblUser.Text = Session["name"].ToString();

            if (!IsPostBack)
            {

                HttpContext context = HttpContext.Current;
                // intTempSlNo is assigned through the type name, so it is static and this value is
                // shared by every request in the application.
                clsContant.intTempSlNo = 1;
                SetZero();

                if (Session["role"].ToString() == "Administrator")
                {

                }
                
                else if (Session["role"].ToString() == "ALLAREL Administrator")
                {
                    
                }
                else if (Session["role"].ToString() == "ULBUPHC")
                {
                    
                }
                else if (Session["role"].ToString() == "ULB")
                {
                    
                }
                else if (Session["role"].ToString() == "CVCDISTRICT")
                {
                    
                }
                
                
                else
                {
                }
            }
        }
        /// <summary>
        /// Clears the three password boxes. It runs on first load and at the end of btnSave_Click,
        /// except where that handler returns early after an alert. FindSystemTimeZoneById throws if
        /// the India Standard Time zone id is not present on the server.
        /// </summary>
        private void SetZero()
        {

            TimeZoneInfo myIndianZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            String strDt = System.TimeZoneInfo.ConvertTimeFromUtc(System.DateTime.UtcNow, myIndianZone).ToString("dd/MM/yyyy"); ;

            txtOldPasswrd.Text = "";
            txtNewPassord.Text = "";
            txtConfirmNewPassord.Text = "";


        }

        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                // SignOut removes the forms cookie. The keys are nulled before Abandon because an
                // abandoned session stays readable until the request ends.
                FormsAuthentication.SignOut();
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;
                Session.Abandon();
                Response.Redirect("~/Account/Login.aspx", false);
            }
            catch (System.Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext context = HttpContext.Current;
                Response.Redirect("~/default.aspx", false);
            }
            catch (System.Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Rebuilds the string from fixed positions 6-9, 3-4 and 0-1, so a dd/MM/yyyy string comes
        /// out as yyyy/MM/dd. Input shorter than 10 characters makes Substring throw; the error is
        /// logged and the input is returned as given.
        /// </summary>
        public String ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
                return strValue;               
                
            }
            catch (System.Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                return strValue;
            }
        }
        /// <summary>
        /// Splits on slashes, pads the first two parts to two digits and keeps four characters of
        /// the third, which drops any time after the year. It then swaps the first two parts, so
        /// 3/7/yyyy hh:mm becomes 07/03/yyyy. Any failure, such as fewer than three parts, returns
        /// the text unchanged without logging; a null argument throws before the try.
        /// </summary>
        protected String LocalDateTime(object strDateTime)
        {
            String strValue = strDateTime.ToString();
            string[] items;

            try
            {
                items = strValue.Split('/');
                if (items[0].Length == 1)
                {
                    items[0] = "0" + items[0];
                }
                if (items[1].Length == 1)
                {
                    items[1] = "0" + items[1];
                }
                items[2] = items[2].Substring(0, 4);
                strValue = items[1] + "/" + items[0] + "/" + items[2];

                return strValue;

            }
            catch (System.Exception ex)
            {
                return strValue;
            }
        }
        /// <summary>
        /// Uses the same parsing as LocalDateTime but joins the parts third-first-second with
        /// dashes, so 3/7/yyyy hh:mm becomes yyyy-03-07.
        /// </summary>
        protected String DatabaseDateTime(object strDateTime)
        {
            String strValue = strDateTime.ToString();
            string[] items;

            try
            {
                items = strValue.Split('/');
                if (items[0].Length == 1)
                {
                    items[0] = "0" + items[0];
                }
                if (items[1].Length == 1)
                {
                    items[1] = "0" + items[1];
                }
                items[2] = items[2].Substring(0, 4);
                strValue = items[2] + "-" + items[0] + "-" + items[1];

                return strValue;

            }
            catch (System.Exception ex)
            {
                return strValue;
            }
        }

       
       

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // These checks trim, so whitespace-only input is rejected. Every alert here uses
                // the key alertMessage, and each path returns right after registering one.
                if (txtOldPasswrd.Text.Trim() == "")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Old Password can\\'t left empty')", true);
                    return;
                }

                if (txtNewPassord.Text.Trim() == "")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('New Password can\\'t left empty')", true);
                    return;
                }

                if (txtConfirmNewPassord.Text.Trim() == "")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Confirm New Password can\\'t left empty')", true);
                    return;
                }

                string strMysql = "";
                string strStoredPass = "";

                // The row must match both the session name and user_id. If it is missing, the
                // old-password check is skipped and strStoredPass stays empty, so the update below
                // succeeds only where the stored password column is empty.
                var dt = objDataTransaction.SelectDataTable("select * from user_master where name='"+MySqlHelper.EscapeString(Session["name"].ToString().Trim())+"' and user_id='"+MySqlHelper.EscapeString(Session["user_id"].ToString().Trim())+"'");
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        strStoredPass = dt.Rows[0]["password"].ToString().Trim();
                        // Old and new values are trimmed before verifying or hashing, so
                        // surrounding spaces never form part of the stored password.
                        if (!clsContant.verifyPassword(txtOldPasswrd.Text.Trim(), strStoredPass))
                        {
                            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Old Password not valid')", true);
                            return;
                        }
                    }
                }

                // The mismatch is checked only after the old password passes, so a wrong old
                // password is reported first.
                if (txtNewPassord.Text.Trim() != txtConfirmNewPassord.Text.Trim())
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('New Passowrd and Confirm Password missmatched')", true);
                    return;
                }

                //Current Date SET
                TimeZoneInfo myIndianZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                String strDt = System.TimeZoneInfo.ConvertTimeFromUtc(System.DateTime.UtcNow, myIndianZone).ToString("yyyy-MM-dd HH:mm:ss");
                
                // The password condition ties the write to the hash read above. If the password
                // changed in between, no row matches, intRes is 0 and the failure alert is shown.
                strMysql = "update user_master set password='" + MySqlHelper.EscapeString(clsContant.hashPassword(txtNewPassord.Text.Trim())) + "' where name='"+MySqlHelper.EscapeString(Session["name"].ToString().Trim())+"' and user_id='"+MySqlHelper.EscapeString(Session["user_id"].ToString().Trim())+"' and password='"+MySqlHelper.EscapeString(strStoredPass)+"'";
                int intRes = objDataTransaction.executeNonSelectSQL(strMysql);
                if (intRes > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Password Changed Successfully')", true);
                    SetZero();
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Password not changed')", true);
                }
            }
            catch (System.Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
            // Reached after success, after the not-changed alert or after a caught exception, but
            // not after the early returns above.
            SetZero();
        }

        protected void setCalculation(object sender, EventArgs e)
        {
        }

    }
}
