/*
 * Reads every codDepartName row, ordered by dptCode, and returns one codDepartNameDTO per row.
 * There is no filter or cache, so each call runs the query again. The selected columns match the
 * DTO property names.
 */
using System.Collections.Generic;
using codDepartNameT.Domain.DTOs;
using codDepartNameT.Interface.Service;

namespace codDepartNameT.Service
{
    public class codDepartNameService : IcodDepartNameService
    {
        /// <summary>
        /// 取得所有單位 (依單位代碼排序)
        /// </summary>
        public IEnumerable<codDepartNameDTO> SelectAllData()
        {
            string sqltxt = @"
SELECT dptCode, dptName
  FROM codDepartName
 ORDER BY dptCode";
            return shareFunction01.DataToEntity.ToList<codDepartNameDTO>(MyLibrary.DataBaseExt.SelectQueryData(sqltxt));
        }
    }
}
