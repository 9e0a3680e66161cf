namespace tsbApplyDtlT.Interface.Service
{
    /// <summary>
    /// 提案明細檔 Service 介面 (核定頁面注入，提案明細由 approved.DAT 讀取，沒有呼叫的成員)
    /// </summary>
    public interface ItsbApplyDtlService
    {
    }
}
