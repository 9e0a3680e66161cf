using tsbApplyDtlT.Interface.Service;

namespace tsbApplyDtlT.Service
{
    /// <summary>
    /// 提案明細檔 Service
    /// </summary>
    public class tsbApplyDtlService : ItsbApplyDtlService
    {
    }
}
