using System.Collections.Generic;
using System.Data;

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
            return Core.Domain.EntityMapper.ToList<T>(pTable);
        }
    }
}
