// Stand-in for the organisation's Core.Interface: the data methods a repository offers its service.
using System.Collections.Generic;

namespace Core.Interface
{
    public interface IGenericRepository<T> where T : class
    {
        int InsertData(T pDataModel);

        IEnumerable<T> SelectData(T pDataModel);

        int UpdateData(T pDataModel);

        int DeleteData(T pDataModel);

        IEnumerable<T> SelectAnyData(string pSELECT, string pWHERE, string pORDER, T pDataModel);
    }
}
