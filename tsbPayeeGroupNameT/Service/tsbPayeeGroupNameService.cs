/*
 * Runs one fixed, parameterless SELECT and passes its result to
 * shareFunction01.DataToEntity.ToList to build the group DTO sequence.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using MyLibrary;
using tsbPayeeGroupNameT.Domain.DTOs;
using tsbPayeeGroupNameT.Interface.Service;

namespace tsbPayeeGroupNameT.Service
{
    public class tsbPayeeGroupNameService : ItsbPayeeGroupNameService
    {
        /// <summary>
        /// 取得全部對象群組
        /// </summary>
        public IEnumerable<tsbPayeeGroupNameDTO> SelectAllData()
        {
            // Selected column names match the DTO properties, and rows come back sorted by group
            // number.
            return shareFunction01.DataToEntity.ToList<tsbPayeeGroupNameDTO>(DataBaseExt.SelectQueryData("SELECT tsbPayeeGroupNo, tsbPayeeGroupName FROM tsbPayeeGroupName ORDER BY tsbPayeeGroupNo", new SqlParameter[0]));
        }
    }
}
