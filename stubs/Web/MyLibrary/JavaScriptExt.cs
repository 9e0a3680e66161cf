// Stand-in for the organisation library MyLibrary.JavaScriptExt (client alerts registered on the current page).
using System;

namespace MyLibrary
{
    public static partial class JavaScriptExt
    {
        /// <summary>頁面載入後顯示訊息</summary>
        public static void Alert(string pMessage)
        {
            RegisterStartupJS("alert" + Guid.NewGuid().ToString("N"), "alert(" + ToolsFun.WebMsgFun.JsString(pMessage) + ");");
        }
    }
}
