// Stand-in for the organisation's Core.Repository.GenericADORepository: runs the SQL a repository writes through the
// SQL Server stand-in, with parameters taken from the entity's properties by name.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Core.Domain;
using Core.Interface;
using Stubs;

namespace Core.Repository
{
    public abstract class GenericADORepository<T> : IGenericRepository<T>, IDisposable where T : class, new()
    {
        protected string ConnectionString { get; private set; }

        protected string ProviderName { get; private set; }

        protected GenericADORepository(string pConnectionString, string pProviderName)
        {
            ConnectionString = pConnectionString;
            ProviderName = pProviderName;
        }

        protected abstract string SelectSQL();

        protected abstract string SelectAnySQL(string pSELECT, string pWHERE, string pORDER);

        protected abstract string InsertSQL();

        protected abstract string DeleteSQL(string pWHERE);

        protected abstract string UpdateSQL(string pSET, string pWHERE);

        public virtual int InsertData(T pDataModel)
        {
            return SqlServerStandIn.Execute(InsertSQL(), Parameters(pDataModel), ConnectionString);
        }

        public virtual IEnumerable<T> SelectData(T pDataModel)
        {
            return EntityMapper.ToList<T>(SqlServerStandIn.Query(SelectSQL(), Parameters(pDataModel), ConnectionString));
        }

        public virtual int UpdateData(T pDataModel)
        {
            return SqlServerStandIn.Execute(UpdateSQL("", ""), Parameters(pDataModel), ConnectionString);
        }

        public virtual int DeleteData(T pDataModel)
        {
            return SqlServerStandIn.Execute(DeleteSQL(""), Parameters(pDataModel), ConnectionString);
        }

        public virtual IEnumerable<T> SelectAnyData(string pSELECT, string pWHERE, string pORDER, T pDataModel)
        {
            return EntityMapper.ToList<T>(SqlServerStandIn.Query(SelectAnySQL(pSELECT, pWHERE, pORDER), Parameters(pDataModel), ConnectionString));
        }

        private static SqlParameter[] Parameters(T pDataModel)
        {
            if (pDataModel == null)
                return new SqlParameter[0];
            return typeof(T).GetProperties()
                .Select(p => new SqlParameter("@" + p.Name, p.GetValue(pDataModel) ?? DBNull.Value))
                .ToArray();
        }

        public void Dispose()
        {
        }
    }
}
