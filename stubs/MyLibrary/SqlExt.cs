// Stand-in for the organisation's MyLibrary SQL string extensions used by the repositories.
namespace MyLibrary
{
    public static partial class SqlExt
    {
        /// <summary>
        /// Puts the SELECT in a derived table aliased A, then applies the columns, the filters (each starting with AND)
        /// and the order given.
        /// </summary>
        public static string SelectExtension(this string pSQL, string pSELECT, string pWHERE, string pORDER)
        {
            return "SELECT " + (string.IsNullOrWhiteSpace(pSELECT) ? "*" : pSELECT) + "\nFROM (" + pSQL + "\n) A\nWHERE 1 = 1\n"
                + pWHERE + (string.IsNullOrWhiteSpace(pORDER) ? "" : "\nORDER BY " + pORDER);
        }

        public static string DeleteSqlExtension(this string pSQL, string pWHERE)
        {
            return pSQL + "\n" + pWHERE;
        }

        /// <summary>
        /// Adds the assignments given to the SET list (before the FROM) and the filters to the WHERE.
        /// </summary>
        public static string UpdateSqlExtension(this string pSQL, string pSET, string pWHERE)
        {
            int from = pSQL.LastIndexOf("FROM", System.StringComparison.OrdinalIgnoreCase);
            if (!string.IsNullOrWhiteSpace(pSET) && from > 0)
                pSQL = pSQL.Insert(from, ", " + pSET + "\n");
            return pSQL + "\n" + pWHERE;
        }
    }
}
