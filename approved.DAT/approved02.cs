/*
 * Reads every payee together with its property, role, city area, city and group lookup rows as one
 * DataTable. It sends a single parameterless SELECT through DataBaseExt.SelectQueryData. It keeps
 * no state, so there is no call order to follow.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MyLibrary;


namespace approved.DAT
{
    /// <summary>
    /// Has no fields, so an instance can be created and discarded for each call.
    /// </summary>
    public class approved02
    {



        #region getPayeeALLData 回傳數個請購單的內容
        /// <summary>
        /// getPayeeALLData 回傳數個請購單的內容
        /// </summary>
        public System.Data.DataTable getPayeeALLData()

        {
            String tmpQuery = "";


            // Every join is a LEFT JOIN, so a payee with no matching lookup row still appears,
            // with that lookup's columns null. The city (G) is joined through the city area (F),
            // so an unmatched area also nulls the city columns even when A.tsbCityID is set. A
            // payee in two groups comes back as two rows, because DISTINCT only drops rows that
            // are identical in every column. Each column carries its table letter as a prefix,
            // which keeps same-named columns such as CreateDate and StopFlag apart in the
            // DataTable.
            tmpQuery = "\r\nSELECT   DISTINCT\r\nA.tsbPayeeNo AS AtsbPayeeNo,\r\nA.tsbYear AS AtsbYear,\r\n\r\n--國建疾管修改  \r\n-- 2015.09.24 改回單Key ,國建跟疾管都只有受輔助單位因此不需要區分\r\n--(CASE WHEN  ISNULL(A.tsbPayeeKind, 0)='1'  THEN A.tsbPayeeName+'(受補助單位)'\r\n--   WHEN   ISNULL(A.tsbPayeeKind, 0)='2'  THEN A.tsbPayeeName+'(承轉單位)'\r\n--  WHEN   ISNULL(A.tsbPayeeKind, 0)='3'  THEN A.tsbPayeeName+'(一般廠商)'\r\n-- ELSE   A.tsbPayeeName END ) as AtsbPayeeName ,\r\n\r\n\r\nA.tsbPayeeName AS AtsbPayeeName,\r\nA.tsbPayeeRoleNo AS AtsbPayeeRoleNo,\r\nA.tsbPayeePropertyNo AS AtsbPayeePropertyNo,\r\nA.tsbCityID AS AtsbCityID,\r\nA.tsbCityAreaNo AS AtsbCityAreaNo,\r\nA.tsbPayeeKind AS AtsbPayeeKind,\r\nA.CreateDate AS ACreateDate,\r\nA.StopFlag AS AStopFlag,\r\nA.StopDate AS AStopDate,\r\n--A.IsTransfer AS AIsTransfer, 國建疾管移除\r\n--A.IsInterest AS AIsInterest,\r\nD.tsbPayeePropertyNo AS DtsbPayeePropertyNo,\r\nD.tsbPayeePropertyName AS DtsbPayeePropertyName,\r\nD.CreateDate AS DCreateDate,\r\nD.StopFlag AS DStopFlag,\r\nD.StopDate AS DStopDate,\r\nE.tsbPayeeRoleNo AS EtsbPayeeRoleNo,\r\nE.tsbPayeeRoleName AS EtsbPayeeRoleName,\r\nE.CreateDate AS ECreateDate,\r\nE.StopFlag AS EStopFlag,\r\nE.StopDate AS EStopDate,\r\nH.tsbPayeeNo AS HtsbPayeeNo,\r\nH.tsbPayeeGroupNo AS HtsbPayeeGroupNo,\r\nI.tsbPayeeGroupNo AS ItsbPayeeGroupNo,\r\nI.tsbPayeeGroupName AS ItsbPayeeGroupName,\r\nI.CreateDate AS ICreateDate,\r\nI.StopFlag AS IStopFlag,\r\nI.StopDate AS IStopDate,\r\nF.tsbCityID   AS  FtsbCityID,  \r\nF.tsbCityAreaNo  AS  FtsbCityAreaNo,\r\nF.tsbCityAreaName  AS  FtsbCityAreaName,\r\nF.CreateDate  AS  FCreateDate,\r\nF.StopFlag  AS  FStopFlag,\r\nF.StopDate  AS  FStopDate,\r\nG.tsbCityID  AS GtsbCityID,\r\nG.tsbCityName  AS  GtsbCityName,\r\nG.CreateDate   AS  GCreateDate,\r\nG.StopFlag  AS  GStopFlag,\r\nG.StopDate   AS  GStopDate,\r\nG.tsbOrderNo  AS  GtsbOrderNo\r\nFROM\r\ndbo.tsbPayee AS A  \r\n    LEFT JOIN\r\ndbo.tsbPayeeProperty AS D  on  A.tsbPayeePropertyNo = D.tsbPayeePropertyNo  \r\n    LEFT JOIN\r\ndbo.tsbPayeeRole AS E on  A.tsbPayeeRoleNo = E.tsbPayeeRoleNo  \r\n    LEFT JOIN\r\ndbo.tsbCityArea AS F on   A.tsbCityID = F.tsbCityID     AND  A.tsbCityAreaNo=F.tsbCityAreaNo\r\n    LEFT JOIN\r\ndbo.tsbCity AS G  on F.tsbCityID = G.tsbCityID\r\n LEFT JOIN\r\ndbo.tsbPayeeGroupData AS H on A.tsbPayeeNo = H.tsbPayeeNo\r\n LEFT JOIN\r\ndbo.tsbPayeeGroupName AS I on  H.tsbPayeeGroupNo = I.tsbPayeeGroupNo\r\n\r\n ";

            // The query has no placeholders, so an empty parameter array is passed.
            return DataBaseExt.SelectQueryData(tmpQuery, new SqlParameter[0]);
        }



        #endregion
    }
}
