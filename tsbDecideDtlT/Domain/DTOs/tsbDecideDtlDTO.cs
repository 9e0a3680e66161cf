/*
 * Carries one tsbDecideDtl detail row. tsbDecideDtlService.NewData builds its INSERT from this
 * type's public property names, so every property, acmNo1 included, becomes an inserted column and
 * parameter, and renaming or adding a property changes the SQL.
 */
using System;

namespace tsbDecideDtlT.Domain.DTOs
{
    /// <summary>
    /// 核定明細檔 (tsbDecideDtl)，含合併列印的再簽號 acmNo1
    /// </summary>
    [Serializable]
    public class tsbDecideDtlDTO
    {
        /// <summary>
        /// Holds null when nothing was assigned; only the getter turns that into an empty string.
        /// </summary>
        private string _tsbPayeeNo;

        public int tsbYear { get; set; }

        public int tsbApplyNo { get; set; }

        public int tsbApplySeq { get; set; }

        public int tsbDecideNo { get; set; }

        public int tsbDecideSeq { get; set; }

        public string tsbBgtKind { get; set; }

        public int? tsbBgtYear { get; set; }

        public int? tsbBgtMonth { get; set; }

        public string tsbPayeeKind { get; set; }

        /// <summary>受款人編號；沒有受款人 (一般用途別) 時為空字串，同一受款人的明細共用一個 acmNo1</summary>
        public string tsbPayeeNo
        {
            // Because the getter never returns null, NewData writes an empty string for a missing
            // payee number, never NULL.
            get { return _tsbPayeeNo ?? ""; }
            set { _tsbPayeeNo = value; }
        }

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

        /// <summary>再簽號 (分期付款單合併列印)</summary>
        public int acmNo1 { get; set; }
    }
}
