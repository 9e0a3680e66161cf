/*
 * Declares a service for paged, filtered reads of tsbApplyDTO records and for deleting a record by
 * year and number.
 */
using System.Collections.Generic;
using approved.Domain;
using approved.Domain.DTOs;

namespace approved.Interface.Service
{
   public  interface ItsbApplyService
    {
        /// <summary>
        /// The total count comes back through the out parameter, separately from the returned page.
        /// </summary>
        IEnumerable<tsbApplyDTO> SelectDataWithSearchByPage(Dictionary<string, string> pSearchValue, string pORDER, int pPageIndex, int pPageSize, out int pTotalCount);

        int DeleteDataByKeys(int ptsbYear, int ptsbApplyNo);

    }
}
