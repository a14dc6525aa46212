namespace ulbempworkplan.Account
{
    public partial class Login
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtUserName;
        protected global::System.Web.UI.WebControls.TextBox txtUserPass;
        protected global::System.Web.UI.WebControls.CheckBox exampleCheck1;
        protected global::System.Web.UI.WebControls.Button cmdLogin;
        protected global::System.Web.UI.WebControls.Label lblMsg;
    }
}
