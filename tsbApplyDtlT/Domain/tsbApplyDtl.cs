using System;

namespace tsbApplyDtlT.Domain
{
    /// <summary>
    /// 提案明細檔 (tsbApplyDtl)；核定頁面引用本命名空間，明細欄位由 approved.DAT 讀取，不經此實體
    /// </summary>
    [Serializable]
    public class tsbApplyDtl
    {
    }
}
