/*
 * Carries one tsbDecide header row. tsbDecideService uses each public property name as both a
 * column and a parameter name in INSERT and UPDATE, so adding a property adds a column to both
 * statements.
 */
using System;

namespace tsbDecideT.Domain.DTOs
{
    /// <summary>
    /// 核定主檔 (tsbDecide)
    /// </summary>
    [Serializable]
    public class tsbDecideDTO
    {
        /// <summary>
        /// tsbYear, tsbApplyNo and tsbDecideNo are the three columns the service's key filter
        /// matches on.
        /// </summary>
        public int tsbYear { get; set; }

        public int tsbApplyNo { get; set; }

        public int tsbDecideNo { get; set; }

        public DateTime? tsbDecideDate { get; set; }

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

        /// <summary>核定註記 (0:餘額釋放 1:下次核定)</summary>
        public string tsbDecideFlag { get; set; }
    }
}
