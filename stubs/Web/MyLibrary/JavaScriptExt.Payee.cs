// Stand-in for the organisation library MyLibrary.JavaScriptExt: RegisterStartupJS (a named script run when the current page has loaded).
using System.Web;
using System.Web.UI;

namespace MyLibrary
{
    public static partial class JavaScriptExt
    {
        /// <summary>頁面載入後執行的程式碼 (同名只登錄一次)</summary>
        public static void RegisterStartupJS(string pKey, string pScript)
        {
            Page page = HttpContext.Current.CurrentHandler as Page;
            page.ClientScript.RegisterStartupScript(typeof(JavaScriptExt), pKey, pScript, true);
        }
    }
}
