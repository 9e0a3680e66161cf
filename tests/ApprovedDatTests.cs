/*
 * Runs approvedBase01's data methods against the database. Each test seeds rows with raw SQL
 * through Db and reads the tables back to check what each method joins, deletes or stamps. Every
 * test shares the one instance B. Each test clears and filters on a year of its own, except
 * getPayeeALLData_joins_lookups, which uses keys starting with H1 and deletes them itself. Helpers
 * build seed SQL (Voucher, Adjustable) and reduce results to short joined strings (Counts, Stamps,
 * Money), so one assert covers many columns.
 */
using System;
using System.Data;
using System.Linq;
using approved.Biz;
using tsbDecideDtlT.Domain;
using Xunit;

namespace approved.Tests
{
    /// <summary>
    /// approvedBase01 and the DAT classes behind it (approved01/02/03): their T-SQL on the stand-in. Years 950..999.
    /// </summary>
    public class ApprovedDatTests
    {
        static readonly approvedBase01 B = new approvedBase01();
        /// <summary>
        /// Passed and PassedSql are the same moment: Passed is a DateTime for comparing read-back
        /// values, and PassedSql is SQL text for seeding.
        /// </summary>
        static readonly DateTime Passed = new DateTime(2020, 1, 2, 3, 4, 5);
        /// <summary>
        /// Dtl, M1 and M2 are INSERT prefixes; callers append one or more value groups and a
        /// semicolon.
        /// </summary>
        const string Dtl = "INSERT INTO tsbDecideDtl (tsbYear,tsbApplyNo,tsbApplySeq,tsbDecideNo,tsbDecideSeq) VALUES ";
        const string M1 = "INSERT INTO actMain1 (acmYear,acmNo,acmNo1) VALUES ";
        const string M2 = "INSERT INTO actMain2 (acmYear,acmNo,acmNo1,acmNo2) VALUES ";
        const string PassedSql = "'2020-01-02 03:04:05'";

        static DataRow[] Rows(DataTable t) { return t.Rows.Cast<DataRow>().ToArray(); }

        [Fact]
        public void getJoinData_one_row_per_decision_of_passed_application()
        {
            Db.Clear(950);
            Db.Exec("INSERT INTO tsbApply (tsbYear,tsbApplyNo,tsbPassFlag,tsbMemo) VALUES (950,1,'1','a1'),(950,2,'0','a2'),(950,3,'1','a3');"
                + "INSERT INTO tsbDecide (tsbYear,tsbApplyNo,tsbDecideNo,tsbMoney,tsbMemo,tsbWorkUnitNo) VALUES (950,1,1,10,'d1','U9'),(950,1,2,20,'d2',NULL);");

            // Passed application 1 has two decisions, so it gives two rows. Decision columns come
            // back with D and B prefixes, and the second decision's NULL work unit shows as empty.
            Assert.Equal(new[] { "a1/1/10.0000/d1/U9", "a1/2/20.0000/d2/" }, Rows(B.getJoinData(950, 1))
                .Select(r => string.Join("/", r["tsbMemo"], r["tsbDecideNo"], r["DtsbMoney"], r["DtsbMemo"], r["BtsbWorkUnitNo"])).OrderBy(x => x));
            // Application 2 has flag 0 and gives no rows. Application 3 is passed but has no
            // decision, so it still gives one row, with DBNull as its decision number.
            Assert.Empty(Rows(B.getJoinData(950, 2)));
            Assert.Equal(DBNull.Value, Rows(B.getJoinData(950, 3)).Single()["tsbDecideNo"]);
        }

        [Fact]
        public void getJoinDecideDtlData_pairs_lines_with_decision_lines()
        {
            Db.Clear(951);
            Db.Exec("INSERT INTO tsbApplyDtl (tsbYear,tsbApplyNo,tsbApplySeq,tsbOutlayCode) VALUES (951,1,1,'O1'),(951,1,2,'O2'),(951,2,1,'O9');"
                + "INSERT INTO tsbDecideDtl (tsbYear,tsbApplyNo,tsbApplySeq,tsbDecideNo,tsbDecideSeq,tsbMoneyTotal,inspect,acmNo1) "
                + "VALUES (951,1,1,1,1,100,'Y',5),(951,1,1,2,2,30,NULL,NULL);");

            Assert.Equal(new[] { "1/O1/1/100.0000/5/Y", "1/O1/2/30.0000//", "2/O2////" }, Rows(B.getJoinDecideDtlData(951, 1))
                .Select(r => string.Join("/", r["AtsbApplySeq"], r["AtsbOutlayCode"], r["BtsbDecideNo"], r["BtsbMoneyTotal"], r["BacmNo1"], r["Binspect"])).OrderBy(x => x));
        }

        [Fact]
        public void gettsbapplyDtlData_one_line()
        {
            Db.Clear(952);
            Db.Exec("INSERT INTO tsbApplyDtl (tsbYear,tsbApplyNo,tsbApplySeq,tsbOutlayCode,tsbBgtDepCode) VALUES (952,1,1,'O1','D1'),(952,1,2,'O2','D2');");

            var r = Rows(B.gettsbapplyDtlData(952, 1, 2)).Single();
            Assert.Equal("O2", r["tsbOutlayCode"]);
            Assert.Equal("D2", r["tsbBgtDepCode"]);
            Assert.Empty(Rows(B.gettsbapplyDtlData(952, 1, 3)));
        }

        [Fact]
        public void getPayeeALLData_joins_lookups()
        {
            // REPLACE overwrites rows with the same keys, so the seed works even if an earlier run
            // left H1 rows behind.
            Db.Exec("REPLACE INTO tsbPayee (tsbPayeeNo,tsbPayeeRoleNo,tsbPayeePropertyNo,tsbCityID,tsbCityAreaNo,StopFlag) VALUES ('H1P1','H1E','H1D','H1C','H1A','0'),('H1P2',NULL,NULL,'H1C','ZZ','1');"
                + "REPLACE INTO tsbPayeeProperty VALUES ('H1D','法人',NULL,NULL,NULL); REPLACE INTO tsbPayeeRole VALUES ('H1E','受補助',NULL,NULL,NULL);"
                + "REPLACE INTO tsbCity VALUES ('H1C','台北市',NULL,NULL,NULL,1); REPLACE INTO tsbCityArea VALUES ('H1C','H1A','中正區',NULL,NULL,NULL);"
                + "REPLACE INTO tsbPayeeGroupName VALUES ('H1G1','一',NULL,NULL,NULL),('H1G2','二',NULL,NULL,NULL); REPLACE INTO tsbPayeeGroupData VALUES ('H1P1','H1G1'),('H1P1','H1G2');");

            // one row per group; the city is reached through the area only
            var rows = Rows(B.getPayeeALLData());
            // the payee screens list every payee: leave none of these behind
            Db.Exec("DELETE FROM tsbPayee WHERE tsbPayeeNo LIKE 'H1P%'; DELETE FROM tsbPayeeGroupData WHERE tsbPayeeNo LIKE 'H1P%';"
                + "DELETE FROM tsbPayeeGroupName WHERE tsbPayeeGroupNo LIKE 'H1G%'; DELETE FROM tsbCity WHERE tsbCityID='H1C'; DELETE FROM tsbCityArea WHERE tsbCityID='H1C';"
                + "DELETE FROM tsbPayeeProperty WHERE tsbPayeePropertyNo='H1D'; DELETE FROM tsbPayeeRole WHERE tsbPayeeRoleNo='H1E';");
            // Rows are fetched before the cleanup and asserted after it, so a failing assert still
            // leaves no H1 rows. H1P1 is in two groups and appears twice. H1P2's area ZZ does not
            // exist, so even its existing city H1C comes back empty, while its StopFlag 1 still
            // shows. The ordinal comparer keeps the sort order independent of culture.
            Assert.Equal(new[] { "H1P1/一/法人/受補助/中正區/台北市/0", "H1P1/二/法人/受補助/中正區/台北市/0", "H1P2//////1" }, rows
                .Where(r => ((string)r["AtsbPayeeNo"]).StartsWith("H1P")).Select(r => string.Join("/", new[] { "AtsbPayeeNo", "ItsbPayeeGroupName",
                    "DtsbPayeePropertyName", "EtsbPayeeRoleName", "FtsbCityAreaName", "GtsbCityName", "AStopFlag" }.Select(c => r[c]))).OrderBy(x => x, StringComparer.Ordinal));
        }

        [Fact]
        public void Del_tsbDecideDtl_case_lines_only()
        {
            Db.Clear(953);
            Db.Exec(Dtl + "(953,1,1,1,1),(953,1,2,2,2),(953,2,1,1,1);"
                + M1 + "(953,1,1);");

            // Both lines of application 1 go and application 2's line stays. The actMain1 row of
            // application 1 survives, so this delete touches only tsbDecideDtl.
            B.Del_tsbDecideDtl(953, 1);
            Assert.Equal(new[] { 2 }, Db.Ints("SELECT tsbApplyNo FROM tsbDecideDtl WHERE tsbYear=953"));
            Assert.Equal(new[] { 1 }, Db.Ints("SELECT acmNo FROM actMain1 WHERE acmYear=953"));
        }

        // Case n: one decision line (apply line 2, decision seq 3) with its award and re-sign rows.
        static string Voucher(int y, int n)
        {
            // The accounting rows tie back through acmNo, which is the application number, and
            // acmNo1/acmNo2, which is decision seq 3. The visa rows carry acvNo 2, which is the
            // apply line.
            return string.Format(Dtl + "({0},{1},2,1,3);"
                + M2 + "({0},{1},3,3); INSERT INTO actVisa2 (acmYear,acmNo,acvNo,acmNo1,acvNo1,acmNo2,acvNo2) VALUES ({0},{1},2,3,1,3,1);"
                + M1 + "({0},{1},3); INSERT INTO actVisa1 (acmYear,acmNo,acvNo,acmNo1,acvNo1) VALUES ({0},{1},2,3,1);", y, n);
        }

        // Row counts of actMain2, actVisa2, actMain1, actVisa1, tsbDecideDtl for the case.
        static string Counts(int y, int n)
        {
            // Tables whose names start with 'a' are counted by acmYear and acmNo; tsbDecideDtl is
            // counted by tsbYear and tsbApplyNo.
            return string.Join(",", new[] { "actMain2", "actVisa2", "actMain1", "actVisa1", "tsbDecideDtl" }.Select(t =>
                Db.Val("SELECT COUNT(*) FROM " + t + (t[0] == 'a' ? " WHERE acmYear=" + y + " AND acmNo=" : " WHERE tsbYear=" + y + " AND tsbApplyNo=") + n)));
        }

        [Fact]
        public void Del_tsbDecideDtl_NoTrigger_accounting_rows_of_Case_only()
        {
            Db.Clear(954);
            Db.Exec("INSERT INTO tsbApply (tsbYear,tsbApplyNo,tsbKindNum) VALUES (954,1,'Case'),(954,2,'Other');" + Voucher(954, 1) + Voucher(954, 2)
                + M1 + "(954,1,9);");

            B.Del_tsbDecideDtl_NoTrigger(954, 1);
            B.Del_tsbDecideDtl_NoTrigger(954, 2);
            // Case application 1 loses every accounting row tied to seq 3 but keeps the extra
            // actMain1 row 9, hence 1. Application 2 (kind Other) keeps its accounting rows. Both
            // lose their tsbDecideDtl line, so that delete does not depend on the kind.
            Assert.Equal("0,0,1,0,0", Counts(954, 1));
            Assert.Equal("1,1,1,1,0", Counts(954, 2));
        }

        [Fact]
        public void Update_Decide_tsbPassFlag_keeps_first_pass_time()
        {
            Db.Clear(955);
            Db.Exec("INSERT INTO tsbDecide (tsbYear,tsbApplyNo,tsbDecideNo,tsbPassFlag,tsbPassDTime) VALUES (955,1,1,NULL,NULL),(955,1,2,'0'," + PassedSql + "),(955,2,1,NULL,NULL);");

            B.Update_Decide_tsbPassFlag(955, 1, 1, "1", "u1");
            B.Update_Decide_tsbPassFlag(955, 1, 2, "1", "u2");
            // The IF hides decision 1's pass time, which is the current time and is checked below.
            // The second decision keeps its earlier pass time. The empty third entry is (955,2,1),
            // which is untouched, since CONCAT_WS of only NULLs is empty.
            Assert.Equal("1/u1/u1;1/u2/u2/2020-01-02 03:04:05;", Db.Str("SELECT GROUP_CONCAT(CONCAT_WS('/',tsbPassFlag,tsbPassUser,tsbModifyUser,"
                + "IF(tsbDecideNo=1,NULL,tsbPassDTime)) ORDER BY tsbApplyNo,tsbDecideNo SEPARATOR ';') FROM tsbDecide WHERE tsbYear=955"));
            Assert.InRange((DateTime)Db.Val("SELECT tsbPassDTime FROM tsbDecide WHERE tsbYear=955 AND tsbApplyNo=1 AND tsbDecideNo=1"), DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(5));
        }

        // The pass fields Update_Decide_tsbPassFlag_* copy onto actMain1/actMain2, one row per ';'.
        static string Stamps(string table, int y, int n)
        {
            // Replace drops the 2020-01-02 date part, so the stamps compare as clock times. An
            // untouched row gives an empty entry between the semicolons.
            return Db.Str("SELECT GROUP_CONCAT(CONCAT_WS('/',acmPassFlag,acmUnitPassFlag,acmPassUser,acmUnitPassUser,acmPassDate,acmUnitPassDate,acmPassDTime,acmUnitPassDTime)"
                + " ORDER BY acmNo1" + (table == "actMain2" ? ",acmNo2" : "") + " SEPARATOR ';') FROM " + table + " WHERE acmYear=" + y + " AND acmNo=" + n).Replace("2020-01-02 ", "");
        }

        [Fact]
        public void Update_Decide_tsbPassFlag_NoTrigger_stamps_decision_rows()
        {
            Db.Clear(956);
            Db.Exec("INSERT INTO tsbDecide (tsbYear,tsbApplyNo,tsbDecideNo,tsbPassFlag,tsbPassDTime) VALUES (956,1,1,'0'," + PassedSql + ");"
                + Dtl + "(956,1,1,1,1),(956,1,1,2,3);"
                + M2 + "(956,1,0,1),(956,1,0,3),(956,1,1,1);"
                + M1 + "(956,1,1),(956,1,3);");

            // Decision 1 owns only seq 1, because seq 3 belongs to decision 2. So only actMain2
            // (0,1) and actMain1 1 are expected to be stamped, while actMain2 (0,3) and (1,1) and
            // actMain1 3 stay empty.
            B.Update_Decide_tsbPassFlag_NoTrigger(956, 1, 1, "1", "u");
            Assert.Equal(Passed, Db.Val("SELECT tsbPassDTime FROM tsbDecide WHERE tsbYear=956"));
            // only acmNo1 0 with acmNo2 / acmNo1 among this decision's seqs; the stored pass time, both pass dates cut to the day
            Assert.Equal("1/1/u/u/00:00:00/00:00:00/03:04:05/03:04:05;;", Stamps("actMain2", 956, 1));
            Assert.Equal("1/1/u/u/00:00:00/00:00:00/03:04:05/03:04:05;", Stamps("actMain1", 956, 1));
        }

        [Fact]
        public void Update_Decide_tsbPassFlag_fortsbDecideFlag_copies_only_a_decision_flagged_1()
        {
            Db.Clear(957);
            Db.Exec("INSERT INTO tsbDecide (tsbYear,tsbApplyNo,tsbDecideNo,tsbDecideFlag,tsbPassFlag,tsbPassDTime,tsbPassUser) VALUES (957,1,1,'0','1'," + PassedSql + ",'p');"
                + M2 + "(957,1,5,5),(957,1,0,6),(957,2,5,5);"
                + M1 + "(957,1,7),(957,2,7);");

            // With tsbDecideFlag 0 nothing is copied: the two actMain2 rows give ';' and the one
            // actMain1 row gives an empty string.
            B.Update_Decide_tsbPassFlag_fortsbDecideFlag(957, 1, 1, "2", "x");
            Assert.Equal(";/", Stamps("actMain2", 957, 1) + "/" + Stamps("actMain1", 957, 1));
            Db.Exec("UPDATE tsbDecide SET tsbDecideFlag='1' WHERE tsbYear=957");
            // Once the decision is flagged 1, its stored values (flag 1, user p, time 03:04:05)
            // are copied, not the arguments '2' and 'x'. They go onto every actMain2 and actMain1
            // row of application 1, whatever their acmNo1 and acmNo2. Application 2 stays empty,
            // and the decision itself keeps '1p'.
            B.Update_Decide_tsbPassFlag_fortsbDecideFlag(957, 1, 1, "2", "x");
            const string p = "1/1/p/p/00:00:00/00:00:00/03:04:05/03:04:05";
            Assert.Equal(p + ";" + p, Stamps("actMain2", 957, 1));
            Assert.Equal(p, Stamps("actMain1", 957, 1));
            Assert.Equal("/", Stamps("actMain2", 957, 2) + "/" + Stamps("actMain1", 957, 2));
            Assert.Equal("1p", Db.Val("SELECT CONCAT(tsbPassFlag,tsbPassUser) FROM tsbDecide WHERE tsbYear=957"));
        }

        // Award line (apply line 2, decision seq 3, re-sign no acmNo1) with its re-sign line and master, and the same for re-sign no 4.
        static void Adjustable(int y, int acmNo1, int acvNo1)
        {
            // Both award lines start with adjustment 40, and both re-sign lines and masters start
            // at 100. The acmNo1 4 set serves as the control.
            Db.Clear(y);
            Db.Exec(string.Format("INSERT INTO actVisa2 (acmYear,acmNo,acvNo,acmNo1,acvNo1,acmNo2,acvNo2,acvAdjustMoney) VALUES ({0},1,2,{1},{2},3,1,40),({0},1,2,4,1,4,1,40);"
                + "INSERT INTO actVisa1 (acmYear,acmNo,acvNo,acmNo1,acvNo1,acvMoney) VALUES ({0},1,2,{1},{2},100),({0},1,2,4,1,100);"
                + "INSERT INTO actMain1 (acmYear,acmNo,acmNo1,acmMoney) VALUES ({0},1,{1},100),({0},1,4,100);", y, acmNo1, acvNo1));
        }

        // adjustment, re-sign line money, re-sign master money: the matched row, then the other one (re-sign no 4)
        static string Money(int y)
        {
            string w = " WHERE acmYear=" + y;
            // Ordering by k and then acmNo1=4 (false sorts first) puts the matched row before the
            // control row in each table. That gives six numbers: adjustment, adjustment, line,
            // line, master, master.
            return string.Join(",", Rows(Db.Rows("SELECT 1 k, acmNo1, acvAdjustMoney FROM actVisa2" + w + " UNION ALL SELECT 2, acmNo1, acvMoney FROM actVisa1" + w
                + " UNION ALL SELECT 3, acmNo1, acmMoney FROM actMain1" + w + " ORDER BY k, acmNo1=4")).Select(r => ((decimal)r[2]).ToString("0")));
        }

        [Fact]
        public void UpdateActVisa2AdjustMoney_release_adds_money()
        {
            Adjustable(958, 3, 1);
            B.UpdateActVisa2AdjustMoney(958, 1, 2, 3, 50, true);
            // Releasing 50 on decision seq 3 sets the matched adjustment to 50 and raises its
            // re-sign line and master from 100 to 150. The control keeps 40, 100 and 100.
            Assert.Equal("50,40,150,100,150,100", Money(958));
        }

        [Fact]
        public void UpdateActVisa2AdjustMoney_next_approval_keeps_money()
        {
            // a re-sign number of its own (7): the lines are matched on acmNo1 7 and acvNo1 = decision seq
            Adjustable(959, 7, 3);
            B.UpdateActVisa2AdjustMoney(959, 1, 2, 3, 50, false, 7);
            // Without release, the matched adjustment drops to 0 and both re-sign amounts stay at
            // 100.
            Assert.Equal("0,40,100,100,100,100", Money(959));
        }

        [Fact]
        public void Add_AM2_AV2_AM1_AV1_writes_four_rows()
        {
            Db.Clear(960);
            Db.Exec("INSERT INTO tsbDecide (tsbYear,tsbApplyNo,tsbDecideNo,tsbMemo,tsbPassFlag,tsbPassDTime,tsbWorkUnitNo) VALUES (960,1,1,'備註','1'," + PassedSql + ",'W1');");

            B.Add_AM2_AV2_AM1_AV1(new tsbDecideDtl
            {
                tsbYear = 960, tsbApplyNo = 1, tsbApplySeq = 2, tsbDecideNo = 1, tsbDecideSeq = 3, tsbOutlayCode = "O1", tsbMoney = 123.5m,
                tsbPayeeName = "甲公司", tsbContractDTime = new DateTime(2021, 5, 6, 7, 8, 9), tsbBgtDepCode = "", inspect = "Y"
            });
            Assert.Equal("3/3/2021-05-06 00:00:00/5/6/123.5000/甲公司/0/備註/1/2020-01-02 00:00:00/2020-01-02 03:04:05", Db.Str("SELECT CONCAT_WS('/',acmNo1,acmNo2,acmDate,"
                + "acmMonth,acmDay,acmMoney,acmPayName,acmProdCaseKind,acmMemo,acmPassFlag,acmPassDate,acmPassDTime) FROM actMain2 WHERE acmYear=960"));
            Assert.Equal("2/3/1/3/1/123.5000/-/Y/1/0", Db.Str("SELECT CONCAT_WS('/',acvNo,acmNo1,acvNo1,acmNo2,acvNo2,acvMoney,IFNULL(acvBgtDepCode,'-'),inspect,acmNoPrv,acvPrePayFlag) FROM actVisa2 WHERE acmYear=960"));
            Assert.Equal("3/TCase/W1/123.5000", Db.Str("SELECT CONCAT_WS('/',acmNo1,acmKidNum,acmWorkUnitNo,acmMoney) FROM actMain1 WHERE acmYear=960"));
            Assert.Equal("2/3/1/O1", Db.Str("SELECT CONCAT_WS('/',acvNo,acmNo1,acvNo1,acvOutlayCode) FROM actVisa1 WHERE acmYear=960"));
        }

        [Fact]
        public void Del_AM2_AV2_AM1_AV1_whole_case()
        {
            Db.Clear(961);
            Db.Exec(Voucher(961, 1) + Voucher(961, 2) + M1 + "(961,1,8);");

            B.Del_AM2_AV2_AM1_AV1(961, 1);
            // Every accounting row of case 1 goes, including the extra actMain1 row 8, but its
            // tsbDecideDtl line stays. Case 2 is untouched.
            Assert.Equal("0,0,0,0,1", Counts(961, 1));
            Assert.Equal("1,1,1,1,1", Counts(961, 2));
        }

        [Fact]
        public void Update_ActMain_Money_sums_TCase_TOther()
        {
            Db.Clear(962);
            Db.Exec("INSERT INTO actMain (acmYear,acmNo,acmKidNum,acmMoney) VALUES (962,1,'TCase',0),(962,2,'Other',5),(962,3,'TOther',9);"
                + "INSERT INTO actVisa (acmYear,acmNo,acvNo,acvMoney) VALUES (962,1,1,100),(962,1,2,25.5),(962,2,1,100);");

            B.Update_ActMain_Money(962, 1);
            B.Update_ActMain_Money(962, 2);
            B.Update_ActMain_Money(962, 3);
            // TCase row 1 becomes the sum of its lines, 100 + 25.5 = 125.5. Other row 2 keeps 5
            // despite its line of 100. TOther row 3 has no lines and goes from 9 to 0.
            Assert.Equal(new[] { 125.5m, 5m, 0m }, Rows(Db.Rows("SELECT acmMoney FROM actMain WHERE acmYear=962 ORDER BY acmNo")).Select(r => (decimal)r[0]));
        }

        [Fact]
        public void Updat_actVisa_Money_one_line()
        {
            Db.Clear(963);
            Db.Exec("INSERT INTO actVisa (acmYear,acmNo,acvNo,acvMoney) VALUES (963,1,1,100),(963,1,2,50);");

            B.Updat_actVisa_Money(963, 1, 1, 70);
            Assert.Equal(new[] { 70, 50 }, Db.Ints("SELECT acvMoney FROM actVisa WHERE acmYear=963 ORDER BY acvNo"));
        }
    }
}
