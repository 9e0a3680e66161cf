/*
 * Reads every city from tsbCity in one parameterless query and maps the rows to tsbCityDTO through
 * shareFunction01.DataToEntity.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using MyLibrary;
using tsbCityT.Domain.DTOs;
using tsbCityT.Interface.Service;

namespace tsbCityT.Service
{
    public class tsbCityService : ItsbCityService
    {
        /// <summary>
        /// 取得全部縣市，依排序序號
        /// </summary>
        public IEnumerable<tsbCityDTO> SelectAllData()
        {
            // Ties on tsbOrderNo fall back to tsbCityID, so the order is stable.
            return shareFunction01.DataToEntity.ToList<tsbCityDTO>(DataBaseExt.SelectQueryData("SELECT tsbCityID, tsbCityName FROM tsbCity ORDER BY tsbOrderNo, tsbCityID", new SqlParameter[0]));
        }
    }
}
