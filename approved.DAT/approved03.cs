/*
 * Writes the accounting rows for one decided purchase line. The award tables (actMain2/actVisa2)
 * and the re-sign tables (actMain1/actVisa1) are filled one-to-one, and the award adjustment is
 * applied as a released balance or a next approval. The methods also delete all four tables for an
 * application and reset the actVisa detail amount and the actMain total. Add_AM2_AV2_AM1_AV1
 * stores the decide sequence number as both acmNo1 and acmNo2, with acvNo1 and acvNo2 set to 1.
 * UpdateActVisa2AdjustMoney relies on that key layout to find the rows again. Every statement runs
 * through DataBaseExt.SelectQueryData with named SqlParameters, and DBNullValueIfNull turns C#
 * nulls into DBNull.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;

using MyLibrary;
namespace approved.DAT
{
   /// <summary>
   /// Holds no fields; each method is a single batch against the database.
   /// </summary>
   public  class approved03
    {



       #region UpdateActVisa2AdjustMoney  調整決標金額

        /// <summary>
        ///  UpdateActVisa2AdjustMoney  調整決標金額
        /// </summary>
       public  void UpdateActVisa2AdjustMoney(
           int tmptsbYear,
                   int tmptsbApplyNo,
                   int tmptsbApplySeq,
                   int tmptsbDecideSeq,
                   int tmpacvPassAdjustMoney,
                   Boolean tmpIsBalanceRelease,
                   int? tmpacmNo1
           )

        {
            String tmpQuery = "";

            SqlParameter[] parameters;


            // A zero re-sign number is treated as absent. The SQL then uses
            // ISNULL(@acmNo1,@tsbDecideSeq) to fall back to the decide sequence and matches acvNo1
            // = 1. For example, acmNo1 0 with decideSeq 3 matches acmNo1 = 3 and acvNo1 = 1.
            // acmNo1 5 with decideSeq 3 matches acmNo1 = 5 and acvNo1 = 3, through the CASE's else
            // branch.
            tmpacmNo1 = (tmpacmNo1 == 0 ? null : tmpacmNo1);  //先將acmNO1 ==0 設為null(2016.08.10分期付款單合併列印調整)


            // A released balance writes the amount into actVisa2.acvAdjustMoney and adds it to
            // both actVisa1.acvMoney and actMain1.acmMoney. The actMain1 update filters only on
            // year, application and acmNo1, so it changes every matching re-sign header regardless
            // of acvNo. The amount can be negative, which lowers both totals.
            if (tmpIsBalanceRelease)  //餘額釋放
            {
                tmpQuery = "\r\nUPDATE  actVisa2 SET \r\n\r\n--acvPassAdjustMoney=@tmpacvPassAdjustMoney \r\nacvAdjustMoney=@tmpacvPassAdjustMoney \r\n\r\n WHERE acmYear=@tsbYear\r\n AND acmNo=@tsbApplyNo\r\n AND acvNo=@tsbApplySeq\r\n AND acmNo1=ISNULL(@acmNo1,@tsbDecideSeq) --@tsbDecideSeq  20160805調整\r\n --AND acvNo1=@tsbDecideSeq --1  20160805調整\r\n AND acvNo1=( case when ISNULL(@acmNo1,@tsbDecideSeq) = @tsbDecideSeq  then   1  else    @tsbDecideSeq end )  --2016.08.10分期付款單合併列印調整 '相容舊資料\r\n AND acmNo2=@tsbDecideSeq\r\n AND acvNo2=1;\r\n\r\n--新增\r\nUPDATE  actVisa1 SET \r\nacvMoney = acvMoney+@tmpacvPassAdjustMoney \r\n WHERE acmYear=@tsbYear\r\n AND acmNo=@tsbApplyNo\r\n AND acvNo=@tsbApplySeq\r\n AND acmNo1=ISNULL(@acmNo1,@tsbDecideSeq) --@tsbDecideSeq  20160805調整\r\n --AND acvNo1=@tsbDecideSeq --1  20160805調整 ;\r\n AND acvNo1=( case when ISNULL(@acmNo1, @tsbDecideSeq) = @tsbDecideSeq  then   1  else    @tsbDecideSeq end )  --2016.08.10分期付款單合併列印調整 '相容舊資料\r\n--新增\r\nUPDATE  actMain1 SET \r\nacmMoney= acmMoney+@tmpacvPassAdjustMoney \r\n WHERE acmYear=@tsbYear\r\n AND acmNo=@tsbApplyNo\r\n AND acmNo1=ISNULL(@acmNo1,@tsbDecideSeq) --@tsbDecideSeq  20160805調整\r\n ";
            }
            else  //下次核定
            {
                // Next approval zeroes actVisa2.acvAdjustMoney. The actVisa1 and actMain1
                // statements assign each column to itself, so in this branch only the actVisa2 row
                // changes value. The adjustment amount is still bound as a parameter but is never
                // read by this query text.
                tmpQuery = "\r\nUPDATE  actVisa2 SET \r\n\r\n--acvPassAdjustMoney=@tmpacvPassAdjustMoney \r\nacvAdjustMoney=0\r\n\r\n WHERE acmYear=@tsbYear\r\n AND acmNo=@tsbApplyNo\r\n AND acvNo=@tsbApplySeq\r\n AND acmNo1=ISNULL(@acmNo1,@tsbDecideSeq) --@tsbDecideSeq  20160805調整\r\n --AND acvNo1=@tsbDecideSeq --1  20160805調整 \r\n AND acvNo1=( case when ISNULL(@acmNo1,@tsbDecideSeq) = @tsbDecideSeq  then   1  else    @tsbDecideSeq end )  --2016.08.10分期付款單合併列印調整 '相容舊資料\r\n AND acmNo2=@tsbDecideSeq\r\n AND acvNo2=1;\r\n\r\n--新增\r\nUPDATE  actVisa1 SET \r\n--acvMoney = acvMoney+@tmpacvPassAdjustMoney \r\nacvMoney = acvMoney   --2016.11.29 使用者改回下次核定 因為會刪除原本所有檔案再新建 如果餘額大於0 會導致錯誤(actVisa2的acvAdjustMoney已經設為0了)\r\n WHERE acmYear=@tsbYear\r\n AND acmNo=@tsbApplyNo\r\n AND acvNo=@tsbApplySeq\r\n AND acmNo1=ISNULL(@acmNo1,@tsbDecideSeq) --@tsbDecideSeq  20160805調整\r\n --AND acvNo1=@tsbDecideSeq --1  20160805調整 ;\r\n AND acvNo1=( case when ISNULL(@acmNo1,@tsbDecideSeq) = @tsbDecideSeq  then   1  else    @tsbDecideSeq end )  --2016.08.10分期付款單合併列印調整 '相容舊資料\r\n--新增\r\nUPDATE  actMain1 SET \r\n--acmMoney= acmMoney+@tmpacvPassAdjustMoney \r\nacmMoney= acmMoney   --2016.11.29 使用者改回下次核定 因為會刪除原本所有檔案再新建 如果餘額大於0 會導致錯誤(actVisa2的acvAdjustMoney已經設為0了)\r\n WHERE acmYear=@tsbYear\r\n AND acmNo=@tsbApplyNo\r\n AND acmNo1=ISNULL(@acmNo1,@tsbDecideSeq) --@tsbDecideSeq  20160805調整\r\n ";
            }

            // Parameters are bound by name, so their order in the array has no effect. Both query
            // texts use the same six names.
            parameters = new SqlParameter[6];
            parameters[0] = new SqlParameter("@tsbYear", (object)  tmptsbYear);
            parameters[1] = new SqlParameter("@tsbApplyNo",(  object)  tmptsbApplyNo);
            parameters[2] = new SqlParameter("@tsbApplySeq", (object)  tmptsbApplySeq);
            parameters[3] = new SqlParameter("@tsbDecideSeq",( object) tmptsbDecideSeq);
            parameters[4] = new SqlParameter("@tmpacvPassAdjustMoney", (object) tmpacvPassAdjustMoney);
            // A null int? boxes to null, so it goes through DBNullValueIfNull to reach SQL as
            // NULL, which lets ISNULL choose the decide sequence.
            parameters[5] = new SqlParameter("@acmNo1", DBNullValueIfNull(tmpacmNo1));
 
            // The UPDATE batch is run through the select helper, and its returned value is
            // ignored.
            DataBaseExt.SelectQueryData(tmpQuery, parameters);
        }
        #endregion




        #region Add_AM2_AV2_AM1_AV1  新增決標分期表資料

        /// <summary>
        /// Add_AM2_AV2_AM1_AV1 新增決標分期表資料
        /// </summary>
        /// <param name="tmptsbDecideDtl"> 請購案號 支援再簽決標</param>
        public void Add_AM2_AV2_AM1_AV1(tsbDecideDtlT.Domain.tsbDecideDtl tmptsbDecideDtl
            )
        {

            String tmpQuery = "";




            // The award header is copied from the tsbDecide row matching year, application and
            // decide number. If no row matches, no actMain2 row is inserted, while the VALUES
            // insert below still adds its actVisa2 row. The nested CONVERT to VARCHAR(10) with
            // style 111 and back to DATETIME keeps only the date part of the contract time. Its
            // month and day are stored separately.
            tmpQuery += "\r\n--主檔新增(決標)\r\n      INSERT INTO dbo.actMain2\r\n       (\r\n acmYear\r\n,acmNo\r\n,acmNo1\r\n,acmNo2\r\n,acmDate\r\n,acmMonth\r\n,acmDay\r\n,acmMarkDate\r\n,acmMarkUnitNo\r\n,acmMarkUserNo\r\n,acmMoney\r\n,acmMemo\r\n,acmCreateUser\r\n,acmModifyDTime\r\n,acmModifyUser\r\n,acmPassFlag\r\n,acmPassDate\r\n,acmPassDTime\r\n,acmPassUser\r\n,acmPayName\r\n,acmCreateDTime\r\n,acmProdCaseKind   --請購案件種類 0一般 1合約\r\n     )\r\n\r\nSELECT    \r\n\r\n D.tsbYear\r\n,D.tsbApplyNo\r\n,@tsbDecideSeq       -- 再簽與決標1對1\r\n,@tsbDecideSeq       --,D.tsbDecideNo 因為一個明細檔對應一個主檔，因此用核定明細號取代原本核定主檔號\r\n,CONVERT( DATETIME, CONVERT(VARCHAR (10), @tsbContractDTime, 111), 111 )\r\n,Month(@tsbContractDTime)\r\n,Day(@tsbContractDTime)\r\n,CONVERT( DATETIME, CONVERT(VARCHAR (10), @tsbContractDTime, 111), 111 )\r\n,D.tsbMarkUnitNo\r\n,D.tsbMarkUserNo\r\n,@tsbmoney          --D.tsbMoney  因為一個明細檔對應一個主檔所以金額也要拆開\r\n,D.tsbMemo\r\n,D.tsbCreateUser\r\n,D.tsbModifyDTime\r\n,D.tsbModifyUser\r\n,D.tsbPassFlag\r\n,CONVERT( DATETIME, CONVERT(VARCHAR (10), D.tsbPassDTime, 111), 111 )                     --D.tsbPassDTime\r\n,D.tsbPassDTime\r\n,D.tsbPassUser\r\n,@tsbPayeeName\r\n,D.tsbCreateDTime\r\n,0     --請購案件種類 0一般 1合約\r\n\r\nFROM   dbo.tsbDecide  D    where  1=1\r\nAND  D.tsbYear =@tsbyear  \r\nAND  D.tsbApplyNo=@tsbApplyNo \r\nAND  D.tsbDecideNo= @tsbDecideNo  ;";
            // The award detail uses acmNo1 = acmNo2 = decide sequence and acvNo1 = acvNo2 = 1,
            // which is the key shape UpdateActVisa2AdjustMoney looks for when no re-sign number is
            // given. acmNoPrv repeats the application number, acvPrePayFlag is fixed at 0, and an
            // empty budget department code is stored as NULL rather than as an empty string.
            tmpQuery += "\r\n--明細檔新增(決標)\r\n      INSERT INTO dbo.actVisa2\r\n     (        \r\nacmYear\r\n,acmNo\r\n,acvNo      --動支明細號 (會簽明細號)\r\n,acmNo1        --再簽號 (基金預算沒有填0)\r\n,acvNo1             --再簽明細號(基金預算沒有填0)\r\n,acmNo2               --決標號  (用基金核定的核定明細號當作主檔號)\r\n,acvNo2                  --決標明細號(都只有一筆 所以1開始)\r\n,acvBgtYear\r\n,acvBgtMonth        --   付款預算月份\r\n--,acvPlanCode      --NULL\r\n,acvOutlayYear\r\n,acvOutlayCode\r\n,acvBgtSourceCode       --NULL\r\n,acvAccKind\r\n,acvBizCode\r\n,acvPrePayFlag\r\n,acvMoney\r\n,acvMemo\r\n--,acvFinalKind             --結案狀況(0 一般 1結案 2作費 3調整)\r\n,acmNoPrv\r\n,acvBgtDepCode\r\n,inspect   --就地審計\r\n--  ,acvNextYearFlag    \r\n     )\r\n\r\nVALUES\r\n    (\r\n\r\n@tsbYear\r\n,@tsbApplyNo\r\n,@tsbApplySeq\r\n,@tsbDecideSeq         -- 再簽與決標1對1\r\n,1                      -- 再簽與決標1對1\r\n,@tsbDecideSeq        -- i.tsbDecideNo\r\n,1\r\n,@tsbBgtYear\r\n,@tsbBgtMonth\r\n--,i.tsbPlanCode\r\n,@tsbOutlayYear\r\n,@tsbOutlayCode\r\n,@tsbBgtSourceCode\r\n,@tsbAccKind\r\n,@tsbBizCode\r\n,0\r\n,@tsbMoney\r\n,@tsbMemo\r\n--,0                    --  CASE WHEN D.tsbDecideFlag = 0 THEN 1  ELSE 0 END   --tsbDecideFlag [核定註記(0:餘額釋放 1:下次核定)]\r\n--  核銷結案會回來寫此旗標，如果預先填1 核銷就無法看到\r\n,@tsbApplyNo\r\n, Case when @tsbBgtDepCode ='' then null else @tsbBgtDepCode end      --   i.tsbBgtDepCode\r\n,@inspect   --就地審計\r\n--?? 跨年度經費\r\n\r\n)";
            // The re-sign header is built from the same tsbDecide row as the award header, with
            // acmNo1 equal to the award's acmNo2. acmKidNum is fixed to 'TCase', and the work unit
            // and user are copied from tsbDecide.
            tmpQuery += "\r\n    -- PS 為列印分期付款表(使再簽表單與決標為1對1 所以acmNo1 等於acmNo2  acvNo1等於acvNo2)\r\n  --主檔新增(再簽)\r\n      INSERT INTO dbo.actMain1\r\n       (\r\n acmYear\r\n,acmNo\r\n,acmNo1\r\n-- ,acmNo2\r\n,acmDate\r\n,acmMonth\r\n,acmDay\r\n,acmMarkDate\r\n,acmMarkUnitNo\r\n,acmMarkUserNo\r\n,acmMoney\r\n,acmMemo\r\n,acmCreateUser\r\n,acmModifyDTime\r\n,acmModifyUser\r\n,acmPassFlag\r\n,acmPassDate\r\n,acmPassDTime\r\n,acmPassUser\r\n,acmPayName\r\n,acmCreateDTime\r\n-- ,acmProdCaseKind   --請購案件種類 0一般 1合約\r\n\r\n--\r\n\r\n,acmKidNum  --  FOR 基金用\r\n----------\r\n,acmWorkUnitNo  --申請單位\r\n,acmWorkUserNo   --申請人 (預算備查部有需要用到)\r\n----------\r\n\r\n     )\r\n\r\nSELECT    \r\n\r\n D.tsbYear\r\n,D.tsbApplyNo\r\n,@tsbDecideSeq         -- 再簽主檔對應決標主檔 (因此acmNo1與 決標acmNo2 一致)\r\n--,@tsbDecideSeq       --,D.tsbDecideNo 因為一個明細檔對應一個主檔，因此用核定明細號取代原本核定主檔號\r\n,CONVERT( DATETIME, CONVERT(VARCHAR (10), @tsbContractDTime, 111), 111 )\r\n,Month(@tsbContractDTime)\r\n,Day(@tsbContractDTime)\r\n,CONVERT( DATETIME, CONVERT(VARCHAR (10), @tsbContractDTime, 111), 111 )\r\n,D.tsbMarkUnitNo\r\n,D.tsbMarkUserNo\r\n,@tsbmoney          --D.tsbMoney  因為一個明細檔對應一個主檔所以金額也要拆開\r\n,D.tsbMemo\r\n,D.tsbCreateUser\r\n,D.tsbModifyDTime\r\n,D.tsbModifyUser\r\n,D.tsbPassFlag\r\n,CONVERT( DATETIME, CONVERT(VARCHAR (10), D.tsbPassDTime, 111), 111 )                    --D.tsbPassDTime\r\n,D.tsbPassDTime\r\n,D.tsbPassUser\r\n,@tsbPayeeName\r\n,D.tsbCreateDTime\r\n--\r\n,'TCase'\r\n,D.tsbWorkUnitNo\r\n,D.tsbWorkUserNo\r\n--,0     --請購案件種類 0一般 1合約\r\nFROM   dbo.tsbDecide  D    where  1=1\r\nAND  D.tsbYear =@tsbyear  \r\nAND  D.tsbApplyNo=@tsbApplyNo \r\nAND  D.tsbDecideNo= @tsbDecideNo  ;";
            // The re-sign detail mirrors the award detail amounts and codes, keyed by acmNo1 =
            // decide sequence and acvNo1 = 1, so that it pairs one-to-one with the actVisa2 row.
            tmpQuery += "\r\n --明細檔新增(再簽)\r\n      INSERT INTO dbo.actVisa1\r\n     (        \r\n acmYear\r\n,acmNo\r\n,acvNo      --動支明細號 (會簽明細號)\r\n,acmNo1        --再簽號 (和決標acmNo2一樣)\r\n,acvNo1             --再簽明細號(和acvNo2一樣)\r\n--,acmNo2               --決標號  (用基金核定的核定明細號當作主檔號)\r\n--,acvNo2                  --決標明細號(都只有一筆 所以1開始)\r\n,acvBgtYear\r\n,acvBgtMonth        --   付款預算月份\r\n--,acvPlanCode      --NULL\r\n,acvOutlayYear\r\n,acvOutlayCode\r\n,acvBgtSourceCode      -- NULL\r\n,acvAccKind\r\n,acvBizCode\r\n,acvPrePayFlag\r\n,acvMoney\r\n,acvMemo\r\n--,acvFinalKind             --結案狀況(0 一般 1結案 2作費 3調整)\r\n,acmNoPrv\r\n,acvBgtDepCode\r\n,inspect\r\n--  ,acvNextYearFlag\r\n     )\r\n\r\nVALUES\r\n    (\r\n\r\n @tsbYear\r\n,@tsbApplyNo\r\n,@tsbApplySeq\r\n,@tsbDecideSeq       -- i.tsbDecideNo\r\n,1\r\n,@tsbBgtYear\r\n,@tsbBgtMonth\r\n--,i.tsbPlanCode\r\n,@tsbOutlayYear\r\n,@tsbOutlayCode\r\n,@tsbBgtSourceCode\r\n,@tsbAccKind\r\n,@tsbBizCode\r\n,0\r\n,@tsbMoney\r\n,@tsbMemo\r\n--,0                    --  CASE WHEN D.tsbDecideFlag = 0 THEN 1  ELSE 0 END   --tsbDecideFlag [核定註記(0:餘額釋放 1:下次核定)]\r\n--  核銷結案會回來寫此旗標，如果預先填1 核銷就無法看到\r\n,@tsbApplyNo\r\n,Case when  @tsbBgtDepCode ='' then null else @tsbBgtDepCode end    -- i.tsbBgtDepCode\r\n,@inspect\r\n--?? 跨年度經費\r\n)";




            // Every field of the line goes through DBNullValueIfNull, so null properties reach
            // SQL as NULL. Some of these parameters are bound but never referenced by the query
            // text.
            SqlParameter[] commandParameters =
            {
                                       new SqlParameter("@tsbYear", DBNullValueIfNull ( tmptsbDecideDtl.tsbYear  )),
                                       new SqlParameter("@tsbApplyNo", DBNullValueIfNull ( tmptsbDecideDtl.tsbApplyNo  )),
                                       new SqlParameter("@tsbApplySeq", DBNullValueIfNull (tmptsbDecideDtl.tsbApplySeq )),
                                       new SqlParameter("@tsbDecideNo",DBNullValueIfNull ( tmptsbDecideDtl.tsbDecideNo  )),
                                       new SqlParameter("@tsbDecideSeq",DBNullValueIfNull (  tmptsbDecideDtl.tsbDecideSeq )),
                                       new SqlParameter("@tsbBgtKind", DBNullValueIfNull (  tmptsbDecideDtl.tsbBgtKind )),
                                       new SqlParameter("@tsbBgtYear", DBNullValueIfNull (  tmptsbDecideDtl.tsbBgtYear  )),
                                       new SqlParameter("@tsbBgtMonth", DBNullValueIfNull (  tmptsbDecideDtl.tsbBgtMonth )),

                                       new SqlParameter("@tsbPayeeKind", DBNullValueIfNull ( tmptsbDecideDtl.tsbPayeeKind  )),
                                       new SqlParameter("@tsbPayeeNo",DBNullValueIfNull (  tmptsbDecideDtl.tsbPayeeNo )),
                                       new SqlParameter("@tsbPayeeName",  DBNullValueIfNull (  tmptsbDecideDtl.tsbPayeeName )),


                                       new SqlParameter("@tsbOutlayYear", DBNullValueIfNull (  tmptsbDecideDtl.tsbOutlayYear )),
                                       new SqlParameter("@tsbOutlayCode", DBNullValueIfNull (  tmptsbDecideDtl.tsbOutlayCode  )),
                                       new SqlParameter("@tsbBgtSourceCode", DBNullValueIfNull (  tmptsbDecideDtl.tsbBgtSourceCode  )),
                                       new SqlParameter("@tsbAccKind", DBNullValueIfNull ( tmptsbDecideDtl.tsbAccKind  )),
                                       new SqlParameter("@tsbBizCode",  DBNullValueIfNull (  tmptsbDecideDtl.tsbBizCode )),



                                       new SqlParameter("@tsbMoney", DBNullValueIfNull (  tmptsbDecideDtl.tsbMoney  )),
                                       new SqlParameter("@tsbMoney1", DBNullValueIfNull (  tmptsbDecideDtl.tsbMoney1 )),
                                       new SqlParameter("@tsbMoneyTotal",  DBNullValueIfNull (  tmptsbDecideDtl.tsbMoneyTotal )),
                                       new SqlParameter("@tsbMemo", DBNullValueIfNull (  tmptsbDecideDtl.tsbMemo )),
                                       new SqlParameter("@tsbContractDTime", DBNullValueIfNull ( tmptsbDecideDtl.tsbContractDTime  )),

                                       new SqlParameter("@tsbPlanCode", DBNullValueIfNull ( tmptsbDecideDtl.tsbPlanCode  )),
                                       new SqlParameter("@tsbBgtDepCode",  DBNullValueIfNull (  tmptsbDecideDtl.tsbBgtDepCode )),
                                       new SqlParameter("@tsbHostName", DBNullValueIfNull ( tmptsbDecideDtl.tsbHostName  )),
                                      new SqlParameter("@tsbCaseKind",  DBNullValueIfNull (  tmptsbDecideDtl.tsbCaseKind )),
                                      new SqlParameter("@inspect",  DBNullValueIfNull ( tmptsbDecideDtl.inspect )),
                                       new SqlParameter("@tsbContractMoney",  DBNullValueIfNull ( tmptsbDecideDtl.tsbContractMoney ))
             };

            // All four INSERTs are sent together as one batch with the shared parameter set.
            DataBaseExt.SelectQueryData(tmpQuery, commandParameters);







        }
        #endregion

        #region Del_AM2_AV2_AM1_AV1  刪除新增決標分期表資料
        /// <summary>
        /// Del_AM2_AV2_AM1_AV1  刪除新增決標分期表資料
        /// </summary>

        public void Del_AM2_AV2_AM1_AV1(
           int acmYear, int acmNo
          )
        {

            String tmpQuery = "";

            // Deletes rows from all four tables for the whole application year and number,
            // whatever their decide sequence. Every award and re-sign line of the application is
            // removed, not only one.
            tmpQuery += "\r\n--主檔新增(決標)\r\nDelete  from   actMain2\r\nwhere    acmYear = @acmYear  and  acmNo=@acmNo\r\nDelete  from   actMain1\r\nwhere    acmYear = @acmYear  and  acmNo=@acmNo\r\nDelete  from   actVisa1\r\nwhere    acmYear = @acmYear  and  acmNo=@acmNo\r\nDelete  from   actVisa2\r\nwhere    acmYear = @acmYear  and  acmNo=@acmNo   ";

            // Only year and application number are needed, because the deletes ignore the sequence
            // columns.
            SqlParameter[] commandParameters =
            {
                                       new SqlParameter("@acmYear", (object)   acmYear ),
                                       new SqlParameter("@acmNo", (object)   acmNo)
 
             };

            // The DELETE batch goes through the same helper, and its result is discarded.
            DataBaseExt.SelectQueryData(tmpQuery, commandParameters);
        }

        #endregion


        #region DBNullValueIfNull 判斷是否為null
        /// <summary>
        /// Converts a C# null to DBNull.Value, because a SqlParameter whose value is null is not
        /// sent as SQL NULL. Any other value is returned unchanged, whatever its type.
        /// </summary>
        public object DBNullValueIfNull(object  value)
        {
            object c;

            // Only null is replaced. Zero and empty strings pass through as they are, which is why
            // UpdateActVisa2AdjustMoney maps a zero acmNo1 to null itself before binding it.
            if (value == null)
            {
                c =  System.DBNull.Value;

            }
            else
            {
                c = value;
            }
            return c;

        }

        #endregion


        #region Update_ActMain_Money  更新根本主檔金額

        /// <summary>
        /// Recomputes actMain.acmMoney as the sum of actVisa.acvMoney for the same year and
        /// application, with ISNULL giving 0 when there are no detail rows. For example, details of
        /// 100 and 250 set the total to 350. Only headers whose acmKidNum is 'TCase' or 'TOther'
        /// are changed, and other headers keep their amount.
        /// </summary>
        public void Update_ActMain_Money(
           int tmptsbYear,
                   int tmptsbApplyNo
           )

        {
            String tmpQuery = "";

            tmpQuery = "\r\nUPDATE  actMain SET \r\n\r\nacmMoney=\r\n\r\n       (select  ISNULL( sum(acvMoney),0)    from actVisa\r\nwhere   acmYear=@tsbYear\r\n AND acmNo=@tsbApplyNo ) \r\n\r\n\r\n WHERE acmYear=@tsbYear\r\n     AND acmNo=@tsbApplyNo\r\n     AND acmKidNum in ( 'TCase' ,'TOther')\r\n \r\n\r\n ";


            SqlParameter[] parameters;

            // Two parameters are bound; the subquery and the outer WHERE clause both reuse them.
            parameters = new SqlParameter[2];
            parameters[0] = new SqlParameter("@tsbYear", (object)  tmptsbYear);
            parameters[1] = new SqlParameter("@tsbApplyNo", (object)  tmptsbApplyNo);

            DataBaseExt.SelectQueryData(tmpQuery, parameters);
        }
        #endregion


        #region Updat_actVisa_Money  更新動支明細金額

        /// <summary>
        /// Overwrites, rather than adds to, acvMoney for one actVisa detail identified by year,
        /// application and sequence. The header total is not touched here, so Update_ActMain_Money
        /// has to run afterwards to bring actMain back in line.
        /// </summary>
        public void Updat_actVisa_Money(
        int tmptsbYear,
                int tmptsbApplyNo,
                int tmptsbApplySeq,
                int tmpMoney
        )
        {
            String tmpQuery = "";

            tmpQuery = "\r\nUPDATE  actVisa SET \r\n\r\nacvMoney=@acvMoney \r\n\r\n WHERE \r\n     acmYear=@tsbYear\r\n AND acmNo=@tsbApplyNo\r\n AND acvNo=@tsbApplySeq\r\n \r\n\r\n ";


            SqlParameter[] parameters;

            parameters = new SqlParameter[4];
            parameters[0] = new SqlParameter("@tsbYear", (object)  tmptsbYear);
            parameters[1] = new SqlParameter("@tsbApplyNo",( object)  tmptsbApplyNo);
            parameters[2] = new SqlParameter("@tsbApplySeq", (object)  tmptsbApplySeq);
            // The new amount is bound as @acvMoney, the name the SET clause reads.
            parameters[3] = new SqlParameter("@acvMoney",(object)  tmpMoney);
 
            DataBaseExt.SelectQueryData(tmpQuery, parameters);
        }
        #endregion
    }
}
