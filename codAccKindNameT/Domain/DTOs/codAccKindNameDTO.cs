/*
 * Holds one codAccKindName row: the income/expense kind code and its name.
 */
using System;

namespace codAccKindNameT.Domain.DTOs
{
    /// <summary>
    /// 收支別代碼 (codAccKindName)
    /// </summary>
    [Serializable]
    public class codAccKindNameDTO
    {
        public string accKind { get; set; }

        public string accKindName { get; set; }
    }
}
