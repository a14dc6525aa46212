/*
 * Saves work plans and compliance entries through workplan.aspx and workcompliance.aspx and checks
 * the alerts for saving, duplicates and missing fields. Entry builds the posted values for both
 * pages, which differ only in the details field, and SavePlan and SaveCompliance are reused by the
 * report fixture. Each test uses a fresh GUID staff name, so a record counts as existing only
 * within that test.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace ulbempworkplan.Tests
{
    public class WorkEntryTests
    {
        /// <summary>
        /// Date, scheme, department, designation, year and month are fixed; ULB, name and week
        /// vary, and strDetailsField picks txtWrokPlan or txtWrokCompliance.
        /// </summary>
        public static Dictionary<string, string> Entry(string strUlb, string strName, string strWeek, string strDetailsField, string strDetails)
        {
            return new Dictionary<string, string>
            {
                ["ddlULB"] = strUlb, ["txtDateof"] = "10/12/2026", ["ddlScheme"] = "PMAY", ["ddlDept"] = "Health",
                ["ddlDesignation"] = "Clerk", ["txtName"] = strName, ["ddlYear"] = "2026", ["ddlMonth"] = "March",
                ["ddlWeek"] = strWeek, [strDetailsField] = strDetails, ["btnSave"] = "Save"
            };
        }

        /// <summary>Saves a work plan through workplan.aspx and returns the page that comes back.</summary>
        public static string SavePlan(WebSession objSession, string strUlb, string strName, string strWeek, string strPlan)
        {
            objSession.Get("/workplan.aspx");
            return objSession.Post(Entry(strUlb, strName, strWeek, "txtWrokPlan", strPlan));
        }

        public static string SaveCompliance(WebSession objSession, string strUlb, string strName, string strWeek, string strText)
        {
            objSession.Get("/workcompliance.aspx");
            return objSession.Post(Entry(strUlb, strName, strWeek, "txtWrokCompliance", strText));
        }

        [Fact]
        public void PlanSavesOnceAndResetsTheForm()
        {
            WebSession objSession = WebSession.SignedIn("admin", "admin123");
            string strName = "Plan " + Guid.NewGuid().ToString("N");

            SavePlan(objSession, "ULB001", strName, "2", "Survey ward 5");
            Assert.Contains("alert('Record saved Successfully')", objSession.Html);
            // After a save the form is cleared, so the staff name field comes back empty.
            Assert.Equal("", WebSession.FormFields(objSession.Html)["txtName"]);

            // Same ULB, name and week with different text still counts as an existing record.
            SavePlan(objSession, "ULB001", strName, "2", "Survey ward 6");
            Assert.Contains("alert('Data already exist')", objSession.Html);
        }

        [Fact]
        public void EmptyPlanIsRefused()
        {
            WebSession objSession = WebSession.SignedIn("admin", "admin123");
            // An empty plan text must be refused as a missing mandatory field.
            SavePlan(objSession, "ULB001", "Empty " + Guid.NewGuid().ToString("N"), "1", "");
            Assert.Contains("alert('Fields are mandetory')", objSession.Html);
        }

        [Theory]
        [InlineData("/workplan.aspx")]
        [InlineData("/workcompliance.aspx")]
        public void UlbUserFindsTheUlbListFixedOnItsOwn(string strPage)
        {
            WebSession objSession = WebSession.SignedIn("cuttack", "cuttack123");
            objSession.Get(strPage);
            // Singleline lets the match take in every option of the list.
            string strSelect = Regex.Match(objSession.Html, "<select name=\"ddlULB\".*?</select>", RegexOptions.Singleline).Value;
            Assert.Contains("disabled", strSelect);
            // The list is disabled with the user's own ULB, Cuttack, preselected.
            Assert.Contains("<option selected=\"selected\" value=\"ULB002\">Cuttack</option>", strSelect);
        }

        [Fact]
        public void ComplianceShowsThePlanAndSavesOnlyAgainstOne()
        {
            WebSession objSession = WebSession.SignedIn("admin", "admin123");
            string strName = "Comp " + Guid.NewGuid().ToString("N");
            SavePlan(objSession, "ULB002", strName, "3", "Clean drains");
            Assert.Contains("alert('Record saved Successfully')", objSession.Html);

            objSession.Get("/workcompliance.aspx");
            Dictionary<string, string> dicChoice = Entry("ULB002", strName, "3", "txtWrokCompliance", "");
            // Without btnSave the post saves nothing; the week list's auto-postback only loads the
            // saved plan.
            dicChoice.Remove("btnSave");
            objSession.PostBack("ddlWeek", dicChoice);
            // txtWkPlan shows the plan saved for week 3; Trim ignores surrounding whitespace.
            Assert.Equal("Clean drains", WebSession.FormFields(objSession.Html)["txtWkPlan"].Trim());

            // Week 4 has no plan for this name, so the compliance is refused.
            SaveCompliance(objSession, "ULB002", strName, "4", "Nothing planned");
            Assert.Contains("alert('Work Plan must be entered')", objSession.Html);

            SaveCompliance(objSession, "ULB002", strName, "3", "Drains cleaned");
            Assert.Contains("alert('Record saved Successfully')", objSession.Html);
            // A second compliance for the same ULB, name and week is refused as existing.
            SaveCompliance(objSession, "ULB002", strName, "3", "Drains cleaned");
            Assert.Contains("alert('Data already exist')", objSession.Html);
        }
    }
}
