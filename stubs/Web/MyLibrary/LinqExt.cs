// Stand-in for the organisation library MyLibrary: LinqQueryToDataTable (a list of objects as a DataTable, one column per public property).
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace MyLibrary
{
    public static class LinqExt
    {
        /// <summary>每個物件一列，每個公開屬性一欄 (null 為 DBNull)</summary>
        public static DataTable LinqQueryToDataTable<T>(this IEnumerable<T> pItems)
        {
            DataTable dt = new DataTable(typeof(T).Name);
            PropertyInfo[] props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (PropertyInfo p in props)
                dt.Columns.Add(p.Name, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType);
            foreach (T item in pItems)
            {
                DataRow row = dt.NewRow();
                foreach (PropertyInfo p in props)
                    row[p.Name] = p.GetValue(item, null) ?? DBNull.Value;
                dt.Rows.Add(row);
            }
            return dt;
        }
    }
}
