using System.Data;
using System.Data.SqlClient;
using MyLibrary;

namespace codOutlayCodeT.DAT
{
    /// <summary>
    /// Queries the outlay codes a detail line may choose, for one code version. The query keeps the
    /// given code and every code that starts with it, limited to codes the budget department may
    /// use, and returns Value/Text columns named after DDLOutlayCodeItem.
    /// </summary>
    public class codOutlayCodeT01
    {
        /// <summary>
        /// 用途別下拉選單的一個選項
        /// </summary>
        public class DDLOutlayCodeItem
        {
            public string Value { get; set; }

            public string Text { get; set; }
        }

        /// <summary>
        /// 申請明細可選的用途別：該年度版本中，申請的用途別及其細項 (代碼以申請用途別開頭)，
        /// 限編列單位可用者 (未指定單位的代碼各單位皆可用)
        /// </summary>
        public DataTable getOutlayCodeItems_For_CDGBCE(string tmpOutlayCode, string tmpBgtDepCode, int tmpOutlayYear)
        {
            // The LIKE does a prefix match: code "21" matches "21", "2101" and "2199" in that
            // version. Codes with an empty or NULL oulBgtDepCode pass for every department. CONCAT
            // turns NULL into an empty string, so a code with no name gives Text "code ".
            string sqltxt = @"
SELECT oulOutlayCode AS Value, CONCAT(oulOutlayCode, ' ', oulOutlayName) AS Text
  FROM codOutlayCode
 WHERE codCodeVer = @codCodeVer
   AND oulOutlayCode LIKE CONCAT(@oulOutlayCode, '%')
   AND (COALESCE(oulBgtDepCode, '') = '' OR oulBgtDepCode = @oulBgtDepCode)
 ORDER BY oulOutlayCode";
            // A null code becomes "", which matches every code in the version. A null department
            // becomes "", so only codes not tied to a department remain.
            SqlParameter[] parameters =
            {
                new SqlParameter("@codCodeVer", tmpOutlayYear),
                new SqlParameter("@oulOutlayCode", tmpOutlayCode ?? ""),
                new SqlParameter("@oulBgtDepCode", tmpBgtDepCode ?? "")
            };
            return DataBaseExt.SelectQueryData(sqltxt, parameters);
        }
    }
}
