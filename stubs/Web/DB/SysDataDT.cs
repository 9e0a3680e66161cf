// Stand-in for the organisation's menu data DB.SystemData.DAT.SysDataDT (reads the sysMenu table).
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace DB.SystemData.DAT
{
    public partial class SysDataDT
    {
        /// <summary>選單資料 (PK_MnuNo, mnuMode …)；查無選單時為空的清單</summary>
        public static SortedList GetMenuModeDT(string pMenuID)
        {
            SortedList ret = new SortedList();
            DataTable dt = MyLibrary.DataBaseExt.SelectQueryData("SELECT * FROM sysMenu WHERE PK_MnuNo = @MenuID",
                new SqlParameter[] { new SqlParameter("@MenuID", (object)pMenuID ?? System.DBNull.Value) });
            if (dt.Rows.Count > 0)
                foreach (DataColumn col in dt.Columns)
                    ret[col.ColumnName] = dt.Rows[0][col];
            return ret;
        }
    }
}
