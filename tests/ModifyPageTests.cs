/*
 * Drives adding, editing, viewing and deleting a decision through Modify.aspx, and checks what
 * each action left in the database. App rebuilds one approved application with its accounting
 * rows, deleting that number's earlier rows first, so each test owns its application number and
 * can run again. Open builds the page URL from FormStatus and JSON keys; Line posts the line
 * editor and returns the page; Lines, Visa and Count read the results back through Db. The static
 * constructor adds two outlay codes and their budgets once. The trigger-mode edit test calls the
 * business methods directly instead of going through HTTP.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using approved.Biz;
using MyLibrary;
using fun06 = shareFunction01.fun06;
using fun07 = shareFunction01.fun07;
using tsbDecideDtlT.Domain.DTOs;
using Xunit;

namespace approved.Tests
{
    /// <summary>
    /// Modify.aspx (add, edit, view, delete a decision) and ajax01.aspx over HTTP against the started program (scripts/start.sh,
    /// web.config UseTriggerCopy "0", budget checks on, user 王小明 of unit A01, menu M01 mode 2). The trigger mode's edit runs
    /// in-process. Own rows: year 115, applications 921..930 (approved, kind Case, plan 21, lines of outlay code 5199);
    /// outlay codes 5199 (budget 10,000,000) and 5198 (budget 1,000).
    /// </summary>
    public class ModifyPageTests
    {
        /// <summary>
        /// INSERT IGNORE keeps this repeatable on a database that already has the rows. Only month
        /// 1 gets a budget, and 5198's 1,000 is what the budget-check test exceeds.
        /// </summary>
        static ModifyPageTests()
        {
            Db.Exec("INSERT IGNORE INTO codOutlayCode (codCodeVer,oulOutlayCode,oulOutlayName,oulKind) VALUES (115,'5199',N'測試補助',1),(115,'5198',N'測試小額',1);"
                + "INSERT IGNORE INTO actBudget (abgYear,abgMonth,abgOutlayCode,abgMoney) VALUES (115,1,'5199',10000000),(115,1,'5198',1000);");
        }

        /// <summary>A fresh approved application with one line per amount and the accounting system's signed rows.</summary>
        static void App(int no, int applied, params int[] lines)
        {
            string s = "";
            // Prepayments and payments are cleared too, since the delete test inserts them and
            // they would otherwise block a rerun.
            foreach (var t in new[] { "tsbApply", "tsbApplyDtl", "tsbDecide", "tsbDecideDtl", "tsbPrePay", "tsbPay" })
                s += "DELETE FROM " + t + " WHERE tsbYear=115 AND tsbApplyNo=" + no + ";";
            foreach (var t in new[] { "actMain", "actVisa", "actMain1", "actMain2", "actVisa1", "actVisa2" })
                s += "DELETE FROM " + t + " WHERE acmYear=115 AND acmNo=" + no + ";";
            // The application is passed ('1') and not transferred; its word number is '0000' plus
            // the number, and actMain holds the applied money under kind TCase.
            s += "INSERT INTO tsbApply (tsbYear,tsbApplyNo,tsbTrustSubsidyName,tsbKindNum,tsbPlanCode,tsbBgtYear,tsbApplyWordNum,tsbMarkDate,tsbMoney,tsbPassFlag,IsTransfer) "
                + "VALUES (115," + no + ",N'測試案" + no + "','Case','21',115,'0000" + no + "','2026-01-05'," + applied + ",'1','0');"
                + "INSERT INTO actMain (acmYear,acmNo,acmMoney,acmKidNum) VALUES (115," + no + "," + applied + ",'TCase');";
            for (int i = 0; i < lines.Length; i++)
                s += "INSERT INTO tsbApplyDtl (tsbYear,tsbApplyNo,tsbApplySeq,tsbBgtYear,tsbOutlayYear,tsbOutlayCode,tsbBgtSourceCode,tsbAccKind,tsbBizCode,tsbMoney,tsbPlanCode,tsbBgtDepCode) "
                    + "VALUES (115," + no + "," + (i + 1) + ",115,115,'5199','1','1','01'," + lines[i] + ",'21','A01');"
                    + "INSERT INTO actVisa (acmYear,acmNo,acvNo,acvMoney) VALUES (115," + no + "," + (i + 1) + "," + lines[i] + ");";
            // All statements go in one Exec, a single round trip.
            Db.Exec(s);
        }

        static WebClient Open(int no, int decideNo, int formStatus, bool delete = false)
        {
            var c = new WebClient();
            // decideNo 0 is used to add. formStatus 1 adds, 2 edits and 3 views, and delete adds
            // formStatus1=Delete to a view. The caller disposes the client.
            c.Get("/Modify.aspx?MenuID=M01&FormStatus=" + formStatus + (delete ? "&formStatus1=Delete" : "")
                + "&Keys=" + Uri.EscapeDataString("{\"tsbYear\":115,\"tsbApplyNo\":" + no + ",\"tsbDecideNo\":" + decideNo + "}"));
            return c;
        }

        /// <summary>Adds a line (btnAddApplyDtl) with an outlay code, an amount and more fields.</summary>
        static string Line(WebClient c, string code, string money, params string[] kv)
        {
            // The code and the money come first, followed by any extra name/value pairs; the
            // returned HTML is where tests look for messages.
            return c.PostBack("btnAddApplyDtl", WebClient.F(new[] { "ddloulOutlayCode", code, "txtEtsbMoney", money }.Concat(kv).ToArray()));
        }

        static string[] Payee(string no, string name)
        {
            return new[] { "txtEtsbPayeeNo", no, "txtEtsbPayeeName", name, "txtEtsbPayeeKind", "1" };
        }

        static string Total(WebClient c)
        {
            // Read as displayed, with a thousands separator, e.g. "75,000".
            return c.AttrOf("FormView1_txtDtsbMoney", "value");
        }

        static string[] Lines(int no)
        {
            // One string per decision line, ordered by decision sequence. CONCAT_WS skips NULLs,
            // so a double slash in an expected value means an empty string, not NULL.
            return Db.Rows("SELECT CONCAT_WS('/',tsbApplySeq,tsbDecideNo,tsbDecideSeq,tsbPayeeNo,tsbOutlayCode,ROUND(tsbMoney),acmNo1) FROM tsbDecideDtl "
                + "WHERE tsbYear=115 AND tsbApplyNo=" + no + " ORDER BY tsbDecideSeq").Rows.Cast<System.Data.DataRow>().Select(r => (string)r[0]).ToArray();
        }

        static int Count(string table, int no)
        {
            // Tables whose names start with act are keyed by acmYear/acmNo; the rest by
            // tsbYear/tsbApplyNo.
            return Convert.ToInt32(Db.Val("SELECT COUNT(*) FROM " + table + (table.StartsWith("act") ? " WHERE acmYear=115 AND acmNo=" : " WHERE tsbYear=115 AND tsbApplyNo=") + no));
        }

        /// <summary>acmNo1 and the money of actVisa1 / actVisa2 (with its adjust money) rows, by line.</summary>
        static string Visa(int no)
        {
            return Db.Str("SELECT GROUP_CONCAT(CONCAT_WS('/',V1.acvNo,V1.acmNo1,ROUND(V1.acvMoney),ROUND(V2.acvMoney),ROUND(COALESCE(V2.acvAdjustMoney,0))) ORDER BY V1.acmNo1 SEPARATOR ' ') "
                + "FROM actVisa1 V1 JOIN actVisa2 V2 ON V2.acmYear=V1.acmYear AND V2.acmNo=V1.acmNo AND V2.acvNo=V1.acvNo AND V2.acmNo2=V1.acmNo1 WHERE V1.acmYear=115 AND V1.acmNo=" + no);
        }

        /// <summary>
        /// Each array is money, payee number and payee name, all on code 5199, saved as decision 1
        /// through the add page.
        /// </summary>
        static void AddSaved(int no, params string[][] linePayees)
        {
            using (var c = Open(no, 0, 1))
            {
                foreach (var p in linePayees) Line(c, "5199", p[0], Payee(p[1], p[2]));
                Assert.Contains("資料更新成功", c.PostBack("btnSave"));
            }
        }

        [Fact]
        public void Add_writes_the_decision_its_lines_per_payee_and_their_accounting_rows()
        {
            App(921, 100000, 100000);
            using (var c = Open(921, 0, 1))
            {
                // Add mode proposes decision number 1 and fills the memo from the case name and
                // the applicant from the logged-in user.
                Assert.Contains("核定資料新增作業", c.Html);
                Assert.Equal("1", c.AttrOf("FormView1_txttsbDecideNo", "value"));
                Assert.Equal("測試案921", c.AttrOf("FormView1_txtDtsbMemo", "value"));
                Assert.Equal("王小明", c.AttrOf("FormView1_txtBtsbWorkUserNo", "value"));
                // Two payees in the return data make two lines of 30000, so these three calls give
                // four lines: 30000×2 + 10000 + 5000 = 75,000.
                Line(c, "5199", "30000", "txtPayeeReturnData", "[{\"No\":\"P001\",\"Name\":\"甲\",\"PayeeKind\":\"1\"},{\"No\":\"P002\",\"Name\":\"乙\",\"PayeeKind\":\"1\"}]");
                Line(c, "5199", "10000", Payee("P001", "甲"));
                // Code 31 is accepted with no payee.
                Line(c, "31", "5000");
                Assert.Equal("75,000", Total(c));
                Assert.Equal(4, Regex.Matches(c.Html, "class=\"pick\"").Count);
                Assert.Contains("資料更新成功", c.PostBack("btnSave"));
            }
            // The money comes back with four decimals from the decimal column; tsbDecideFlag is 1
            // after an add.
            Assert.Equal("75000.0000/測試案921/王小明/A01/1", Db.Str("SELECT CONCAT_WS('/',tsbMoney,tsbMemo,tsbWorkUserNo,tsbWorkUnitNo,tsbDecideFlag) FROM tsbDecide WHERE tsbYear=115 AND tsbApplyNo=921 AND tsbDecideNo=1"));
            // one line per payee; lines of the same payee share the first one's acmNo1; a general code may have no payee
            Assert.Equal(new[] { "1/1/1/P001/5199/30000/1", "1/1/2/P002/5199/30000/2", "1/1/3/P001/5199/10000/1", "1/1/4//31/5000/4" }, Lines(921));
            Assert.Equal("1/1/30000/30000/0 1/2/30000/30000/0 1/3/10000/10000/0 1/4/5000/5000/0", Visa(921));
            Assert.Equal(4, Count("actMain1", 921));
            // Row 3 of actMain2 carries the name of the first payee.
            Assert.Equal("甲", Db.Str("SELECT acmPayName FROM actMain2 WHERE acmYear=115 AND acmNo=921 AND acmNo2=3"));
        }

        [Fact]
        public void Line_editor_modifies_deletes_and_clears_picked_lines_and_refuses_incomplete_ones()
        {
            App(922, 100000, 100000);
            using (var c = Open(922, 0, 1))
            {
                // Each incomplete line is refused with its own message: no money, no contract
                // date, code 0251 without a host, code 281 without contract money, money below
                // contract money, and 5199 without a payee.
                Assert.Contains("請輸入核定金額", Line(c, "5199", ""));
                Assert.Contains("請輸入簽約日期", Line(c, "5199", "1", "txttsbContractDTime", ""));
                Assert.Contains("請輸入主持人", Line(c, "0251", "1"));
                Assert.Contains("請輸入簽約金額", Line(c, "281", "1", "txtEtsbHostName", "H"));
                Assert.Contains("核定金額不可小於簽約金額", Line(c, "0251", "5", "txtEtsbHostName", "H", "txtEtsbContractMoney", "2"));
                Assert.Contains("非一般類別受款人不得為空值", Line(c, "5199", "1"));
                // Modifying needs a line picked first; sequence 9 was never added.
                Assert.Contains("尚未選擇要修改的項目", c.PostBack("btnModifyApplyDtl", WebClient.F("ddloulOutlayCode", "5199", "txtEtsbMoney", "1", "txttsbDecideSeq", "9")));
                // No refused line was added to the list.
                Assert.DoesNotContain("class=\"pick\"", c.Html);

                Line(c, "5199", "1000", Payee("P001", "甲"));
                Line(c, "5199", "2000", Payee("P002", "乙"));
                c.PostBack("btnModifyApplyDtl", WebClient.F(new[] { "ddloulOutlayCode", "5199", "txttsbDecideSeq", "1", "txtEtsbMoney", "1500" }.Concat(Payee("P003", "丙")).ToArray()));
                Assert.Equal("3,500", Total(c));
                Assert.Contains(">丙<", c.Html);
                c.PostBack("btnDeleteApplyDtl", WebClient.F("txttsbDecideSeq", "2"));
                Assert.Equal("1,500", Total(c));
                Assert.DoesNotContain(">乙<", c.Html);
                // btnPayClear empties the payee return field; ?? "" covers an absent value
                // attribute.
                c.PostBack("btnPayClear", WebClient.F("txtPayeeReturnData", "[{\"No\":\"P001\",\"Name\":\"甲\",\"PayeeKind\":\"1\"}]"));
                Assert.Equal("", c.AttrOf("txtPayeeReturnData", "value") ?? "");
            }
            // Nothing is written until btnSave.
            Assert.Equal(0, Count("tsbDecide", 922));
        }

        [Fact]
        public void Save_refuses_no_lines_empty_memo_empty_applicant_and_more_than_applied()
        {
            App(923, 10000, 10000);
            using (var c = Open(923, 0, 1))
            {
                // The save checks run in turn: no lines, then an empty memo, then an empty
                // applicant, then the total.
                Assert.Contains("請確認是否有明細資料", c.PostBack("btnSave"));
                Assert.Contains("請輸入事由", c.PostBack("btnSave", WebClient.F("FormView1$txtDtsbMemo", "")));
                Line(c, "5199", "5000", Payee("P001", "甲"));
                Assert.Contains("申請人欄位不得為空值", c.PostBack("btnSave", WebClient.F("FormView1$txtDtsbMemo", "m", "FormView1$txtBtsbWorkUserNo", "")));
                Line(c, "5199", "6000", Payee("P002", "乙"));
                // 5000 + 6000 = 11000 exceeds the 10000 applied.
                Assert.Contains("核定金額 不可以大於 會簽金額", c.PostBack("btnSave", WebClient.F("FormView1$txtBtsbWorkUserNo", "王小明")));
            }
            Assert.Equal(0, Count("tsbDecide", 923));
            Assert.Equal(0, Count("tsbDecideDtl", 923));
        }

        [Fact]
        public void A_failed_decided_amount_or_budget_check_keeps_nothing()
        {
            App(924, 100000, 100000);
            // Lowering the signed amount to 1000 makes the 5000 line exceed it.
            Db.Exec("UPDATE actVisa SET acvMoney=1000 WHERE acmYear=115 AND acmNo=924");
            App(925, 100000, 100000);
            using (var c = Open(924, 0, 1))
            {
                Line(c, "5199", "5000", Payee("P001", "甲"));
                string html = c.PostBack("btnSave");
                Assert.Contains("第1項 核定金額 5,000 大於 動支金額 1,000", html);
                Assert.Contains("檢查結果:禁止儲存", html);
            }
            using (var c = Open(925, 0, 1))
            {
                // 5198's budget of 1,000 against 5,000 signed gives the 4,000 excess in the
                // message.
                Line(c, "5198", "5000", Payee("P001", "甲"));
                string html = c.PostBack("btnSave");
                Assert.Matches("用途別 5198 截至\\d+月累計分配數 1,000，已簽證數 5,000，超出 4,000", html);
                Assert.Contains("檢查結果:禁止儲存", html);
            }
            // A refused save leaves no row in any decision or accounting table for either case.
            foreach (int no in new[] { 924, 925 })
                foreach (var t in new[] { "tsbDecide", "tsbDecideDtl", "actMain1", "actMain2", "actVisa1", "actVisa2" })
                    Assert.Equal(0, Count(t, no));
        }

        [Fact]
        public void Applyplus_raises_the_applied_money_to_the_decided()
        {
            App(926, 10000, 10000);
            using (var c = Open(926, 0, 1))
            {
                // 12000 exceeds the 10000 applied; with chbapplyplus ticked the save still
                // succeeds.
                Line(c, "5199", "12000", Payee("P001", "甲"));
                Assert.Contains("資料更新成功", c.PostBack("btnSave", WebClient.F("FormView1$chbapplyplus", "on")));
            }
            // Both the signed line and the main row are raised to the decided 12000.
            Assert.Equal("12000.0000", Db.Str("SELECT acvMoney FROM actVisa WHERE acmYear=115 AND acmNo=926"));
            Assert.Equal("12000.0000", Db.Str("SELECT acmMoney FROM actMain WHERE acmYear=115 AND acmNo=926"));
        }

        [Fact]
        public void Edit_with_balance_release_replaces_lines_accounting_rows_and_adjusts_the_rest()
        {
            App(927, 100000, 60000, 40000);
            AddSaved(927, new[] { "50000", "P001", "甲" });
            // numbered as the case's second decision
            Db.Exec("UPDATE tsbDecide SET tsbDecideNo=2 WHERE tsbYear=115 AND tsbApplyNo=927;UPDATE tsbDecideDtl SET tsbDecideNo=2 WHERE tsbYear=115 AND tsbApplyNo=927");
            using (var c = Open(927, 2, 2))
            {
                Assert.Contains("核定資料修改作業", c.Html);
                // The saved decision loads with its single line.
                Assert.Single(Regex.Matches(c.Html, "class=\"pick\"").Cast<Match>());
                c.PostBack("btnModifyApplyDtl", WebClient.F(new[] { "ddloulOutlayCode", "5199", "txttsbDecideSeq", "1", "txtEtsbMoney", "45000" }.Concat(Payee("P001", "甲")).ToArray()));
                Line(c, "5199", "5000", Payee("P002", "乙"));
                // The memo changes and the decision flag is set to 0.
                Assert.Contains("資料更新成功", c.PostBack("btnSave", WebClient.F("FormView1$txtDtsbMemo", "改過", "FormView1$ddltsbDecideFlag", "0")));
            }
            Assert.Equal("50000.0000/改過/0", Db.Str("SELECT CONCAT_WS('/',tsbMoney,tsbMemo,tsbDecideFlag) FROM tsbDecide WHERE tsbYear=115 AND tsbApplyNo=927"));
            // The lines are rewritten under decision 2 and renumbered 1 and 2.
            Assert.Equal(new[] { "1/2/1/P001/5199/45000/1", "1/2/2/P002/5199/5000/2" }, Lines(927));
            // line 1's release (60000 - 50000) goes to its latest line; line 2, never decided, gets a zero row released whole
            Assert.Equal("1/1/55000/45000/10000 1/2/5000/5000/0 2/3/40000/0/40000", Visa(927));
            Assert.Equal("改過", Db.Str("SELECT acmMemo FROM actMain1 WHERE acmYear=115 AND acmNo=927 AND acmNo1=3")); // copied from this decision
            // actMain1 row 1 carries the line's payee name.
            Assert.Equal("甲", Db.Str("SELECT acmPayName FROM actMain1 WHERE acmYear=115 AND acmNo=927 AND acmNo1=1"));
        }

        [Fact]
        public void Edit_in_trigger_mode_replaces_the_lines_and_leaves_the_accounting_copy_to_the_database()
        {
            App(928, 100000, 100000);
            AddSaved(928, new[] { "30000", "P001", "甲" }, new[] { "20000", "P002", "乙" });
            Assert.Equal(2, Count("actVisa1", 928));
            // Modify.aspx's edit with UseTriggerCopy "1": delete lines and accounting rows, insert the lines, write them back, update code and payee
            var line = new tsbDecideDtlDTO { tsbYear = 115, tsbApplyNo = 928, tsbApplySeq = 1, tsbDecideNo = 1, tsbDecideSeq = 1, tsbOutlayCode = "5199", tsbMoney = 40000, tsbMemo = "O'Neil \\ 備註", acmNo1 = 1 };
            var keys = new Dictionary<string, object> { { "tsbYear", 115 }, { "tsbApplyNo", 928 }, { "tsbApplySeq", 1 }, { "tsbDecideNo", 1 }, { "tsbDecideSeq", 1 } };
            // Built before the delete, from the keys and a one-row table of the new line, then run
            // after the insert.
            string update = fun06.getExtra_UpdateData("tsbDecideDtl", keys, new[] { line }.LinqQueryToDataTable());
            new approvedBase01().Del_tsbDecideDtl(115, 928);
            new approvedBase01().Del_AM2_AV2_AM1_AV1(115, 928);
            new tsbDecideDtlT.Service.tsbDecideDtlService().NewData(new[] { line });
            DataBaseExt.SelectQueryData(update);
            fun07.Update_OutlayCode("4101", 115, 928, 1, 1, 1);
            fun07.Update_tsbPayeeNo("P003", "1", "丙", 115, 928, 1, 1, 1);

            // A single line remains, carrying the new code and payee with 40000.
            Assert.Equal(new[] { "1/1/1/P003/4101/40000/1" }, Lines(928));
            Assert.Equal("O'Neil \\ 備註", Db.Str("SELECT tsbMemo FROM tsbDecideDtl WHERE tsbYear=115 AND tsbApplyNo=928"));
            // These calls alone do not rewrite the accounting rows, so all four tables stay empty
            // after the delete.
            foreach (var t in new[] { "actMain1", "actMain2", "actVisa1", "actVisa2" })
                Assert.Equal(0, Count(t, 928));
        }

        [Fact]
        public void View_shows_the_decision_and_its_lines_read_only()
        {
            App(929, 100000, 100000);
            AddSaved(929, new[] { "30000", "P001", "甲" });
            using (var c = Open(929, 1, 3))
            {
                Assert.Contains("核定資料檢視作業", c.Html);
                Assert.Contains(">甲<", c.Html);
                // View mode renders the memo input disabled.
                Assert.Contains("disabled", Regex.Match(c.Html, "<input[^>]*txtDtsbMemo[^>]*>").Value);
                // None of the editing buttons is rendered in view mode.
                foreach (var button in new[] { "btnSave", "btnDelete", "btnAddApplyDtl", "btnModifyApplyDtl", "btnDeleteApplyDtl" })
                    Assert.DoesNotContain("name=\"" + button + "\"", c.Html);
                // An unknown menu is refused even in view mode.
                Assert.Contains("您沒有權限進入此單元", c.Get("/Modify.aspx?MenuID=NONE&FormStatus=3"));
            }
            // a code that the year's code table does not hold shows alone
            Db.Exec("UPDATE tsbDecideDtl SET tsbOutlayCode='5197' WHERE tsbYear=115 AND tsbApplyNo=929");
            // 5197 is missing from the year's code table, so the cell shows only the bare code.
            using (var c = Open(929, 1, 3))
                Assert.Matches("<td>\\s*5197\\s*</td>", c.Html);
        }

        [Fact]
        public void Delete_is_refused_with_a_prepayment_or_payment_otherwise_removes_the_decision_lines_and_accounting_rows()
        {
            App(930, 100000, 100000);
            AddSaved(930, new[] { "30000", "P001", "甲" }, new[] { "20000", "P002", "乙" });
            // A prepayment blocks the delete.
            Db.Exec("INSERT INTO tsbPrePay (tsbYear,tsbApplyNo,tsbDecideNo,tsbPrePayNo,tsbMoney) VALUES (115,930,1,1,100)");
            using (var c = Open(930, 1, 3, true))
            {
                Assert.Contains("核定資料刪除作業", c.Html);
                Assert.Contains("已有預撥資料，禁止刪除", c.PostBack("btnDelete"));
            }
            // A payment blocks it as well.
            Db.Exec("DELETE FROM tsbPrePay WHERE tsbYear=115 AND tsbApplyNo=930;INSERT INTO tsbPay (tsbYear,tsbApplyNo,tsbDecideNo,tsbPayNo,tsbMoney) VALUES (115,930,1,1,100)");
            using (var c = Open(930, 1, 3, true))
                Assert.Contains("已有核銷資料，禁止刪除", c.PostBack("btnDelete"));
            // The refused deletes left the decision and both of its actVisa2 rows in place.
            Assert.Equal(1, Count("tsbDecide", 930));
            Assert.Equal(2, Count("actVisa2", 930));

            Db.Exec("DELETE FROM tsbPay WHERE tsbYear=115 AND tsbApplyNo=930");
            // With neither prepayment nor payment, the decision, its lines and every accounting
            // row are removed.
            using (var c = Open(930, 1, 3, true))
                Assert.Contains("刪除成功", c.PostBack("btnDelete"));
            foreach (var t in new[] { "tsbDecide", "tsbDecideDtl", "actMain1", "actMain2", "actVisa1", "actVisa2" })
                Assert.Equal(0, Count(t, 930));
        }

        [Fact]
        public void Ajax01_answers_the_lines_outlay_codes_for_its_unit_and_its_codes()
        {
            using (var c = new WebClient())
            {
                string json = c.Get("/ajax01.aspx?applyNo=2&seqNo=1");
                Assert.Contains("\"codOutlayCodeItem\":[{\"Value\":\"41\",\"Text\":\"41 補助及捐助\"},{\"Value\":\"4101\"", json);
                Assert.Contains("{\"Value\":\"4103\",\"Text\":\"4103 對社團之補助\"}]", json);
                Assert.Contains("\"selectOutlayCode\":\"41\",\"tsbAccKind\":\"1\",\"tsbBgtSourceCode\":\"1\",\"tsbBgtDepCode\":\"A02\",\"tsbPlanCode\":\"21\",\"tsbBizCode\":\"01\"", json);
                // Application 1's list does not include 4103.
                Assert.DoesNotContain("4103", c.Get("/ajax01.aspx?applyNo=1&seqNo=1"));
                // A line that does not exist gets an empty body.
                Assert.Equal("", c.Get("/ajax01.aspx?applyNo=2&seqNo=9").Trim());
            }
        }
    }
}
