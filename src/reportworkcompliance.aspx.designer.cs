namespace ulbempworkplan
{
    public partial class reportworkcompliance
    {
        protected global::System.Web.UI.WebControls.Label lblUser;

        protected global::System.Web.UI.WebControls.DropDownList ddlULB;

        protected global::System.Web.UI.WebControls.Label lblAllULB;

        protected global::System.Web.UI.WebControls.CheckBox chkAllULB;

        protected global::System.Web.UI.HtmlControls.HtmlTable tableReport;
    }
}
