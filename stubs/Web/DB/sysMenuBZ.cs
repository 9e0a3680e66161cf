// Stand-in for the organisation's sign-in service DB.sysMenu.DAT.sysMenuBZ: the signed-in user comes from web.config appSettings (default_Year, default_UserName, default_UnitNo, default_UserSysNo) into Session.
using System.Configuration;
using System.Web;

namespace DB.sysMenu.DAT
{
    public partial class sysMenuBZ
    {
        /// <summary>登入失效時的離開方式</summary>
        public enum AutoExitType
        {
            選單,
            JavaScript
        }

        private static readonly string[] UserKeys = { "default_Year", "default_UserName", "default_UnitNo", "default_UserSysNo" };

        /// <summary>檢查登入；未登入時帶入設定檔的登入者，沒有登入者則顯示訊息並 (pIsAutoExit 時) 結束回應</summary>
        /// <param name="pMenuNo">選單序號，-1 不檢查選單</param>
        public static bool CheckLogin(int pMenuNo = -1, AutoExitType pExitType = AutoExitType.選單, bool pIsAutoExit = true)
        {
            HttpContext context = HttpContext.Current;
            if (context.Session["default_UserSysNo"] == null)
            {
                foreach (string key in UserKeys)
                    if (string.IsNullOrEmpty(ConfigurationManager.AppSettings[key]))
                        return Exit(context, pExitType, pIsAutoExit);
                foreach (string key in UserKeys)
                    context.Session[key] = ConfigurationManager.AppSettings[key];
            }
            return true;
        }

        /// <summary>檢查登入與網址的選單代號 MenuID</summary>
        public static bool CheckMenuID()
        {
            if (!CheckLogin())
                return false;
            if (string.IsNullOrEmpty(HttpContext.Current.Request.QueryString["MenuID"]))
            {
                ToolsFun.WebMsgFun.Show("您沒有權限進入此單元。");
                HttpContext.Current.Response.End();
                return false;
            }
            return true;
        }

        private static bool Exit(HttpContext pContext, AutoExitType pExitType, bool pIsAutoExit)
        {
            if (pExitType == AutoExitType.JavaScript)
                pContext.Response.Write("{\"success\":false,\"msg\":\"請先登入系統。\"}");
            else
                ToolsFun.WebMsgFun.Show("請先登入系統。");
            if (pIsAutoExit)
                pContext.Response.End();
            return false;
        }
    }
}
