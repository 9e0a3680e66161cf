// Stand-in for the organisation's Core.Domain: turns result rows into entities.
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace Core.Domain
{
    public static class EntityMapper
    {
        /// <summary>
        /// One object per row; each property takes the column of its name, whatever the case; DBNull becomes null.
        /// </summary>
        public static List<T> ToList<T>(DataTable pTable) where T : new()
        {
            List<T> list = new List<T>();
            PropertyInfo[] properties = typeof(T).GetProperties();
            foreach (DataRow row in pTable.Rows)
            {
                T item = new T();
                foreach (PropertyInfo p in properties)
                {
                    if (!p.CanWrite || !pTable.Columns.Contains(p.Name) || row[p.Name] == DBNull.Value)
                        continue;
                    Type type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                    p.SetValue(item, Convert.ChangeType(row[p.Name], type));
                }
                list.Add(item);
            }
            return list;
        }
    }
}
