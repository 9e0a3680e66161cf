// Stand-in for the organisation's MyLibrary.DataBaseExt: runs the program's SQL through the SQL Server stand-in (Stubs.SqlServerStandIn).
using System.Data;
using System.Data.SqlClient;
using Stubs;

namespace MyLibrary
{
    public static partial class DataBaseExt
    {
        /// <summary>
        /// Runs the T-SQL batch with its parameters; returns its first result set (empty when it has none).
        /// </summary>
        public static DataTable SelectQueryData(string pSQL, SqlParameter[] pParameters)
        {
            return SqlServerStandIn.Query(pSQL, pParameters);
        }

        public static DataTable SelectQueryData(string pSQL)
        {
            return SqlServerStandIn.Query(pSQL, null);
        }
    }
}
