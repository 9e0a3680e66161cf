/*
 * Inserts decide detail rows one statement per item, building the column list and parameters by
 * reflection over tsbDecideDtlDTO's properties once for the type.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using MyLibrary;
using tsbDecideDtlT.Domain.DTOs;
using tsbDecideDtlT.Interface.Service;

namespace tsbDecideDtlT.Service
{
    /// <summary>
    /// 核定明細檔 Service (資料表 tsbDecideDtl)
    /// </summary>
    public class tsbDecideDtlService : ItsbDecideDtlService
    {
        // 資料表欄位 = DTO 屬性
        private static readonly PropertyInfo[] Columns = typeof(tsbDecideDtlDTO).GetProperties();

        /// <summary>
        /// 新增各筆明細
        /// </summary>
        public void NewData(IEnumerable<tsbDecideDtlDTO> pDataModels)
        {
            // Column and parameter names come from the same array, so properties tsbYear,
            // tsbApplyNo give INSERT INTO tsbDecideDtl (tsbYear, tsbApplyNo, ...) VALUES
            // (@tsbYear, @tsbApplyNo, ...).
            string sqltxt = "INSERT INTO tsbDecideDtl (" + string.Join(", ", Columns.Select(p => p.Name))
                + ") VALUES (@" + string.Join(", @", Columns.Select(p => p.Name)) + ")";
            // Null property values are sent as DBNull; an empty sequence runs no statement.
            foreach (tsbDecideDtlDTO item in pDataModels)
                DataBaseExt.SelectQueryData(sqltxt, Columns.Select(p => new SqlParameter("@" + p.Name, p.GetValue(item, null) ?? DBNull.Value)).ToArray());
        }
    }
}
