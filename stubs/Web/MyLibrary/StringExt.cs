// Stand-in for the organisation library MyLibrary: string extensions (GetInt, CleanInput).
using System.Text.RegularExpressions;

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
    }
}
