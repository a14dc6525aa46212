/*
 * Serves a report that joins each work compliance row with its matching work plan row and shows it
 * as an HTML table, or sends it as an .xlsx sheet or a CSV file. Page_Load opens the shared
 * database helper on every request. On the first load it also fills the ULB dropdown and then
 * locks it to the logged-in user's ULB unless that name is Administrator. All three output
 * handlers build the same join, over all ULBs when the all-ULB checkbox is shown and checked, or
 * else for the ULB name selected in the dropdown. Downloads replace the response and end it, so no
 * page markup follows the file.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Drawing;
using AjaxControlToolkit;
using System.Web.Security;
using MySql.Data.MySqlClient;
using System.Text;
using OfficeOpenXml.Style;
using OfficeOpenXml;
using System.Net.Mail;

namespace ulbempworkplan
{
    public partial class reportworkcompliance : System.Web.UI.Page
    {
        public String strCurVaccin = "";

        public String strCurCode = "";

        public String strGpId;

        public String strFileNm;

        public String strChildId;

        public String strChldCatg;

        public string strCategory;
        public string strChildNew;
         int intFlag = 0;
        /// <summary>
        /// Single data helper shared by every handler on this page. Page_Load opens its connection
        /// before any postback handler runs, so each query below has a connection to use.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();

        protected void Page_Load(object sender, EventArgs e)
        {
            // With endResponse true the redirect ends the request at once, so the Session["name"]
            // read below never runs for an anonymous user.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }

            #region creating database connection

            objDataTransaction.createDbConnections();

            #endregion
            lblUser.Text = Session["name"].ToString();

            if (!IsPostBack)
            {
                HttpContext context = HttpContext.Current;

                // Resets the shared counter clsContant.intTempSlNo to 1, but only on the first
                // load, not on postbacks.
                clsContant.intTempSlNo = 1;

                // The dropdown must be filled before LockControls runs, because LockControls picks
                // its entry by text among the items added here.
                LoadULB();

                LockControls();

                if ((Session["role"].ToString() == "Administrator"))
                {
                }
                else if ((Session["role"].ToString() == "CVC") || (Session["role"].ToString() == "ULBUPHC") || (Session["role"].ToString() == "ULB") || (Session["role"].ToString() == "CVCDISTRICT"))
                {
                }
            }
        }
        private void LoadULB()
        {
            try
            {
                // Each ULB becomes one dropdown item, with ulb_name as its text and ulb_code as
                // its value, in name order. If the table is empty, the dropdown is neither cleared
                // nor changed.
                DataTable dtULB = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");

                List<ListItem> lstULB = new List<ListItem>();
                if (dtULB.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dtULB.Rows.Count; i++)
                    {
                        lstULB.Add(new ListItem(dtULB.Rows[i]["ulb_name"].ToString(), dtULB.Rows[i]["ulb_code"].ToString()));
                    }
                    // Items are gathered in a list and added in one AddRange call after Clear, so
                    // repeated calls do not duplicate entries. The first ULB by name starts out
                    // selected.
                    ddlULB.Items.AddRange(lstULB.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                // A failed query is logged, and the dropdown keeps whatever it held before.
                clsLogWriter.writeEx(ex, this);
            }
        }

        private void LockControls()
        {
            try
            {
                // Resets everything to the non-admin state first. The all-ULB checkbox and its
                // label are then shown only when the session name is exactly Administrator, and
                // later handlers use that visibility as the admin test.
                ddlULB.Enabled = true;
                lblAllULB.Visible = false;
                chkAllULB.Visible = false;
                if (Session["name"].ToString() == "Administrator")
                {
                    lblAllULB.Visible = true;
                    chkAllULB.Visible = true;
                }
                else
                {
                    // Looks for a ULB whose name equals the logged-in name, escaped before it is
                    // put into the SQL text. The lookup is by name, so the user's name has to
                    // match a ulb_name row exactly.
                    DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");

                    // When a match exists, that item is selected and the dropdown is disabled,
                    // which pins a ULB user to their own data. With no match the dropdown stays
                    // enabled and keeps the first ULB selected.
                    if (dt.Rows.Count > 0)
                    {
                        // FindByText returns null when no item has that text. In that case the
                        // current selection is kept, but the dropdown is still disabled.
                        ListItem li = ddlULB.Items.FindByText(dt.Rows[0]["ulb_name"].ToString().Trim());
                        if (li != null)
                        {
                            ddlULB.ClearSelection();
                            li.Selected = true;
                        }
                        ddlULB.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        #region Application Event Handler
        /// <summary>
        /// logout with forms and session clear
        /// </summary>
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                // Removes the forms authentication ticket and clears the session keys this page
                // reads. Abandon then ends the session itself.
                FormsAuthentication.SignOut();

                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;
                Session.Abandon();

                // endResponse false lets the page finish its cycle, so no ThreadAbortException
                // reaches the catch below to be logged.
                Response.Redirect("~/Account/Login.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// redirecting to previos page (default.aspx)
        /// </summary>
        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                HttpContext context = HttpContext.Current;
                // endResponse false, so the redirect is issued without aborting the thread inside
                // this try block.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        protected void btnExprotExcel_Click(object sender, EventArgs e)
        {
            DataTable dtExelData = null;
            DataTable dtSignature = null;
            int intTableFlag = 0;
            string strQuery = "";
            string strSqlSignature = "";
            // The all-ULB query runs only when the checkbox is both visible (admin) and checked.
            // Otherwise the rows are filtered by the selected item's text, not its ulb_code value.
            // DATE_FORMAT turns b.entrdt into a dd/mm/yyyy string.
            if ((chkAllULB.Visible) && (chkAllULB.Checked))
            {
                strQuery = "SELECT b.ulb_name,DATE_FORMAT(b.entrdt,'%d/%m/%Y') as entrdt,b.scheme,b.schemeother,b.dept,b.deptother,b.desig,b.desigother,b.staff_name,b.year_workplan,b.month_workplan,b.week_workplan,a.entrdt,a.details_workplan,b.details_workcompliance FROM workcompliance AS b, workplan AS a WHERE a.ulb_name=b.ulb_name AND a.staff_name=b.staff_name AND a.scheme=b.scheme AND a.dept=b.dept AND a.desig=b.desig AND a.year_workplan=b.year_workplan AND a.month_workplan=b.month_workplan AND a.week_workplan=b.week_workplan order by b.ulb_name,b.slno";
            }
            else
            {
                strQuery = "SELECT b.ulb_name,DATE_FORMAT(b.entrdt,'%d/%m/%Y') as entrdt,b.scheme,b.schemeother,b.dept,b.deptother,b.desig,b.desigother,b.staff_name,b.year_workplan,b.month_workplan,b.week_workplan,a.entrdt,a.details_workplan,b.details_workcompliance FROM workcompliance AS b, workplan AS a WHERE (a.ulb_name=b.ulb_name AND a.staff_name=b.staff_name AND a.scheme=b.scheme AND a.dept=b.dept AND a.desig=b.desig AND a.year_workplan=b.year_workplan AND a.month_workplan=b.month_workplan AND a.week_workplan=b.week_workplan) AND b.ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by b.slno";
            }

            dtExelData = objDataTransaction.SelectDataTableLong(strQuery);
            // strSqlSignature stays empty and intTableFlag stays 0. Their results are passed to
            // ExportToExcel, which writes only from dtExelData.
            dtSignature = objDataTransaction.SelectDataTableLong(strSqlSignature);

            // When there are no rows, nothing is sent and the page simply posts back, with no
            // alert as in btnShow_Click.
            if (dtExelData.Rows.Count > 0)
            {
                ExportToExcel(dtExelData, dtSignature, intTableFlag);
            }
        }

        public String ConvertDateValue_MM_DD_YYYY(String strValue)
        {
            try
            {
                // Rearranges a fixed-position string by character index. Characters 6–9, 3–4 and
                // 0–1 are joined with '/', so "dd/mm/yyyy" becomes "yyyy/mm/dd". Input shorter
                // than 10 characters makes Substring throw, and the original string is returned
                // after logging.
                strValue = strValue.Substring(6, 4) + '/' + strValue.Substring(3, 2) + '/' + strValue.Substring(0, 2);
                return strValue;
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                return strValue;

            }
        }

        protected String LocalDateTime(Object strDateTime)
        {
            String strInput = strDateTime.ToString();

            try
            {

                // Splits on '/' and pads the first two parts to two digits. The third part is cut
                // to its first 4 characters, which drops a trailing time. The first two parts are
                // then swapped, so "3/7/yyyy hh:mm:ss" becomes "07/03/yyyy".
                string[] strDate = strInput.Split('/');
                if (strDate[0].Length == 1)
                {
                    strDate[0] = '0' + strDate[0];
                }
                if (strDate[1].Length == 1)
                {
                    strDate[1] = '0' + strDate[1];
                }

                strDate[2] = strDate[2].Substring(0, 4);
                strInput = strDate[1] + '/' + strDate[0] + '/' + strDate[2];
                return strInput;
            }
            catch (Exception ex)
            {

                // Fewer than three parts, or a third part shorter than 4 characters, throws here.
                // The input is returned unchanged and nothing is logged.
                return strInput;
            }


        }

        protected String DatabaseDateTime(Object strDateTime)
        {
            String strInput = strDateTime.ToString();

            try
            {

                string[] strDate = strInput.Split('/');
                if (strDate[0].Length == 1)
                {
                    strDate[0] = '0' + strDate[0];
                }
                if (strDate[1].Length == 1)
                {
                    strDate[1] = '0' + strDate[1];
                }

                strDate[2] = strDate[2].Substring(0, 4);
                // Same padding and trimming as LocalDateTime, but the output is year-first with
                // '-' between parts. The first input part is placed as the month: "3/7/yyyy"
                // becomes "yyyy-03-07".
                strInput = strDate[2] + '-' + strDate[0] + '-' + strDate[1];
                return strInput;
            }
            catch (Exception ex)
            {

                return strInput;
            }
        }
        #endregion
        protected void btnShow_Click(object sender, EventArgs e)
        {
            try
            {
                string strQuery = "";
                
                if ((chkAllULB.Visible) && (chkAllULB.Checked))
                {
                    // Same join as the Excel export, but b.entrdt comes back as a raw column value
                    // rather than a formatted string.
                    strQuery = "SELECT b.ulb_name,b.entrdt,b.scheme,b.schemeother,b.dept,b.deptother,b.desig,b.desigother,b.staff_name,b.year_workplan,b.month_workplan,b.week_workplan,a.entrdt,a.details_workplan,b.details_workcompliance FROM workcompliance AS b, workplan AS a WHERE a.ulb_name=b.ulb_name AND a.staff_name=b.staff_name AND a.scheme=b.scheme AND a.dept=b.dept AND a.desig=b.desig AND a.year_workplan=b.year_workplan AND a.month_workplan=b.month_workplan AND a.week_workplan=b.week_workplan order by b.ulb_name,b.slno";
                }
                else
                {
                    strQuery = "SELECT b.ulb_name,b.entrdt,b.scheme,b.schemeother,b.dept,b.deptother,b.desig,b.desigother,b.staff_name,b.year_workplan,b.month_workplan,b.week_workplan,a.entrdt,a.details_workplan,b.details_workcompliance FROM workcompliance AS b, workplan AS a WHERE (a.ulb_name=b.ulb_name AND a.staff_name=b.staff_name AND a.scheme=b.scheme AND a.dept=b.dept AND a.desig=b.desig AND a.year_workplan=b.year_workplan AND a.month_workplan=b.month_workplan AND a.week_workplan=b.week_workplan) AND b.ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by b.slno";
                }

                DataTable dtReport = objDataTransaction.SelectDataTable(strQuery);
                
                if (dtReport.Rows.Count > 0)
                {
                    // intRow flips between 0 and 1 after every row. The class active-row therefore
                    // goes on the second, fourth, and every other even-numbered row, giving
                    // striped output.
                    int intRow = 0;
                    for (int i = 0; i < dtReport.Rows.Count; i++)
                    {
                        HtmlTableRow tr = new HtmlTableRow();

                        if (intRow == 1)
                        {
                            tr.Attributes.Add("class", "active-row");
                        }

                        for (int j = 0; j < dtReport.Columns.Count; j++)
                        {
                            HtmlTableCell td = new HtmlTableCell();

                            // A NULL leaves the cell text empty, but the cell is still added, so
                            // every row keeps one cell per column and stays aligned.
                            if (dtReport.Rows[i][j] != DBNull.Value)
                                td.InnerText = dtReport.Rows[i][j].ToString();

                                tr.Cells.Add(td); 
                        }
                        tableReport.Rows.Add(tr);
                        if (intRow == 0)
                            intRow = 1;
                        else
                            intRow = 0;
                    }
                }
                else
                {
                    
                    // Shows a browser alert when the join returns no rows for the chosen ULB(s).
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('No Record exist')", true);

                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        public void ExportToExcel(DataTable dtExelData, DataTable dtExcelDataDtl, int intTableFlag)
        {
            try
            {
                using (ExcelPackage excelPkt = new ExcelPackage())
                {
                    #region for No Header rows

                    // Builds one worksheet in memory. Row 1 is a title merged across columns 1–15,
                    // row 2 holds the headings, and data rows start at row 3.
                    ExcelWorksheet ws1 = excelPkt.Workbook.Worksheets.Add("Work Compliance");


                    #region find date
                    // to find current date time
                    TimeZoneInfo indianZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                    // Converts UTC to India time by its Windows zone id. FindSystemTimeZoneById
                    // throws if the host lacks that id, which sends control to the catch below
                    // without any download.
                    string dtTm = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, indianZone).ToString("dd/MM/yyyy HH:mm:ss");


                    // The formatted string is "dd/MM/yyyy HH:mm:ss". Substring(10) keeps "
                    // HH:mm:ss" with its leading space, and Substring(0, 10) keeps the date part.
                    String strDate = dtTm.Trim().Substring(10);

                    dtTm = dtTm.Trim().Substring(0, 10);
                    #endregion


                    int i = 1;
                    int j = 1;
                    // Widths are set only for columns 1–10, so columns 11–15 keep the default
                    // width.
                    ws1.Column(1).Width = 20;
                    ws1.Column(2).Width = 24;
                    ws1.Column(3).Width = 23;
                    ws1.Column(4).Width = 23;
                    ws1.Column(5).Width = 35;
                    ws1.Column(6).Width = 15;
                    ws1.Column(7).Width = 22;
                    ws1.Column(8).Width = 22;
                    ws1.Column(9).Width = 40;
                    ws1.Column(10).Width = 15;


                    if (dtExelData.Rows.Count > 0)
                    {


                        //Report header 
                        ws1.Cells[i, j].Value = "Work Compliance";
                        // The title range spans columns 1–15, matching the 15 headings below, and
                        // is merged into one centred, bordered cell.
                        using (ExcelRange rng = ws1.Cells[i, j, i, 15])
                        {
                            rng.Style.Font.Bold = true;
                            rng.Merge = true; //Merge columns start and end range
                            rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            //Fill Cell with Skyblue Color
                            rng.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            rng.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(184, 204, 228));

                            rng.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            //Setting Top/left,right/bottom borders.
                            rng.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            rng.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            rng.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            rng.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                        }



                        #region generate sql report
                        // Moves to row 2 for the heading row.
                        i = i + 1;

                        ws1.Cells[i, 1].Value = "ULB";
                        ws1.Cells[i, 2].Value = "Date";
                        ws1.Cells[i, 3].Value = "Scheme";
                        ws1.Cells[i, 4].Value = "Scheme Other";
                        ws1.Cells[i, 5].Value = "Department";
                        ws1.Cells[i, 6].Value = "Department Other";
                        ws1.Cells[i, 7].Value = "Designation";
                        ws1.Cells[i, 8].Value = "Designation Other";
                        ws1.Cells[i, 9].Value = "Staff Name";
                        ws1.Cells[i, 10].Value = "Year";
                        ws1.Cells[i, 11].Value = "Month";
                        ws1.Cells[i, 12].Value = "Week";
                        ws1.Cells[i, 13].Value = "Date";
                        ws1.Cells[i, 14].Value = "Work Plan Details";
                        ws1.Cells[i, 15].Value = "Work Compliance";
                     
                        using (ExcelRange rng = ws1.Cells[i, 1, i, 15])
                        {
                            rng.Style.Font.Bold = true;
                            rng.Style.WrapText = true;
                            rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            rng.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                            rng.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            rng.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(133, 255, 174));
                            rng.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            //Setting Top/left,right/bottom borders.
                            rng.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            rng.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            rng.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            rng.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);

                        }
                        // Data begins on the row after the headings. k records that first data row
                        // so the border block below can start there.
                        i = i + 1;

                        int k = i;


                        for (int row = 0; row < dtExelData.Rows.Count; row++)
                        {
                            j = 1;
                            // Columns.Count is 15 here, one source column for each heading.
                            for (int col = 0; col < dtExelData.Columns.Count; col++)
                            {
                                // These columns are written as text. Columns 1 and 12 (the two
                                // entrdt values) go through clsContant.convertDate. Columns 9 and
                                // 11 (year and week) are parsed to numbers so Excel stores them as
                                // numeric cells.
                                if ((col == 0) || (col == 2) || (col == 3) || (col == 4) || (col == 5) || (col == 6) || (col == 7) || (col == 8) || (col == 10) || (col == 13) || (col == 14))
                                {
                                    if (dtExelData.Rows[row][col] != DBNull.Value)
                                        ws1.Cells[i, j].Value = dtExelData.Rows[row][col].ToString();
                                }
                                else                                   
                                {
                                    // Every index 0–14 falls into exactly one branch. j still
                                    // advances after each column, so output column j is always col
                                    // + 1, even when the value is NULL.
                                    if((col==1) || (col==12))
                                    {
                                       if (dtExelData.Rows[row][col] != DBNull.Value)
                                            ws1.Cells[i, j].Value = clsContant.convertDate(dtExelData.Rows[row][col].ToString()); 
                                    }
                                    else if((col==9) || (col==11))
                                    {
                                        // Int32.Parse throws on a non-integer year or week. The
                                        // outer catch logs it, and no file is sent.
                                        if (dtExelData.Rows[row][col] != DBNull.Value)
                                            ws1.Cells[i, j].Value = Int32.Parse(dtExelData.Rows[row][col].ToString());
                                    }
                                }
                                
                                  j = j + 1;
                               
                            }
                            // i moves down one sheet row per data row. With 2 data rows, rows 3
                            // and 4 are written and i ends at 5.
                            i = i + 1;
                        }
 
                        // The border and wrap block runs from the first data row k to the last
                        // written row i-1. With 2 data rows, that is rows 3–4.
                        using (ExcelRange rng = ws1.Cells[k, 1, i-1, 15])
                        {

                            rng.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            //Setting Top/left,right/bottom borders.
                            rng.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            rng.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            rng.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            rng.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);


                            rng.Style.WrapText = true;
                            rng.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            rng.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                        }
                        #endregion
                    } // end of main table



                    // Sets the font on rows 1 through i, which reaches one row past the last data
                    // row, across columns 1–15.
                    ExcelRange rngSheet = ws1.Cells[1, 1, i, 15];
                    rngSheet.Style.Font.SetFromFont(new System.Drawing.Font("Times New Roman", 12));

                    ws1.Protection.IsProtected = false;
                    ws1.Protection.AllowSelectLockedCells = false;



                    #endregion

                    // Replaces the page output with the workbook bytes. Response.End stops the
                    // page, so nothing else is written after the file.
                    Response.Clear();
                    // The file name uses the dropdown's selected text even when the all-ULB option
                    // produced the rows.
                    Response.AddHeader("content-disposition", "attachment;  filename=\"" + ddlULB.SelectedItem.Text + "_Work Plan Details.xlsx\"");
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    Response.BinaryWrite(excelPkt.GetAsByteArray());
                    Response.End();



                }

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        protected void setCalculation(object sender, EventArgs e)
        {



        }
        public static string ToCSV(DataTable dataTable)
        {
            // Returns an empty string for a table with no columns. Otherwise it writes one heading
            // line and one line per row, each ending with CRLF.
            StringBuilder sb = new StringBuilder();
            if (dataTable.Columns.Count != 0)
            {
                foreach (DataColumn col in dataTable.Columns)
                {
                    // Column names are written unquoted, and every field, the last included, is
                    // followed by a comma.
                    sb.Append(col.ColumnName + ',');
                }
                sb.Append("\r\n");
                foreach (DataRow dr in dataTable.Rows)
                {
                    foreach (DataColumn column in dataTable.Columns)
                    {
                        // Values are wrapped in double quotes, their own quotes doubled, so commas
                        // and quotes inside them stay in one field; null values become "".
                        sb.Append("\"" + dr[column].ToString().Replace("\"", "\"\"") + "\",");
                    }
                    sb.Append("\r\n");
                }
            }
            return sb.ToString();
        }

       

        protected void linkDownload_Click(object sender, EventArgs e)
        {
            try
            {
                string strQuery = "";
                
                if ((chkAllULB.Visible) && (chkAllULB.Checked))
                {
                    strQuery = "SELECT b.ulb_name,DATE_FORMAT(b.entrdt,'%d/%m/%Y') as entrdt,b.scheme,b.schemeother,b.dept,b.deptother,b.desig,b.desigother,b.staff_name,b.year_workplan,b.month_workplan,b.week_workplan,a.entrdt,a.details_workplan,b.details_workcompliance FROM workcompliance AS b, workplan AS a WHERE a.ulb_name=b.ulb_name AND a.staff_name=b.staff_name AND a.scheme=b.scheme AND a.dept=b.dept AND a.desig=b.desig AND a.year_workplan=b.year_workplan AND a.month_workplan=b.month_workplan AND a.week_workplan=b.week_workplan order by b.ulb_name,b.slno";
                }
                else
                {
                    strQuery = "SELECT b.ulb_name,DATE_FORMAT(b.entrdt,'%d/%m/%Y') as entrdt,b.scheme,b.schemeother,b.dept,b.deptother,b.desig,b.desigother,b.staff_name,b.year_workplan,b.month_workplan,b.week_workplan,a.entrdt,a.details_workplan,b.details_workcompliance FROM workcompliance AS b, workplan AS a WHERE (a.ulb_name=b.ulb_name AND a.staff_name=b.staff_name AND a.scheme=b.scheme AND a.dept=b.dept AND a.desig=b.desig AND a.year_workplan=b.year_workplan AND a.month_workplan=b.month_workplan AND a.week_workplan=b.week_workplan) AND b.ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by b.slno";
                }

                #region for CSV download
                DataTable dtReport = objDataTransaction.SelectDataTable(strQuery);

                // The CSV is sent only when the query returns a table with at least one row.
                // Otherwise the postback completes with no output and no alert.
                if (dtReport != null)
                {
                    if (dtReport.Rows.Count > 0)
                    {
                        // Clears any buffered output and headers so the response holds only the
                        // CSV text.
                        Response.Clear();
                        Response.ClearHeaders();
                        Response.ClearContent();
                        Response.ContentType = "text/CSV";
                        // The download name is the fixed string "Vehicle Master.csv", whatever ULB
                        // is selected.
                        Response.AddHeader("content-disposition", "attachment; filename=\"Vehicle Master.csv\"");
                        // The whole CSV is built in memory by ToCSV before being written, then
                        // Response.End finishes the request.
                        Response.Write(ToCSV(dtReport));
                        Response.End();

                    }
                }
                 
                #endregion
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
    }
}
