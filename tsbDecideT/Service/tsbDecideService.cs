/*
 * Builds its SQL from tsbDecideDTO's property names. NewData inserts every property;
 * SelectDataByKeys and DeleteDataByKeys filter by the three-part key; EditData overwrites every
 * column of the row found by the old key, key columns included. Key arguments arrive as apply
 * number, year, decide number and are bound by parameter name.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using MyLibrary;
using tsbDecideT.Domain.DTOs;
using tsbDecideT.Interface.Service;

namespace tsbDecideT.Service
{
    /// <summary>
    /// 核定主檔 Service (資料表 tsbDecide)
    /// </summary>
    public class tsbDecideService : ItsbDecideService
    {
        // 資料表欄位 = DTO 屬性
        private static readonly string[] Columns = typeof(tsbDecideDTO).GetProperties().Select(p => p.Name).ToArray();

        private const string KeyWhere = " WHERE tsbYear = @OldYear AND tsbApplyNo = @OldApplyNo AND tsbDecideNo = @OldDecideNo";

        /// <summary>
        /// 新增
        /// </summary>
        public void NewData(tsbDecideDTO pDataModel)
        {
            // For properties tsbYear, tsbApplyNo this gives INSERT INTO tsbDecide (tsbYear,
            // tsbApplyNo, ...) VALUES (@tsbYear, @tsbApplyNo, ...).
            string sqltxt = "INSERT INTO tsbDecide (" + string.Join(", ", Columns) + ") VALUES (@" + string.Join(", @", Columns) + ")";
            DataBaseExt.SelectQueryData(sqltxt, Parameters(pDataModel).ToArray());
        }

        /// <summary>
        /// 依主鍵取資料
        /// </summary>
        public IEnumerable<tsbDecideDTO> SelectDataByKeys(int ptsbApplyNo, int ptsbYear, int ptsbDecideNo)
        {
            // SELECT * returns every column; DataToEntity maps them onto the DTO.
            return shareFunction01.DataToEntity.ToList<tsbDecideDTO>(
                DataBaseExt.SelectQueryData("SELECT * FROM tsbDecide" + KeyWhere, KeyParameters(ptsbApplyNo, ptsbYear, ptsbDecideNo)));
        }

        /// <summary>
        /// 更新 (以原主鍵找資料列，寫入全部欄位)
        /// </summary>
        public void EditData(tsbDecideDTO pDataModel, int ptsbApplyNoOld, int ptsbYearOld, int ptsbDecideNoOld)
        {
            // Every column is set, so a null property writes NULL instead of keeping the stored
            // value.
            string sqltxt = "UPDATE tsbDecide SET " + string.Join(", ", Columns.Select(c => c + " = @" + c)) + KeyWhere;
            // Column and key parameters share one array; their distinct names keep them apart.
            DataBaseExt.SelectQueryData(sqltxt, Parameters(pDataModel).Concat(KeyParameters(ptsbApplyNoOld, ptsbYearOld, ptsbDecideNoOld)).ToArray());
        }

        /// <summary>
        /// 依主鍵刪除
        /// </summary>
        public void DeleteDataByKeys(int ptsbApplyNo, int ptsbYear, int ptsbDecideNo)
        {
            DataBaseExt.SelectQueryData("DELETE FROM tsbDecide" + KeyWhere, KeyParameters(ptsbApplyNo, ptsbYear, ptsbDecideNo));
        }

        /// <summary>
        /// Reads the properties again instead of using Columns; parameters bind by name, so their
        /// order need not match the column list.
        /// </summary>
        private static IEnumerable<SqlParameter> Parameters(tsbDecideDTO pDataModel)
        {
            // Null values become DBNull.
            return typeof(tsbDecideDTO).GetProperties().Select(p => new SqlParameter("@" + p.Name, p.GetValue(pDataModel, null) ?? DBNull.Value));
        }

        private static SqlParameter[] KeyParameters(int ptsbApplyNo, int ptsbYear, int ptsbDecideNo)
        {
            // The arguments come apply number first while the array starts with the year; binding
            // is by name, so positions do not matter.
            return new[]
            {
                new SqlParameter("@OldYear", ptsbYear),
                new SqlParameter("@OldApplyNo", ptsbApplyNo),
                new SqlParameter("@OldDecideNo", ptsbDecideNo)
            };
        }
    }
}
