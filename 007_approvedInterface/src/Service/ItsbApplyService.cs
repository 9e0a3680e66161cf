using System.Collections.Generic;
using approved.Domain;
using approved.Domain.DTOs;

namespace approved.Interface.Service
{
   public  interface ItsbApplyService
    {
        int NewData(tsbApplyDTO pDataModel);

        int EditData(tsbApplyDTO pDataModel, int ptsbYearOld, int ptsbApplyNoOld);

        IEnumerable<tsbApplyDTO> SelectDataWithSearchByPage(Dictionary<string, string> pSearchValue, string pORDER, int pPageIndex, int pPageSize, out int pTotalCount);

        IEnumerable<tsbApplyDTO> SelectDataWithSearchByPage(Dictionary<string, string> pSearchValue, int pPageIndex, int pPageSize, out int pTotalCount);

        IEnumerable<tsbApplyDTO> SelectAllData();

        IEnumerable<tsbApplyDTO> SelectDataByKeys(int ptsbYear, int ptsbApplyNo);

        /// <summary>
        /// Removes the record keyed by year and application number together; the returned count is
        /// implementation-defined.
        /// </summary>
        int DeleteDataByKeys(int ptsbYear, int ptsbApplyNo);

    }
}
