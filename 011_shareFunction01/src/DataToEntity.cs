using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace shareFunction01
{
    /// <summary>
    /// DataTable 轉實體
    /// </summary>
    public static class DataToEntity
    {
        /// <summary>
        /// 每一列轉成一個 T：欄位依名稱 (不分大小寫) 對到屬性，DBNull 為 null，數值轉成屬性的型別
        /// </summary>
        public static List<T> ToList<T>(DataTable pTable) where T : new()
        {
            List<T> ret = new List<T>();
            Dictionary<int, PropertyInfo> props = new Dictionary<int, PropertyInfo>();
            foreach (DataColumn col in pTable.Columns)
            {
                PropertyInfo prop = typeof(T).GetProperty(col.ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (prop != null && prop.CanWrite)
                    props[col.Ordinal] = prop;
            }
            foreach (DataRow row in pTable.Rows)
            {
                T item = new T();
                foreach (KeyValuePair<int, PropertyInfo> prop in props)
                {
                    object value = row[prop.Key];
                    Type type = Nullable.GetUnderlyingType(prop.Value.PropertyType) ?? prop.Value.PropertyType;
                    if (value == DBNull.Value)
                        value = null;
                    else if (!type.IsInstanceOfType(value))
                        value = Convert.ChangeType(value, type);
                    if (value != null || !prop.Value.PropertyType.IsValueType || Nullable.GetUnderlyingType(prop.Value.PropertyType) != null)
                        prop.Value.SetValue(item, value, null);
                }
                ret.Add(item);
            }
            return ret;
        }
    }
}
