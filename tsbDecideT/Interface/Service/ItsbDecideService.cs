/*
 * Contract for inserting, reading, updating and deleting tsbDecide headers by their three-part
 * key.
 */
using System.Collections.Generic;
using tsbDecideT.Domain.DTOs;

namespace tsbDecideT.Interface.Service
{
    /// <summary>
    /// 核定主檔 Service 介面；鍵的順序為 (案號, 年度, 核定號)
    /// </summary>
    public interface ItsbDecideService
    {
        void NewData(tsbDecideDTO pDataModel);

        IEnumerable<tsbDecideDTO> SelectDataByKeys(int ptsbApplyNo, int ptsbYear, int ptsbDecideNo);

        /// <summary>
        /// The Old arguments locate the row, while the model's own key fields are written, so an
        /// edit can change the key.
        /// </summary>
        void EditData(tsbDecideDTO pDataModel, int ptsbApplyNoOld, int ptsbYearOld, int ptsbDecideNoOld);

        void DeleteDataByKeys(int ptsbApplyNo, int ptsbYear, int ptsbDecideNo);
    }
}
