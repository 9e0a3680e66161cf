/*
 * Answers an AJAX request for one application detail line. After a login check, Page_Load reads
 * the application and sequence numbers from the request and writes the JSON that
 * getApplyDtlOutlayCode builds, but only when both are nonzero. That method loads the detail row
 * and fetches the outlay code list matching the row's outlay code, budget department and outlay
 * year. It packs that list, together with the row's selected codes, into a ResultClass. A missing
 * or zero number, or an absent row, leaves the response body empty.
 */
using DB.SystemData.DAT;
using DB.sysMenu.DAT;
using System;

using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Transactions;
using ShareTable;

using System.Data;

namespace approved.Web.Frmapproved_approved
{
    public class ajax01 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            DB.sysMenu.DAT.sysMenuBZ.CheckLogin(-1, sysMenuBZ.AutoExitType.JavaScript, true);
            int seqno = 0;
            int applyno = 0;
            // The year comes from the session, not the request, so only the logged-in year's
            // detail data is queried.
            int tmptsbYear = ToolsFun.StrFun.atoi(Session["default_Year"].ToString());

            if (Request["seqNo"] != null)
                seqno = ToolsFun.StrFun.atoi(Request["seqNo"].ToString());

            if (Request["applyNo"] != null)
                applyno = ToolsFun.StrFun.atoi(Request["applyNo"].ToString());

            // A missing parameter leaves its value at 0, and then nothing is written to the
            // response.
            if (!seqno.Equals(0) && !applyno.Equals(0))
            {
                string res = getApplyDtlOutlayCode(tmptsbYear, applyno, seqno);
                Response.Write(res);
            }
        }

        /// <summary>
        /// JSON shape returned to the caller; success and msg are never assigned in this file, so
        /// they serialize as false and null.
        /// </summary>
        public class ResultClass
        {
            public bool success { get; set; }
            public string msg { get; set; }
            public List<codOutlayCodeT.DAT.codOutlayCodeT01.DDLOutlayCodeItem> codOutlayCodeItem { get; set; }
            public string selectOutlayCode { get; set; }
            public string tsbAccKind { get; set; }
            public string tsbBgtSourceCode { get; set; }
            public string tsbBgtDepCode { get; set; }
            public string tsbPlanCode { get; set; }
            public string tsbBizCode { get; set; }
        }
        public string getApplyDtlOutlayCode(int tmptsbYear, int tmptsbApplyNo, int tmptsbApplySeq)
        {
            List<codOutlayCodeT.DAT.codOutlayCodeT01.DDLOutlayCodeItem> tmpCodOutLayCodeLIST = new List<codOutlayCodeT.DAT.codOutlayCodeT01.DDLOutlayCodeItem>();
            ResultClass Results = new ResultClass();
            DataTable dt = new approved.Biz.approvedBase01().gettsbapplyDtlData(tmptsbYear, tmptsbApplyNo, tmptsbApplySeq);
            // Only the first row is read; any further rows returned by gettsbapplyDtlData are
            // ignored.
            if (dt.Rows.Count > 0)
            {
                tmpCodOutLayCodeLIST = new codOutlayCodeT.Biz.codOutlayCodeTBase01().getoulayJSONStringbyoutlayCode_For_CDGBCE(dt.Rows[0]["tsbOutlayCode"].ToString(), dt.Rows[0]["tsbBgtDepCode"].ToString(), DBConver.ToInt(dt.Rows[0]["tsbOutlayYear"]));

                Results.codOutlayCodeItem = tmpCodOutLayCodeLIST;
                Results.selectOutlayCode = dt.Rows[0]["tsbOutlayCode"].ToString();
                Results.tsbAccKind = dt.Rows[0]["tsbAccKind"].ToString();
                Results.tsbBgtSourceCode = dt.Rows[0]["tsbBgtSourceCode"].ToString();
                Results.tsbBgtDepCode = dt.Rows[0]["tsbBgtDepCode"].ToString();
                Results.tsbPlanCode = dt.Rows[0]["tsbPlanCode"].ToString();
                Results.tsbBizCode = dt.Rows[0]["tsbBizCode"].ToString();

                return Newtonsoft.Json.JsonConvert.SerializeObject(Results);
            }
            else
            {
                return "";
            }
        }
       
    }
}
