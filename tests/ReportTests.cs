/*
 * Tests the work plan and compliance reports: the on-screen table, the CSV download and the Excel
 * export, for one ULB, for all ULBs and for a ULB user. ReportData, shared by every test through
 * IClassFixture, first saves a plan and its compliance under a unique staff name for ULB002 and
 * ULB001, and the assertions find those rows by that name. Rows and Cells turn the HTML table and
 * the xlsx package into plain strings so each value can be checked by column position or heading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace ulbempworkplan.Tests
{
    /// <summary>A plan with its compliance saved for Bhubaneswar and for Cuttack; Puri keeps none.</summary>
    public class ReportData
    {
        /// <summary>
        /// A new GUID per fixture keeps these names apart from rows left by earlier runs.
        /// </summary>
        public readonly string Cuttack = "Rep " + Guid.NewGuid().ToString("N");
        public readonly string Bhubaneswar = "Rep " + Guid.NewGuid().ToString("N");

        public ReportData()
        {
            WebSession objSession = WebSession.SignedIn("admin", "admin123");
            // The plan is saved before its compliance, since the compliance page accepts an entry
            // only against a saved plan.
            foreach (var objPair in new[] { ("ULB002", Cuttack), ("ULB001", Bhubaneswar) })
            {
                WorkEntryTests.SavePlan(objSession, objPair.Item1, objPair.Item2, "4", "Plan of " + objPair.Item2);
                Assert.Contains("alert('Record saved Successfully')", objSession.Html);
                WorkEntryTests.SaveCompliance(objSession, objPair.Item1, objPair.Item2, "4", "Done by " + objPair.Item2);
                Assert.Contains("alert('Record saved Successfully')", objSession.Html);
            }
        }
    }

    public class ReportTests : IClassFixture<ReportData>
    {
        private readonly ReportData objData;

        public ReportTests(ReportData objData)
        {
            this.objData = objData;
        }

        /// <summary>The rows Show lists, each as its cells' text.</summary>
        private static List<string[]> Rows(string strHtml)
        {
            // Singleline lets .*? cross lines; the lazy match stops at the first closing table
            // tag.
            string strTable = Regex.Match(strHtml, "<table id=\"tableReport\".*?</table>", RegexOptions.Singleline).Value;
            // Skip(1) drops the heading row; each other row becomes the decoded text of its bare
            // td cells.
            return Regex.Matches(strTable, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline).Skip(1)
                .Select(r => Regex.Matches(r.Groups[1].Value, "<td>(.*?)</td>").Select(c => WebUtility.HtmlDecode(c.Groups[1].Value)).ToArray()).ToList();
        }

        private static WebSession Show(string strPage, string strUlb, bool blnAll)
        {
            WebSession objSession = WebSession.SignedIn("admin", "admin123");
            objSession.Get(strPage);
            // These values overwrite the ones the page itself rendered in the posted form.
            var dicValues = new Dictionary<string, string> { ["ddlULB"] = strUlb, ["btnShow"] = "Show" };
            if (blnAll)
                dicValues["chkAllULB"] = "on";
            objSession.Post(dicValues);
            return objSession;
        }

        [Theory]
        [InlineData("/reportworkplan.aspx", 13)]
        [InlineData("/reportworkcompliance.aspx", 15)]
        public void ShowListsTheSelectedUlbOnly(string strPage, int intColumns)
        {
            List<string[]> lstRows = Rows(Show(strPage, "ULB002", false).Html);
            // The plan report has 13 columns and the compliance report 15, the same counts the
            // Excel test checks among its headings.
            Assert.All(lstRows, r => Assert.Equal(intColumns, r.Length));
            Assert.All(lstRows, r => Assert.Equal("Cuttack", r[0]));
            // Column 8 holds the staff name, so the fixture's row must be among those listed.
            Assert.Contains(lstRows, r => r[8] == objData.Cuttack);

            // The test relies on ULB003 having no saved rows, and expects the no-record alert.
            Assert.Contains("alert('No Record exist')", Show(strPage, "ULB003", false).Html);
        }

        [Theory]
        [InlineData("/reportworkplan.aspx")]
        [InlineData("/reportworkcompliance.aspx")]
        public void AdministratorAllUlbListsEveryUlb(string strPage)
        {
            // ULB003 is selected but the ticked all-ULB box widens the report, so both fixture
            // rows appear.
            List<string[]> lstRows = Rows(Show(strPage, "ULB003", true).Html);
            Assert.Contains(lstRows, r => r[0] == "Cuttack" && r[8] == objData.Cuttack);
            Assert.Contains(lstRows, r => r[0] == "Bhubaneswar" && r[8] == objData.Bhubaneswar);
        }

        [Theory]
        [InlineData("/reportworkplan.aspx")]
        [InlineData("/reportworkcompliance.aspx")]
        public void UlbUserHasNoAllUlbBoxAndSeesItsOwn(string strPage)
        {
            WebSession objSession = WebSession.SignedIn("cuttack", "cuttack123");
            objSession.Get(strPage);
            Assert.DoesNotContain("chkAllULB", objSession.Html);
            // The ULB list is disabled, so FormFields leaves it out and the post carries no
            // ddlULB; the page must still report the user's own ULB.
            Assert.Contains("disabled", Regex.Match(objSession.Html, "<select name=\"ddlULB\"[^>]*>").Value);
            objSession.Post(new Dictionary<string, string> { ["btnShow"] = "Show" });
            List<string[]> lstRows = Rows(objSession.Html);
            Assert.NotEmpty(lstRows);
            Assert.All(lstRows, r => Assert.Equal("Cuttack", r[0]));
        }

        [Theory]
        [InlineData("/reportworkplan.aspx")]
        [InlineData("/reportworkcompliance.aspx")]
        public void CsvDownloadHasTheHeaderAndOneLineARow(string strPage)
        {
            WebSession objSession = Show(strPage, "ULB002", false);
            // The on-screen row count is what the CSV must match, one line per row after the
            // header.
            int intRows = Rows(objSession.Html).Count;
            objSession.Get(strPage);
            // A fresh GET resets the form before the download link posts back with ULB002.
            objSession.PostBack("Linkdownload", new Dictionary<string, string> { ["ddlULB"] = "ULB002" });

            Assert.Equal("text/CSV", objSession.Response.Content.Headers.ContentType.MediaType);
            // Empty entries are dropped, so a trailing CRLF doesn't count as a row.
            string[] arrLines = objSession.Html.Split("\r\n", StringSplitOptions.RemoveEmptyEntries);
            Assert.StartsWith("ulb_name,entrdt,scheme,", arrLines[0]);
            Assert.Equal(intRows, arrLines.Length - 1);
            // Fields are double-quoted, and the date comes back in the dd/MM/yyyy form it was
            // entered in.
            Assert.Contains(arrLines, l => l.StartsWith("\"Cuttack\",\"10/12/2026\",\"PMAY\"") && l.Contains("\"" + objData.Cuttack + "\""));
        }

        /// <summary>The sheet's cells by reference, such as B3, read from the package's XML.</summary>
        private static Dictionary<string, string> Cells(byte[] arrXlsx)
        {
            // An xlsx file is a zip package; only the shared string table and the first sheet are
            // read.
            using (ZipArchive objZip = new ZipArchive(new MemoryStream(arrXlsx)))
            {
                string strShared = new StreamReader(objZip.GetEntry("xl/sharedStrings.xml").Open()).ReadToEnd();
                string strSheet = new StreamReader(objZip.GetEntry("xl/worksheets/sheet1.xml").Open()).ReadToEnd();
                // A shared string's index is its position in this array.
                string[] arrShared = Regex.Matches(strShared, "<si><t[^>]*>(.*?)</t></si>").Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)).ToArray();
                // A cell marked t="s" holds an index into the shared strings, any other its
                // literal value: <c r="B3" t="s"><v>0</v></c> maps B3 to the first shared string.
                // Cells without a v element are not matched.
                return Regex.Matches(strSheet, "<c r=\"([A-Z]+[0-9]+)\"([^>]*)><v>([^<]*)</v></c>")
                    .ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value.Contains("t=\"s\"") ? arrShared[int.Parse(m.Groups[3].Value)] : m.Groups[3].Value);
            }
        }

        [Theory]
        [InlineData("/reportworkplan.aspx", "Work Plan Details", "Plan of ")]
        [InlineData("/reportworkcompliance.aspx", "Work Compliance", "Done by ")]
        public void ExcelExportPutsEachFieldUnderItsHeading(string strPage, string strLastHeading, string strLastPrefix)
        {
            WebSession objSession = WebSession.SignedIn("admin", "admin123");
            objSession.Get(strPage);
            // The image button is posted as its click coordinates, the x and y fields a browser
            // sends.
            objSession.Post(new Dictionary<string, string> { ["ddlULB"] = "ULB002", ["btnExprotExcel.x"] = "4", ["btnExprotExcel.y"] = "4" });
            Assert.Equal("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", objSession.Response.Content.Headers.ContentType.MediaType);
            byte[] arrXlsx = objSession.Response.Content.ReadAsByteArrayAsync().Result;
            // No page markup may be mixed into the package bytes.
            Assert.DoesNotContain("<html", System.Text.Encoding.ASCII.GetString(arrXlsx));

            Dictionary<string, string> dicCells = Cells(arrXlsx);
            // Row 2 holds the headings, each mapped to its column letter, so a "Date" in B2 gives
            // Date → B. A Date heading in any other column becomes Plan Date, so the compliance
            // sheet's two date headings don't collide as keys.
            var dicHeadings = dicCells.Where(c => Regex.IsMatch(c.Key, "^[A-Z]+2$")).ToDictionary(c => c.Value == "Date" && c.Key != "B2" ? "Plan Date" : c.Value, c => c.Key.TrimEnd('2'));
            // The row number comes from the cell holding the fixture's staff name, such as F7
            // giving 7.
            string strRow = dicCells.First(c => c.Value == objData.Cuttack).Key.Substring(1);
            var dicExpected = new Dictionary<string, string>
            {
                ["ULB"] = "Cuttack", ["Date"] = "10/12/2026", ["Scheme"] = "PMAY", ["Department"] = "Health",
                ["Designation"] = "Clerk", ["Staff Name"] = objData.Cuttack, ["Year"] = "2026", ["Month"] = "March", ["Week"] = "4",
                [strLastHeading] = strLastPrefix + objData.Cuttack
            };
            // The compliance sheet also repeats the plan's date and details.
            if (strPage.Contains("compliance"))
            {
                dicExpected["Plan Date"] = "10/12/2026";
                dicExpected["Work Plan Details"] = "Plan of " + objData.Cuttack;
            }
            Assert.Equal(strPage.Contains("compliance") ? 15 : 13, dicHeadings.Count);
            foreach (var objPair in dicExpected)
                Assert.Equal(objPair.Value, dicCells.GetValueOrDefault(dicHeadings[objPair.Key] + strRow));
            // Without the all-ULB box the export holds only ULB002's rows.
            Assert.DoesNotContain(objData.Bhubaneswar, dicCells.Values);

            objSession.Get(strPage);
            // Ticking chkAllULB brings the Bhubaneswar row into the export.
            objSession.Post(new Dictionary<string, string> { ["ddlULB"] = "ULB002", ["chkAllULB"] = "on", ["btnExprotExcel.x"] = "4", ["btnExprotExcel.y"] = "4" });
            Assert.Contains(objData.Bhubaneswar, Cells(objSession.Response.Content.ReadAsByteArrayAsync().Result).Values);
        }
    }
}
