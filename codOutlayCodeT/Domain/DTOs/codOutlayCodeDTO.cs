/*
 * Holds one codOutlayCode row per version (year) and outlay code. It does not carry oulKind; fun01
 * reads that column straight from the table.
 */
using System;

namespace codOutlayCodeT.Domain.DTOs
{
    /// <summary>
    /// 用途別代碼 (codOutlayCode)
    /// </summary>
    [Serializable]
    public class codOutlayCodeDTO
    {
        /// <summary>代碼版本 (年度)</summary>
        public int? codCodeVer { get; set; }

        public string oulOutlayCode { get; set; }

        public string oulOutlayName { get; set; }
    }
}
