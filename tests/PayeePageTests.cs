/*
 * Drives the two payee pickers through WebClient: Get opens a page, PostBack resubmits the current
 * page's form with a button and changed fields, and the private helpers scrape the resulting HTML
 * with regular expressions. They read grid rows, tick-box field names, list box entries parsed as
 * JSON, the returned JSON, the message and the script that closes the parent window. Payee2 keeps
 * its list in the server session, so the steps of a test must run in order on one client, and a
 * new client starts a new session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Xunit;

namespace approved.Tests
{
    /// <summary>
    /// Payee2.aspx (payees picked page by page into a list kept in Session, handed back as JSON) and Payee.aspx (picked
    /// from one list) over HTTP against the started program (scripts/start.sh; stubs/data.sql: payees P001..P014, roles
    /// R1..R3, cities C01..C03, groups G1..G3). Each client is a session of its own.
    /// </summary>
    public class PayeePageTests
    {
        // The caller's own payee (P) and the list it has chosen already (P2), as Modify sends them.
        const string Open = "/Payee2.aspx?P=%7B%22No%22%3A%22P001%22%2C%22Name%22%3A%22%E6%9D%B1%E5%8D%80%E7%A4%BE%E5%8D%80%E7%99%BC%E5%B1%95%E5%8D%94%E6%9C%83%22%2C%22PayeeKind%22%3A%221%22%7D"
            + "&P2=%5B%7B%22No%22%3A%22P002%22%2C%22Name%22%3A%22%E5%A4%A7%E5%90%8C%E7%87%9F%E9%80%A0%E6%9C%89%E9%99%90%E5%85%AC%E5%8F%B8%22%2C%22PayeeKind%22%3A%221%22%7D%5D";

        /// <summary>The payee numbers of the grid's rows.</summary>
        static string[] Rows(WebClient c)
        {
            // Reads the value attribute that directly follows a name ending in hdfAtsbPayeeNo, in
            // page order; an empty grid gives an empty array.
            return Regex.Matches(c.Html, "hdfAtsbPayeeNo\" value=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        /// <summary>The form field of a row's tick box, found by the row's payee number.</summary>
        static string Tick(WebClient c, string no)
        {
            // The greedy capture stops at the last $ before hdfAtsbPayeeNo, so a hidden field
            // named x$ctl03$hdfAtsbPayeeNo yields x$ctl03$chkSelect; a number not on the page
            // yields plain chkSelect.
            return Regex.Match(c.Html, "name=\"([^\"]*\\$)hdfAtsbPayeeNo\" value=\"" + no + "\"").Groups[1].Value + "chkSelect";
        }

        /// <summary>The list box's option values (JSON of one payee each).</summary>
        static string[] Options(WebClient c)
        {
            // The lazy Singleline match takes only this select's inner HTML; when there is no such
            // select the result is an empty array.
            string list = Regex.Match(c.Html, "<select[^>]*id=\"LSBPayeeItem\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
            // Attr HTML-decodes each value, so any entities in the attribute come back as the JSON
            // text.
            return Regex.Matches(list, "<option[^>]*>").Cast<Match>().Select(m => WebClient.Attr(m.Value, "value")).ToArray();
        }

        static string[] Listed(WebClient c)
        {
            // Each option must hold a JSON object with a No key, otherwise the lookup throws.
            return Options(c).Select(o => JsonConvert.DeserializeObject<Dictionary<string, string>>(o)["No"]).ToArray();
        }

        static List<Dictionary<string, string>> Returned(WebClient c)
        {
            return JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(c.AttrOf("txtReturnData", "value") ?? "");
        }

        static string Message(WebClient c)
        {
            return c.AttrOf("txtMessage", "value") ?? "";
        }

        static bool Closes(WebClient c)
        {
            // Matches the exact script text, so any change in spacing or quoting on the page makes
            // this false.
            return c.Html.Contains("parent.$('#win1').data('kendoWindow').close();");
        }

        [Fact]
        public void Payee2_adds_ticked_rows_page_by_page_keeping_the_filter_removes_and_returns_the_list_as_json()
        {
            using (var c = new WebClient())
            {
                // F=0 starts from P and P2 alone; two entries are listed while the message counts
                // 1.
                c.Get(Open + "&F=0");
                Assert.Equal(new[] { "P001", "P002" }, Listed(c));
                Assert.Equal("已選取【1】筆資料", Message(c));
                c.PostBack("btnSearch", WebClient.F("txttsbPayeeNo", "P0"));
                // P0 matches all 14 payees, shown 10 per page.
                Assert.Equal("10", c.AttrOf("divPagination", "PageSize"));
                Assert.Equal("14", c.AttrOf("divPagination", "ItemsCount"));
                Assert.Equal(10, Rows(c).Length);

                // P002 is already listed, so only P005 is added.
                c.PostBack("btnGVselectAdd", WebClient.F(Tick(c, "P005"), "on", Tick(c, "P002"), "on"));
                Assert.Equal(new[] { "P001", "P002", "P005" }, Listed(c)); // P002 listed once

                // pageIndex is zero-based: page 1 holds rows 11 to 14, and both the P0 filter and
                // the list survive this GET through the session.
                c.Get(Open + "&pageIndex=1"); // the paging link
                Assert.Equal("1", c.AttrOf("divPagination", "PageIndex"));
                Assert.Equal(new[] { "P011", "P012", "P013", "P014" }, Rows(c));
                Assert.Equal("P0", c.Fields()["txttsbPayeeNo"]);
                Assert.Equal(new[] { "P001", "P002", "P005" }, Listed(c));

                c.PostBack("btnGVselectAdd", WebClient.F(Tick(c, "P011"), "on"));
                // The posted value is the option's full JSON; index 1 is P002.
                c.PostBack("btnRemove", WebClient.F("LSBPayeeItem", Options(c)[1]));
                Assert.Equal(new[] { "P001", "P005", "P011" }, Listed(c));

                c.PostBack("btnReturnSelectData");
                var back = Returned(c);
                Assert.Equal(new[] { "P001", "P005", "P011" }, back.Select(p => p["No"]));
                // Keys is compared as a sequence, so the property order of the returned objects
                // matters too.
                Assert.Equal(new[] { "No", "Name", "PayeeKind" }, back[2].Keys);
                Assert.Equal("安泰營造有限公司", back[2]["Name"]);
                Assert.Equal("3", back[2]["PayeeKind"]);
                // After returning, the count equals the returned list's length.
                Assert.Equal("已選取【3】筆資料", Message(c));
                Assert.True(Closes(c));
            }
        }

        [Fact]
        public void Payee2_keeps_the_selection_when_reopened_and_F0_starts_a_new_one()
        {
            // P015 has P007's name
            Db.Exec("INSERT INTO tsbPayee (tsbPayeeNo,tsbYear,tsbPayeeName,tsbPayeeRoleNo,tsbPayeePropertyNo,tsbCityID,tsbCityAreaNo,tsbPayeeKind,CreateDate,StopFlag) VALUES ('P015',115,N'臺中市政府','R3','2','C03','01','1','2025-01-01','0')");
            // The inserted row is deleted in finally, so later tests see the usual data even when
            // an assertion fails.
            try
            {
                using (var c = new WebClient())
                {
                    c.Get(Open + "&F=0");
                    // The name filter finds P007 and P015; both are added because entries are told
                    // apart by number, not by name.
                    c.PostBack("btnSearch", WebClient.F("txttsbPayeeName", "臺中市"));
                    c.PostBack("btnGVselectAdd", WebClient.F(Tick(c, "P007"), "on", Tick(c, "P015"), "on"));
                    // Reopening without F keeps the session's list.
                    c.Get(Open);
                    Assert.Equal(new[] { "P001", "P002", "P007", "P015" }, Listed(c));
                    c.Get(Open + "&F=0");
                    Assert.Equal(new[] { "P001", "P002" }, Listed(c));
                }
            }
            finally { Db.Exec("DELETE FROM tsbPayee WHERE tsbPayeeNo='P015'"); }
        }

        [Fact]
        public void Payee2_filters_by_role_city_group_number_and_name_and_a_new_open_drops_the_filter()
        {
            using (var c = new WebClient())
            {
                c.Get(Open + "&F=0");
                Assert.Contains("<option value=\"C03\">臺中市</option>", c.Html);

                // Role and city combine, leaving P010 and P013.
                c.PostBack("btnSearch", WebClient.F("ddltsbPayeeRole", "R1", "ddlCity", "C03"));
                Assert.Equal(new[] { "P010", "P013" }, Rows(c));
                // PostBack starts from the fields on the current page, so the earlier role and
                // city must be set to empty here, otherwise their selected values are posted
                // again.
                c.PostBack("btnSearch", WebClient.F("ddltsbPayeeRole", "", "ddlCity", "", "ddltsbPayeeGroupName", "G2", "txttsbPayeeNo", "P01"));
                Assert.Equal(new[] { "P011", "P012" }, Rows(c));
                // btnSearch2 applies the same fields; a name part matches 3 payees, all on one
                // page.
                c.PostBack("btnSearch2", WebClient.F("ddltsbPayeeGroupName", "", "txttsbPayeeNo", "", "txttsbPayeeName", "政府"));
                Assert.Equal(new[] { "P005", "P006", "P007" }, Rows(c));
                Assert.Equal("3", c.AttrOf("divPagination", "ItemsCount"));

                c.Get(Open + "&F=0"); // a new open drops the filter
                Assert.Equal(10, Rows(c).Length);
            }
        }

        [Fact]
        public void Payee2_refuses_to_return_an_empty_list()
        {
            using (var c = new WebClient())
            {
                c.Get(Open + "&F=0");
                // btnClear empties the whole list, the caller's own payee included.
                c.PostBack("btnClear");
                Assert.Empty(Options(c));
                // Returning nothing yields an alert, no JSON, no message and no close script.
                c.PostBack("btnReturnSelectData");
                Assert.Contains("alert(\"尚未選取資料，請檢查\")", c.Html);
                Assert.Equal("", c.AttrOf("txtReturnData", "value") ?? "");
                Assert.Equal("", Message(c));
                Assert.False(Closes(c));
            }
        }

        [Fact]
        public void Payee_searches_one_list_and_returns_the_ticked_rows_as_json()
        {
            using (var c = new WebClient())
            {
                c.Get("/Payee.aspx");
                // Payee.aspx has no pager: more than 10 rows at once and no ItemsCount attribute.
                Assert.True(Rows(c).Length > 10);
                Assert.Null(c.AttrOf("divPagination", "ItemsCount"));

                c.PostBack("btnSearch", WebClient.F("ddltsbPayeeGroupName", "G3"));
                Assert.Equal(new[] { "P005", "P006", "P007" }, Rows(c));
                // With no ticked box the page warns instead of returning.
                c.PostBack("btnReturnSelectData");
                Assert.Contains("尚未選取資料，請檢查", c.Html);
                Assert.False(Closes(c));

                // Ticks are posted with the return button itself; there is no separate add step.
                c.PostBack("btnReturnSelectData", WebClient.F(Tick(c, "P005"), "on", Tick(c, "P007"), "on"));
                var back = Returned(c);
                Assert.Equal(new[] { "P005", "P007" }, back.Select(p => p["No"]));
                Assert.Equal("臺中市政府", back[1]["Name"]);
                Assert.Equal("1", back[1]["PayeeKind"]);
                Assert.Equal("已選取【2】筆資料", Message(c));
                Assert.True(Closes(c));
            }
        }
    }
}
