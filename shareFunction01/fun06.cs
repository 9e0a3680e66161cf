/*
 * Turns each row of a DataTable into one UPDATE statement and joins them into a single script.
 * Values are written inline as SQL literals by SqlLiteral, not as parameters. Columns named in
 * pKeys are left out of SET and used in the WHERE.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;

namespace shareFunction01
{
    public static class fun06
    {
        /// <summary>
        /// 產生把資料列其餘欄位寫回資料表的 UPDATE 語法 (以 pKeys 的欄位為條件，值直接寫成 SQL 常值)
        /// </summary>
        public static string getExtra_UpdateData(string pTableName, Dictionary<string, object> pKeys, DataTable pData)
        {
            StringBuilder sql = new StringBuilder();
            foreach (DataRow row in pData.Rows)
            {
                IEnumerable<string> sets = pData.Columns.Cast<DataColumn>().Where(c => !pKeys.ContainsKey(c.ColumnName))
                    .Select(c => c.ColumnName + " = " + SqlLiteral(row[c]));
                // The WHERE uses pKeys' values rather than the row's, so every statement gets the
                // same condition. An empty table gives an empty string.
                IEnumerable<string> wheres = pKeys.Select(k => k.Key + " = " + SqlLiteral(k.Value));
                sql.Append("UPDATE ").Append(pTableName).Append(" SET ").Append(string.Join(", ", sets))
                    .Append(" WHERE ").Append(string.Join(" AND ", wheres)).Append(";").Append(Environment.NewLine);
            }
            return sql.ToString();
        }

        /// <summary>
        /// Conversion rules: null or DBNull gives NULL; a DateTime is quoted as yyyy-MM-dd
        /// HH:mm:ss; a bool gives 1 or 0; text is quoted with each ' doubled, so it's becomes
        /// 'it''s'.
        /// </summary>
        private static string SqlLiteral(object pValue)
        {
            if (pValue == null || pValue == DBNull.Value)
                return "NULL";
            if (pValue is DateTime)
                return "'" + ((DateTime)pValue).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
            if (pValue is bool)
                return (bool)pValue ? "1" : "0";
            if (pValue is string || pValue is char)
                return "'" + pValue.ToString().Replace("'", "''") + "'";
            // Other values use the invariant culture, so 1234.5 stays 1234.5 even where the
            // current culture writes a decimal comma.
            return Convert.ToString(pValue, CultureInfo.InvariantCulture);
        }
    }
}
