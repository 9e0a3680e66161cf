/*
 * Holds the same detail columns as tsbDecideDtlDTO except acmNo1. Here tsbPayeeNo is a plain
 * property, so a null payee number stays null instead of reading as an empty string. The nullable
 * years, months, amounts and dates can each be absent, while the five int numbers always carry a
 * value, 0 by default.
 */
using System;

namespace tsbDecideDtlT.Domain
{
    /// <summary>
    /// 核定明細檔 (tsbDecideDtl)
    /// </summary>
    [Serializable()]
    public class tsbDecideDtl
    {
        public int tsbYear { get; set; }

        public int tsbApplyNo { get; set; }

        public int tsbApplySeq { get; set; }

        public int tsbDecideNo { get; set; }

        public int tsbDecideSeq { get; set; }

        public string tsbBgtKind { get; set; }

        public int? tsbBgtYear { get; set; }

        public int? tsbBgtMonth { get; set; }

        public string tsbPayeeKind { get; set; }

        public string tsbPayeeNo { get; set; }

        public string tsbPayeeName { get; set; }

        public int? tsbOutlayYear { get; set; }

        public string tsbOutlayCode { get; set; }

        public string tsbBgtSourceCode { get; set; }

        public string tsbAccKind { get; set; }

        public string tsbBizCode { get; set; }

        public decimal? tsbMoney { get; set; }

        public decimal? tsbMoney1 { get; set; }

        public decimal? tsbMoneyTotal { get; set; }

        public string tsbMemo { get; set; }

        public DateTime? tsbContractDTime { get; set; }

        public string tsbPlanCode { get; set; }

        public string tsbBgtDepCode { get; set; }

        public string tsbHostName { get; set; }

        public string tsbCaseKind { get; set; }

        public string inspect { get; set; }

        public decimal? tsbContractMoney { get; set; }
    }
}
