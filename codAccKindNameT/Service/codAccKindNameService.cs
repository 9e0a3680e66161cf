/*
 * Reads every codAccKindName row, ordered by accKind, and turns each row into a codAccKindNameDTO.
 * There is no filter or cache, so every call runs the query again. The selected column names equal
 * the DTO property names.
 */
using System.Collections.Generic;
using codAccKindNameT.Domain.DTOs;
using codAccKindNameT.Interface.Service;

namespace codAccKindNameT.Service
{
    public class codAccKindNameService : IcodAccKindNameService
    {
        /// <summary>
        /// 取得所有收支別代碼 (codAccKindName)
        /// </summary>
        public IEnumerable<codAccKindNameDTO> SelectAllData()
        {
            string sqltxt = @"
SELECT accKind, accKindName
  FROM codAccKindName
 ORDER BY accKind";
            return shareFunction01.DataToEntity.ToList<codAccKindNameDTO>(MyLibrary.DataBaseExt.SelectQueryData(sqltxt));
        }
    }
}
