/*
 * Holds one flat application record whose properties mirror the tsbApply class name for name and
 * type, with three exceptions. It has tsbDecideFlag, which tsbApply lacks, and it lacks tsbKindID
 * and tsbPayeeKind. Those fields have no counterpart on the other type. There is no behaviour:
 * every member is a public auto-property.
 */
using System;

namespace approved.Domain.DTOs
{
    [Serializable()]
    public class tsbApplyDTO
    {
        /// <summary>
        /// tsbYear and tsbApplyNo are non-nullable, so an unset record reads 0 for both.
        /// </summary>
        public int tsbYear { get; set; }

        public int tsbApplyNo { get; set; }

        public int? tsbTSBYear { get; set; }

        public string tsbTrustSubsidyName { get; set; }

        public string tsbPlanCode { get; set; }

        public int? tsbBgtYear { get; set; }

        public int? tsbBgtMonth { get; set; }

        public string tsbBgtUnitNo { get; set; }

        public string tsbApplyWordNum { get; set; }

        public string tsbLastApplyWordNum { get; set; }

        public DateTime? tsbMarkDate { get; set; }

        public string tsbMarkUnitNo { get; set; }

        public string tsbMarkUserNo { get; set; }

        public string tsbWorkUnitNo { get; set; }

        public string tsbWorkUserNo { get; set; }

        public decimal? tsbMoney { get; set; }

        public string tsbMemo { get; set; }

        public string tsbSubMemo { get; set; }

        public DateTime? tsbCreateDTime { get; set; }

        public string tsbCreateUser { get; set; }

        public DateTime? tsbModifyDTime { get; set; }

        public string tsbModifyUser { get; set; }

        public string tsbPassFlag { get; set; }

        public DateTime? tsbPassDTime { get; set; }

        public string tsbPassUser { get; set; }

        /// <summary>
        /// IsTransfer and IsInterest are strings, not bools, so their allowed values are not
        /// enforced here.
        /// </summary>
        public string IsTransfer { get; set; }

        public string IsInterest { get; set; }

        /// <summary>
        /// tsbDecideNo is a non-nullable int beside nullable D-prefixed values. A record with no
        /// decision therefore reads 0 and cannot be told apart from decision number 0.
        /// </summary>
        public int tsbDecideNo { get; set; }

        public decimal? DtsbMoney { get; set; }

        public string DtsbPassFlag { get; set; }

        public DateTime? tsbDecideDate { get; set; }

        public string DtsbMemo { get; set; }

        public string tsbDecideFlag { get; set; }

        public DateTime? DtsbPassDTime { get; set; }

        public string BtsbWorkUnitNo { get; set; }

        public string BtsbWorkUserNo { get; set; }

        /// <summary>
        /// HavePRIMDate is a string, not a DateTime.
        /// </summary>
        public string HavePRIMDate { get; set; }
    }
}
