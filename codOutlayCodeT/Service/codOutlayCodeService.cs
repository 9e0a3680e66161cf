/*
 * Reads every codOutlayCode row, sorted by version and then by code, and returns one
 * codOutlayCodeDTO per row. Every year's codes come back together, with no filter by year,
 * department or kind.
 */
using System.Collections.Generic;
using codOutlayCodeT.Domain.DTOs;
using codOutlayCodeT.Interface.Service;

namespace codOutlayCodeT.Service
{
    public class codOutlayCodeService : IcodOutlayCodeService
    {
        /// <summary>
        /// 取得所有用途別代碼 (依版本、代碼排序)
        /// </summary>
        public IEnumerable<codOutlayCodeDTO> SelectAllData()
        {
            string sqltxt = @"
SELECT codCodeVer, oulOutlayCode, oulOutlayName
  FROM codOutlayCode
 ORDER BY codCodeVer, oulOutlayCode";
            return shareFunction01.DataToEntity.ToList<codOutlayCodeDTO>(MyLibrary.DataBaseExt.SelectQueryData(sqltxt));
        }
    }
}
