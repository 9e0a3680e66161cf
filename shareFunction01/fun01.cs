/*
 * Finds an outlay code's kind by taking oulKind from the codOutlayCode row with the highest
 * codCodeVer. If no version has the code, the kind is 一般.
 */
using System.Data;
using System.Data.SqlClient;
using MyLibrary;

namespace shareFunction01
{
    public static class fun01
    {
        /// <summary>
        /// 用途別的類別 (取最新版本的代碼；查無代碼時為一般)
        /// </summary>
        public static OutlayCodeKindEnum check_OutlayCodeKind(string tmpOutlayCode)
        {
            string sqltxt = @"
SELECT TOP 1 oulKind
  FROM codOutlayCode
 WHERE oulOutlayCode = @oulOutlayCode
 ORDER BY codCodeVer DESC";
            DataTable dt = DataBaseExt.SelectQueryData(sqltxt, new[] { new SqlParameter("@oulOutlayCode", tmpOutlayCode ?? "") });
            // An oulKind outside 0–2 still casts without error and gives an enum value that has no
            // name.
            return dt.Rows.Count == 0 ? OutlayCodeKindEnum.一般 : (OutlayCodeKindEnum)DBConver.ToInt(dt.Rows[0]["oulKind"]);
        }
    }
}
