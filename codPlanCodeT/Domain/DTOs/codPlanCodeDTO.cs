/*
 * Holds one codPlanCode row per version (year) and plan code, with its name, its level, and
 * plnLevelEnd, which marks the last level with 99.
 */
using System;

namespace codPlanCodeT.Domain.DTOs
{
    /// <summary>
    /// 計畫代碼 (codPlanCode)
    /// </summary>
    [Serializable]
    public class codPlanCodeDTO
    {
        /// <summary>代碼版本 (年度)</summary>
        public int? codCodeVer { get; set; }

        public string plnPlanCode { get; set; }

        public string plnPlanName { get; set; }

        /// <summary>層級</summary>
        public int? plnLevel { get; set; }

        /// <summary>末層註記 (99 為末層)</summary>
        public int? plnLevelEnd { get; set; }
    }
}
