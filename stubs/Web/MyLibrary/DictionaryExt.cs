// Stand-in for the organisation library MyLibrary: dictionary extensions (GetValue, used on basePage.QueryString).
using System;
using System.Collections.Generic;
using System.Linq;

namespace MyLibrary
{
    public static partial class DictionaryExt
    {
        /// <summary>取值，沒有該鍵時傳回預設值；pIgnoreCase 時鍵不分大小寫</summary>
        public static TValue GetValue<TKey, TValue>(this IDictionary<TKey, TValue> pDic, TKey pKey, bool pIgnoreCase = false)
        {
            if (pDic == null || pKey == null)
                return default(TValue);
            TValue value;
            if (pDic.TryGetValue(pKey, out value))
                return value;
            if (pIgnoreCase)
                foreach (var item in pDic.Where(x => string.Equals(Convert.ToString(x.Key), Convert.ToString(pKey), StringComparison.OrdinalIgnoreCase)))
                    return item.Value;
            return default(TValue);
        }
    }
}
