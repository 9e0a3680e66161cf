/*
 * Holds one flat record with no behaviour of its own. Every member is a public get/set
 * auto-property, so callers fill and read values freely, and no property checks or derives
 * another. The properties fall into two groups by prefix, Atsb and Btsb, which share names such as
 * Year, ApplyNo, ApplySeq, BgtYear, OutlayCode and Money. The Btsb group adds decide numbers,
 * payee, contract and total fields.
 */
using System;

namespace approved.Domain.DTOs
{
    /// <summary>
    /// Marking the class Serializable lets runtime serializers that require the attribute handle
    /// instances. Those serializers cover all fields, including the auto-property backing fields.
    /// </summary>
    [Serializable()]
    public class approvedModify01DTO
    {
        /// <summary>
        /// The three key-like values are non-nullable ints, so an unset one reads as 0, while the
        /// nullable ints below read as null.
        /// </summary>
        public int AtsbYear { get; set; }

        public int AtsbApplyNo { get; set; }

        public int AtsbApplySeq { get; set; }

        public int? AtsbBgtYear { get; set; }

        public int? AtsbBgtMonth { get; set; }

        public int? AtsbOutlayYear { get; set; }

        public string AtsbOutlayCode { get; set; }

        public string AtsbBgtSourceCode { get; set; }

        public string AtsbAccKind { get; set; }

        public string AtsbBizCode { get; set; }

        public decimal? AtsbMoney { get; set; }

        public string AtsbMemo { get; set; }

        public string AtsbPlanCode { get; set; }

        public string AtsbDecideFlag { get; set; }

        public string AtsbBgtDepCode { get; set; }

        /// <summary>
        /// The Btsb group repeats Year, ApplyNo and ApplySeq as non-nullable ints, with the same
        /// default-0 behaviour as the Atsb keys.
        /// </summary>
        public int BtsbYear { get; set; }

        public int BtsbApplyNo { get; set; }

        public int BtsbApplySeq { get; set; }

        public int BtsbDecideNo { get; set; }

        public int BtsbDecideSeq { get; set; }

        public string BtsbBgtKind { get; set; }

        public int? BtsbBgtYear { get; set; }

        public int? BtsbBgtMonth { get; set; }

        public string BtsbPayeeKind { get; set; }

        public string BtsbPayeeNo { get; set; }

        public string BtsbPayeeName { get; set; }

        public int? BtsbOutlayYear { get; set; }

        public string BtsbOutlayCode { get; set; }

        public string BtsbBgtSourceCode { get; set; }

        public string BtsbAccKind { get; set; }

        public string BtsbBizCode { get; set; }

        public decimal? BtsbMoney { get; set; }

        public decimal? BtsbMoney1 { get; set; }

        /// <summary>
        /// BtsbMoneyTotal is only stored; nothing here sums BtsbMoney and BtsbMoney1 into it.
        /// </summary>
        public decimal? BtsbMoneyTotal { get; set; }

        public string BtsbMemo { get; set; }

        public DateTime? BtsbContractDTime { get; set; }

        public string BtsbPlanCode { get; set; }

        public string BtsbHostName { get; set; }

        public string BtsbBgtDepCode { get; set; }

        public string BtsbCaseKind { get; set; }

        public string Binspect { get; set; }

        public decimal? BtsbContractMoney { get; set; }
    }
}
