/*
 * Changes one decision detail line in tsbDecideDtl, keyed by year, application number, application
 * seq, decision number and decision seq. Where no trigger does it, the change is also copied to
 * the matching actVisa1/actVisa2 or actMain1/actMain2 rows. Every batch gets its parameters from
 * Parameters, which fun08 also uses.
 */
using System;
using System.Data.SqlClient;
using MyLibrary;

namespace shareFunction01
{
    public static class fun07
    {
        /// <summary>
        /// 更新核定明細的用途別 (資料庫有觸發器時，由觸發器帶到會計檔)
        /// </summary>
        public static void Update_OutlayCode(string tmpOutlayCode, int tmptsbYear, int tmptsbApplyNo, int tmptsbApplySeq, int tmptsbDecideNo, int tmptsbDecideSeq)
        {
            string sqltxt = @"
UPDATE tsbDecideDtl SET tsbOutlayCode = @tsbOutlayCode
 WHERE tsbYear = @tsbYear AND tsbApplyNo = @tsbApplyNo AND tsbApplySeq = @tsbApplySeq
   AND tsbDecideNo = @tsbDecideNo AND tsbDecideSeq = @tsbDecideSeq;";
            // A null code is sent as DBNull, which sets the column to NULL; the (object) cast lets
            // ?? combine a string with DBNull.
            DataBaseExt.SelectQueryData(sqltxt, Parameters(tmptsbYear, tmptsbApplyNo, tmptsbApplySeq, tmptsbDecideNo, tmptsbDecideSeq,
                new SqlParameter("@tsbOutlayCode", (object)tmpOutlayCode ?? DBNull.Value)));
        }

        /// <summary>
        /// 更新核定明細的用途別，並更新其再簽、決標明細 (沒有觸發器)
        /// </summary>
        public static void Update_OutlayCode_NoTrigger(string tmpOutlayCode, int tmptsbYear, int tmptsbApplyNo, int tmptsbApplySeq, int tmptsbDecideNo, int tmptsbDecideSeq)
        {
            // The detail row is updated first, then the account rows are updated in a second batch
            // with freshly built parameters.
            Update_OutlayCode(tmpOutlayCode, tmptsbYear, tmptsbApplyNo, tmptsbApplySeq, tmptsbDecideNo, tmptsbDecideSeq);
            // An actVisa1 row matches when acmNo1 equals the decision seq and acvNo1 is 1; an
            // actVisa2 row must also have acmNo2 equal to the decision seq and acvNo2 equal to 1.
            // For example, application 5, seq 2, decision seq 3 updates the actVisa1 row with
            // acmNo 5, acvNo 2, acmNo1 3 and acvNo1 1.
            string sqltxt = @"
UPDATE actVisa1 SET acvOutlayCode = @tsbOutlayCode
 WHERE acmYear = @tsbYear AND acmNo = @tsbApplyNo AND acvNo = @tsbApplySeq AND acmNo1 = @tsbDecideSeq AND acvNo1 = 1;
UPDATE actVisa2 SET acvOutlayCode = @tsbOutlayCode
 WHERE acmYear = @tsbYear AND acmNo = @tsbApplyNo AND acvNo = @tsbApplySeq AND acmNo1 = @tsbDecideSeq AND acvNo1 = 1
   AND acmNo2 = @tsbDecideSeq AND acvNo2 = 1;";
            DataBaseExt.SelectQueryData(sqltxt, Parameters(tmptsbYear, tmptsbApplyNo, tmptsbApplySeq, tmptsbDecideNo, tmptsbDecideSeq,
                new SqlParameter("@tsbOutlayCode", (object)tmpOutlayCode ?? DBNull.Value)));
        }

        /// <summary>
        /// 更新核定明細的受款人，並更新其再簽、決標主檔的受款人名稱
        /// </summary>
        public static void Update_tsbPayeeNo(string tmptsbPayeeNo, string tmptsbPayeeKind, string tmptsbPayeeName, int tmptsbYear, int tmptsbApplyNo, int tmptsbApplySeq, int tmptsbDecideNo, int tmptsbDecideSeq)
        {
            // This batch holds three statements. The detail row gets payee number, kind and name;
            // actMain1 and actMain2 get only the name. The actMain rows are matched without the
            // application seq, so every such row for that decision seq receives the new name.
            string sqltxt = @"
UPDATE tsbDecideDtl SET tsbPayeeNo = @tsbPayeeNo, tsbPayeeKind = @tsbPayeeKind, tsbPayeeName = @tsbPayeeName
 WHERE tsbYear = @tsbYear AND tsbApplyNo = @tsbApplyNo AND tsbApplySeq = @tsbApplySeq
   AND tsbDecideNo = @tsbDecideNo AND tsbDecideSeq = @tsbDecideSeq;
UPDATE actMain1 SET acmPayName = @tsbPayeeName
 WHERE acmYear = @tsbYear AND acmNo = @tsbApplyNo AND acmNo1 = @tsbDecideSeq;
UPDATE actMain2 SET acmPayName = @tsbPayeeName
 WHERE acmYear = @tsbYear AND acmNo = @tsbApplyNo AND acmNo1 = @tsbDecideSeq AND acmNo2 = @tsbDecideSeq;";
            // Each null payee value becomes DBNull, which sets that column to NULL.
            DataBaseExt.SelectQueryData(sqltxt, Parameters(tmptsbYear, tmptsbApplyNo, tmptsbApplySeq, tmptsbDecideNo, tmptsbDecideSeq,
                new SqlParameter("@tsbPayeeNo", (object)tmptsbPayeeNo ?? DBNull.Value),
                new SqlParameter("@tsbPayeeKind", (object)tmptsbPayeeKind ?? DBNull.Value),
                new SqlParameter("@tsbPayeeName", (object)tmptsbPayeeName ?? DBNull.Value)));
        }

        /// <summary>
        /// 核定明細主鍵參數 (fun08 共用)
        /// </summary>
        internal static SqlParameter[] Parameters(int tmptsbYear, int tmptsbApplyNo, int tmptsbApplySeq, int tmptsbDecideNo, int tmptsbDecideSeq, params SqlParameter[] pOthers)
        {
            SqlParameter[] keys =
            {
                new SqlParameter("@tsbYear", tmptsbYear),
                new SqlParameter("@tsbApplyNo", tmptsbApplyNo),
                new SqlParameter("@tsbApplySeq", tmptsbApplySeq),
                new SqlParameter("@tsbDecideNo", tmptsbDecideNo),
                new SqlParameter("@tsbDecideSeq", tmptsbDecideSeq)
            };
            // The five key parameters come first and the extras follow: three payee extras give
            // eight entries, with the keys at 0–4 and the extras at 5–7.
            SqlParameter[] ret = new SqlParameter[keys.Length + pOthers.Length];
            keys.CopyTo(ret, 0);
            pOthers.CopyTo(ret, keys.Length);
            return ret;
        }
    }
}
