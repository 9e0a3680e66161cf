/*
 * Business-layer facade that hands every request straight to the data-access classes approved01,
 * approved02 and approved03 and returns their results unchanged. Each method builds a new
 * data-access instance for that single call, so the class keeps no state and its methods need no
 * particular call order. Arguments pass through exactly as received, with no validation or
 * conversion here.
 */
using System;
using System.Data;

using approved.DAT;

using tsbDecideDtlT.Domain;

namespace approved.Biz
{
    public class approvedBase01
    {

        //---getSystemNo
        public Int32 getSystemNo(int tmpDefault_Year, string tmpConnectionTxt)
        {
            // This is the only method here that takes connection text from the caller; every other
            // method passes just keys or values.
            return new approved01().getSystemNo(tmpDefault_Year, tmpConnectionTxt);
        }

        //---getJoinData
        public DataTable getJoinData(int tmptsbYear, int tmptsbApplyNo)
        {
            return new approved01().getJoinData(tmptsbYear, tmptsbApplyNo);
        }

        //---getJoinDecideDtlData
        public DataTable getJoinDecideDtlData(int tmptsbYear, int tmptsbApplyNo)
        {
            return new approved01().getJoinDecideDtlData(tmptsbYear, tmptsbApplyNo);
        }

        //--gettsbapplyDtlData
        public DataTable gettsbapplyDtlData(int tmptsbYear, int tmptsbApplyNo, int tmptsbApplySeq)
        {
            return new approved01().gettsbapplyDtlData(tmptsbYear, tmptsbApplyNo, tmptsbApplySeq);
        }

        //---getPayeeALLData
        public DataTable getPayeeALLData()
        {
            // Takes no arguments and is the only method that uses approved02.
            return new approved02().getPayeeALLData();
        }


        //---Del_tsbDecideDtl
        public void Del_tsbDecideDtl(Int32 tmptsbYear, Int32 tmptsbApplyNo)
        {
            new approved01().Del_tsbDecideDtl(tmptsbYear, tmptsbApplyNo);
        }

        /// <summary>
        /// Takes the same arguments as Del_tsbDecideDtl but calls a separate data-access method, so
        /// the two differ only in which approved01 method runs.
        /// </summary>
        public void Del_tsbDecideDtl_NoTrigger(Int32 tmptsbYear, Int32 tmptsbApplyNo)
        {
            new approved01().Del_tsbDecideDtl_NoTrigger(tmptsbYear, tmptsbApplyNo);
        }

        //--Update_Decide_tsbPassFlag
        public void Update_Decide_tsbPassFlag(Int32 tmptsbYear, Int32 tmptsbApplyNo,Int32 tmptsbDecideNo, string tsbPassFlag, string tmptsbPassUser)
        {
            new approved01().Update_Decide_tsbPassFlag(tmptsbYear, tmptsbApplyNo, tmptsbDecideNo, tsbPassFlag, tmptsbPassUser);
        }

        //--Update_Decide_tsbPassFlag_fortsbDecideFlag
        public void Update_Decide_tsbPassFlag_fortsbDecideFlag(Int32 tmptsbYear, Int32 tmptsbApplyNo, Int32 tmptsbDecideNo, string tsbPassFlag, string tmptsbPassUser)
        {
            new approved01().Update_Decide_tsbPassFlag_fortsbDecideFlag(tmptsbYear, tmptsbApplyNo, tmptsbDecideNo, tsbPassFlag, tmptsbPassUser);
        }

        //--Update_Decide_tsbPassFlag_NoTrigger
        public void Update_Decide_tsbPassFlag_NoTrigger(Int32 tmptsbYear, Int32 tmptsbApplyNo, Int32 tmptsbDecideNo, string tsbPassFlag, string tmptsbPassUser)
        {
            // Like the other pass-flag updates, it forwards all five values in the same order and
            // differs only in the approved01 method it targets.
            new approved01().Update_Decide_tsbPassFlag_NoTrigger(tmptsbYear, tmptsbApplyNo, tmptsbDecideNo, tsbPassFlag, tmptsbPassUser);
        }

        //--UpdateActVisa2AdjustMoney
        public void UpdateActVisa2AdjustMoney(int tmptsbYear, int tmptsbApplyNo, int tmptsbApplySeq, int tmptsbDecideSeq, int tmpacvPassAdjustMoney, Boolean tmpIsBalanceRelease, Int32? acmNo1 = null)
        {
            // When a caller leaves out acmNo1, the default null is forwarded as it is, so
            // approved03 receives null rather than a number.
            new approved03().UpdateActVisa2AdjustMoney(tmptsbYear, tmptsbApplyNo, tmptsbApplySeq, tmptsbDecideSeq, tmpacvPassAdjustMoney, tmpIsBalanceRelease, acmNo1);
        }
        //--Add_AM2_AV2_AM1_AV1
        public void Add_AM2_AV2_AM1_AV1(tsbDecideDtl tmptsbDecideDtl)
        {
            // Passes the whole tsbDecideDtl object rather than key values, so what is written
            // depends on what the caller filled in.
            new approved03().Add_AM2_AV2_AM1_AV1(tmptsbDecideDtl);

        }

        //--Del_AM2_AV2_AM1_AV1
        public void Del_AM2_AV2_AM1_AV1(Int32 acmYear,Int32 acmNo)
        {
            // Keyed by acmYear and acmNo instead of the tsbYear and ApplyNo pair used by most
            // other methods.
            new approved03().Del_AM2_AV2_AM1_AV1(acmYear,acmNo);
        }

        //--Update_ActMain_Money
        public void Update_ActMain_Money(Int32 tmptsbYear, Int32 tmptsbApplyNo)
        {
            new approved03().Update_ActMain_Money(tmptsbYear,tmptsbApplyNo);
        }

        //--Updat_actVisa_Money
        public void Updat_actVisa_Money(Int32 tmptsbYear, Int32 tmptsbApplyNo, Int32 tmptsbApplySeq, Int32 tmpMoney)
        {
            new approved03().Updat_actVisa_Money(tmptsbYear, tmptsbApplyNo, tmptsbApplySeq, tmpMoney);
        }

    
    
    }
}
