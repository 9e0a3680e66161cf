/*
 * Deletes or adds the award (actMain2/actVisa2) and re-sign (actMain1/actVisa1) records tied to
 * one decision detail line. Deletion runs its own SQL with fun07's key parameters; adding passes
 * the whole detail to approved.Biz.approvedBase01.
 */
using MyLibrary;

namespace shareFunction01
{
    public static class fun08
    {
        /// <summary>
        /// 刪除一筆核定明細的決標主檔、決標明細、再簽主檔、再簽明細 (沒有觸發器)
        /// </summary>
        public static void Delete_AM2_AV2_AM1_AV1(int tmptsbYear, int tmptsbApplyNo, int tmptsbApplySeq, int tmptsbDecideNo, int tmptsbDecideSeq)
        {
            // The four deletes run in one batch, award level first. The main rows are matched
            // without the application seq and the visa rows with it, both keyed by decision seq.
            string sqltxt = @"
DELETE FROM actMain2 WHERE acmYear = @tsbYear AND acmNo = @tsbApplyNo AND acmNo1 = @tsbDecideSeq AND acmNo2 = @tsbDecideSeq;
DELETE FROM actVisa2 WHERE acmYear = @tsbYear AND acmNo = @tsbApplyNo AND acvNo = @tsbApplySeq AND acmNo1 = @tsbDecideSeq AND acvNo1 = 1
   AND acmNo2 = @tsbDecideSeq AND acvNo2 = 1;
DELETE FROM actMain1 WHERE acmYear = @tsbYear AND acmNo = @tsbApplyNo AND acmNo1 = @tsbDecideSeq;
DELETE FROM actVisa1 WHERE acmYear = @tsbYear AND acmNo = @tsbApplyNo AND acvNo = @tsbApplySeq AND acmNo1 = @tsbDecideSeq AND acvNo1 = 1;";
            DataBaseExt.SelectQueryData(sqltxt, fun07.Parameters(tmptsbYear, tmptsbApplyNo, tmptsbApplySeq, tmptsbDecideNo, tmptsbDecideSeq));
        }

        /// <summary>
        /// 新增一筆核定明細的決標、再簽主檔與明細 (即 approved.Biz 的 Add_AM2_AV2_AM1_AV1)
        /// </summary>
        public static void Add_AM2_AV2_AM1_AV1(tsbDecideDtlDTO tmptsbDecideDtlDTO)
        {
            // Each call creates a new approvedBase01 and passes the detail to it unchanged.
            new approved.Biz.approvedBase01().Add_AM2_AV2_AM1_AV1(tmptsbDecideDtlDTO);
        }
    }
}
