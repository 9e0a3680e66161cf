/*
 * Contract for inserting a batch of decide detail rows.
 */
using System.Collections.Generic;
using tsbDecideDtlT.Domain.DTOs;

namespace tsbDecideDtlT.Interface.Service
{
    /// <summary>
    /// 核定明細檔 Service 介面
    /// </summary>
    public interface ItsbDecideDtlService
    {
        void NewData(IEnumerable<tsbDecideDtlDTO> pDataModels);
    }
}
