using System;
using tsbDecideDtlT.Domain;

namespace shareFunction01
{
    /// <summary>
    /// 共用函式使用的核定明細 (即核定明細檔 tsbDecideDtl 的一列，fun08 直接交給 approved.Biz 寫入會計檔)
    /// </summary>
    [Serializable]
    public class tsbDecideDtlDTO : tsbDecideDtl
    {
    }
}
