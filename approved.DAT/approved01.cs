/*
 * Data access for approval cases. It reads application and decision records and deletes or updates
 * them, and it keeps the accounting tables actMain1, actMain2, actVisa1 and actVisa2 in line with
 * decision detail rows, directly in SQL. getSystemNo opens its own connection and transaction to
 * take the next number. Every other method builds a parameterised T-SQL batch and hands it to
 * MyLibrary.DataBaseExt.SelectQueryData, which supplies the connection. Nothing in the class is
 * shared between calls. Multi-statement batches rely on their internal order: child rows are
 * deleted before the tsbDecideDtl rows that locate them, and the decision row is updated before
 * its pass time is copied out.
 */
using System;
using System.Linq;
using System.Data;
using MyLibrary;
using ToolsFun;
using System.Data.SqlClient;
namespace approved.DAT
{
    /// <summary>
    /// approved01類別  
    /// </summary>
    public class approved01
    {
        /// <summary>
        /// Returns the next number for the given year from the actWay table (year column acwYear,
        /// number column acwNo), as produced by MsDbFun.GetDbTableYearInc under a dedicated
        /// transaction.
        /// </summary>
        public int getSystemNo(int tmpDefault_Year,string tmpConnectionTxt)
        {
            // This connection string is used only here; the other methods in this class take no
            // connection and rely on whatever SelectQueryData uses.
            SqlConnection SqlConn1 = new SqlConnection(tmpConnectionTxt);
            SqlTransaction Tran1 = null;
            SqlConn1.Open();     //連線
            // The transaction is opened before the helper call and passed to it by reference, so
            // the number it reads and advances is committed as one unit.
            Tran1 = SqlConn1.BeginTransaction(); //開始交易
            try
            {
                // The helper's result goes through ToString and int.Parse, so a value that is not
                // an integer string throws FormatException before any commit.
                int ReturntmpApplyNo = int.Parse(MsDbFun.GetDbTableYearInc("actWay", "acwYear", tmpDefault_Year, "acwNo", 1, false, ref SqlConn1, ref Tran1).ToString());
                // Commit is reached only on success; on any exception the transaction is never
                // committed and the number increment is not kept.
                Tran1.Commit();
                return ReturntmpApplyNo;
            }
            catch (Exception)
            {
                // Rethrows with the original stack trace; the finally block still closes the
                // connection.
                throw;
            }
            finally
            {
                // Runs on both the success path and the exception path, so the connection is
                // released either way.
                SqlConn1.Close(); //最後作一次關閉就可以了！！
            }      
        }
        /// <summary>
        /// 撈取修改或新增畫面所需檔案
        /// </summary>
        /// <param name="tmptsbYear">年度</param>
        /// <param name="tmptsbApplyNo">案號</param>
        /// <returns></returns>
        public DataTable getJoinData(int tmptsbYear, int tmptsbApplyNo
        )
        {
            #region "SQL語法"
            // Only applications with tsbPassFlag '1' are returned. The LEFT join gives one row per
            // matching tsbDecide row, or a single row with null decision columns when the
            // application has no decision yet. Decision columns that share a name with application
            // columns are aliased (DtsbPassFlag, DtsbMoney, DtsbMemo, BtsbWorkUnitNo,
            // BtsbWorkUserNo) so both survive in the DataTable.
            string sqltxt =@"
--//撈取修改或新增畫面所需檔案(modify頁)
--- 寫在 approved.DAT  getJoinData 方法  使用DTO 為  approved.Domain 的  tsbApplyDTO.cs
SELECT 
  A.tsbYear
, A.tsbApplyNo
, A.tsbTSBYear
, A.tsbTrustSubsidyName
--, A.tsbKindID
, A.tsbPlanCode
, A.tsbBgtYear
, A.tsbBgtMonth
, A.tsbBgtUnitNo
, A.tsbApplyWordNum
, A.tsbMarkDate
, A.tsbMarkUnitNo
, A.tsbMarkUserNo
, A.tsbWorkUnitNo
, A.tsbWorkUserNo
, A.tsbMoney
, A.tsbMemo
, A.tsbSubMemo
, A.tsbCreateDTime
, A.tsbCreateUser
, A.tsbModifyDTime
, A.tsbModifyUser
, A.tsbPassFlag
, A.tsbPassDTime
, A.tsbPassUser
, A.IsTransfer

,B.tsbDecideNo
,B.tsbPassFlag AS DtsbPassFlag
,B.tsbMoney as  DtsbMoney
,B.tsbDecideDate 
,B.tsbMemo as DtsbMemo
--,B.tsbPayeeKind
,B.tsbDecideFlag
,B.tsbWorkUnitNo as  BtsbWorkUnitNo
,B.tsbWorkUserNo as  BtsbWorkUserNo
--,B.tsbInterestMoney as BtsbInterestMoney


from  dbo.tsbApply as A
LEFT join  dbo.tsbDecide as B 
                     on A.tsbYear =B.tsbYear 
                     AND  A.tsbApplyNo =B.tsbApplyNo 
WHERE A.tsbPassFlag='1'      

   AND  A.tsbYear= @tsbYear
   AND  A.tsbApplyNo=@tsbApplyNo
 --  AND  B.tsbDecideNo=@tsbDecideNo";
            #endregion

            // The int arguments are inferred as SQL int parameters; the names must match the @
            // placeholders in the batch above.
            System.Data.SqlClient.SqlParameter[] sqlParameter1 ={
                        new  System.Data.SqlClient.SqlParameter("@tsbYear",     tmptsbYear),
                        new  System.Data.SqlClient.SqlParameter("@tsbApplyNo",     tmptsbApplyNo)       
                        };
           
            // Returns the result table as is; an empty table means no approved application exists
            // for that year and number.
            return MyLibrary.DataBaseExt.SelectQueryData(sqltxt, sqlParameter1);

        }
         /// <summary>
        /// 取核定明細表
        /// </summary>
        /// <param name="tmptsbYear">年度</param>
        /// <param name="tmptsbApplyNo">案號</param>
        /// <returns></returns>
        public DataTable getJoinDecideDtlData(int tmptsbYear, int tmptsbApplyNo
        )
        {
            #region "SQL語法"
            // Every column carries an A or B prefix so the two detail tables' same-named columns
            // stay distinct. Each apply detail line appears once per matching decision detail line
            // on year, number and sequence. It appears once with null B columns when none matches,
            // so a line with two decision details yields two rows.
            string sqltxt =@"
--//取核定明細表(modify頁)
--寫在approved.DAT 的  approved01.cs  getJoinDecideDtlData()，使用DTO為 approved.Domain 內 approvedModify01DTO.cs
SELECT 
 A.tsbYear           as      AtsbYear            
,A.tsbApplyNo        as      AtsbApplyNo         
,A.tsbApplySeq       as      AtsbApplySeq        
,A.tsbBgtYear        as      AtsbBgtYear         
,A.tsbBgtMonth       as      AtsbBgtMonth        
,A.tsbOutlayYear     as      AtsbOutlayYear      
,A.tsbOutlayCode     as      AtsbOutlayCode      
,A.tsbBgtSourceCode  as      AtsbBgtSourceCode   
,A.tsbAccKind        as      AtsbAccKind         
,A.tsbBizCode        as      AtsbBizCode         
,A.tsbMoney          as      AtsbMoney           
,A.tsbMemo           as      AtsbMemo            
,A.tsbPlanCode       as      AtsbPlanCode      
,A.tsbBgtDepCode     as      AtsbBgtDepCode  --新增

, B.tsbYear            as          BtsbYear          
, B.tsbApplyNo         as          BtsbApplyNo       
, B.tsbApplySeq        as          BtsbApplySeq      
, B.tsbDecideNo        as          BtsbDecideNo      
, B.tsbDecideSeq       as          BtsbDecideSeq     
, B.tsbBgtKind         as          BtsbBgtKind       
, B.tsbBgtYear         as          BtsbBgtYear       
, B.tsbBgtMonth        as          BtsbBgtMonth    
, B.tsbPayeeKind         as        BtsbPayeeKind   --新增
, B.tsbPayeeNo         as          BtsbPayeeNo       
, B.tsbPayeeName       as          BtsbPayeeName     
, B.tsbOutlayYear      as          BtsbOutlayYear    
, B.tsbOutlayCode      as          BtsbOutlayCode    
, B.tsbBgtSourceCode   as          BtsbBgtSourceCode 
, B.tsbAccKind         as          BtsbAccKind       
, B.tsbBizCode         as          BtsbBizCode       
, B.tsbMoney           as          BtsbMoney         
, B.tsbMoney1          as          BtsbMoney1    
, B.tsbMoneyTotal          as          BtsbMoneyTotal    
, B.tsbMemo            as          BtsbMemo        
, B.tsbContractDTime   as          BtsbContractDTime  
, B.tsbPlanCode        as          BtsbPlanCode      
, B.tsbBgtDepCode      as          BtsbBgtDepCode
, B.tsbHostName        as          BtsbHostName
, B.tsbCaseKind        as          BtsbCaseKind
, B.tsbContractMoney   as          BtsbContractMoney
, B.inspect            as          Binspect
, B.acmNo1             as          BacmNo1

FROM tsbApplyDtl A

left JOIN tsbDecideDtl  B

 
on  A.tsbYear = B.tsbYear  
AND  A.tsbApplyNo =B.tsbApplyNo
AND A.tsbApplySeq =B.tsbApplySeq

WHERE  
         A.tsbYear=@tsbYear
   AND   A.tsbApplyNo =@tsbApplyNo ";
            #endregion

            // Same two-key parameter set as getJoinData; the sequence is not filtered, so all
            // lines of the application are returned.
            System.Data.SqlClient.SqlParameter[] sqlParameter1 ={
                        new  System.Data.SqlClient.SqlParameter("@tsbYear",     tmptsbYear),
                        new  System.Data.SqlClient.SqlParameter("@tsbApplyNo",     tmptsbApplyNo)       
                        };
           
            return MyLibrary.DataBaseExt.SelectQueryData(sqltxt, sqlParameter1);

        }
        /// <summary>
        /// 取核定明細表  主表系統編號  抓  FK
        /// </summary>
        /// <param name="tmptsbYear">年度</param>
        /// <param name="tmptsbApplyNo">案號</param>
        /// <param name="tmptsbApplySeq">項次</param>
        /// <returns></returns>
        public DataTable gettsbapplyDtlData(int tmptsbYear, int tmptsbApplyNo, int tmptsbApplySeq
        )
        {
            #region "SQL語法"
            // SELECT * returns every column of tsbApplyDtl for the rows matching all three keys.
            // Adding a column to that table therefore changes the shape of this result.
            string sqltxt =@"
SELECT * 
-- A.tsbYear            
--,A.tsbApplyNo         
--,A.tsbApplySeq        
--,A.tsbBgtYear         
--,A.tsbBgtMonth        
--,A.tsbOutlayYear      
--,A.tsbOutlayCode      
--,A.tsbBgtSourceCode   
--,A.tsbAccKind         
--,A.tsbBizCode         
--,A.tsbMoney           
--,A.tsbMemo            
--,A.tsbPlanCode      

FROM tsbApplyDtl A

WHERE  
         A.tsbYear=@tsbYear
   AND   A.tsbApplyNo =@tsbApplyNo
   AND   A.tsbApplySeq=@tsbApplySeq ";
            #endregion

            // All three values are required; the sequence narrows the result to the single line
            // addressed by year, number and sequence.
            System.Data.SqlClient.SqlParameter[] sqlParameter1 ={
                        new  System.Data.SqlClient.SqlParameter("@tsbYear",     tmptsbYear),
                        new  System.Data.SqlClient.SqlParameter("@tsbApplyNo",     tmptsbApplyNo) ,
                        new  System.Data.SqlClient.SqlParameter("@tsbApplySeq",     tmptsbApplySeq)      
                        };
           

            return MyLibrary.DataBaseExt.SelectQueryData(sqltxt, sqlParameter1);

        }  
        /// <summary>
        /// 刪除決標明細檔
        /// </summary>
        /// <param name="tmptsbYear">年度</param>
        /// <param name="tmptsbApplyNo">案號</param>
        public void Del_tsbDecideDtl(int tmptsbYear, int tmptsbApplyNo
        )
        {
            #region "SQL語法"
            // Removes every decision detail row of the application across all decision numbers and
            // sequences. It touches no other table.
            string sqltxt =@"
DELETE FROM  tsbDecideDtl

WHERE tsbYear=@tsbYear

AND  tsbApplyNo=@tsbApplyNo ";
            #endregion

            System.Data.SqlClient.SqlParameter[] sqlParameter1 ={
                        new  System.Data.SqlClient.SqlParameter("@tsbYear",     tmptsbYear),
                        new  System.Data.SqlClient.SqlParameter("@tsbApplyNo",     tmptsbApplyNo)       
                        
                       
                        
                        
                        };
           

             // The delete runs through the query helper, and the returned table is discarded.
             MyLibrary.DataBaseExt.SelectQueryData(sqltxt, sqlParameter1);
          

        }
        /// <summary>
        /// 刪除決標明細檔 + 刪除其他子檔 (沒有觸發器)
        /// </summary>
        /// <param name="tmptsbYear">年度</param>
        /// <param name="tmptsbApplyNo">案號</param>
        public void Del_tsbDecideDtl_NoTrigger(int tmptsbYear, int tmptsbApplyNo
        )
        {
            #region "SQL語法"
            // Deletion runs in a fixed order. actMain2, actVisa2, actMain1 and actVisa1 rows are
            // found by joining tsbDecideDtl, so they must go before tsbDecideDtl itself is deleted
            // in the last statement. Reversing the order would leave those joins empty and the
            // child rows in place. The four child deletes apply only when the application's
            // tsbKindNum is 'Case'; the final tsbDecideDtl delete applies regardless of kind.
            string sqltxt =@"



--刪除決標主檔
Delete AM2
From       dbo.actMain2 as AM2   join  tsbDecideDtl as D ON
AM2.acmYear = D.tsbYear
AND AM2.acmNo =  D.tsbApplyNo
AND AM2.acmNo1 =  D.tsbDecideSeq
AND AM2.acmNo2=   D.tsbDecideSeq
--
join  tsbApply as AP on  AP.tsbYear = D.tsbYear
AND  AP.tsbApplyNo = D.tsbApplyNo
where AP.tsbKindNum ='Case'
AND  D.tsbYear=@tsbYear
AND  D.tsbApplyNo=@tsbApplyNo;


--刪除結標明細檔
Delete AV2
From   dbo.actVisa2   as AV2    join  tsbDecideDtl as D ON

AV2. acmYear =  D.tsbYear
AND AV2. acmNo =  D.tsbApplyNo
AND AV2. acvNo=   D.tsbApplySeq
AND AV2.  acmNo1= D.tsbDecideSeq
AND AV2. acvNo1=  1
AND AV2. acmNo2=D.tsbDecideSeq
AND AV2. acvNo2= 1
join  tsbApply as AP on  AP.tsbYear = D.tsbYear
AND  AP.tsbApplyNo = D.tsbApplyNo
where AP.tsbKindNum ='Case'
AND  D.tsbYear=@tsbYear
AND  D.tsbApplyNo=@tsbApplyNo;



--刪除再簽主檔
Delete AM1
From       dbo.actMain1 as AM1    join  tsbDecideDtl as D ON
AM1.acmYear = D.tsbYear
AND AM1.acmNo =  D.tsbApplyNo
AND AM1.acmNo1 =   D.tsbDecideSeq
join  tsbApply as AP on  AP.tsbYear = D.tsbYear
AND  AP.tsbApplyNo = D.tsbApplyNo
where AP.tsbKindNum ='Case'
AND  D.tsbYear=@tsbYear
AND  D.tsbApplyNo=@tsbApplyNo;



--刪除再簽明細檔
Delete AV1
From   dbo.actVisa1   as AV1   join  tsbDecideDtl as D ON
AV1. acmYear =  D.tsbYear
AND AV1. acmNo =  D.tsbApplyNo
AND AV1. acvNo=   D.tsbApplySeq
AND AV1.  acmNo1=  D.tsbDecideSeq
AND AV1. acvNo1=  1
join  tsbApply as AP on  AP.tsbYear = D.tsbYear
AND  AP.tsbApplyNo = D.tsbApplyNo
where AP.tsbKindNum ='Case'
AND  D.tsbYear=@tsbYear
AND  D.tsbApplyNo=@tsbApplyNo;



--刪除核定明細檔
DELETE FROM  tsbDecideDtl
WHERE tsbYear=@tsbYear
AND  tsbApplyNo=@tsbApplyNo ";
            #endregion

            // The same year and number parameters serve all five statements in the batch.
            System.Data.SqlClient.SqlParameter[] sqlParameter1 ={
                        new  System.Data.SqlClient.SqlParameter("@tsbYear",     tmptsbYear),
                        new  System.Data.SqlClient.SqlParameter("@tsbApplyNo",     tmptsbApplyNo)       
                        
                       
                        
                        
                        };
           

             // The whole batch goes to the database in one call; the return value is ignored.
             MyLibrary.DataBaseExt.SelectQueryData(sqltxt, sqlParameter1);
          

        }
        /// <summary>
        /// 更新核定子檔審核結果
        /// </summary>
        /// <param name="tmptsbYear">年度</param>
        /// <param name="tmptsbApplyNo">案號</param>
        /// <param name="tmptsbDecideNo">次數</param>
        /// <param name="tsbPassFlag">審核結果</param>
        /// <param name="tmptsbPassUser">審核人員</param>
        public void Update_Decide_tsbPassFlag(int tmptsbYear, int tmptsbApplyNo, int tmptsbDecideNo,
            string tsbPassFlag, string tmptsbPassUser
        )
        {
            #region "SQL語法"
            // Targets one decision, identified by year, number and decision number. A repeated
            // review keeps the first pass time, while the pass user, modify time and modify user
            // are overwritten on every call. If no row matches, nothing changes and no error is
            // raised.
            string sqltxt =@"
   UPDATE tsbDecide SET 
  tsbPassFlag=@tsbPassFlag

   --第一次為空值，就塞時間，如果有值就略過
, tsbPassDTime =  CASE   WHEN  ISNULL(tsbPassDTime,'') = ''  THEN GETDATE() ELSE  tsbPassDTime  END 
, tsbPassUser= @tsbPassUser

, tsbModifyDTime = GETDATE()  --修改時間
, tsbModifyuser = @tsbPassUser  --修改者


WHERE 
    tsbYear=@tsbYear
AND tsbApplyNo= @tsbApplyNo
AND tsbDecideNo=@tsbDecideNo ";
            #endregion

            // The reviewer value is bound once and used twice, as the pass user and the modify
            // user.
            System.Data.SqlClient.SqlParameter[] sqlParameter1 ={
                        new  System.Data.SqlClient.SqlParameter("@tsbYear",     tmptsbYear),
                        new  System.Data.SqlClient.SqlParameter("@tsbApplyNo",     tmptsbApplyNo),
                        new  System.Data.SqlClient.SqlParameter("@tsbDecideNo",     tmptsbDecideNo),
                        new  System.Data.SqlClient.SqlParameter("@tsbPassFlag",     tsbPassFlag),
                        new  System.Data.SqlClient.SqlParameter("@tsbPassUser",     tmptsbPassUser)
                        
                       
                        
                        
                        };
           

             // The update result is not read, so a caller cannot tell from this method whether a
             // row was changed.
             MyLibrary.DataBaseExt.SelectQueryData(sqltxt, sqlParameter1);
          

        }
        /// <summary>
        /// 更新核定子檔審核結果 + 3個子檔(沒有觸發器)
        /// </summary>
        /// <param name="tmptsbYear">年度</param>
        /// <param name="tmptsbApplyNo">案號</param>
        /// <param name="tmptsbDecideNo">次數</param>
        /// <param name="tsbPassFlag">審核結果</param>
        /// <param name="tmptsbPassUser">審核人員</param>
        public void Update_Decide_tsbPassFlag_NoTrigger(int tmptsbYear, int tmptsbApplyNo, int tmptsbDecideNo,
            string tsbPassFlag, string tmptsbPassUser
        )
        {
            #region "SQL語法"
            // The batch first updates tsbDecide, then reads tsbPassDTime back into
            // @tmpResultDTime. The accounting tables therefore receive the pass time that is
            // actually stored: the earlier time on a repeat review, or the time captured at the
            // top of the batch on a first review. The date fields are that time truncated to
            // midnight through style 111 text, so a review stored at 14:35 gives a date of 00:00
            // the same day. actMain2 rows are matched with acmNo1 = 0 and acmNo2 in the decision's
            // tsbDecideSeq values. actMain1 rows are matched with acmNo1 in those same values.
            string sqltxt =@"

declare  @tsbPassDTime datetime;
set @tsbPassDTime = GETDATE();

   UPDATE tsbDecide SET 
  tsbPassFlag=@tsbPassFlag

   --第一次為空值，就塞時間，如果有值就略過
, tsbPassDTime =  CASE   WHEN  ISNULL(tsbPassDTime,'') = ''  THEN @tsbPassDTime ELSE  tsbPassDTime  END 
, tsbPassUser= @tsbPassUser

, tsbModifyDTime = GETDATE()  --修改時間
, tsbModifyuser = @tsbPassUser  --修改者


WHERE 
    tsbYear=@tsbYear
AND tsbApplyNo= @tsbApplyNo
AND tsbDecideNo=@tsbDecideNo;


--
declare  @tmpResultDTime datetime;
set @tmpResultDTime =  (select  tsbPassDTime  From tsbDecide
             WHERE 
    tsbYear=@tsbYear
AND tsbApplyNo= @tsbApplyNo
AND tsbDecideNo=@tsbDecideNo);
  



 --修改決標主檔
	 Update  dbo.actMain2  set  
 acmPassFlag         = @tsbPassFlag
,acmPassDate         = CONVERT( DATETIME, CONVERT(VARCHAR (10), @tmpResultDTime, 111), 111 )
,acmPassDTime        = @tmpResultDTime
,acmPassUser         = @tsbPassUser
,acmUnitPassFlag     = @tsbPassFlag
,acmUnitPassDate     = CONVERT( DATETIME, CONVERT(VARCHAR (10), @tmpResultDTime, 111), 111 )  -- T.tsbPassDTime
,acmUnitPassDTime    = @tmpResultDTime
,acmUnitPassUser     = @tsbPassUser
 
	   	   
	   where   1 = 1
	      AND  dbo.actMain2.acmYear =@tsbyear
		  AND  dbo.actMain2.acmNo = @tsbApplyNo
		  AND  dbo.actMain2.acmNo1 = 0
			--AND  dbo.actMain2.acpPayYear = T.tsbPrePayYear
		  AND  dbo.actMain2.acmNo2 in 
			             (
							   select D.tsbDecideSeq from tsbDecideDtl  D where
							   1=1
							   AND D.tsbYear = @tsbYear
							   AND D.tsbApplyNo = @tsbApplyNo
							   AND D.tsbDecideNo =@tsbDecideNo
			             )

--修改再簽主檔
Update  dbo.actMain1  set
acmPassFlag          =@tsbPassFlag
,acmPassDate         =CONVERT( DATETIME, CONVERT(VARCHAR (10), @tmpResultDTime, 111), 111 )
,acmPassDTime        =@tmpResultDTime
,acmPassUser         = @tsbPassUser
,acmUnitPassFlag     = @tsbPassFlag
,acmUnitPassDate     = CONVERT( DATETIME, CONVERT(VARCHAR (10), @tmpResultDTime, 111), 111 )  -- T.tsbPassDTime
,acmUnitPassDTime    = @tmpResultDTime
,acmUnitPassUser     = @tsbPassUser


where   1 = 1
AND  dbo.actMain1.acmYear =@tsbyear
AND  dbo.actMain1.acmNo = @tsbApplyNo
--AND  dbo.actMain1.acmNo1 = 0
--AND  dbo.actMain2.acpPayYear = T.tsbPrePayYear
AND  dbo.actMain1.acmNo1 in
(
select D.tsbDecideSeq from tsbDecideDtl  D where
1=1
AND D.tsbYear = @tsbYear
AND D.tsbApplyNo = @tsbApplyNo
AND D.tsbDecideNo =@tsbDecideNo
)

";
            #endregion

            // Five parameters feed every statement in the batch; @tsbDecideNo also limits which
            // tsbDecideDtl sequences are used to pick accounting rows.
            System.Data.SqlClient.SqlParameter[] sqlParameter1 ={
                        new  System.Data.SqlClient.SqlParameter("@tsbYear",     tmptsbYear),
                        new  System.Data.SqlClient.SqlParameter("@tsbApplyNo",     tmptsbApplyNo),
                        new  System.Data.SqlClient.SqlParameter("@tsbDecideNo",     tmptsbDecideNo),
                        new  System.Data.SqlClient.SqlParameter("@tsbPassFlag",     tsbPassFlag),
                        new  System.Data.SqlClient.SqlParameter("@tsbPassUser",     tmptsbPassUser)
                        
                       
                        
                        
                        };
           

             // The whole batch goes to the database in one call; the return value is ignored.
             MyLibrary.DataBaseExt.SelectQueryData(sqltxt, sqlParameter1);
          

        }
        /// <summary>
        /// 更新核定子檔審核結果 + 3個子檔(沒有觸發器).for2017.06  審核金額未為0不影響
        /// </summary>
        /// <param name="tmptsbYear">年度</param>
        /// <param name="tmptsbApplyNo">案號</param>
        /// <param name="tmptsbDecideNo">次數</param>
        /// <param name="tsbPassFlag">審核結果</param>
        /// <param name="tmptsbPassUser">審核人員</param>
        public void Update_Decide_tsbPassFlag_fortsbDecideFlag(int tmptsbYear, int tmptsbApplyNo, int tmptsbDecideNo,
            string tsbPassFlag, string tmptsbPassUser
        )
        {
            #region "SQL語法"
            // Acts only when the decision's tsbDecideFlag is '1'; a null flag counts as '0'. If no
            // decision row exists, the variable stays null, the IF fails and nothing is changed.
            // When it acts, the current tsbDecide row is copied into a table variable. Its pass
            // flag, time and user are written to every actMain2 and actMain1 row with the same
            // year and acmNo, with no narrowing by sequence. tsbDecide itself is not updated here,
            // so any new pass result must already be stored there before this runs for it to be
            // copied.
            string sqltxt =@"
   declare @tsbDecideFlag varchar(1)
set  @tsbDecideFlag = (select  top 1 ISNULL(tsbDecideFlag,'0')
                    from  
					tsbDecide where
tsbYear=@tsbYear
AND tsbApplyNo= @tsbApplyNo
AND tsbDecideNo=@tsbDecideNo
)

IF ( @tsbDecideFlag='1' ) 
BEGIN
declare   @TempTable  table  (
     [tsbYear] [smallint] NOT NULL,
	[tsbApplyNo] [int] NOT NULL,
	[tsbDecideNo] [int] NOT NULL,
	[tsbDecideDate] [datetime] NULL,
	[tsbMarkUnitNo] [varchar](6) NULL,
	[tsbMarkUserNo] [nvarchar](10) NULL,
	[tsbWorkUnitNo] [varchar](6) NULL,
	[tsbWorkUserNo] [nvarchar](10) NULL,
	[tsbMoney] [money] NULL,
	[tsbMemo] [nvarchar](255) NULL,
	[tsbSubMemo] [nvarchar](255) NULL,
	[tsbCreateDTime] [datetime] NULL,
	[tsbCreateUser] [nvarchar](20) NULL,
	[tsbModifyDTime] [datetime] NULL,
	[tsbModifyUser] [nvarchar](20) NULL,
	[tsbPassFlag] [varchar](1) NULL,
	[tsbPassDTime] [datetime] NULL,
	[tsbPassUser] [nvarchar](20) NULL,
	[tsbDecideFlag] [varchar](1) NULL
);

 INSERT  INTO @TempTable 
 SELECT TOP 1 
 
      [tsbYear]
      ,[tsbApplyNo]
      ,[tsbDecideNo]
      ,[tsbDecideDate]
      ,[tsbMarkUnitNo]
      ,[tsbMarkUserNo]
      ,[tsbWorkUnitNo]
      ,[tsbWorkUserNo]
      ,[tsbMoney]
      ,[tsbMemo]
      ,[tsbSubMemo]
      ,[tsbCreateDTime]
      ,[tsbCreateUser]
      ,[tsbModifyDTime]
      ,[tsbModifyUser]
      ,[tsbPassFlag]
      ,[tsbPassDTime]
      ,[tsbPassUser]
      ,[tsbDecideFlag]
 
 
 FROM  tsbDecide  
 where
    tsbYear=@tsbYear
AND tsbApplyNo= @tsbApplyNo
AND tsbDecideNo= @tsbDecideNo     
--------------------------------------actMain2
   Update  dbo.actMain2  set  
 acmPassFlag         =T.tsbPassFlag
,acmPassDate         =CONVERT( DATETIME, CONVERT(VARCHAR (10), T.tsbPassDTime, 111), 111 )  -- T.tsbPassDTime
,acmPassDTime        =T.tsbPassDTime
,acmPassUser         =T.tsbPassUser
,acmUnitPassFlag     =T.tsbPassFlag
,acmUnitPassDate     =CONVERT( DATETIME, CONVERT(VARCHAR (10), T.tsbPassDTime, 111), 111 )  -- T.tsbPassDTime
,acmUnitPassDTime    =T.tsbPassDTime
,acmUnitPassUser     =T.tsbPassUser
 
	   From   @TempTable   T 
	   where   1 = 1
	        AND  dbo.actMain2.acmYear =T.tsbyear
		    AND  dbo.actMain2.acmNo = T.tsbApplyNo
			--AND  dbo.actMain2.acmNo1 in -
			--             (
			--				   select D.tsbDecideSeq from tsbDecideDtl  D where
			--				   1=1
			--				   AND D.tsbYear = T.tsbYear
			--				   AND D.tsbApplyNo = T.tsbApplyNo
			--				   AND D.tsbDecideNo =T.tsbDecideNo
			--             )
		 --   AND  dbo.actMain2.acmNo2 in 
			--             (
			--				   select D.tsbDecideSeq from tsbDecideDtl  D where
			--				   1=1
			--				   AND D.tsbYear = T.tsbYear
			--				   AND D.tsbApplyNo = T.tsbApplyNo
			--				   AND D.tsbDecideNo =T.tsbDecideNo
			--             )

-------------------------------------------------------------------------------
   Update  dbo.actMain1  set  
 acmPassFlag         =T.tsbPassFlag
,acmPassDate         = CONVERT( DATETIME, CONVERT(VARCHAR (10), T.tsbPassDTime, 111), 111 )
,acmPassDTime        =T.tsbPassDTime
,acmPassUser         = T.tsbPassUser
,acmUnitPassFlag     = T.tsbPassFlag
,acmUnitPassDate     = CONVERT( DATETIME, CONVERT(VARCHAR (10), T.tsbPassDTime, 111), 111 )
,acmUnitPassDTime    = T.tsbPassDTime
,acmUnitPassUser     = T.tsbPassUser
 
	   From   @TempTable   T 
	   
	   where   1 = 1
	        AND  dbo.actMain1.acmYear =T.tsbyear
		    AND  dbo.actMain1.acmNo = T.tsbApplyNo
			--AND  dbo.actMain1.acmNo1 = 0
			--AND  dbo.actMain2.acpPayYear = T.tsbPrePayYear
		    --AND  dbo.actMain1.acmNo1 in 
			   --          (
						--	   select D.tsbDecideSeq from tsbDecideDtl  D where
						--	   1=1
						--	   AND D.tsbYear = T.tsbYear
						--	   AND D.tsbApplyNo = T.tsbApplyNo
						--	   AND D.tsbDecideNo =T.tsbDecideNo
			   --          )

  Delete  from  @TempTable;
END
--ELSE
  --delete  from tsbDecide  where 1=0  ";
            #endregion

            // The parameter set mirrors Update_Decide_tsbPassFlag_NoTrigger, so callers can pass
            // the same arguments to either method.
            System.Data.SqlClient.SqlParameter[] sqlParameter1 ={
                        new  System.Data.SqlClient.SqlParameter("@tsbYear",     tmptsbYear),
                        new  System.Data.SqlClient.SqlParameter("@tsbApplyNo",     tmptsbApplyNo),
                        new  System.Data.SqlClient.SqlParameter("@tsbDecideNo",     tmptsbDecideNo),
                        new  System.Data.SqlClient.SqlParameter("@tsbPassFlag",     tsbPassFlag),
                        new  System.Data.SqlClient.SqlParameter("@tsbPassUser",     tmptsbPassUser)
                        
                       
                        
                        
                        };
           

             // The batch runs in a single call, and its result is discarded.
             MyLibrary.DataBaseExt.SelectQueryData(sqltxt, sqlParameter1);
          

        }
    }
}
