/*
 * Records a staff member's weekly work plan for a local body in the workplan table. On first load
 * Page_Load fills the body list from ulb_master, then LockControls pins it to the signed-in user's
 * own body, then SetZero resets the form. The order matters: LockControls searches the items
 * LoadULB added, and SetZero leaves that list alone. btnSave_Click rejects a plan already stored
 * for the same name, year, month and week and requires a date, a name and plan text. It then takes
 * the next serial number from the table and inserts one row. After a successful save the form is
 * reset; after a failure the inputs are kept.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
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
    public partial class workplan : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strCurCode = "";

        int intFlag = 0;

        /// <summary>
        /// Created with the page; Page_Load opens its connections before LoadULB, LockControls or
        /// btnSave_Click query through it.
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
            if (Session["name"] == null)
            {
                // The redirect ends the request, so the ToString calls on the session name and
                // role below never run for a signed-out user.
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
                LoadULB();
                LockControls();
                SetZero();

                if (Session["role"].ToString() == "Administrator")
                {

                }
                
                else if (Session["role"].ToString() == "CVC")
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
        /// Fills ddlULB with ulb_name as text and ulb_code as value, sorted by name, and selects
        /// the first item. Existing items are cleared only when rows come back, so an empty table
        /// leaves whatever the markup declared; a query error is logged and has the same effect.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");

                List<ListItem> lstULB = new List<ListItem>();
                if (dt.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        lstULB.Add(new ListItem(dt.Rows[i]["ulb_name"].ToString(), dt.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(lstULB.ToArray());
                    ddlULB.SelectedIndex = 0;
                }                
            }
            catch (System.Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// Only the account whose session name is Administrator may choose any body. For any other
        /// user, the body whose ulb_name equals the session name is selected and the list is
        /// disabled. If no body has that name, the list stays enabled. The match uses the display
        /// name, not the user_id or the role.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;

                if (Session["name"].ToString() == "Administrator")
                {
                    return;
                }

                DataTable dt1 = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                if (dt1.Rows.Count > 0)
                {
                    // FindByText compares exact text, so a miss leaves the earlier selection in
                    // place but still disables the list.
                    ListItem li = ddlULB.Items.FindByText(dt1.Rows[0]["ulb_name"].ToString().Trim());
                    if (li != null)
                    {
                        ddlULB.ClearSelection();
                        li.Selected = true;
                    }

                    ddlULB.Enabled = false;
                }
            }
            catch (System.Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// Puts today's date in India Standard Time into txtDateof as dd/MM/yyyy and resets every
        /// other field to its first item or to empty. It does not touch ddlULB, so the body chosen
        /// or locked by LockControls survives a reset.
        /// </summary>
        private void SetZero()
        {

            //Current Date SET
            TimeZoneInfo myIndianZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            String strDt = System.TimeZoneInfo.ConvertTimeFromUtc(System.DateTime.UtcNow, myIndianZone).ToString("dd/MM/yyyy"); ;
            
            txtDateof.Text = strDt;


            ddlScheme.SelectedIndex = 0;
            txtSchemeOther.Text = "";
            ddlDept.SelectedIndex = 0;
            txtDeptOther.Text = "";
            ddlDesignation.SelectedIndex = 0;
            txtDesignationOther.Text = "";
            txtName.Text = "";
            ddlYear.SelectedIndex = 0;
            ddlMonth.SelectedIndex = 0;
            ddlWeek.SelectedIndex = 0;
            txtWrokPlan.Text = "";



        }

        /// <summary>
        /// Clears the forms cookie and the three session keys, then abandons the session.
        /// Redirecting with false lets the request finish without ending it early.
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
        protected void btnReport_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the string from fixed positions 6-9, 3-4 and 0-1 with slashes, turning
        /// dd/MM/yyyy into yyyy/MM/dd. Input that is too short is logged and returned unchanged.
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
        /// Pads the first two slash parts to two digits, cuts the third to four characters and
        /// swaps the first two, so 12/5/yyyy hh:mm gives 05/12/yyyy. Errors return the text
        /// unchanged and unlogged; a null argument throws before the try.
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
        /// Follows the same steps but emits the parts third-first-second with dashes, so 12/5/yyyy
        /// hh:mm gives yyyy-12-05.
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
                string qry;
                // This runs before the mandatory-field check and matches staff name, year, month
                // and week text only. A given name can therefore hold one plan per week across all
                // bodies, not one per body.
                qry = "select * from workplan where staff_name='"+MySqlHelper.EscapeString(txtName.Text.Trim())+"' and year_workplan='"+MySqlHelper.EscapeString(ddlYear.SelectedItem.Text.Trim())+"' and month_workplan='"+MySqlHelper.EscapeString(ddlMonth.SelectedItem.Text.Trim())+"' and week_workplan='"+MySqlHelper.EscapeString(ddlWeek.SelectedItem.Text)+"'";
                var dt0 = objDataTransaction.SelectDataTable(qry);
                if (dt0.Rows.Count > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Data already exist')", true);
                    return;
                }

                // Date, name and plan text are required; Trim makes a whitespace-only box count as
                // empty.
                if(txtDateof.Text.Trim() == "" || txtName.Text.Trim() =="" || txtWrokPlan.Text.Trim() =="")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }

                DataTable dt3 = new DataTable();
                string strFlg = "";

                // The next serial number is one more than the largest slno read as an unsigned
                // number. An empty table yields NULL, which reads as an empty string and is
                // replaced by 0, so the first row gets 1. If SelectDataTable returns null, strFlg
                // stays empty and an empty slno is inserted.
                dt3 = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM workplan"); 

                if (dt3 != null)
                {
                    if (dt3.Rows[0]["totrec"].ToString() == "") dt3.Rows[0]["totrec"] = 0;
                    int totrec = int.Parse(dt3.Rows[0]["totrec"].ToString()) + 1;

                    strFlg = totrec.ToString();
                    // Left-pads to ten characters with the needed number of zeros; for totrec 43
                    // the two-digit string takes eight zeros, giving 0000000043.
                    strFlg = "0000000000".Substring(0, "0000000000".Length - strFlg.Length) + strFlg;
                }

                int intMonth = 0;

                // Maps the English month name to 1-12 for month_workplan_id; any other text leaves
                // 0, which is stored as it is.
                switch (ddlMonth.SelectedItem.Text.Trim())
                {
                    case "January":
                        intMonth = 1;
                        break;
                    case "February":
                        intMonth = 2;
                        break;
                    case "March":
                        intMonth = 3;
                        break;
                    case "April":
                        intMonth = 4;
                        break;
                    case "May":
                        intMonth = 5;
                        break;
                    case "June":
                        intMonth = 6;
                        break;
                    case "July":
                        intMonth = 7;
                        break;
                    case "August":
                        intMonth = 8;
                        break;
                    case "September":
                        intMonth = 9;
                        break;
                    case "October":
                        intMonth = 10;
                        break;
                    case "November":
                        intMonth = 11;
                        break;
                    case "December":
                        intMonth = 12;
                        break;
                }





                    //Current Date SET
                TimeZoneInfo myIndianZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // ins_dt is the India Standard Time clock in yyyy-MM-dd HH:mm:ss, a form MySQL
                // accepts as a DATETIME literal.
                String strDt = System.TimeZoneInfo.ConvertTimeFromUtc(System.DateTime.UtcNow, myIndianZone).ToString("yyyy-MM-dd HH:mm:ss");


                string strValues = "";
                string strValues1 = "";
                // The 17 columns listed here match the 17 values appended below by position, so
                // adding or moving a column needs its value added at the same place.
                strValues = "Insert into workplan(slno,ulb_code,ulb_name,entrdt,scheme,schemeother,dept,deptother,desig,desigother,staff_name,year_workplan,month_workplan,month_workplan_id,week_workplan,details_workplan,ins_dt) values(";
                
                strValues = strValues + "'" + strFlg.Trim() + "',";
                strValues = strValues + "'" + MySqlHelper.EscapeString(ddlULB.SelectedValue.ToString().Trim()) + "',";
                // ListItem.ToString returns the item's text, so this stores the displayed body
                // name, with single quotes removed before escaping.
                strValues = strValues + "'" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim().Replace("'", "")) + "',";

                // An empty box or the literal placeholder dd/mm/yyyy becomes SQL NULL; any other
                // text is converted by clsContant.convDate_yyymmdd.
                strValues = strValues + ((txtDateof.Text.Equals("") == false) && txtDateof.Text != "dd/mm/yyyy" ? ("'" + MySqlHelper.EscapeString(clsContant.convDate_yyymmdd(txtDateof.Text)) + "',") : "NULL,");
                // Each optional field follows the same rule: an empty value becomes the unquoted
                // word NULL, and anything else has single quotes stripped, is escaped and is
                // quoted.
                strValues = strValues + ((ddlScheme.SelectedItem.ToString().Trim().Equals("")) == false ? ( "'" + MySqlHelper.EscapeString(ddlScheme.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "'," )  : "NULL,");
                strValues = strValues + ((txtSchemeOther.Text.Equals("")) == false ? ("'" + MySqlHelper.EscapeString(txtSchemeOther.Text.Replace("'", "").Trim()) + "',") : "NULL,");
                strValues = strValues + ((ddlDept.SelectedItem.ToString().Trim().Equals("")) == false ? ("'" + MySqlHelper.EscapeString(ddlDept.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',") : "NULL,");
                strValues = strValues + ((txtDeptOther.Text.Equals("")) == false ? ("'" + MySqlHelper.EscapeString(txtDeptOther.Text.Replace("'", "").Trim()) + "',") : "NULL,");
                strValues = strValues + ((ddlDesignation.SelectedItem.ToString().Trim().Equals("")) == false ? ("'" + MySqlHelper.EscapeString(ddlDesignation.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',") : "NULL,");
                strValues = strValues + ((txtDesignationOther.Text.Equals("")) == false ? ("'" + MySqlHelper.EscapeString(txtDesignationOther.Text.Replace("'", "").Trim()) + "',") : "NULL,");
                strValues = strValues + ((txtName.Text.Equals("")) == false ? ("'" + MySqlHelper.EscapeString(txtName.Text.Trim()) + "',") : "NULL,");
                strValues = strValues + ((ddlYear.SelectedItem.ToString().Trim().Equals("")) == false ? ("'" + MySqlHelper.EscapeString(ddlYear.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',") : "NULL,");
                strValues = strValues + ((ddlMonth.SelectedItem.ToString().Trim().Equals("")) == false ? ("'" + MySqlHelper.EscapeString(ddlMonth.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',") : "NULL,");
                // The month number is written unquoted, as a numeric literal.
                strValues = strValues + (intMonth.ToString().Trim() + ",");
                // Week text is always quoted and never NULL, even when empty.
                strValues = strValues + ("'" + MySqlHelper.EscapeString(ddlWeek.SelectedItem.Text.Trim()) + "',");

                strValues = strValues + ((txtWrokPlan.Text.Equals("")) == false ? ("'" + MySqlHelper.EscapeString(txtWrokPlan.Text.Replace("'", "").Trim()) + "',") : "NULL,");

                strValues = strValues + "'" + strDt.ToString() + "')";

                int intRes=objDataTransaction.executeNonSelectSQL(strValues);

                // Only a positive affected-row count counts as saved. A zero count or any
                // exception shows the failure alert and returns before SetZero, so the user's
                // input stays for another try.
                if (intRes > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record saved Successfully')", true);
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                    return;
                }
            }
            catch (System.Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }
            // Reached only after a successful insert, clearing the form for the next entry.
            SetZero();
        }

        protected void setCalculation(object sender, EventArgs e)
        {
        }

    }
}
