/*
 * Drives tsbApplyService over a real tsbApplyRepository. Each test seeds rows with raw SQL through
 * Db, calls one service method, then checks the return value and the table as read back with MySQL
 * functions such as CONCAT_WS and GROUP_CONCAT. Each test clears a year of its own and filters
 * every read-back on that year, so tests don't see each other's rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using approved.Domain.DTOs;
using approved.Repository;
using approved.Service;
using Xunit;

namespace approved.Tests
{
    /// <summary>
    /// tsbApplyService over tsbApplyRepository, as the program joins them. Years 901..949.
    /// </summary>
    public class ApplyServiceTests
    {
        static tsbApplyService NewService()
        {
            return new tsbApplyService(new tsbApplyRepository(Db.ConnStr, "MySqlConnector"));
        }

        // An approved 'Case' application (the kind the lists show).
        static string Apply(int year, int no, string plan = "P", string unit = "U1", string kind = "Case", string pass = "1")
        {
            // Values go into the SQL unescaped, so the arguments must not contain quotes. Memo and
            // creator become m and c plus the number: Apply(903, 2) stores m2 and c2, which later
            // asserts use to tell rows apart.
            return string.Format("INSERT INTO tsbApply (tsbYear,tsbApplyNo,tsbKindNum,tsbPlanCode,tsbWorkUnitNo,tsbPassFlag,tsbMemo,tsbCreateUser) "
                + "VALUES ({0},{1},'{2}','{3}','{4}','{5}','m{1}','c{1}');", year, no, kind, plan, unit, pass);
        }

        [Fact]
        public void NewData_inserts()
        {
            Db.Clear(901);
            int ret = NewService().NewData(new tsbApplyDTO
            {
                tsbYear = 901, tsbApplyNo = 1, tsbPlanCode = "P9", tsbMoney = 1000.5m, tsbMemo = "新增核定",
                tsbMarkDate = new DateTime(2020, 1, 2), tsbPassFlag = "1"
            });

            Assert.Equal(1, ret);
            // The DTO leaves tsbKindNum unset, and it is expected back as NULL (shown as '-').
            // 1000.5 reads back as 1000.5000, and the date gains a midnight time.
            Assert.Equal("P9/1000.5000/新增核定/2020-01-02 00:00:00/-", Db.Str("SELECT CONCAT_WS('/',tsbPlanCode,tsbMoney,tsbMemo,tsbMarkDate,IFNULL(tsbKindNum,'-')) FROM tsbApply WHERE tsbYear=901"));
        }

        [Fact]
        public void EditData_only_that_application()
        {
            Db.Clear(903);
            Db.Exec(Apply(903, 1) + Apply(903, 2));
            var s = NewService();
            var dto = s.SelectDataByKeys(903, 1).Single();
            dto.tsbMemo = "改";
            dto.tsbMoney = 7m;

            Assert.Equal(1, s.EditData(dto, 903, 1));
            // Application 1 gets memo 改 and money 7 but keeps creator c1. Application 2 keeps m2,
            // NULL money and c2.
            Assert.Equal("改/7.0000/c1;m2/-/c2", Db.Str("SELECT GROUP_CONCAT(CONCAT_WS('/',tsbMemo,IFNULL(tsbMoney,'-'),tsbCreateUser) ORDER BY tsbApplyNo SEPARATOR ';') FROM tsbApply WHERE tsbYear=903"));
        }

        [Fact]
        public void SelectDataByKeys_one_application()
        {
            Db.Clear(904);
            Db.Exec(Apply(904, 1, "PA") + Apply(904, 2, "PB", kind: "X", pass: "0"));

            // Application 2 is neither a Case nor passed and is still returned, so lookup by keys
            // applies neither filter.
            var r = NewService().SelectDataByKeys(904, 2).Single();
            Assert.Equal(2, r.tsbApplyNo);
            Assert.Equal("PB", r.tsbPlanCode);
            Assert.Equal("0", r.tsbPassFlag);
        }

        [Fact]
        public void SelectAllData_passed_cases_with_decisions()
        {
            Db.Clear(905);
            Db.Exec(Apply(905, 1) + Apply(905, 2) + Apply(905, 3, kind: "Other") + Apply(905, 4, pass: "0")
                + "INSERT INTO tsbDecide (tsbYear,tsbApplyNo,tsbDecideNo,tsbMoney,tsbMemo) VALUES (905,1,1,10,'d1'),(905,1,2,20,'d2');");

            // Application 1 is expected once per decision (10, then 20) and application 2 once,
            // with null money and tsbDecideNo 0. Applications 3 (Other) and 4 (not passed) drop
            // out.
            var l = NewService().SelectAllData().Where(x => x.tsbYear == 905).OrderBy(x => x.tsbApplyNo).ThenBy(x => x.tsbDecideNo).ToList();
            Assert.Equal(new[] { 1, 1, 2 }, l.Select(x => x.tsbApplyNo));
            Assert.Equal(new decimal?[] { 10m, 20m, null }, l.Select(x => x.DtsbMoney));
            Assert.Equal("d2", l[1].DtsbMemo);
            Assert.Equal(0, l[2].tsbDecideNo);
        }

        [Fact]
        public void DeleteDataByKeys_only_that_application()
        {
            Db.Clear(906);
            Db.Exec(Apply(906, 1) + Apply(906, 2));

            Assert.Equal(1, NewService().DeleteDataByKeys(906, 1));
            Assert.Equal(new[] { 2 }, Db.Ints("SELECT tsbApplyNo FROM tsbApply WHERE tsbYear=906"));
        }

        // 907: 1 (P1,U1), 2 (P2,U1, decided by U2), 3 (P1,U2); 4 not a Case, 5 not passed.
        static tsbApplyService Search907()
        {
            Db.Clear(907);
            Db.Exec(Apply(907, 1, "P1", "U1") + Apply(907, 2, "P2", "U1") + Apply(907, 3, "P1", "U2")
                + Apply(907, 4, "P1", kind: "Other") + Apply(907, 5, "P1", pass: "0")
                + "INSERT INTO tsbDecide (tsbYear,tsbApplyNo,tsbDecideNo,tsbWorkUnitNo,tsbMemo) VALUES (907,2,1,'U2','核定備註');");
            return NewService();
        }

        static int[] Find(tsbApplyService s, Dictionary<string, string> f, out int total)
        {
            f["tsbYear"] = "907";
            return s.SelectDataWithSearchByPage(f, "A.tsbApplyNo", 0, 10, out total).Select(x => x.tsbApplyNo).ToArray();
        }

        [Fact]
        public void Search_orders_pages_counts()
        {
            var s = Search907();
            int total;
            // Of the five 907 rows, only 1, 2 and 3 qualify. The total counts all three, while
            // page 0 of size 2 in descending order holds 3 and 2.
            var p0 = s.SelectDataWithSearchByPage(new Dictionary<string, string> { { "tsbYear", "907" } }, "A.tsbApplyNo DESC", 0, 2, out total);
            Assert.Equal(3, total);
            Assert.Equal(new[] { 3, 2 }, p0.Select(x => x.tsbApplyNo));
            // Without a sort argument, page 1 of size 2 is expected to hold application 1, the
            // same split as descending order (3, 2 | 1).
            var p1 = s.SelectDataWithSearchByPage(new Dictionary<string, string> { { "tsbYear", "907" } }, 1, 2, out total);
            Assert.Equal(3, total);
            Assert.Equal(new[] { 1 }, p1.Select(x => x.tsbApplyNo));
        }

        [Fact]
        public void Search_filters()
        {
            var s = Search907();
            int total;
            // P1 also matches applications 4 and 5, but they fail the Case and passed filters.
            Assert.Equal(new[] { 1, 3 }, Find(s, new Dictionary<string, string> { { "tsbPlanCode", "P1" } }, out total));
            Assert.Equal(2, total);
            // the decision's work unit wins over the application's
            Assert.Equal(new[] { 2, 3 }, Find(s, new Dictionary<string, string> { { "tsbWorkUnitNo", "U2" } }, out total));
            // Application 2 is filed under U1 but drops out, because its decision is in U2.
            Assert.Equal(new[] { 1 }, Find(s, new Dictionary<string, string> { { "tsbWorkUnitNo", "U1" } }, out total));
            // Part of the decision memo, 備註 out of 核定備註, is enough to match.
            Assert.Equal(new[] { 2 }, Find(s, new Dictionary<string, string> { { "DtsbMemo", "備註" } }, out total));
            // A quote in a filter value is expected to match nothing rather than throw.
            Assert.Empty(Find(s, new Dictionary<string, string> { { "tsbMemo", "x'y" } }, out total));
        }
    }
}
