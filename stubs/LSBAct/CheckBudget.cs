// Stand-in for the accounting system's budget check DB.LSBAct.DAT.CheckBudget: compares the money already signed (actVisa1) or awarded (actVisa2) with the budget allotted up to the month (table actBudget).
using System;
using System.Data;
using System.Data.SqlClient;
using MyLibrary;

namespace DB.LSBAct.DAT
{
    public static class CheckBudget
    {
        /// <summary>
        /// 線上實號單案檢查：該年度、用途別的再簽 (簽證) 金額合計加 pMoney，不可超過截至 pMonth 月的累計分配數；
        /// 傳回 "OK" 或超出的說明。連線、交易 (用目前的 TransactionScope) 與 pOption1..4 不用。
        /// </summary>
        public static string FrieActCheckOverVisaBudget(SqlConnection pConn, SqlTransaction pTran, decimal pMoney, int pMonth, int pYear, string pAcmNo,
            string pPlanCode, int pOutlayYear, string pOutlayCode, string pBizCode, string pBgtSourceCode, string pAccKind, string pBgtDepCode,
            string pOption1, decimal pOption2, bool pOption3, bool pOption4)
        {
            return Check("actVisa1", "已簽證數", pMoney, pMonth, pYear, pOutlayCode);
        }

        /// <summary>
        /// 月實號單案檢查：該年度、用途別 (以 pOutlayCode 開頭) 的決標金額合計加 pMoney，不可超過截至 pMonth 月的累計分配數；
        /// 傳回 "OK" 或超出的說明
        /// </summary>
        public static string FrieActCheckOverPayBudget(SqlConnection pConn, SqlTransaction pTran, decimal pMoney, int pMonth, int pYear, string pAcmNo,
            string pPlanCode, int pOutlayYear, string pOutlayCode, string pBizCode, string pBgtSourceCode, string pAccKind, string pBgtDepCode)
        {
            return Check("actVisa2", "已決標數", pMoney, pMonth, pYear, pOutlayCode + "%");
        }

        private static string Check(string pVisaTable, string pUsedName, decimal pMoney, int pMonth, int pYear, string pOutlayCode)
        {
            string sqltxt = @"
SELECT (SELECT COALESCE(SUM(abgMoney), 0) FROM actBudget
         WHERE abgYear = @Year AND abgMonth <= @Month AND abgOutlayCode LIKE @OutlayCode) AS BudgetMoney,
       (SELECT COALESCE(SUM(acvMoney), 0) FROM " + pVisaTable + @"
         WHERE acmYear = @Year AND acvOutlayCode LIKE @OutlayCode) AS UsedMoney";
            SqlParameter[] parameters =
            {
                new SqlParameter("@Year", pYear),
                new SqlParameter("@Month", pMonth),
                new SqlParameter("@OutlayCode", pOutlayCode ?? "")
            };
            DataRow row = DataBaseExt.SelectQueryData(sqltxt, parameters).Rows[0];
            decimal budget = Convert.ToDecimal(row["BudgetMoney"]);
            decimal used = Convert.ToDecimal(row["UsedMoney"]) + pMoney;
            if (used <= budget)
                return "OK";
            return string.Format("用途別 {0} 截至{1}月累計分配數 {2:N0}，{3} {4:N0}，超出 {5:N0}", pOutlayCode.TrimEnd('%'), pMonth, budget, pUsedName, used, used - budget);
        }
    }
}
