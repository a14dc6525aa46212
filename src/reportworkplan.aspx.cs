/*
 * Shows rows of the workplan table for one ULB chosen in a dropdown, or for every ULB when the
 * login named Administrator ticks the all-ULB box, as an on-page HTML table, an Excel workbook or
 * a CSV download. Page_Load checks the session, opens the shared objDataTransaction helper and, on
 * the first request only, fills the dropdown from ulb_master and then locks it to the user's own
 * ULB where the login name matches one. Each of the three handlers builds a SQL string from the
 * checkbox and the dropdown text, runs it through objDataTransaction and passes the DataTable on:
 * into tableReport, to ExportToExcel (EPPlus) or to ToCSV. ExportToExcel reads workplan columns by
 * position, so its sheet layout depends on the table's column order. The remaining helpers reorder
 * parts of slash-separated date strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using OfficeOpenXml.Drawing;

namespace ulbempworkplan
{
    public partial class reportworkplan : System.Web.UI.Page
    {
        public string strGpId;
        public string strFileNm;
        public string strCurVaccin = "";
        public string strCurCode = "";
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;
        private int intFlag = 0;
        /// <summary>
        /// One helper per page instance, shared by every query below. Page_Load calls
        /// createDbConnections on it, and postback event handlers run after Page_Load, so the
        /// handlers always find it prepared.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirect with endResponse true stops the request here, so the
            // Session["name"].ToString() calls below never run on a null session value.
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

                // LoadULB must run before LockControls, because LockControls searches the dropdown
                // items that LoadULB adds.
                LoadULB();
                LockControls();
                if (Session["role"].ToString() == "Administrator")
                {

                }
                else if (Session["role"].ToString() == "CVC")
                {

                }
                else if (Session["role"].ToString() == "ULB")
                {
                    
                }
                else if (Session["role"].ToString() == "ULBUPHC")
                {
                }
                else if (Session["role"].ToString() == "CVCDISTRICT")
                {
                }
            }
        }

        /// <summary>
        /// Makes a value fit inside a single-quoted SQL literal. Null becomes an empty string, so a
        /// missing session value matches only empty names instead of throwing.
        /// </summary>
        private static string EscapeSql(string strValue)
        {
            if (strValue == null)
                return "";
            // Each backslash is doubled and each single quote doubled, e.g. a\b'c becomes a\\b''c,
            // so the literal keeps the characters as typed.
            return strValue.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Items get ulb_name as text and ulb_code as value. The other handlers filter by the
        /// selected text, not by the value.
        /// </summary>
        private void LoadULB()
        {
            try
            {

                DataTable dtbl = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> lstULB = new List<ListItem>();

                // The list is cleared only when rows come back, so an empty ulb_master leaves any
                // existing items in place. A failed query is logged and the page still loads.
                if (dtbl.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dtbl.Rows.Count; i++)
                    {
                        lstULB.Add(new ListItem(dtbl.Rows[i]["ulb_name"].ToString(), dtbl.Rows[i]["ulb_code"].ToString()));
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
        /// Sets whether the user may choose a ULB. Every path starts from an enabled dropdown with
        /// the all-ULB controls hidden.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;
                lblAllULB.Visible = false;
                chkAllULB.Visible = false;
                // The test is on the login name, not the role: only a user whose name is exactly
                // "Administrator" sees the all-ULB checkbox and keeps a free choice of ULB.
                if (Session["name"].ToString() == "Administrator")
                {
                    lblAllULB.Visible = true;
                    chkAllULB.Visible = true;
                    return;
                }
                // A non-administrator login is matched to a ULB whose ulb_name equals the trimmed
                // login name.
                DataTable dtblTemp = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + "'");
                if (dtblTemp.Rows.Count > 0)
                {
                    // FindByText needs an exact text match. If no item matches, the selection
                    // stays on the first ULB that LoadULB chose.
                    ListItem lstItem = ddlULB.Items.FindByText(dtblTemp.Rows[0]["ulb_name"].ToString().Trim());
                    if (lstItem != null)
                    {
                        ddlULB.ClearSelection();
                        lstItem.Selected = true;
                    }
                    // The dropdown is disabled only when a matching ULB row exists. With no match
                    // it stays enabled, so the user can pick any ULB.
                    ddlULB.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Clears forms authentication and the three session keys before abandoning the session, so
        /// later pages see no logged-in user.
        /// </summary>
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                System.Web.Security.FormsAuthentication.SignOut();
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;
                Session.Abandon();
                // endResponse false avoids aborting the thread inside this try. The rest of the
                // page lifecycle still runs before the redirect reaches the browser.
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

                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Builds the report query from the checkbox and the dropdown, then hands the result to
        /// ExportToExcel with a flag of 0.
        /// </summary>
        protected void btnExprotExcel_Click(object sender, EventArgs e)
        {
            DataTable dtblReport = null;
            DataTable dtblSignature = null;
            int intTableFlag = 0;
            string strSqlReport = "";
            string strSqlSignature = "";

            // The ticked all-ULB box, which only the Administrator sees, exports every ULB ordered
            // by ulb_code then slno. Otherwise only the rows whose ulb_name equals the selected text.
            if (chkAllULB.Visible && chkAllULB.Checked)
            {
                strSqlReport = "select * from workplan order by ulb_code,slno";
            }
            else
            {
                strSqlReport = "select * from  workplan where ulb_name='" + EscapeSql(ddlULB.SelectedItem.Text.Trim()) + "' order by slno";
            }
            // The report query uses select *, and ExportToExcel picks cells by column index, so
            // the export follows the physical column order of workplan.
            dtblReport = objDataTransaction.SelectDataTableLong(strSqlReport);
            dtblSignature = objDataTransaction.SelectDataTableLong(strSqlSignature);

            // With no matching rows nothing is sent and the page just renders again. Unlike
            // btnShow_Click, no alert is shown.
            if (dtblReport.Rows.Count > 0)
            {
                ExportToExcel(dtblReport, dtblSignature, intTableFlag);
            }
        }

        /// <summary>
        /// Rearranges a string by fixed character positions: a value laid out as dd/MM/yyyy comes
        /// back as yyyy/MM/dd.
        /// </summary>
        public string ConvertDateValue_MM_DD_YYYY(string strValue)
        {
            try
            {
                // Chars 6-9, then 3-4, then 0-1 are joined with slashes. A string shorter than ten
                // characters makes Substring throw. The catch logs it and returns the input
                // unchanged, because strValue is reassigned only after the whole expression
                // succeeds.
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
        /// Turns a slash-separated date text into a zero-padded form with its first two parts
        /// swapped. Any parsing failure returns the input text unchanged.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            // ToString runs before the try, so only the split and reorder steps fall back to the
            // input text.
            string strValue = strDateTime.ToString();
            try
            {
                string[] strArr = strValue.Split('/');
                if (strArr[0].Length == 1)
                {
                    strArr[0] = "0" + strArr[0];
                }
                if (strArr[1].Length == 1)
                {
                    strArr[1] = "0" + strArr[1];
                }
                // Keeping four characters of the third part drops a trailing time, e.g. "yyyy
                // hh:mm:ss" becomes "yyyy". A third part shorter than four characters, or fewer
                // than three parts, throws, and the catch returns the input.
                strArr[2] = strArr[2].Substring(0, 4);

                // Trace: "3/17/yyyy" pads to "03" and "17", then swaps them to give "17/03/yyyy".
                strValue = strArr[1] + "/" + strArr[0] + "/" + strArr[2];
                return strValue;
            }
            catch (Exception ex)
            {
                return strValue;
            }
        }
        /// <summary>
        /// Uses the same split and padding as LocalDateTime but builds a dash-separated string with
        /// the year first.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strValue = strDateTime.ToString();
            try
            {
                string[] strArr = strValue.Split('/');
                if (strArr[0].Length == 1)
                {
                    strArr[0] = "0" + strArr[0];
                }
                if (strArr[1].Length == 1)
                {
                    strArr[1] = "0" + strArr[1];
                }
                strArr[2] = strArr[2].Substring(0, 4);

                // Trace: "3/17/yyyy" gives "yyyy-03-17". The first part becomes the middle field,
                // the second part the last field.
                strValue = strArr[2] + "-" + strArr[0] + "-" + strArr[1];
                return strValue;
            }
            catch (Exception ex)
            {
                return strValue;
            }
        }

        /// <summary>
        /// Lists the selected rows as HTML rows in tableReport, one cell per selected column.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            try
            {
                string strSql = "";
                if (chkAllULB.Visible && chkAllULB.Checked)
                {
                    strSql = "select ulb_name,entrdt,scheme,schemeother,dept,deptother,desig,desigother,staff_name,year_workplan,month_workplan,week_workplan,details_workplan from workplan order by ulb_code,slno";
                }
                else
                {
                    // The SELECT list is explicit, so the cells of each row follow this column
                    // order, ulb_name first and details_workplan last.
                    strSql = "select ulb_name,entrdt,scheme,schemeother,dept,deptother,desig,desigother,staff_name,year_workplan,month_workplan,week_workplan,details_workplan from workplan where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";
                }

                DataTable dtbl = objDataTransaction.SelectDataTable(strSql);
                
                if (dtbl.Rows.Count > 0)
                {
                    int intColor = 0;
                    for (int i = 0; i < dtbl.Rows.Count; i++)
                    {
                        HtmlTableRow tr = new HtmlTableRow();
                        // intColor toggles after each row, so rows at index 1, 3, 5 and so on get
                        // the active-row class and row 0 has none.
                        if (intColor == 1)
                            tr.Attributes.Add("class", "active-row");
                        for (int j = 0; j < dtbl.Columns.Count; j++)
                        {
                            HtmlTableCell tc = new HtmlTableCell();

                            // A DBNull value leaves the cell empty. Each column still adds a cell,
                            // so columns stay aligned across rows.
                            if (dtbl.Rows[i][j] != DBNull.Value)
                            {
                                tc.InnerText = dtbl.Rows[i][j].ToString();
                            }
                            tr.Cells.Add(tc);
                        }
                        tableReport.Rows.Add(tr);
                        if (intColor == 0)
                            intColor = 1;
                        else
                            intColor = 0;
                    }
                }
                else
                {
                    // Registered as a client script so the alert runs when the returned page loads
                    // in the browser.
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('No Record exist')", true);
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Writes a one-sheet workbook: a merged title in row 1, headers in row 2 and data from row
        /// 3. It then streams the file as the response. Only dtExelData is read. A failure anywhere
        /// is logged and no file is sent.
        /// </summary>
        public void ExportToExcel(DataTable dtExelData, DataTable dtExcelDataDtl, int intTableFlag)
        {
            try
            {
                using (ExcelPackage excelPackage = new ExcelPackage())
                {
                    ExcelWorksheet excelWorksheet = excelPackage.Workbook.Worksheets.Add("Work Plan Details");

                    TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                    string strTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy HH:mm:ss");
                    string strDtTm = strTime.Trim().Substring(10);
                    strTime = strTime.Trim().Substring(0, 10);
                    int intRowNo = 1;
                    int intColumnNo = 1;

                    // Widths are set only for columns 1-10. Columns 11-13 (Month, Week, Work Plan
                    // Details) keep the default width.
                    excelWorksheet.Column(1).Width = 20;
                    excelWorksheet.Column(2).Width = 24;
                    excelWorksheet.Column(3).Width = 23;
                    excelWorksheet.Column(4).Width = 23;
                    excelWorksheet.Column(5).Width = 35;
                    excelWorksheet.Column(6).Width = 15;
                    excelWorksheet.Column(7).Width = 22;

                    excelWorksheet.Column(8).Width = 22;
                    excelWorksheet.Column(9).Width = 40;
                    excelWorksheet.Column(10).Width = 15;

                    if (dtExelData.Rows.Count > 0)
                    {
                        excelWorksheet.Cells[intRowNo, intColumnNo].Value = "Work Plan Details";
                        // The title is merged across columns 1-13, the same span as the thirteen
                        // header cells below.
                        using (ExcelRange r = excelWorksheet.Cells[intRowNo, intColumnNo, intRowNo, 13])
                        {
                            r.Style.Font.Bold = true;
                            r.Merge = true;
                            r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            r.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            r.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(184, 204, 228));
                            r.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            r.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            r.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            r.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            r.Style.Border.Top.Color.SetColor(Color.Black);
                            r.Style.Border.Bottom.Color.SetColor(Color.Black);
                            r.Style.Border.Left.Color.SetColor(Color.Black);
                            r.Style.Border.Right.Color.SetColor(Color.Black);
                        }
                        intRowNo++;

                        excelWorksheet.Cells[intRowNo, 1].Value = "ULB";
                        excelWorksheet.Cells[intRowNo, 2].Value = "Date";
                        excelWorksheet.Cells[intRowNo, 3].Value = "Scheme";
                        excelWorksheet.Cells[intRowNo, 4].Value = "Scheme Other";
                        excelWorksheet.Cells[intRowNo, 5].Value = "Department";
                        excelWorksheet.Cells[intRowNo, 6].Value = "Department Other";
                        excelWorksheet.Cells[intRowNo, 7].Value = "Designation";
                        excelWorksheet.Cells[intRowNo, 8].Value = "Designation Other";
                        excelWorksheet.Cells[intRowNo, 9].Value = "Staff Name";
                        excelWorksheet.Cells[intRowNo, 10].Value = "Year";
                        excelWorksheet.Cells[intRowNo, 11].Value = "Month";
                        excelWorksheet.Cells[intRowNo, 12].Value = "Week";
                        excelWorksheet.Cells[intRowNo, 13].Value = "Work Plan Details";
                        

                        using (ExcelRange rowHead = excelWorksheet.Cells[intRowNo, 1, intRowNo, 13])
                        {
                            rowHead.Style.Font.Bold = true;
                            rowHead.Style.WrapText = true;
                            rowHead.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            rowHead.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                            rowHead.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            rowHead.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(133, 255, 174));
                            rowHead.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            rowHead.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            rowHead.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            rowHead.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            rowHead.Style.Border.Top.Color.SetColor(Color.Black);
                            rowHead.Style.Border.Bottom.Color.SetColor(Color.Black);
                            rowHead.Style.Border.Left.Color.SetColor(Color.Black);
                            rowHead.Style.Border.Right.Color.SetColor(Color.Black);
                        }


                        intRowNo++;
                        // Remembers the first data row (row 3) so the border block below covers
                        // only the data rows.
                        int intStartRowOE = intRowNo;
                        for (int i = 0; i < dtExelData.Rows.Count; i++)
                        {
                            intColumnNo = 1;
                            // Table columns 2 (ulb_name) to 15 (details_workplan) are read, so
                            // j = 2 lands in column 1 ("ULB"). slno, ulb_code and ins_dt are never
                            // read, and month_workplan_id (j = 13) takes no column, so week and
                            // details land under "Week" and "Work Plan Details".
                            for (int j = 2; j < dtExelData.Columns.Count-1; j++)
                            {
                                if (j == 2 || j == 4 || j == 5 || j == 6 || j == 7 || j == 8 || j == 9 || j == 10 || j == 12 || j == 15)
                                {
                                    if (dtExelData.Rows[i][j] != DBNull.Value)
                                        excelWorksheet.Cells[intRowNo, intColumnNo].Value = dtExelData.Rows[i][j].ToString();
                                }
                                else if (j == 3)
                                {
                                    // entrdt is passed through clsContant.convertDate before it is
                                    // written, so the Date column shows that method's text.
                                    if (dtExelData.Rows[i][j] != DBNull.Value)
                                        excelWorksheet.Cells[intRowNo, intColumnNo].Value = clsContant.convertDate(dtExelData.Rows[i][j].ToString());
                                }
                                else if (j == 11 || j == 14 )
                                {
                                    // year_workplan and week_workplan are parsed so Excel stores
                                    // them as numbers. A non-numeric value throws FormatException,
                                    // the catch below logs it, and no file is sent.
                                    if (dtExelData.Rows[i][j] != DBNull.Value)
                                        excelWorksheet.Cells[intRowNo, intColumnNo].Value = int.Parse(dtExelData.Rows[i][j].ToString());
                                }
                                if (j != 13)
                                    intColumnNo++;

                            }
                            intRowNo++;
                        }
                        // After the loop intRowNo is one past the last data row. With two data
                        // rows it is 5, so this range covers rows 3-4, columns 1-13.
                        using (ExcelRange r = excelWorksheet.Cells[intStartRowOE, 1, (intRowNo-1), 13])
                        {
                            r.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            r.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            r.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            r.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            r.Style.Border.Top.Color.SetColor(Color.Black);
                            r.Style.Border.Bottom.Color.SetColor(Color.Black);
                            r.Style.Border.Left.Color.SetColor(Color.Black);
                            r.Style.Border.Right.Color.SetColor(Color.Black);
                            r.Style.WrapText = true;
                            r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                        }

                    }
                    // The font range runs to intRowNo, one row below the last data row. With no
                    // data rows it covers row 1 only.
                    ExcelRange Rng = excelWorksheet.Cells[1, 1, intRowNo, 13];
                    Rng.Style.Font.SetFromFont(new Font("Times New Roman", 12));

                    excelWorksheet.Protection.IsProtected = false;
                    excelWorksheet.Protection.AllowSelectLockedCells = false;
                    

                    Response.Clear();
                    // The file name comes from the dropdown's selected text even in an all-ULB
                    // export, so that ULB's name still prefixes the file.
                    Response.AddHeader("content-disposition", "attachment;  filename=\""+ddlULB.SelectedItem.Text + "_Work Plan Details.xlsx\"");
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    // GetAsByteArray serialises the whole package. Response.End then stops page
                    // rendering, so no page markup follows the workbook bytes.
                    Response.BinaryWrite(excelPackage.GetAsByteArray());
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

        /// <summary>
        /// Static and independent of page state. Only linkDownload_Click calls it here.
        /// </summary>
        public static string ToCSV(DataTable dataTable)
        {
            StringBuilder sb = new StringBuilder();

            // A table with no columns yields an empty string. Otherwise header names are written
            // unquoted and every data value inside double quotes, its own quotes doubled. Each line
            // ends with a trailing comma before CRLF. Null values become "" because DBNull converts
            // to an empty string.
            if (dataTable.Columns.Count != 0)
            {
                foreach (DataColumn column in dataTable.Columns)
                {
                    sb.Append(column.ColumnName + ',');
                }

                sb.Append("\r\n");

                foreach (DataRow row in dataTable.Rows)
                {
                    foreach (DataColumn column in dataTable.Columns)
                    {
                        // Trace: a value He said "hi" is written as "He said ""hi""", including
                        // the trailing comma.
                        sb.Append("\"" + row[column].ToString().Replace("\"", "\"\"") + "\",");
                    }

                    sb.Append("\r\n");
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Sends the same 13 columns as btnShow_Click as a CSV attachment, or nothing when no row
        /// matches.
        /// </summary>
        protected void linkDownload_Click(object sender, EventArgs e)
        {
            try
            {
                string strSql = "";
                if (chkAllULB.Visible && chkAllULB.Checked)
                {
                    // DATE_FORMAT turns entrdt into dd/mm/yyyy text inside the query, so ToCSV
                    // writes it as returned and not through a DateTime ToString.
                    strSql = "select ulb_name,DATE_FORMAT(entrdt,'%d/%m/%Y') as entrdt,scheme,schemeother,dept,deptother,desig,desigother,staff_name,year_workplan,month_workplan,week_workplan,details_workplan from workplan order by ulb_code,slno";
                }
                else
                {
                    strSql = "select ulb_name,DATE_FORMAT(entrdt,'%d/%m/%Y') as entrdt,scheme,schemeother,dept,deptother,desig,desigother,staff_name,year_workplan,month_workplan,week_workplan,details_workplan from workplan where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";
                }
                DataTable dtbl = objDataTransaction.SelectDataTable(strSql);
                // Both checks must pass before anything is written. A null or empty result leaves
                // the page to render normally, with no message.
                if (dtbl != null)
                {
                    if (dtbl.Rows.Count > 0)
                    {
                        // Buffered output and headers are cleared so the download holds only
                        // ToCSV's text.
                        Response.Clear();
                        Response.ClearHeaders();
                        Response.ClearContent();

                        Response.ContentType = "text/CSV";
                        Response.AddHeader("content-disposition", "attachment; filename=\"Vehicle Master.csv\"");
                        Response.Write(ToCSV(dtbl));
                        // Response.End ends the request here, so the page's own markup is not
                        // appended to the CSV.
                        Response.End();
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        
        
    }

}
