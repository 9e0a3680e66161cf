// Stand-in for the organisation library MyLibrary: string extensions (GetInt, CleanInput, dates in ROC or AD years, JSON).
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace MyLibrary
{
    public static partial class StringExt
    {
        /// <summary>轉成整數，無法轉換時為 0</summary>
        public static int GetInt(this string pValue)
        {
            int ret;
            return int.TryParse((pValue ?? "").Trim(), out ret) ? ret : 0;
        }

        /// <summary>清除輸入值：去掉前後空白、控制字元與 HTML 標記</summary>
        public static string CleanInput(this string pValue)
        {
            if (pValue == null)
                return "";
            string value = Regex.Replace(pValue, @"<[^>]*>", "");
            value = Regex.Replace(value, @"[\u0000-\u001F\u007F]", "");
            return value.Trim();
        }

        /// <summary>是否為有效日期：民國 (yyy/MM/dd，年小於 1000 加 1911) 或西元日期</summary>
        public static bool IsValidDate(this string pValue, out DateTime pDate)
        {
            pDate = DateTime.MinValue;
            string value = (pValue ?? "").Trim();
            string[] parts = value.Split('/', '-', '.');
            int y, m, d;
            if (parts.Length == 3 && int.TryParse(parts[0], out y) && int.TryParse(parts[1], out m) && int.TryParse(parts[2], out d))
            {
                if (y < 1000)
                    y += 1911;
                if (y < 1 || y > 9999 || m < 1 || m > 12 || d < 1 || d > DateTime.DaysInMonth(y, m))
                    return false;
                pDate = new DateTime(y, m, d);
                return true;
            }
            return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out pDate);
        }

        /// <summary>轉成日期，無效時為 null</summary>
        public static DateTime? GetDateTimeNullable(this string pValue)
        {
            DateTime date;
            return pValue.IsValidDate(out date) ? date : (DateTime?)null;
        }

        /// <summary>JSON 字串轉成物件</summary>
        public static T GetDeserializeData<T>(this string pJson)
        {
            return JsonConvert.DeserializeObject<T>(pJson);
        }
    }
}
