using approved.Domain;

namespace approved.Interface.Service
{
   public  interface ItsbApplyService
    {
        /// <summary>
        /// Removes the record keyed by year and application number together; the returned count is
        /// implementation-defined.
        /// </summary>
        int DeleteDataByKeys(int ptsbYear, int ptsbApplyNo);

    }
}
