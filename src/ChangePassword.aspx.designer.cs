namespace ulbempworkplan
{
    public partial class ChangePassword
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager_1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Span1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Span2;
        protected global::System.Web.UI.WebControls.Label lblUser;
        protected global::System.Web.UI.WebControls.LinkButton linkLogout;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A17;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A38;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A39;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A48;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl dd91;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Li2;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A931;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A936;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Li1;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A2;
        protected global::System.Web.UI.UpdatePanel UpdatePanel4;
        protected global::System.Web.UI.WebControls.TextBox txtOldPasswrd;
        protected global::System.Web.UI.WebControls.TextBox txtNewPassord;
        protected global::System.Web.UI.WebControls.TextBox txtConfirmNewPassord;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden1;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden2;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden3;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden4;
        protected global::System.Web.UI.WebControls.Button btnSave;
    }
}
