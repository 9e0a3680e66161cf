/*
 * Builds the SQL text for reading, inserting, updating and deleting rows of the tsbApply table,
 * each returned from an override of GenericADORepository<tsbApply>. Filters are parameterised by
 * tsbYear and tsbApplyNo, the pair that identifies a row in every statement here. The delete,
 * update and any-column select pass their template and the caller's clauses through extension
 * methods from MyLibrary, which produce the final text.
 */
using System;
using System.Linq;
using Core.Repository;
using Core.Domain;
using approved.Interface;
using approved.Interface.Repository;
using approved.Domain;
using MyLibrary;



namespace approved.Repository
{
    /// <summary>
    /// 核定專案檔 Repository 資料倉儲
    /// </summary>
    public class tsbApplyRepository : GenericADORepository<tsbApply>, ItsbApplyRepository, IDisposable
    {
        #region -------------------- 建構(式/元) Constructor --------------------

        /// <summary>
        /// 初始化 Repository (資料倉儲) 物件的新執行個體
        /// </summary>
        /// <param name="pConnectionString">資料庫連線字串</param>
        /// <param name="pProviderName">提供者名稱</param>
        public tsbApplyRepository(string pConnectionString, string pProviderName)
            : base(pConnectionString, pProviderName)
        {
        }

        #endregion

        #region -------------------- 方法 Method --------------------

        #region SelectSQL(取資料 By 條件)

        /// <summary>
        /// 傳回 WHERE 條件的查詢 SQL 指令陳述式。
        /// </summary>
        /// <returns>WHERE 條件的查詢 SQL 指令陳述式。</returns>
        protected override string SelectSQL()
        {

            // Each filter is disabled by a null parameter: with tsbYear = 2023 and tsbApplyNo
            // null, every row of 2023 is returned, sorted by year, then apply number. The {@Key}
            // line is an SQL comment and has no effect.
            string vSQL =
            @"
SELECT TOP 100 PERCENT *
    FROM tsbApply A
    WHERE 1 = 1
    --AND (A.{@Key} = @{@Key} OR {@Key} IS NULL)
	AND (A.tsbYear = @tsbYear OR @tsbYear IS NULL)
AND (A.tsbApplyNo = @tsbApplyNo OR @tsbApplyNo IS NULL)

    ORDER BY  A.tsbYear ,A.tsbApplyNo             --A.{@Key}
";
           
            // Returned unchanged; the template needs no extension method.
            return vSQL;
        }

        #endregion

        #region SelectANYSQL(...)

        /// <summary>
        /// 傳回 任意 SELECT、WHERE、ORDER (通常是不定欄位) 的查詢 SQL 指令陳述式。
        /// </summary>
        /// <returns>查詢 SQL 指令陳述式。</returns>
        protected override string SelectAnySQL(string pSELECT, string pWHERE, string pORDER)
        {
            // The subquery re-reads tsbApplyWordNum from the row with the same year and apply
            // number as A. The LEFT JOIN keeps applies with no tsbDecide row, whose B columns come
            // back null. An apply with several tsbDecide rows appears once per row. Aliases
            // beginning with D or B keep tsbDecide columns apart from the same-named tsbApply
            // columns.
            string vSQL =
            @"
--寫在tsbApplyRepository.cs (核定專案檔)
SELECT 

(SELECT  TOP 1 C.tsbApplyWordNum   from tsbApply as C  
                     WHERE C.tsbYear =A.tsbYear 
                     AND   c.tsbApplyNo =A.tsbApplyNo 
                    
                                                    )  as AtsbApplyWordNum,  ---會籤編號

  A.tsbYear
, A.tsbApplyNo
, A.tsbTSBYear
, A.tsbTrustSubsidyName
--, A.tsbKindID
, A.tsbKindNum
, A.tsbPlanCode
, A.tsbBgtYear
, A.tsbBgtMonth
, A.tsbBgtUnitNo
, A.tsbApplyWordNum
, A.tsbLastApplyWordNum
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
, A.IsInterest

,B.tsbDecideNo
,B.tsbPassFlag AS DtsbPassFlag
,B.tsbMoney as  DtsbMoney
,B.tsbDecideDate 
,B.tsbMemo as DtsbMemo
,B.tsbPassDTime as DtsbPassDTime
,B.tsbWorkUnitNo as BtsbWorkUnitNo
,B.tsbWorkUserNo as  BtsbWorkUserNo



--,B.tsbPayeeKind

from  dbo.tsbApply as A
LEFT join  dbo.tsbDecide as B 
                     on A.tsbYear =B.tsbYear 
                     AND  A.tsbApplyNo =B.tsbApplyNo 
WHERE A.tsbPassFlag='1'   
  AND A.tsbKindNum='Case'    
";

            // The fixed filters, tsbPassFlag '1' and tsbKindNum 'Case', are in the template, and
            // SelectExtension receives the caller's select, where and order pieces alongside it.
            return vSQL.SelectExtension(pSELECT, pWHERE, pORDER);
        }

        #endregion

        #region InsertSQL(新增資料)

        /// <summary>
        /// 傳回新增資料的 SQL 指令陳述式。
        /// </summary>
        /// <returns>資料新增的 SQL 指令陳述式。</returns>
        protected override string InsertSQL()
        {
            // Sets 26 columns, each from a parameter of the same name, so each entity value must
            // be bound under its column name. tsbKindNum, IsTransfer and IsInterest, which the
            // any-column select reads, are not written here.
            string vSQL =
           @"
INSERT INTO tsbApply
    ( tsbYear,
tsbApplyNo,
tsbTSBYear,
tsbTrustSubsidyName,
tsbKindID,
tsbPlanCode,
tsbBgtYear,
tsbBgtMonth,
tsbBgtUnitNo,
tsbApplyWordNum,
tsbLastApplyWordNum,
tsbMarkDate,
tsbMarkUnitNo,
tsbMarkUserNo,
tsbWorkUnitNo,
tsbWorkUserNo,
tsbMoney,
tsbMemo,
tsbSubMemo,
tsbCreateDTime,
tsbCreateUser,
tsbModifyDTime,
tsbModifyUser,
tsbPassFlag,
tsbPassDTime,
tsbPassUser
)
VALUES
    (@tsbYear,
@tsbApplyNo,
@tsbTSBYear,
@tsbTrustSubsidyName,
@tsbKindID,
@tsbPlanCode,
@tsbBgtYear,
@tsbBgtMonth,
@tsbBgtUnitNo,
@tsbApplyWordNum,
@tsbLastApplyWordNum,
@tsbMarkDate,
@tsbMarkUnitNo,
@tsbMarkUserNo,
@tsbWorkUnitNo,
@tsbWorkUserNo,
@tsbMoney,
@tsbMemo,
@tsbSubMemo,
@tsbCreateDTime,
@tsbCreateUser,
@tsbModifyDTime,
@tsbModifyUser,
@tsbPassFlag,
@tsbPassDTime,
@tsbPassUser
)
";
            // Returned unchanged; no caller clause is merged into an insert.
            return vSQL;

        }

        #endregion

        #region DeleteSQL(刪除資料 By 條件)

        /// <summary>
        /// 傳回刪除資料的 SQL 指令陳述式。
        /// </summary>
        /// <returns>WHERE 條件刪除資料的 SQL 指令陳述式。</returns>
        protected override string DeleteSQL(string pWHERE)
        {
            // Uses the same null-means-any filters as the select, so a null key parameter widens
            // the delete, and with both null every row matches.
            string vSQL =
             @"
DELETE A
    FROM tsbApply A
    WHERE 1 = 1
	AND (A.tsbYear = @tsbYear OR @tsbYear IS NULL)
AND (A.tsbApplyNo = @tsbApplyNo OR @tsbApplyNo IS NULL)

";
            // DeleteSqlExtension combines the template with the caller's pWHERE.
            return vSQL.DeleteSqlExtension(pWHERE);

        }

        #endregion

        #region UpdateSQL(更新資料 By 條件)

        /// <summary>
        /// 傳回更新資料的 SQL 指令陳述式。
        /// </summary>
        /// <returns>指定 WHERE 條件的更新資料 SQL 指令陳述式。</returns>
        protected override string UpdateSQL(string pSET, string pWHERE)
        {
            // The SET list and the WHERE use the same @tsbYear and @tsbApplyNo, so an update keeps
            // a row on its key. A null key parameter both lifts that filter and writes null into
            // that column.
            string vSQL =
           @"
UPDATE A
    SET tsbYear = @tsbYear,
tsbApplyNo = @tsbApplyNo,
tsbTSBYear = @tsbTSBYear,
tsbTrustSubsidyName = @tsbTrustSubsidyName,
tsbKindID = @tsbKindID,
tsbPlanCode = @tsbPlanCode,
tsbBgtYear = @tsbBgtYear,
tsbBgtMonth = @tsbBgtMonth,
tsbBgtUnitNo = @tsbBgtUnitNo,
tsbApplyWordNum = @tsbApplyWordNum,
tsbLastApplyWordNum= @tsbLastApplyWordNum,
tsbMarkDate = @tsbMarkDate,
tsbMarkUnitNo = @tsbMarkUnitNo,
tsbMarkUserNo = @tsbMarkUserNo,
tsbWorkUnitNo = @tsbWorkUnitNo,
tsbWorkUserNo = @tsbWorkUserNo,
tsbMoney = @tsbMoney,
tsbMemo = @tsbMemo,
tsbSubMemo = @tsbSubMemo,
tsbCreateDTime = @tsbCreateDTime,
tsbCreateUser = @tsbCreateUser,
tsbModifyDTime = @tsbModifyDTime,
tsbModifyUser = @tsbModifyUser,
tsbPassFlag = @tsbPassFlag,
tsbPassDTime = @tsbPassDTime,
tsbPassUser = @tsbPassUser

    FROM tsbApply A
    WHERE 1 = 1
	AND (A.tsbYear = @tsbYear OR @tsbYear IS NULL)
AND (A.tsbApplyNo = @tsbApplyNo OR @tsbApplyNo IS NULL)

";
            // UpdateSqlExtension combines the template with the caller's pSET and pWHERE.
            return vSQL.UpdateSqlExtension(pSET, pWHERE);
        }
        #endregion


        #endregion
    }
}
