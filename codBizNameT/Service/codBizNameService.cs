/*
 * Reads every codBizName row, sorted by version and then by code, and returns one codBizNameDTO
 * per row. All versions are returned together, so a caller that wants one year must filter by
 * codCodeVer itself.
 */
using System.Collections.Generic;
using codBizNameT.Domain.DTOs;
using codBizNameT.Interface.Service;

namespace codBizNameT.Service
{
    public class codBizNameService : IcodBizNameService
    {
        /// <summary>
        /// 取得所有業務計畫代碼 (codBizName)
        /// </summary>
        public IEnumerable<codBizNameDTO> SelectAllData()
        {
            string sqltxt = @"
SELECT codCodeVer, BizCode, BizName
  FROM codBizName
 ORDER BY codCodeVer, BizCode";
            return shareFunction01.DataToEntity.ToList<codBizNameDTO>(MyLibrary.DataBaseExt.SelectQueryData(sqltxt));
        }
    }
}
