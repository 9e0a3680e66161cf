/*
 * Reads every tsbPayee row, sorted by payee number, into tsbPayeeDTO objects through
 * shareFunction01.DataToEntity.ToList.
 */
using System.Collections.Generic;
using tsbPayeeT.Domain.DTOs;
using tsbPayeeT.Interface.Service;

namespace tsbPayeeT.Service
{
    public class tsbPayeeService : ItsbPayeeService
    {
        /// <summary>
        /// 取得所有受款人 (tsbPayee)
        /// </summary>
        public IEnumerable<tsbPayeeDTO> SelectAllData()
        {
            // Column names match the three tsbPayeeDTO properties.
            string sqltxt = @"
SELECT tsbPayeeNo, tsbPayeeName, tsbPayeeKind
  FROM tsbPayee
 ORDER BY tsbPayeeNo";
            // Called without a parameter array, since the query has no placeholders.
            return shareFunction01.DataToEntity.ToList<tsbPayeeDTO>(MyLibrary.DataBaseExt.SelectQueryData(sqltxt));
        }
    }
}
