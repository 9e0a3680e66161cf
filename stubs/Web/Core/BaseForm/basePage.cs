// Stand-in for the organisation framework's Core.BaseForm.basePage (base of the WebForms pages: menu mode, search values, paging, query string, signed-in unit/year, form status, dependency injection).
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Core.Model;
using MyLibrary;
using Unity;

namespace Core.BaseForm
{
    public partial class basePage : Page
    {
        /// <summary>頁面狀態 (Modify.aspx?FormStatus=名稱或數值)</summary>
        public enum PageFormStatus
        {
            檢視模式 = 0,
            增加模式 = 1,
            修改模式 = 2,
            刪除模式 = 3
        }

        /// <summary>Global.asax 放入 Application["UnityContainer"] 的容器</summary>
        public const string ContainerKey = "UnityContainer";

        /// <summary>在 Page_Load 之前填入 [Dependency] 屬性</summary>
        protected override void OnPreInit(EventArgs e)
        {
            var container = Application[ContainerKey] as IUnityContainer;
            if (container != null)
                container.BuildUp(GetType(), this);
            base.OnPreInit(e);
        }

        /// <summary>選單模式 (sysMenu.mnuMode 的 mod)</summary>
        public string Mod
        {
            get { return ViewState["Mod"] as string ?? ""; }
            set { ViewState["Mod"] = value; }
        }

        /// <summary>查詢條件，依頁面存在 Session，換頁或關窗後仍在</summary>
        public Dictionary<string, string> SearchValue
        {
            get { return Session["SearchValue:" + Request.Path.ToLowerInvariant()] as Dictionary<string, string>; }
            set { Session["SearchValue:" + Request.Path.ToLowerInvariant()] = value; }
        }

        /// <summary>分頁資訊</summary>
        public PageBar PageBar { get; set; }

        /// <summary>網址參數 (網址中 HTML 編碼的 &amp;amp; 也當作 &amp;)</summary>
        public Dictionary<string, string> QueryString
        {
            get
            {
                var dic = new Dictionary<string, string>();
                int start = Request.RawUrl.IndexOf('?');
                var query = HttpUtility.ParseQueryString(start < 0 ? "" : HttpUtility.HtmlDecode(Request.RawUrl.Substring(start + 1)));
                foreach (string key in query.AllKeys)
                    if (key != null)
                        dic[key] = query[key];
                return dic;
            }
        }

        /// <summary>登入者單位</summary>
        public string UnitNo
        {
            get { return Convert.ToString(Session["default_UnitNo"]); }
        }

        /// <summary>登入年度 (民國年)</summary>
        public int DefYear
        {
            get { return ToolsFun.StrFun.atoi(Session["default_Year"]); }
        }

        /// <summary>頁面狀態，取自網址參數 FormStatus (名稱或數值)，沒有時為檢視模式</summary>
        public PageFormStatus FormStatus
        {
            get
            {
                PageFormStatus status;
                string value = QueryString.GetValue("FormStatus", true);
                if (value != null && Enum.TryParse(value, out status) && Enum.IsDefined(typeof(PageFormStatus), status))
                    return status;
                return PageFormStatus.檢視模式;
            }
        }
    }
}
