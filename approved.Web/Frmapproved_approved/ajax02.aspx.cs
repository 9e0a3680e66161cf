/*
 * Saves approval pass flags for a batch of decision records posted from the browser. Page_Load
 * checks the login, takes the year and user name from the session, deserializes the "Array"
 * request value into tsbDecide items and writes the JSON result of updateDecidePassFlag. That
 * method runs every item's update inside one TransactionScope. The UseTriggerCopy app setting
 * picks either a single non-trigger update or a pair of trigger-mode updates per item, and the
 * whole batch is committed together or not at all.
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


namespace approved.Web.Frmapproved_approved
{
    public class ajax02 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            DB.sysMenu.DAT.sysMenuBZ.CheckLogin(-1, sysMenuBZ.AutoExitType.JavaScript, true);
            int tmptsbYear = ToolsFun.StrFun.atoi(Session["default_Year"]);
            string tmpPassUser = Session["default_UserName"].ToString();
            string tmpArray = "";
            if (Request["Array"] != null)
                tmpArray = Request["Array"].ToString();

            // An absent or empty Array parameter produces an empty response and no update.
            if (!tmpArray.Equals(""))
            {
                List<tsbDecide> tmpLS_tsbDecide = Newtonsoft.Json.JsonConvert.DeserializeObject<List<tsbDecide>>(tmpArray);
                string res = updateDecidePassFlag(tmpLS_tsbDecide, tmptsbYear, tmpPassUser);
                Response.Write(res);
            }
        }

        public class ResultClass
        {
            public bool success { get; set; }
            public string msg { get; set; }
        }
        /// <summary>
        /// One posted row; all fields arrive as strings, ApplyNo and DecideNo are converted with
        /// atoi, and IsCheck is compared to "true" ignoring case.
        /// </summary>
        public class tsbDecide
        {
            public string ApplyNo { get; set; }
            public string DecideNo { get; set; }
            public string IsCheck { get; set; }
        }
        public string updateDecidePassFlag(List<tsbDecide> tmpLS_tsbDecide, int tmptsbYear, string tmpPassUser)
        {
            string UseTriggerCopy = System.Configuration.ConfigurationManager.AppSettings["UseTriggerCopy"].ToString();
            ResultClass Results = new ResultClass();
            using (TransactionScope tx = new TransactionScope())
            {

                try
                {
                    foreach (tsbDecide item in tmpLS_tsbDecide)
                    {
                        string tmpIsSave = "0";
                        // Example: IsCheck "True" or "TRUE" stores "1", while "false" or any other
                        // text stores "0"; a null IsCheck throws here and is handled by the catch
                        // below.
                        if (item.IsCheck.ToLower().Equals("true"))
                        {
                            tmpIsSave = "1";
                        }
                        //--修改決算表核可標記
                        if (UseTriggerCopy.Equals("0")) //不使用Trigger方式
                        {
                            new approved.Biz.approvedBase01().Update_Decide_tsbPassFlag_NoTrigger(tmptsbYear, ToolsFun.StrFun.atoi(item.ApplyNo), ToolsFun.StrFun.atoi(item.DecideNo), tmpIsSave, tmpPassUser);
                        }
                        else {  //使用Trigger更新方式
                            new approved.Biz.approvedBase01().Update_Decide_tsbPassFlag(tmptsbYear, ToolsFun.StrFun.atoi(item.ApplyNo), ToolsFun.StrFun.atoi(item.DecideNo), tmpIsSave, tmpPassUser);
                            new approved.Biz.approvedBase01().Update_Decide_tsbPassFlag_fortsbDecideFlag(tmptsbYear, ToolsFun.StrFun.atoi(item.ApplyNo), ToolsFun.StrFun.atoi(item.DecideNo), tmpIsSave, tmpPassUser);
                        }
                        
                    }
                    // Complete is reached only after every item has been updated; when an
                    // exception skips it, disposing the scope rolls back the updates already made
                    // for earlier items.
                    tx.Complete();
                    Results.success = true;
                    Results.msg = "審核修改完成";
                }
                catch (Exception ex)
                {
                    // The error text goes back to the caller in msg instead of being rethrown, so
                    // the response is still JSON.
                    Results.success = false;
                    Results.msg = ex.Message;
                }
            }
            return Newtonsoft.Json.JsonConvert.SerializeObject(Results);
        }
        
       
    }
}
