/*
 * Runs one fixed, parameterless SELECT on tsbPayeeRole and passes its result to
 * shareFunction01.DataToEntity.ToList to build the role DTOs.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using MyLibrary;
using tsbPayeeRoleT.Domain.DTOs;
using tsbPayeeRoleT.Interface.Service;

namespace tsbPayeeRoleT.Service
{
    public class tsbPayeeRoleService : ItsbPayeeRoleService
    {
        /// <summary>
        /// 取得全部對象類別
        /// </summary>
        public IEnumerable<tsbPayeeRoleDTO> SelectAllData()
        {
            // Selected column names match the DTO properties, and rows are sorted by role number.
            return shareFunction01.DataToEntity.ToList<tsbPayeeRoleDTO>(DataBaseExt.SelectQueryData("SELECT tsbPayeeRoleNo, tsbPayeeRoleName FROM tsbPayeeRole ORDER BY tsbPayeeRoleNo", new SqlParameter[0]));
        }
    }
}
