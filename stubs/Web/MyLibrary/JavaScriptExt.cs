// Stand-in for the organisation library MyLibrary.JavaScriptExt (client alerts and named scripts registered on the current page).
using System;
using System.Web;
using System.Web.UI;

namespace MyLibrary
{
    public static partial class JavaScriptExt
    {
        /// <summary>頁面載入後顯示訊息</summary>
        public static void Alert(string pMessage)
        {
            RegisterStartupJS("alert" + Guid.NewGuid().ToString("N"), "alert(" + ToolsFun.WebMsgFun.JsString(pMessage) + ");");
        }

        /// <summary>頁面載入後執行的程式碼 (同名只登錄一次)</summary>
        public static void RegisterStartupJS(string pKey, string pScript)
        {
            Page page = HttpContext.Current.CurrentHandler as Page;
            page.ClientScript.RegisterStartupScript(typeof(JavaScriptExt), pKey, pScript, true);
        }
    }
}
