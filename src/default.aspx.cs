/*
 * Code-behind for the landing page. It sends requests without a user_id in session to the login
 * page, takes the display name from the request's name value when present, stores it in session
 * and shows it in lblUser. linkLogout_Click ends the forms-authentication login and the session
 * and returns to the login page.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ulbempworkplan
{
    public class _default : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected HtmlGenericControl Span1;
        protected HtmlGenericControl Span2;
        protected Label lblUser;
        protected LinkButton LinkButton2;
        protected HtmlGenericControl dd91;
        protected HtmlGenericControl Li2;
        protected HtmlAnchor A931;
        protected HtmlAnchor A936;
        protected HtmlGenericControl Li1;
        protected HtmlAnchor A1;
        protected HtmlAnchor A2;

        public String filename = "";
        public string strCurULB = "";
        public string strCurCode = "";
        /// <summary>
        /// Created per page request, so its connection is not shared across requests.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        protected void Page_Load(object sender, EventArgs e)
        {
       
                if (Session["user_id"] == null)
                {
                    // Passing true ends the response here, so the rest of Page_Load does not run
                    // without a session.
                    Response.Redirect("~/Account/Login.aspx", true);
                }
           
            HttpContext context = HttpContext.Current;


            objDataTransaction.createDbConnections();

            try
            {

                // Request["name"] is searched in the query string, form, cookies and server
                // variables. When it is absent, ToString throws and the catch falls back to the
                // stored session value.
                strCurULB = context.Request["name"].ToString();
                Session["name"] = strCurULB;

            }
            catch (Exception ex)
            {
                // Without a request value or a stored name there is nothing to show, so the user
                // is sent to log in.
                if (Session["name"] == null)
                {
                    Response.Redirect("~/Account/Login.aspx", true);
                }
            }

            // Shows the request's name if one was given, otherwise the name kept from an earlier
            // request.
            lblUser.Text = Session["name"].ToString();

            if (!IsPostBack)
            {
                if(Session["role"].ToString() == "Administrator")
                {
                    
                }
                else if (Session["role"].ToString() == "BRIVELOR" || Session["role"].ToString() == "BRIVELOR Administrator" || Session["role"].ToString() == "ALLAREL Administrator" || Session["role"].ToString() == "ULBUPHC" || Session["role"].ToString() == "ULB" || Session["role"].ToString() == "CVCDISTRICT")
                {
                 
                }


            }
        }

        /// <summary>
        /// The three session keys are cleared before Abandon, so they read as null for the rest of
        /// this request. The redirect passes false, so the response is not aborted and the page
        /// finishes its lifecycle.
        /// </summary>
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                FormsAuthentication.SignOut();
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;
                Session.Abandon();
                Response.Redirect("~/Account/Login.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        
    }
}
