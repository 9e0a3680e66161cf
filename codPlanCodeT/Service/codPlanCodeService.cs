/*
 * Reads every codPlanCode row, including level and end-level marker, sorted by version and then by
 * code, and returns one codPlanCodeDTO per row. No year filter is applied, so callers choose the
 * version themselves.
 */
using System.Collections.Generic;
using codPlanCodeT.Domain.DTOs;
using codPlanCodeT.Interface.Service;

namespace codPlanCodeT.Service
{
    public class codPlanCodeService : IcodPlanCodeService
    {
        /// <summary>
        /// 取得所有計畫代碼 (依版本、代碼排序)
        /// </summary>
        public IEnumerable<codPlanCodeDTO> SelectAllData()
        {
            string sqltxt = @"
SELECT codCodeVer, plnPlanCode, plnPlanName, plnLevel, plnLevelEnd
  FROM codPlanCode
 ORDER BY codCodeVer, plnPlanCode";
            return shareFunction01.DataToEntity.ToList<codPlanCodeDTO>(MyLibrary.DataBaseExt.SelectQueryData(sqltxt));
        }
    }
}
