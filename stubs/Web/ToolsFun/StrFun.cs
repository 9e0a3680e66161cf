// Stand-in for the organisation library ToolsFun.StrFun (string helpers: atoi).
using System;

namespace ToolsFun
{
    public static partial class StrFun
    {
        /// <summary>像 C 的 atoi：取開頭的整數 (可有正負號)，沒有數字時為 0</summary>
        public static int atoi(object pValue)
        {
            string s = Convert.ToString(pValue) ?? "";
            s = s.TrimStart();
            int i = 0;
            bool negative = false;
            if (i < s.Length && (s[i] == '-' || s[i] == '+'))
                negative = s[i++] == '-';
            long ret = 0;
            for (; i < s.Length && s[i] >= '0' && s[i] <= '9' && ret <= int.MaxValue; i++)
                ret = ret * 10 + (s[i] - '0');
            ret = negative ? -ret : ret;
            return (int)Math.Max(int.MinValue, Math.Min(int.MaxValue, ret));
        }
    }
}
