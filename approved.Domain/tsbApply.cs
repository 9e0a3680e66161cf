/*
 * Holds one flat application record with no behaviour; every member is a public get/set
 * auto-property. Its properties match tsbApplyDTO by name and type except tsbKindID and
 * tsbPayeeKind, which exist only here. tsbApplyDTO has tsbDecideFlag instead. Nothing in the class
 * validates values or relates one property to another.
 */
using System;

namespace approved.Domain
{
    [Serializable()]
    public class tsbApply
    {
        /// <summary>
        /// Both leading keys are non-nullable ints and read 0 until set.
        /// </summary>
        public int tsbYear { get; set; }

        public int tsbApplyNo { get; set; }

        public int? tsbTSBYear { get; set; }

        public string tsbTrustSubsidyName { get; set; }

        /// <summary>
        /// tsbKindID has no counterpart in tsbApplyDTO.
        /// </summary>
        public string tsbKindID { get; set; }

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

        /// <summary>
        /// tsbMoney and DtsbMoney are separate nullable amounts; nothing here derives one from the
        /// other.
        /// </summary>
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

        public string IsTransfer { get; set; }

        public string IsInterest { get; set; }

        public int tsbDecideNo { get; set; }

        public decimal? DtsbMoney { get; set; }

        public string DtsbPassFlag { get; set; }

        public DateTime? tsbDecideDate { get; set; }

        public string DtsbMemo { get; set; }

        /// <summary>
        /// tsbPayeeKind sits where tsbApplyDTO has tsbDecideFlag; neither has a counterpart on the
        /// other type.
        /// </summary>
        public string tsbPayeeKind { get; set; }

        public DateTime? DtsbPassDTime { get; set; }

        public string BtsbWorkUnitNo { get; set; }

        public string BtsbWorkUserNo { get; set; }

        public string HavePRIMDate { get; set; }
    }
}
