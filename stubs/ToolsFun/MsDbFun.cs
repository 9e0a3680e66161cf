// Stand-in for the organisation's ToolsFun.MsDbFun: yearly counters kept in a table, in T-SQL on the caller's SQL Server
// connection and transaction (only a real SQL Server answers it).
using System;
using System.Data.SqlClient;

namespace ToolsFun
{
    public static partial class MsDbFun
    {
        /// <summary>
        /// Takes the year's counter from pTable, adds pStep, stores it (inserting the year's row when missing) and returns
        /// the new number; with pReadOnly the new number is returned and nothing is stored.
        /// </summary>
        public static object GetDbTableYearInc(string pTable, string pYearField, int pYear, string pNoField, int pStep, bool pReadOnly,
            ref SqlConnection pConnection, ref SqlTransaction pTransaction)
        {
            SqlCommand cmd = new SqlCommand(
                "SELECT " + pNoField + " FROM " + pTable + " WITH (UPDLOCK, HOLDLOCK) WHERE " + pYearField + " = @Year",
                pConnection, pTransaction);
            cmd.Parameters.AddWithValue("@Year", pYear);
            object current = cmd.ExecuteScalar();
            bool missing = current == null || current == DBNull.Value;
            int next = (missing ? 0 : Convert.ToInt32(current)) + pStep;
            if (pReadOnly)
                return next;

            cmd.CommandText = missing
                ? "INSERT INTO " + pTable + " (" + pYearField + ", " + pNoField + ") VALUES (@Year, @No)"
                : "UPDATE " + pTable + " SET " + pNoField + " = @No WHERE " + pYearField + " = @Year";
            cmd.Parameters.AddWithValue("@No", next);
            cmd.ExecuteNonQuery();
            return next;
        }
    }
}
