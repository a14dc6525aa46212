/*
 * Code-behind for the weekly work-compliance entry form. The user picks a ULB, scheme, department,
 * designation, staff name, year, month and week, sees the matching work plan text, and saves a
 * compliance report for that week. Page_Load fills the ULB list, locks it to the user's own ULB
 * when the session name matches one, and resets the form; each filter change handler reloads the
 * plan text from the workplan table. btnSave_Click checks for a duplicate, required fields and an
 * existing plan, then inserts a workcompliance row with a generated serial number and an IST
 * timestamp. All database access goes through one DbTransactionUsingPooling instance.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MySql.Data;
using MySql.Data.MySqlClient;
using System.Linq;
using System.Collections.Generic;

namespace ulbempworkplan
{
    public class workcompliance : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected ScriptManager ScriptManager_1;
        protected HtmlGenericControl Span1;
        protected HtmlGenericControl Span2;
        protected Label lblUser;
        protected LinkButton linkLogout;
        protected HtmlAnchor A17;
        protected HtmlAnchor A38;
        protected HtmlAnchor A39;
        protected HtmlAnchor A48;
        protected HtmlGenericControl Li2;
        protected HtmlAnchor A931;
        protected HtmlAnchor A936;
        protected HtmlGenericControl Li1;
        protected HtmlAnchor A1;
        protected HtmlAnchor A2;
        protected UpdatePanel UpdatePanel4;
        protected DropDownList ddlULB;
        protected HtmlGenericControl div3;
        protected AjaxControlToolkit.CalendarExtender CalendarExtender1;
        protected TextBox txtDateof;
        protected ImageButton ImageButtonDateof;
        protected DropDownList ddlScheme;
        protected TextBox txtSchemeOther;
        protected DropDownList ddlDept;
        protected TextBox txtDeptOther;
        protected DropDownList ddlDesignation;
        protected TextBox txtDesignationOther;
        protected TextBox txtName;
        protected DropDownList ddlYear;
        protected DropDownList ddlMonth;
        protected DropDownList ddlWeek;
        protected TextBox txtWkPlan;
        protected TextBox txtWrokCompliance;
        protected HtmlInputHidden Hidden1;
        protected HtmlInputHidden Hidden2;
        protected HtmlInputHidden Hidden3;
        protected HtmlInputHidden Hidden4;
        protected Button btnSave;

        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;

        public string strCurVaccin = "";
        public string strCurCode = "";
        int intFlag = 0;
        /// <summary>
        /// Created per request. Page_Load must call createDbConnections before any method below
        /// queries through it.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        protected void Page_Load(object sender, EventArgs e)
        {

            // Only the session name is checked, not user_id. Passing true stops the page here for
            // requests without one.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }

            objDataTransaction.createDbConnections();

            lblUser.Text = Session["name"].ToString();
            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;
                clsContant.intTempSlNo = 1;

                // Order matters: LockControls searches the list that LoadULB has just filled, and
                // SetZero then resets the other inputs. All three run only on the first load, so
                // postbacks keep the user's choices.
                this.LoadULB();
                this.LockControls();
                this.SetZero();

                if (Session["role"].ToString() == "Administrator")
                {

                }
                else if (Session["role"].ToString() == "CVC" || Session["role"].ToString() == "ULBUPHC" || Session["role"].ToString() == "ULB" || Session["role"].ToString() == "CVCDISTRICT")
                {

                }


            }
        }




        /// <summary>
        /// Fills ddlULB from ulb_master in name order, with ulb_name as the text and ulb_code as
        /// the value, and selects the first entry. With no rows the list keeps its existing items.
        /// A failed query returns null, reading Rows then throws, and the catch only logs.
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
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Leaves the ULB list editable for the session name Administrator. For any other name that
        /// exactly equals a ulb_name in ulb_master, that ULB is selected and the list is disabled,
        /// so the user can file only for it. Without a match the list stays editable.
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
                DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                if (dt.Rows.Count > 0)
                {
                    // Matching is by display text, so the trimmed ulb_name must equal an item text
                    // built by LoadULB. If no item matches, the selection is left as is, but the
                    // list is still disabled.
                    ListItem listItem = ddlULB.Items.FindByText(dt.Rows[0]["ulb_name"].ToString().Trim());
                    if (listItem != null)
                    {
                        ddlULB.ClearSelection();
                        listItem.Selected = true;
                    }
                    ddlULB.Enabled = false;
                }

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Puts the form back in its blank state; it runs on first load and after a successful
        /// save.
        /// </summary>
        private void SetZero()
        {
            // India Standard Time is UTC+5:30, so the date is taken in that zone whatever the
            // server's own zone. At 20:00 UTC it is already 01:30 the next day there, so the next
            // day's date is shown.
            TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            string sysdate = System.TimeZoneInfo.ConvertTimeFromUtc(System.DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy");
            txtDateof.Text = sysdate;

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
            txtWrokCompliance.Text ="";

        }

        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                FormsAuthentication.SignOut();
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;
                Session.Abandon();
                // Same logout sequence as the landing page: sign out, clear the session keys,
                // abandon, then redirect without ending the response.
                Response.Redirect("~/Account/Login.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext context = HttpContext.Current;
                // Passing false avoids aborting the request, so the catch is not reached by a
                // thread abort.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }


        protected void btnReport_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Looks up the work plan for the exact mix of ULB, scheme, department, designation, staff
        /// name, year, month and week. It shows the first match's details_workplan in txtWkPlan, or
        /// clears the box when there is none.
        /// </summary>
        private void loadWorkPlan()
        {
            try
            {
                DataTable dtTemp = null;
                // Text values are escaped and quoted, but year and week go in unquoted as numbers,
                // so their list texts must be numeric. A non-numeric text or any other SQL error
                // makes SelectDataTable return null, Rows then throws, and the catch clears the
                // box.
                dtTemp = objDataTransaction.SelectDataTable("select * from workplan where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.Text.Trim()) + "' and scheme='" + MySqlHelper.EscapeString(ddlScheme.SelectedItem.Text.Trim()) +
                    "' and dept='" + MySqlHelper.EscapeString(ddlDept.SelectedItem.Text.Trim()) + "' and desig='" + MySqlHelper.EscapeString(ddlDesignation.SelectedItem.Text.Trim()) +
                    "' and staff_name='" + MySqlHelper.EscapeString(txtName.Text.Trim()) + "' and year_workplan=" + ddlYear.SelectedItem.Text.Trim() + " and month_workplan='" + MySqlHelper.EscapeString(ddlMonth.SelectedItem.Text.Trim()) + "' and week_workplan=" + ddlWeek.SelectedItem.Text.Trim() + "");
                if (dtTemp.Rows.Count > 0)
                {
                    txtWkPlan.Text = dtTemp.Rows[0]["details_workplan"].ToString();
                  
                }
                else
                {
                    txtWkPlan.Text = "";
                }

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                txtWkPlan.Text = "";
            }
        }
        /// <summary>
        /// This handler and each one below it do the same thing: reload the plan text for the
        /// current selection.
        /// </summary>
        protected void ddlULB_SelectedIndexChanged(object sender, EventArgs e)
        {
            loadWorkPlan();
        }

        protected void ddlScheme_SelectedIndexChanged(object sender, EventArgs e)
        {
            loadWorkPlan();
        }

        protected void ddlDept_SelectedIndexChanged(object sender, EventArgs e)
        {
            loadWorkPlan();
        }

        protected void ddlDesignation_SelectedIndexChanged(object sender, EventArgs e)
        {
            loadWorkPlan();
        }

        protected void ddlYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            loadWorkPlan();
        }
        protected void ddlMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
            loadWorkPlan();
        }
        protected void ddlWeek_SelectedIndexChanged(object sender, EventArgs e)
        {
            loadWorkPlan();
        }
       

        /// <summary>
        /// The name box also triggers a reload, on the postback where its TextChanged event is
        /// raised.
        /// </summary>
        protected void txtName_TextChanged(object sender, EventArgs e)
        {
            loadWorkPlan();
        }

        /// <summary>
        /// Rearranges by fixed positions, ignoring the separators: characters 6 to 9, 3 to 4 and 0
        /// to 1 become yyyy/mm/dd from a dd/mm/yyyy input. A string shorter than ten characters
        /// makes Substring throw, and after logging the input comes back unchanged.
        /// </summary>
        public String ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
                return strValue;
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                return strValue;
            }
        }

        /// <summary>
        /// Splits on '/', pads the first two parts to two digits and keeps only the first four
        /// characters of the third, which drops any time after the year. It then swaps the first
        /// two parts, so 3/7/ plus a year and a time gives 07/03/ plus the four-digit year. Fewer
        /// than three parts, or a third part shorter than four characters, reaches the catch and
        /// the text is returned as given.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            String returnDate = strDateTime.ToString();
            try
            {
                string[] dat = returnDate.Split('/');
                if (dat[0].Length == 1)
                   dat[0] = "0" +  dat[0];
                if (dat[1].Length == 1)
                    dat[1] = "0" + dat[1];
                dat[2] = dat[2].Substring(0,4);
                returnDate = dat[1] + "/" + dat[0] + "/" + dat[2];
                return returnDate;
            }
            catch (Exception ex)
            {
                return returnDate;
            }
        }
        /// <summary>
        /// Same parsing as LocalDateTime, but it joins the parts with dashes in the order third,
        /// first, second. So 3/7/ plus a year and a time gives the year followed by -03-07.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            String returnDate = strDateTime.ToString();
            try
            {
                string[] dat = returnDate.Split('/');
                if (dat[0].Length == 1)
                    dat[0] = "0" + dat[0];
                if (dat[1].Length == 1)
                    dat[1] = "0" + dat[1];
                dat[2] = dat[2].Substring(0, 4);
                returnDate = dat[2] + "-" + dat[0] + "-" + dat[1];
                return returnDate;
            }
            catch (Exception ex)
            {
                return returnDate;
            }
        }

        /// <summary>
        /// Saves the compliance report. The checks run in order, and each one that fails shows a
        /// browser alert and returns: an existing report for the same staff name and week, an empty
        /// date, name or compliance text, and a missing work plan. Every failure path returns
        /// before SetZero, so the user's input stays on the form.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                String empChkQry = "";
                DataTable dttemp = null;

                // The duplicate key is only staff name, year, month and week. One staff name can
                // therefore file one report per week, across all ULBs, schemes and departments.
                empChkQry = "select * from workcompliance where staff_name='" + MySqlHelper.EscapeString(txtName.Text.Trim()) + "' and year_workplan=" + ddlYear.SelectedItem.Text.Trim() + " and month_workplan='" + MySqlHelper.EscapeString(ddlMonth.SelectedItem.Text.Trim()) + "' and week_workplan=" + ddlWeek.SelectedItem.Text + "";

                dttemp = objDataTransaction.SelectDataTable(empChkQry);

                if (dttemp.Rows.Count > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Data already exist')", true);
                    return;
                }

                if (txtDateof.Text.Trim() == "" || txtName.Text.Trim() == "" || txtWrokCompliance.Text.Trim() == "" )
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }

                // The same key is checked against workplan, so a matching plan may belong to
                // another ULB or scheme.
                empChkQry = "select * from workplan where staff_name='" + MySqlHelper.EscapeString(txtName.Text.Trim()) + "' and year_workplan=" + ddlYear.SelectedItem.Text.Trim() + " and month_workplan='" + MySqlHelper.EscapeString(ddlMonth.SelectedItem.Text.Trim()) + "' and week_workplan=" + ddlWeek.SelectedItem.Text + "";

                dttemp = objDataTransaction.SelectDataTable(empChkQry);

                if (!(dttemp.Rows.Count > 0))
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Work Plan must be entered')", true);
                    return;
                }


                DataTable dt12 = new DataTable();

                String getNextRecId;
                getNextRecId = "";

                // The cast makes MAX compare slno as numbers, not text. On an empty table MAX
                // yields NULL, the cell reads as an empty string and is set to 0, so the first
                // serial becomes 0000000001.
                dt12 = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM workcompliance");
                if (dt12 != null)
                {
                    if (dt12.Rows[0]["totrec"].ToString() == "")
                    {
                        dt12.Rows[0]["totrec"] = 0;
                    }
                    int intTemp = int.Parse(dt12.Rows[0]["totrec"].ToString()) + 1;
                    getNextRecId = intTemp.ToString();
                    // Left-pads with zeros to ten characters. For a previous maximum of 41 the
                    // next value is 42; it has two digits, so eight zeros are prefixed, giving
                    // 0000000042.
                    getNextRecId = "0000000000".Substring(0, "0000000000".Length - getNextRecId.Length) + getNextRecId;
                }

                int monthid = 0;
                // Maps the month name to its number for month_workplan_id; any text that is not an
                // English month name leaves 0.
                switch (ddlMonth.SelectedItem.Text.Trim())
                {
                    case "January":
                        monthid = 1;
                        break;
                    case "February":
                        monthid = 2;
                        break;
                    case "March":
                        monthid = 3;
                        break;
                    case "April":
                        monthid = 4;
                        break;
                    case "May":
                        monthid = 5;
                        break;
                    case "June":
                        monthid = 6;
                        break;
                    case "July":
                        monthid = 7;
                        break;
                    case "August":
                        monthid = 8;
                        break;
                    case "September":
                        monthid = 9;
                        break;
                    case "October":
                        monthid = 10;
                        break;
                    case "November":
                        monthid = 11;
                        break;
                    case "December":
                        monthid = 12;
                        break;
                }

                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // Insert timestamp taken in India Standard Time and formatted as a MySQL datetime
                // literal.
                string sysdate = System.TimeZoneInfo.ConvertTimeFromUtc(System.DateTime.UtcNow, INDIAN_ZONE).ToString("yyyy-MM-dd HH:mm:ss");

                String sql12;      
                sql12 = "Insert into workcompliance(slno,ulb_code,ulb_name,entrdt,scheme,schemeother,dept,deptother,desig,desigother,staff_name,year_workplan,month_workplan,month_workplan_id,week_workplan,details_workcompliance,ins_dt) values(";
                sql12 += "'" + getNextRecId.Trim() + "',";
                sql12 += "'" + MySqlHelper.EscapeString(ddlULB.SelectedValue.ToString().Trim()) + "',";
                sql12 += "'" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim().Replace("'", "")) + "',";
                // An empty date box or the placeholder text dd/mm/yyyy stores NULL; otherwise the
                // value returned by clsContant.convDate_yyymmdd is quoted in.
                sql12 += (txtDateof.Text.Equals("") || (txtDateof.Text == "dd/mm/yyyy")) ? "NULL," : "'" + clsContant.convDate_yyymmdd(txtDateof.Text) + "',";
                // Each optional column below follows one pattern: empty input becomes an unquoted
                // NULL. Otherwise single quotes are stripped, and the text is then escaped and
                // quoted.
                sql12 += (ddlScheme.SelectedItem.ToString().Trim().Equals("")) ? "NULL," : "'" + MySqlHelper.EscapeString(ddlScheme.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                sql12 += (txtSchemeOther.Text.Equals("")) ? "NULL," : "'" + MySqlHelper.EscapeString(txtSchemeOther.Text.Replace("'", "").Trim()) + "',";
                sql12 += (ddlDept.SelectedItem.ToString().Trim().Equals("")) ? "NULL," : "'" + MySqlHelper.EscapeString(ddlDept.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                sql12 += (txtDeptOther.Text.Equals("")) ? "NULL," : "'" + MySqlHelper.EscapeString(txtDeptOther.Text.Replace("'", "").Trim()) + "',";
                sql12 += (ddlDesignation.SelectedItem.ToString().Trim().Equals("")) ? "NULL," : "'" + MySqlHelper.EscapeString(ddlDesignation.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                sql12 += (txtDesignationOther.Text.Equals("")) ? "NULL," : "'" + MySqlHelper.EscapeString(txtDesignationOther.Text.Replace("'", "").Trim()) + "',";
                sql12 += (txtName.Text.Equals("")) ? "NULL," : "'" + MySqlHelper.EscapeString(txtName.Text.Trim()) + "',";          
                sql12 += (ddlYear.SelectedItem.ToString().Trim().Equals("")) ? "NULL," : "'" + MySqlHelper.EscapeString(ddlYear.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                sql12 += (ddlMonth.SelectedItem.ToString().Trim().Equals("")) ? "NULL," : "'" + MySqlHelper.EscapeString(ddlMonth.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                // monthid and the week text are written unquoted, as numbers.
                sql12 += monthid.ToString().Trim() + ",";
                sql12 += ddlWeek.SelectedItem.Text.Trim() + ",";
                sql12 += (txtWrokCompliance.Text.Equals("")) ? "NULL," : "'" + MySqlHelper.EscapeString(txtWrokCompliance.Text.Replace("'","").Trim()) + "',";

                sql12 += "'" + sysdate.ToString() + "'" + ")";

                // The statement is complete text, so no parameters are passed. The result is the
                // affected-row count, or -1 on failure.
                int intRes = objDataTransaction.executeNonSelectSQL(sql12);

                // One inserted row gives 1; a result of 0 or -1 counts as not saved.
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
            catch (Exception ex)
            {
                // A null result from any earlier lookup also lands here, through its Rows access,
                // and is reported as not saved.
                clsLogWriter.writeEx(ex, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }
            // Reached only after a successful insert; it clears the form for the next entry.
            SetZero();
        }

        protected void setCalculation(object sender, EventArgs e)
        {

        }

    }
}
