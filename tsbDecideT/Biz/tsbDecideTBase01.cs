/*
 * Computes the next decide number for one application and year from tsbDecide.
 */
using System.Data.SqlClient;
using MyLibrary;

namespace tsbDecideT.Biz
{
    public class tsbDecideTBase01
    {
        /// <summary>
        /// 取得該案下一個核定號 (現有最大核定號 + 1，尚無核定時為 1)
        /// </summary>
        public int getMaxDecideNo(int tmptsbYear, int tmptsbApplyNo)
        {
            // COALESCE turns the NULL maximum of a case with no decides into 0, so the first
            // number is 1; with existing numbers 1 and 3 it returns 4.
            string sqltxt = @"
SELECT COALESCE(MAX(tsbDecideNo), 0) + 1 AS maxNo
  FROM tsbDecide
 WHERE tsbYear = @tsbYear
   AND tsbApplyNo = @tsbApplyNo";
            SqlParameter[] parameters =
            {
                new SqlParameter("@tsbYear", tmptsbYear),
                new SqlParameter("@tsbApplyNo", tmptsbApplyNo)
            };
            // An aggregate without GROUP BY yields exactly one row, so Rows[0] exists even when
            // nothing matches.
            return DBConver.ToInt(DataBaseExt.SelectQueryData(sqltxt, parameters).Rows[0]["maxNo"]);
        }
    }
}
