/*
 * Holds one codBizName row: the business plan code and name, plus codCodeVer, the code version
 * (year).
 */
using System;

namespace codBizNameT.Domain.DTOs
{
    /// <summary>
    /// 業務計畫代碼 (codBizName)
    /// </summary>
    [Serializable]
    public class codBizNameDTO
    {
        /// <summary>代碼版本 (年度)</summary>
        public int? codCodeVer { get; set; }

        public string BizCode { get; set; }

        public string BizName { get; set; }
    }
}
