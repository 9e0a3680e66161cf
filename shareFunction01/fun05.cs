/*
 * Checks one application for detail lines whose decided amounts, summed across all decisions,
 * exceed that line's actVisa amount. Each such line becomes one message line; if no line exceeds,
 * the result is an empty string.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using MyLibrary;

namespace shareFunction01
{
    public static class fun05
    {
        /// <summary>
        /// 核定數檢查：該案每一申請明細各次核定的金額合計不可大於動支 (會簽) 金額 actVisa.acvMoney；
        /// 傳回不符的訊息，全部符合時為空字串
        /// </summary>
        public static string ChekALL(int tmptsbYear, int tmptsbApplyNo)
        {
            // The LEFT JOIN keeps lines that have no actVisa row, and COALESCE then treats their
            // limit as 0, so any positive decided total on such a line is reported.
            string sqltxt = @"
SELECT D.tsbApplySeq, SUM(D.tsbMoney) AS DecideMoney, MAX(V.acvMoney) AS VisaMoney
  FROM tsbDecideDtl D
  LEFT JOIN actVisa V ON V.acmYear = D.tsbYear AND V.acmNo = D.tsbApplyNo AND V.acvNo = D.tsbApplySeq
 WHERE D.tsbYear = @tsbYear
   AND D.tsbApplyNo = @tsbApplyNo
 GROUP BY D.tsbApplySeq
HAVING SUM(D.tsbMoney) > COALESCE(MAX(V.acvMoney), 0)
 ORDER BY D.tsbApplySeq";
            SqlParameter[] parameters =
            {
                new SqlParameter("@tsbYear", tmptsbYear),
                new SqlParameter("@tsbApplyNo", tmptsbApplyNo)
            };
            StringBuilder msg = new StringBuilder();
            // A missing VisaMoney prints as 0, consistent with the HAVING test. For example, seq 2
            // decided 60,000 + 50,000 against 100,000 gives "第2項 核定金額 110,000 大於 動支金額 100,000".
            // Every line, including the last, ends with a newline.
            foreach (DataRow row in DataBaseExt.SelectQueryData(sqltxt, parameters).Rows)
                msg.AppendFormat("第{0}項 核定金額 {1:N0} 大於 動支金額 {2:N0}", row["tsbApplySeq"], row["DecideMoney"],
                    row["VisaMoney"] == DBNull.Value ? 0m : row["VisaMoney"]).Append(Environment.NewLine);
            return msg.ToString();
        }
    }
}
