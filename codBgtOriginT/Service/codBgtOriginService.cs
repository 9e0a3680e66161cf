/*
 * Reads every codBgtOrigin row, ordered by orgCode, and returns one codBgtOriginDTO per row. There
 * is no filter or cache, so each call runs the query again. The selected columns match the DTO
 * property names.
 */
using System.Collections.Generic;
using codBgtOriginT.Domain.DTOs;
using codBgtOriginT.Interface.Service;

namespace codBgtOriginT.Service
{
    public class codBgtOriginService : IcodBgtOriginService
    {
        /// <summary>
        /// 取得所有預算來源別代碼 (codBgtOrigin)
        /// </summary>
        public IEnumerable<codBgtOriginDTO> SelectAllData()
        {
            string sqltxt = @"
SELECT orgCode, orgName
  FROM codBgtOrigin
 ORDER BY orgCode";
            return shareFunction01.DataToEntity.ToList<codBgtOriginDTO>(MyLibrary.DataBaseExt.SelectQueryData(sqltxt));
        }
    }
}
