namespace tsbApplyT.Interface.Service
{
    /// <summary>
    /// 提案主檔 Service 介面 (核定頁面注入，由 approved.Service.tsbApplyService 實作；沒有呼叫的成員)
    /// </summary>
    public interface ItsbApplyService
    {
    }
}
