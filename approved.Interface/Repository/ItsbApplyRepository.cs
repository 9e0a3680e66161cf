using approved.Domain;
using Core.Interface;

namespace approved.Interface.Repository
{
    /// <summary>
    /// 核定專案檔 Repository 介面
    /// </summary>
    public interface ItsbApplyRepository : IGenericRepository<tsbApply>
    {
    }
}
