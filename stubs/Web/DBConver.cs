// Stand-in for the organisation library's DBConver (global namespace: database value conversions, decimal amounts, ROC dates and error text).
using System;
using System.Globalization;

public static partial class DBConver
{
    /// <summary>轉 short，空值或無法轉換為 0</summary>
    public static short ToShort(object pValue)
    {
        short ret;
        return short.TryParse(Convert.ToString(pValue).Trim(), out ret) ? ret : (short)0;
    }

    /// <summary>轉 int，空值或無法轉換為 0</summary>
    public static int ToInt(object pValue)
    {
        if (pValue == null || pValue is DBNull)
            return 0;
        decimal ret;
        return decimal.TryParse(Convert.ToString(pValue).Trim(), out ret) ? (int)ret : 0;
    }

    /// <summary>錯誤訊息轉成可顯示的文字 (一行一段)</summary>
    public static string ToErrorMsg(string pMessage)
    {
        return (pMessage ?? "").Replace("\r\n", "\n").Trim();
    }

    /// <summary>轉 decimal (可有千分位)，空值或無法轉換為 0</summary>
    public static decimal ToDecimal(object pValue)
    {
        decimal ret;
        return decimal.TryParse(Convert.ToString(pValue, CultureInfo.InvariantCulture).Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out ret) ? ret : 0m;
    }

    /// <summary>日期轉民國日期字串 yyy/MM/dd；空值為空字串</summary>
    public static string ToRocDate(object pValue)
    {
        if (pValue == null || pValue is DBNull || Convert.ToString(pValue) == "")
            return "";
        DateTime date = Convert.ToDateTime(pValue);
        return (date.Year - 1911).ToString("000") + date.ToString("/MM/dd", CultureInfo.InvariantCulture);
    }
}
