// Stand-in for the organisation library's DBConver: the conversions Modify.aspx adds (decimal amounts, ROC dates).
using System;
using System.Globalization;

public static partial class DBConver
{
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
