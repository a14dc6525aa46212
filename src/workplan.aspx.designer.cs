namespace ulbempworkplan
{
    public partial class workplan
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
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Li2;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A931;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A936;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Li1;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A2;
        protected global::System.Web.UI.UpdatePanel UpdatePanel4;
        protected global::System.Web.UI.WebControls.DropDownList ddlULB;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div3;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender1;
        protected global::System.Web.UI.WebControls.TextBox txtDateof;
        protected global::System.Web.UI.WebControls.ImageButton ImageButtonDateof;
        protected global::System.Web.UI.WebControls.DropDownList ddlScheme;
        protected global::System.Web.UI.WebControls.TextBox txtSchemeOther;
        protected global::System.Web.UI.WebControls.DropDownList ddlDept;
        protected global::System.Web.UI.WebControls.TextBox txtDeptOther;
        protected global::System.Web.UI.WebControls.DropDownList ddlDesignation;
        protected global::System.Web.UI.WebControls.TextBox txtDesignationOther;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.DropDownList ddlYear;
        protected global::System.Web.UI.WebControls.DropDownList ddlMonth;
        protected global::System.Web.UI.WebControls.DropDownList ddlWeek;
        protected global::System.Web.UI.WebControls.TextBox txtWrokPlan;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden1;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden2;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden3;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden4;
        protected global::System.Web.UI.WebControls.Button btnSave;
    }
}
