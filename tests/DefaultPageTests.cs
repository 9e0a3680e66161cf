/*
 * Drives the list page and the pass-marking endpoint over HTTP, and reads every result back from
 * the returned HTML with regular expressions. Rows are identified by their tooltip key, and paging
 * state comes from attributes on divPagination; the small static helpers each parse the client's
 * current page. Tests that need their own data insert Rows901, or a variant of it, and remove it
 * with DeleteOwnRows in a finally block, so reruns on the same database see the same start. The
 * trigger-mode test runs Ajax02InProcess in a second application domain, so that configuration is
 * read from the test assembly's file.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using approved.Web.Frmapproved_approved;
using Xunit;

namespace approved.Tests
{
    /// <summary>
    /// Default.aspx (list, search, paging, selection, menu modes) and ajax02.aspx (mark passed) over HTTP against the
    /// started program (scripts/start.sh; its data: stubs/data.sql, user of year 115, unit A01; menus M01 mode 2, M02 mode 1).
    /// ajax02's trigger mode (UseTriggerCopy "1", tests/app.config) runs in-process. Own rows: year 115, applications 901..903.
    /// </summary>
    public class DefaultPageTests
    {
        /// <summary>
        /// Each constant is named after its menu's mode, not its menu number: M01 is mode 2 and M02
        /// is mode 1.
        /// </summary>
        const string Mode2 = "/Default.aspx?MenuID=M01", Mode1 = "/Default.aspx?MenuID=M02";

        /// <summary>The rows' keys (year_apply_decide, the row tooltips) in order.</summary>
        static string[] Rows(WebClient c)
        {
            // Keys come back in HTML order, so the tests that compare arrays also check display
            // order; a title containing a double quote would not match.
            return Regex.Matches(c.Html, "<tr title=\"([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        static string Row(WebClient c, string key)
        {
            // The key goes into the pattern unescaped, which works because keys hold only digits
            // and underscores. The lazy match with Singleline stops at the row's own closing tag
            // across line breaks, and a row that is absent gives an empty string.
            return Regex.Match(c.Html, "<tr title=\"" + key + "\">(.*?)</tr>", RegexOptions.Singleline).Groups[1].Value;
        }

        static string Selected(WebClient c, string id)
        {
            // Finds the select by id first, so the option search below cannot pick up a selected
            // option belonging to another dropdown.
            string options = Regex.Match(c.Html, "<select[^>]*id=\"" + id + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
            // Takes the first option carrying selected; the search tests expect an empty string
            // from this when a filter was reset.
            return WebClient.Attr(Regex.Match(options, "<option[^>]*selected[^>]*>").Value, "value");
        }

        static string PassBox(WebClient c, string key)
        {
            // Empty when the row has no pass checkbox, which the list test relies on for rows
            // without a decision (keys ending in _0).
            return Regex.Match(Row(c, key), "<input[^>]*chkDtsbPassFlag[^>]*>").Value;
        }

        static int Count(WebClient c)
        {
            // The total across all pages, not just the rows shown; int.Parse throws if the
            // attribute is absent.
            return int.Parse(c.AttrOf("divPagination", "ItemsCount"));
        }

        [Fact]
        public void List_shows_the_years_approved_cases_one_row_per_decision_with_names_and_modify_links()
        {
            using (var c = new WebClient())
            {
                // Page index 0 and page size 10 are what the page uses when the URL gives neither.
                c.Get(Mode2);
                Assert.Equal("0", c.AttrOf("divPagination", "PageIndex"));
                Assert.Equal("10", c.AttrOf("divPagination", "PageSize"));
                var rows = Rows(c).ToList();
                Assert.Equal(10, rows.Count);
                c.Get(Mode2 + "&pageIndex=1");
                rows.AddRange(Rows(c));
                // The second page's rows plus the first page's ten equal ItemsCount, so the start
                // data must fill exactly two pages (11 to 20 rows).
                Assert.Equal(Count(c), rows.Count);
                Assert.Subset(new HashSet<string>(rows), new HashSet<string> { "115_1_1", "115_2_1", "115_2_2", "115_6_1", "115_7_0", "115_12_0" });
                // Applications 13 and 14 and every row of year 114 must stay out of the list.
                Assert.DoesNotContain(rows, r => r.StartsWith("115_13_") || r.StartsWith("115_14_") || r.StartsWith("114_"));
                // c still holds the second page here, so this also shows that 115_1_1 is listed
                // there, with its pass box ticked.
                Assert.Contains("checked", PassBox(c, "115_1_1"));

                // Returns to the first page, where 115_7_0, 115_6_1 and 115_4_1 are shown.
                c.Get(Mode2);
                string added = Row(c, "115_7_0"), decided = Row(c, "115_6_1");
                Assert.Contains("[22] 社團補助", added);
                Assert.Contains("[21] 地方補助", decided);
                Assert.Contains("工務處", decided);
                Assert.Contains("企劃處", Row(c, "115_4_1")); // the decision's unit, not the application's (A02)
                Assert.DoesNotContain("checked", PassBox(c, "115_6_1"));
                Assert.Equal("", PassBox(c, "115_7_0")); // no decision, nothing to pass
                // The Keys query value is percent-encoded JSON of year, application and decision
                // number, matching what ModifyPageTests.Open builds.
                string keys = "Keys=%7b%22tsbYear%22%3a115%2c%22tsbApplyNo%22%3a6%2c%22tsbDecideNo%22%3a1%7d";
                // A row without a decision links only to add (FormStatus=1), with decision number
                // 0; the ampersands appear as &amp; because the href is HTML-encoded.
                Assert.Contains("Modify.aspx?MenuID=M01&amp;FormStatus=1&amp;Keys=%7b%22tsbYear%22%3a115%2c%22tsbApplyNo%22%3a7%2c%22tsbDecideNo%22%3a0%7d\">新增", added);
                Assert.DoesNotContain("FormStatus=2", added);
                // For a decided row, FormStatus 2 is edit and 3 is view; 3 combined with
                // formStatus1=Delete is delete.
                Assert.Contains("FormStatus=2&amp;" + keys + "\">修改", decided);
                Assert.Contains("FormStatus=3&amp;" + keys + "\">檢視", decided);
                Assert.Contains("FormStatus=3&amp;formStatus1=Delete&amp;" + keys + "\">刪除", decided);
                Assert.DoesNotContain("新增", decided);

                // a unit missing from the department table shows its code
                Db.Exec(Rows901.Substring(0, Rows901.IndexOf(';') + 1).Replace("901", "903").Replace("A03", "A09"));
                // The statement above inserts only the first statement of Rows901 (the tsbApply
                // row up to the first semicolon), renumbered to 903 with unit A09, giving the
                // undecided row 115_903_0; DeleteOwnRows removes it through its tsbApplyNo>900
                // filter.
                try
                {
                    // Searching by its word number brings the row onto the shown page, whatever
                    // paging would otherwise do.
                    c.PostBack("btnSearch", WebClient.F("txttsbApplyWordNum", "1150903"));
                    Assert.Contains("A09", Row(c, "115_903_0"));
                }
                finally { DeleteOwnRows(); }
            }
        }

        [Fact]
        public void Search_filters_and_btnSearch2_keeps_month_and_pass_flag_while_btnSearch_drops_them()
        {
            using (var c = new WebClient())
            {
                c.Get(Mode2);
                c.PostBack("btnSearch", WebClient.F("txttsbApplyWordNum", "1150002"));
                // The expected arrays here show rows ordered by application number and then
                // decision number, both descending.
                Assert.Equal(new[] { "115_2_2", "115_2_1" }, Rows(c));
                // The text box keeps the searched value after the postback.
                Assert.Equal("1150002", WebClient.Attr(Regex.Match(c.Html, "<input[^>]*txttsbApplyWordNum[^>]*>").Value, "value"));

                c.PostBack("btnSearch", WebClient.F("txttsbApplyWordNum", "11500", "ddltsbPlanCode", "22")); // 11500: the start's data only
                Assert.Equal(new[] { "115_10_0", "115_7_0", "115_4_1" }, Rows(c));

                // The plan code is blanked while the pass flag 1 and the mark month 2026/01 are
                // added; only the passed decisions 2_1 and 1_1 remain.
                c.PostBack("btnSearch2", WebClient.F("ddltsbPlanCode", "", "ddlDtsbPassFlag", "1", "ddltsbMarkDate", "2026/01"));
                Assert.Equal(new[] { "115_2_1", "115_1_1" }, Rows(c));
                Assert.Equal("1", Selected(c, "ddlDtsbPassFlag"));
                Assert.Equal("2026/01", Selected(c, "ddltsbMarkDate"));

                // The same two filters posted through btnSearch are reset to empty, the list
                // widens back to the full set, and paging returns to the first page.
                c.PostBack("btnSearch", WebClient.F("ddlDtsbPassFlag", "1", "ddltsbMarkDate", "2026/01"));
                Assert.Equal("", Selected(c, "ddlDtsbPassFlag"));
                Assert.Equal("", Selected(c, "ddltsbMarkDate"));
                Assert.True(Count(c) >= 13);
                Assert.Equal("0", c.AttrOf("divPagination", "PageIndex"));
            }
        }

        [Fact]
        public void SearchClear_empties_the_text_fields_and_the_plan_code()
        {
            using (var c = new WebClient())
            {
                c.Get(Mode2);
                c.PostBack("btnSearch", WebClient.F("txttsbApplyWordNum", "1150002", "txtBtsbWorkUserNo", "陳", "txtDtsbMemo", "道路", "ddltsbPlanCode", "21"));
                Assert.Equal(new[] { "115_2_2", "115_2_1" }, Rows(c));
                // Posts no values of its own; Fields then reads the form's values back from the
                // returned page.
                c.PostBack("btnSearchClear");
                var fields = c.Fields();
                Assert.Equal("", fields["txttsbApplyWordNum"]);
                Assert.Equal("", fields["txtBtsbWorkUserNo"]);
                Assert.Equal("", fields["txtDtsbMemo"]);
                Assert.Equal("", fields["ddltsbPlanCode"]);
            }
        }

        [Fact]
        public void Pages_and_selection_links_keep_the_search()
        {
            using (var c = new WebClient())
            {
                c.Get(Mode2);
                // Pass flag 0 lists only unpassed decisions, so 115_1_1, which is passed, drops
                // out.
                c.PostBack("btnSearch2", WebClient.F("ddlDtsbPassFlag", "0"));
                var unpassed = Rows(c);
                Assert.Subset(new HashSet<string>(unpassed), new HashSet<string> { "115_2_2", "115_3_1", "115_4_1", "115_5_1", "115_6_1" });
                Assert.DoesNotContain("115_1_1", unpassed);
                // With no selection, the first row carries the V marker.
                Assert.Matches(">V</a>", Row(c, unpassed[0]));

                // the row's select link, as a browser follows it: the list and its filter stay, that row is marked
                string link = WebClient.Attr(Regex.Match(Row(c, unpassed[1]), "<a[^>]*hlkSelect[^>]*>").Value, "href");
                c.Get(link);
                // The same rows in the same order show that the filter travelled in the link's
                // query string.
                Assert.Equal(unpassed, Rows(c));
                Assert.Equal("0", Selected(c, "ddlDtsbPassFlag"));
                // SelectedIndex is the row's position on the page, so the second row gives 1.
                Assert.Equal("1", c.AttrOf("divPagination", "SelectedIndex"));
                Assert.Matches(">V</a>", Row(c, unpassed[1]));
                Assert.DoesNotMatch(">V</a>", Row(c, unpassed[0]));
            }
            using (var c = new WebClient())
            {
                // Page index 1 comes from the query string; its row count is the total minus the
                // first page's ten.
                c.Get(Mode2 + "&pageIndex=1");
                Assert.Equal("1", c.AttrOf("divPagination", "PageIndex"));
                Assert.Equal(Count(c) - 10, Rows(c).Length);
                Assert.Contains("115_1_1", Rows(c));

                c.Get(Mode2 + "&selectedIndex=12"); // the whole index is replaced
                // Following row 3's link from a page opened with index 12 yields 3.
                c.Get(WebClient.Attr(Regex.Match(Row(c, Rows(c)[3]), "<a[^>]*hlkSelect[^>]*>").Value, "href"));
                Assert.Equal("3", c.AttrOf("divPagination", "SelectedIndex"));
            }
        }

        [Fact]
        public void A_menu_without_rights_shows_the_message_and_ends()
        {
            using (var c = new WebClient())
            {
                // An unknown menu and a missing MenuID both get the no-rights message, and the
                // grid is never rendered.
                foreach (string path in new[] { "/Default.aspx?MenuID=M99", "/Default.aspx" })
                {
                    c.Get(path);
                    Assert.Contains("您沒有權限進入此單元。", c.Html);
                    Assert.DoesNotContain("GridView1", c.Html);
                }
            }
        }

        [Fact]
        public void Mode_2_chooses_the_work_unit_and_marks_passed_other_modes_are_held_to_their_unit()
        {
            using (var c = new WebClient())
            {
                c.Get(Mode2);
                // AttrOf gives null when the attribute is absent, so in mode 2 the unit dropdown
                // can be changed.
                Assert.Null(c.AttrOf("ddltsbWorkUnitNo", "disabled"));
                Assert.Contains("id=\"btnsetPass\"", c.Html);
                Assert.DoesNotContain("disabled", PassBox(c, "115_6_1"));
                // In mode 2 the posted unit is applied: A02's decision 6_1 shows and A01's 4_1
                // does not.
                c.PostBack("btnSearch", WebClient.F("ddltsbWorkUnitNo", "A02"));
                Assert.Contains("115_6_1", Rows(c));
                Assert.DoesNotContain("115_4_1", Rows(c));
            }
            using (var c = new WebClient())
            {
                c.Get(Mode1);
                // Mode 1 fixes the dropdown to the user's unit A01 and disables it.
                Assert.Equal("A01", Selected(c, "ddltsbWorkUnitNo"));
                Assert.Equal("disabled", c.AttrOf("ddltsbWorkUnitNo", "disabled"));
                // Only the markup before the first script tag is checked, so a mention of the id
                // inside script text does not count.
                Assert.DoesNotContain("btnsetPass", c.Html.Substring(0, c.Html.IndexOf("<script>")));
                Assert.Contains("115_4_1", Rows(c));
                Assert.DoesNotContain("115_6_1", Rows(c));
                // Every row that has a pass checkbox has it disabled in mode 1.
                Assert.All(Rows(c).Where(r => PassBox(c, r) != ""), r => Assert.Contains("disabled", PassBox(c, r)));
                // A posted A02 is not applied in mode 1: the unit stays A01 and the list is
                // unchanged.
                c.PostBack("btnSearch", WebClient.F("ddltsbWorkUnitNo", "A02"));
                Assert.Equal("A01", Selected(c, "ddltsbWorkUnitNo"));
                Assert.DoesNotContain("115_6_1", Rows(c));
                Assert.Contains("115_4_1", Rows(c));
            }
        }

        /// <summary>
        /// Application 901 of unit A03 has two decisions, 1 unpassed and 2 passed, with one
        /// decision line each; the actMain2 rows (acmNo2 = decision number) and actMain1 rows
        /// (acmNo1 = decision line) carry the same flags, so Flags(901) starts as
        /// 10,21|10,21|10,21.
        /// </summary>
        const string Rows901 =
            "INSERT INTO tsbApply (tsbYear,tsbApplyNo,tsbKindNum,tsbPlanCode,tsbBgtYear,tsbApplyWordNum,tsbWorkUnitNo,tsbPassFlag) VALUES (115,901,'Case','11',115,'1150901','A03','1');"
            + "INSERT INTO tsbDecide (tsbYear,tsbApplyNo,tsbDecideNo,tsbWorkUnitNo,tsbPassFlag,tsbDecideFlag) VALUES (115,901,1,'A03','0','1'),(115,901,2,'A03','1','1');"
            + "INSERT INTO tsbDecideDtl (tsbYear,tsbApplyNo,tsbApplySeq,tsbDecideNo,tsbDecideSeq) VALUES (115,901,1,1,1),(115,901,1,2,2);"
            + "INSERT INTO actMain2 (acmYear,acmNo,acmNo1,acmNo2,acmPassFlag) VALUES (115,901,0,1,'0'),(115,901,0,2,'1');"
            + "INSERT INTO actMain1 (acmYear,acmNo,acmNo1,acmPassFlag) VALUES (115,901,1,'0'),(115,901,2,'1');";

        /// <summary>
        /// tsbApplyNo&gt;900 covers every application these tests insert (901 to 903), in each of
        /// the five tables Rows901 writes.
        /// </summary>
        static void DeleteOwnRows()
        {
            Db.Exec("DELETE FROM tsbApply WHERE tsbYear=115 AND tsbApplyNo>900; DELETE FROM tsbDecide WHERE tsbYear=115 AND tsbApplyNo>900;"
                + "DELETE FROM tsbDecideDtl WHERE tsbYear=115 AND tsbApplyNo>900; DELETE FROM actMain2 WHERE acmYear=115 AND acmNo>900;"
                + "DELETE FROM actMain1 WHERE acmYear=115 AND acmNo>900;");
        }

        /// <summary>
        /// Joins three pieces with '|': decision number, pass flag and pass user from tsbDecide,
        /// then number and flag from actMain2 and from actMain1. GROUP_CONCAT over no rows yields
        /// NULL, which Db.Str turns into an empty string, so a missing table shows as an empty
        /// segment.
        /// </summary>
        static string Flags(int applyNo)
        {
            return Db.Str("SELECT GROUP_CONCAT(CONCAT(tsbDecideNo,tsbPassFlag,IFNULL(tsbPassUser,'')) ORDER BY tsbDecideNo) FROM tsbDecide WHERE tsbYear=115 AND tsbApplyNo=" + applyNo)
                + "|" + Db.Str("SELECT GROUP_CONCAT(CONCAT(acmNo2,acmPassFlag) ORDER BY acmNo2) FROM actMain2 WHERE acmYear=115 AND acmNo=" + applyNo)
                + "|" + Db.Str("SELECT GROUP_CONCAT(CONCAT(acmNo1,acmPassFlag) ORDER BY acmNo1) FROM actMain1 WHERE acmYear=115 AND acmNo=" + applyNo);
        }

        [Fact]
        public void Ajax02_marks_ticked_and_unticked_decisions_in_one_transaction_and_the_list_shows_them()
        {
            // Cleans up first, so rows left by an interrupted earlier run cannot collide with the
            // inserts.
            DeleteOwnRows();
            Db.Exec(Rows901);
            try
            {
                using (var c = new WebClient())
                {
                    // Ticks decision 1 and unticks decision 2, the reverse of Rows901's flags.
                    string json = "[{\"ApplyNo\":\"901\",\"DecideNo\":\"1\",\"IsCheck\":\"true\"},{\"ApplyNo\":\"901\",\"DecideNo\":\"2\",\"IsCheck\":\"false\"}]";
                    Assert.Equal("{\"success\":true,\"msg\":\"審核修改完成\"}", c.Post("/ajax02.aspx", WebClient.F("Array", json)));
                    // Both decisions record the posting user as pass user, and each accounting row
                    // takes its decision's new flag.
                    Assert.Equal("11王小明,20王小明|11,20|11,20", Flags(901));

                    c.Get(Mode2);
                    c.PostBack("btnSearch", WebClient.F("txttsbApplyWordNum", "1150901"));
                    // The list shows decision 2 above decision 1, with only decision 1's box
                    // ticked.
                    Assert.Equal(new[] { "115_901_2", "115_901_1" }, Rows(c));
                    Assert.Contains("checked", PassBox(c, "115_901_1"));
                    Assert.DoesNotContain("checked", PassBox(c, "115_901_2"));

                    // a faulty item rolls back the items before it
                    json = "[{\"ApplyNo\":\"901\",\"DecideNo\":\"1\",\"IsCheck\":\"false\"},{\"ApplyNo\":\"901\",\"DecideNo\":\"2\",\"IsCheck\":null}]";
                    // IsCheck null makes the second item fail after the first has been applied.
                    Assert.StartsWith("{\"success\":false,", c.Post("/ajax02.aspx", WebClient.F("Array", json)));
                    // The flags are unchanged from before this call, so the first item's untick
                    // was rolled back together with the failure.
                    Assert.Equal("11王小明,20王小明|11,20|11,20", Flags(901));
                }
            }
            finally { DeleteOwnRows(); }
        }

        /// <summary>Runs ajax02's marking in a fresh application domain whose ConfigurationManager reads tests/app.config
        /// (UseTriggerCopy "1"); building a System.Web page would swap in the web configuration, so the page object is
        /// made without its constructor (the method uses no page state).</summary>
        public class Ajax02InProcess : MarshalByRefObject
        {
            public string Mark(string user, string applyNoAndCheck)
            {
                // Static fields are per application domain, so the connection string must be set
                // again inside the new domain.
                Stubs.SqlServerStandIn.ConnectionString = Db.ConnStr;
                // GetUninitializedObject runs no constructor and no field initializer, which keeps
                // System.Web page setup out of this domain.
                var page = (ajax02)FormatterServices.GetUninitializedObject(typeof(ajax02));
                // For "902:False", x[0] is the application number and x[1] is the IsCheck value;
                // the single item always targets decision 1.
                var x = applyNoAndCheck.Split(':');
                var items = new List<ajax02.tsbDecide> { new ajax02.tsbDecide { ApplyNo = x[0], DecideNo = "1", IsCheck = x[1] } };
                // Prefixing the setting's value lets the caller check that this domain really read
                // UseTriggerCopy "1".
                return ConfigurationManager.AppSettings["UseTriggerCopy"] + page.updateDecidePassFlag(items, 115, user);
            }
        }

        [Fact]
        public void Ajax02_with_trigger_copy_sets_the_flag_then_copies_the_stored_decision_to_every_accounting_row_of_the_case()
        {
            DeleteOwnRows();
            // The Replace also renumbers the word number to 1150902, so this test's rows cannot be
            // confused with 901's.
            Db.Exec(Rows901.Replace("901", "902"));
            // Reusing the current setup information gives the new domain the same base directory
            // and configuration file as the test assembly.
            var domain = AppDomain.CreateDomain("ajax02", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // Ajax02InProcess derives from MarshalByRefObject, so this returns a proxy and
                // Mark runs inside the other domain.
                var runner = (Ajax02InProcess)domain.CreateInstanceAndUnwrap(typeof(Ajax02InProcess).Assembly.FullName, typeof(Ajax02InProcess).FullName);
                Assert.Equal("1{\"success\":true,\"msg\":\"審核修改完成\"}", runner.Mark("測試員", "902:False"));
                // also the rows of decision 2 (the plain path keeps them to the decision's own lines: "10,21")
                Assert.Equal("10測試員,21|10,20|10,20", Flags(902));
                Assert.Equal("測試員", Db.Str("SELECT acmPassUser FROM actMain1 WHERE acmYear=115 AND acmNo=902 AND acmNo1=2"));
            }
            finally
            {
                // Unloads the domain before cleanup, so the remote object no longer holds on to
                // anything.
                AppDomain.Unload(domain);
                DeleteOwnRows();
            }
        }
    }
}
