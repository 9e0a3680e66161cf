/*
 * Tells whether a decision, identified by year, application number and decision number, already
 * has rows in tsbPrePay or tsbPay. Both checks call Count, which differs between them only in the
 * table name.
 */
using System.Data.SqlClient;
using MyLibrary;

namespace shareFunction01
{
    public static class fun03
    {
        /// <summary>
        /// 該次核定是否已有預撥資料 (tsbPrePay)
        /// </summary>
        public static bool ChekhavePrePay(int tmptsbYear, int tmptsbApplyNo, int tmptsbDecideNo)
        {
            return Count("tsbPrePay", tmptsbYear, tmptsbApplyNo, tmptsbDecideNo) > 0;
        }

        /// <summary>
        /// 該次核定是否已有核銷資料 (tsbPay)
        /// </summary>
        public static bool ChekhavePay(int tmptsbYear, int tmptsbApplyNo, int tmptsbDecideNo)
        {
            return Count("tsbPay", tmptsbYear, tmptsbApplyNo, tmptsbDecideNo) > 0;
        }

        private static int Count(string tmpTable, int tmptsbYear, int tmptsbApplyNo, int tmptsbDecideNo)
        {
            // Only the table name is joined into the SQL text; both callers pass a fixed literal,
            // and the key values go in as parameters.
            string sqltxt = "SELECT COUNT(*) AS cnt FROM " + tmpTable + " WHERE tsbYear = @tsbYear AND tsbApplyNo = @tsbApplyNo AND tsbDecideNo = @tsbDecideNo";
            SqlParameter[] parameters =
            {
                new SqlParameter("@tsbYear", tmptsbYear),
                new SqlParameter("@tsbApplyNo", tmptsbApplyNo),
                new SqlParameter("@tsbDecideNo", tmptsbDecideNo)
            };
            // COUNT(*) without GROUP BY always returns exactly one row, even when nothing matches,
            // so Rows[0] exists and then reads 0.
            return DBConver.ToInt(DataBaseExt.SelectQueryData(sqltxt, parameters).Rows[0]["cnt"]);
        }
    }
}
