/*
 * Lists the session year's decision records in a paged GridView with search filters and a per-row
 * select link. Page_Load checks menu permission into Mod and builds PageBar from the query string.
 * On first load it also fills the dropdowns, restores or clears the saved search values, and
 * caches the department and plan code lists in ViewState. The button handlers only rewrite
 * SearchValue and reset PageBar; the query itself runs in Page_PreRender through ReLoad,
 * BindGridData and BindPagination, after every event handler. Mod "2" unlocks the unit filter and
 * the approval button, and other modes lock them along with the rows' pass-flag checkboxes.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using approved.Interface.Service;
using approved.Service;
using approved.Domain.DTOs;
using shareFunction01;
using System.Text.RegularExpressions;
using System.Collections.Generic;

using Core.BaseForm;
using Core.Model;
using System.Collections;
using approved.Web.ViewModels.Frmapproved_approved;
using MyLibrary;
using codDepartNameT.Domain.DTOs;
using codPlanCodeT.Domain.DTOs;

using System.Transactions;


namespace approved.Web.Frmapproved_approved
{
    public class Default : Core.BaseForm.basePage
    {
        protected HtmlForm form1;
        protected Panel pnlSearch;
        protected TextBox txttsbApplyWordNum;
        protected DropDownList ddltsbPlanCode;
        protected TextBox txtBtsbWorkUserNo;
        protected TextBox txtDtsbMemo;
        protected DropDownList ddltsbMarkDate;
        protected DropDownList ddltsbWorkUnitNo;
        protected DropDownList ddlDtsbPassFlag;
        protected Button btnSearch;
        protected Button btnSearch2;
        protected Button btnSearchClear;
        protected Label lab_title;
        protected Button btnsetPass;
        protected HtmlInputHidden hdfMenuID;
        protected HtmlInputHidden hdfRptMenuID;
        protected GridView GridView1;
        protected Panel divPagination;

        [Unity.Dependency]
        public ItsbApplyService _ApprovedtsbApplyService { get; set; }
        [Unity.Dependency]
        public codPlanCodeT.Interface.Service.IcodPlanCodeService _codePlanCodeService { get; set; }
        [Unity.Dependency]
        public codDepartNameT.Interface.Service.IcodDepartNameService _codDepartNameService { get; set; }

        private IEnumerable<tsbApplyDTO> _ApprovedtsbApply;

        public List<codDepartNameDTO> _codDepartName;

        //宣告方案代碼List
        public List<codPlanCodeDTO> tmpLS_codPlanCode
        {
            // Returns null until a list has been stored; PlanCodeFormat reloads from the service
            // in that case. Keeping it in ViewState lets the list loaded on first visit carry over
            // to postbacks.
            get { return ViewState["codPlanCodeDTO"] != null ? ViewState["codPlanCodeDTO"] as List<codPlanCodeDTO> : null; }
            set { ViewState["codPlanCodeDTO"] = value; }
        }

        /// <summary>
        /// 首頁設定
        /// </summary>
        public DefaultPageSettingViewModel PageSetting { get; set; }

        protected void Page_PreRender(object sender, EventArgs e)
        {
            // Running the query here, not in Page_Load, means SearchValue and PageBar changes made
            // by click handlers are included. ReLoad must come first because it fills
            // _ApprovedtsbApply and PageBar.ItemsCount, which the next two calls read.
            ReLoad(isResetIndex: false);
            BindGridData();
            BindPagination();

            // Only mode "2" may pick any unit and use the approval button; in other modes the unit
            // list is locked and each row's chkDtsbPassFlag is disabled, so flags are shown but
            // cannot be edited.
            if (this.Mod.Equals("2"))
            {
                this.ddltsbWorkUnitNo.Enabled = true;
                this.btnsetPass.Visible = true;
            }
            else
            {
                this.ddltsbWorkUnitNo.Enabled = false;
                this.btnsetPass.Visible = false;

                foreach (GridViewRow item in GridView1.Rows)
                    MyLibrary.WebControlExt.SetControlsEnable(item, "chkDtsbPassFlag", false);


            }
            foreach (GridViewRow item in GridView1.Rows)
            {
                // 代字號如是 ()的話，filter掉 不顯示
                Label lbltsbLastApplyWordNum = item.FindControl("lbltsbLastApplyWordNum") as Label;

                if (lbltsbLastApplyWordNum.Text == "()")
                    lbltsbLastApplyWordNum.Text = "";

            }

        }

        /// <summary>
        /// 依照查詢條件 來SELECT
        /// </summary>
        private void BindSearchData()
        {
            // Writes the stored SearchValue entries back into the controls inside pnlSearch.
            pnlSearch.SetControlsValue(SearchValue);

        }

        protected void Page_Load(object sender, EventArgs e)
        {
            DB.sysMenu.DAT.sysMenuBZ.CheckMenuID();
            string MenuID = Request.QueryString["MenuID"];
            short UserSysNo = DBConver.ToShort(Session["default_UserSysNo"]);
            using (ShareTable.DAO.sysMenuBaseDAO DAO = new ShareTable.DAO.sysMenuBaseDAO())
            {
                // Mod is the caller's mode for this menu; an empty result means no access, and the
                // response ends right after the message.
                Mod = DAO.checkMenu(MenuID, UserSysNo);
            }

            if (string.IsNullOrWhiteSpace(Mod))
            {
                ToolsFun.WebMsgFun.Show("您沒有權限進入此單元。");
                Response.End();
            }

            hdfMenuID.Value = MenuID;
            //頁面設定
            if (this.PageSetting == null)
                this.PageSetting = MyLibrary.WebPage.GetPageSettingsByModel<DefaultPageSettingViewModel>(this.GetType().BaseType.Name);

            // PageIndex and SelectedIndex are read from the query string, so paging and row
            // selection survive through the links built in GridView1_RowDataBound; ItemsCount
            // stays 0 until ReLoad sets it.
            this.PageBar = new PageBar()
            {
                PageSize = this.PageSetting.PageSize,
                PageIndex = this.QueryString.GetValue("pageIndex", true).GetInt(),
                ItemsCount = 0,
                SelectedIndex = this.QueryString.GetValue("selectedIndex").GetInt()
            };

            if (!IsPostBack)
            {
                string RptMenuID;
                using (ShareTable.DAO.sysMenuBaseDAO DAO = new ShareTable.DAO.sysMenuBaseDAO())
                {
                    RptMenuID = DAO.getMenuMode(MenuID, "RptMenuID");
                }
                hdfRptMenuID.Value = RptMenuID;

                BindControlsData();
                // A URL carrying selectedIndex, WIN or pageIndex means the user is returning
                // within the list, so the saved criteria go back onto the controls; a plain entry
                // at page 0 with saved criteria discards them instead and starts a fresh search.
                if (Request.Url.Query.IndexOf("selectedIndex") > -1 | Request.Url.Query.IndexOf("WIN") > -1 | Request.Url.Query.ToLower().IndexOf("pageindex") > -1)
                {
                    SetSearchValue(base.SearchValue);
                }
                else
                {
                    if (base.SearchValue != null && base.SearchValue.Count > 0 && base.PageBar.PageIndex == 0)
                        base.SearchValue.Clear();
                    else
                        SetSearchValue(base.SearchValue);
                }


                // Both lists are cached in ViewState here, so DepParNameFormat and PlanCodeFormat
                // can translate codes on postbacks without calling the services again.
                _codDepartName = _codDepartNameService.SelectAllData().ToList();
                //將查詢得來的_codDepartName放到ViewState["codDepartName"]裡。
                this.ViewState["codDepartName"] = _codDepartName;
                //抓全部方案代碼
                tmpLS_codPlanCode = _codePlanCodeService.SelectAllData().ToList();

            }

            // Fills SearchValue from the current control values when nothing is saved, so ReLoad
            // always receives a dictionary.
            if (this.SearchValue == null || this.SearchValue.Count == 0)
                this.SearchValue = this.GetSearchData();
        }

        /// <summary>
        /// 讀取 共同查詢的資料
        /// </summary>
        /// <param name="isResetIndex"></param>
        public void ReLoad(bool isResetIndex = false)
        {
            int ItemsCount = 0;
            // tsbYear is overwritten with the session year each time, so a year held in saved
            // criteria cannot select another year's data.
            if (!this.SearchValue.ContainsKey("tsbYear"))
                SearchValue.Add("tsbYear", Session["default_Year"].ToString());
            else
                SearchValue["tsbYear"] = Session["default_Year"].ToString();

            // Rows are sorted by word number and then decision number, both descending; the total
            // count returned through ItemsCount feeds the pagination attributes.
            _ApprovedtsbApply = _ApprovedtsbApplyService.SelectDataWithSearchByPage(this.SearchValue, "tsbApplyWordNum DESC,tsbDecideNo DESC", PageBar.PageIndex, PageBar.PageSize, out ItemsCount);

            PageBar.ItemsCount = ItemsCount;
        }

        /// <summary>
        /// 將讀取的資料綁到 dataGridview
        /// </summary>
        public void BindGridData()
        {
            GridView1.DataSource = _ApprovedtsbApply;
            GridView1.DataBind();
        }

        /// <summary>
        /// 將page 相關的資訊寫到 HTML的 ATTRIBUTE裡
        /// </summary>
        private void BindPagination()
        {
            // The pager state is written as HTML attributes on divPagination rather than rendered
            // as controls here.
            divPagination.Attributes.Add("PageIndex", PageBar.PageIndex.ToString());
            divPagination.Attributes.Add("PageSize", PageBar.PageSize.ToString());
            divPagination.Attributes.Add("ItemsCount", PageBar.ItemsCount.ToString());
            divPagination.Attributes.Add("SelectedIndex", PageBar.SelectedIndex.ToString());
        }

        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            GridViewRow gRow = e.Row;

            tsbApplyDTO Dto = gRow.DataItem as tsbApplyDTO;

            // Header and footer rows, and rows bound while the result is empty, are skipped.
            if (gRow.RowType == DataControlRowType.DataRow && _ApprovedtsbApply != null && _ApprovedtsbApply.Count() > 0)
            {
                if ((gRow.RowState & DataControlRowState.Selected) == DataControlRowState.Selected)
                    gRow.SetControlValue("hlkSelect", "V");

                // The link starts from the current URL, so existing query parameters such as
                // MenuID and pageIndex are kept.
                string url = Server.HtmlDecode(Server.UrlDecode(Request.RawUrl));
                string _url = "";
                HyperLink lnk = gRow.FindControl("hlkSelect") as HyperLink;
                if (lnk != null)
                {
                    Regex reg = new Regex("selectedIndex=\\d*");
                    if (reg.IsMatch(url))
                    {
                        // Example: "default.aspx?MenuID=M1&selectedIndex=2&WIN=0" for row 4
                        // becomes "default.aspx?MenuID=M1&selectedIndex=4", with the "&WIN=0" flag
                        // dropped.
                        _url = reg.Replace(url.Replace("&WIN=0", ""), "selectedIndex=" + e.Row.RowIndex);
                    }
                    else
                    {
                        string tmpUrl = url.Replace("&WIN=0", "");
                        // Example: "default.aspx?MenuID=M1" for row 1 becomes
                        // "default.aspx?MenuID=M1&selectedIndex=1"; a URL without a query string
                        // gets "?" instead of "&".
                        string tmpSeparator = url.IndexOf("?") > -1 ? "&" : "?";
                        string tmpSelectedIndex = string.Format("selectedIndex={0}", gRow.RowIndex);
                        _url = tmpUrl + tmpSeparator + tmpSelectedIndex;
                    }

                    //包含了頁碼,若非第一頁需將其替換成第0頁
                    if (PageBar.PageIndex == 0)
                    {
                        Regex pageReg = new Regex("pageIndex=\\d*");
                        if (pageReg.IsMatch(_url)) _url = pageReg.Replace(_url, "pageIndex=0");
                    }




                    // The URL was decoded above, so it is HTML-encoded again before being assigned
                    // to the link.
                    lnk.NavigateUrl = Server.HtmlEncode(_url);
                }

                // Marks the row whose index equals the selectedIndex taken from the query string.
                if (PageBar.SelectedIndex == gRow.RowIndex)
                    lnk.Text = "V";


                //工具提示
                var tmpToolTip = Dto.tsbYear + "_" + Dto.tsbApplyNo + "_" + Dto.tsbDecideNo;
                // The tooltip joins year, application number and decision number with underscores,
                // e.g. "105_12_3".
                gRow.SetControlToolTip(tmpToolTip);
            }
        }

        /// <summary>
        /// 搜尋
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                //儲存查詢條件至共用參數SearchValue
                SearchValue = this.GetSearchData();
                
                // With this button, users outside mode "2" are searched within their session unit,
                // whatever the dropdown showed.
                if (this.Mod != "2")
                {
                    ddltsbWorkUnitNo.SelectedValue = Session["default_UnitNo"].ToString();
                    SearchValue["tsbWorkUnitNo"] = Session["default_UnitNo"].ToString();
                }
                // This search ignores the pass-flag and mark-date filters: it resets both controls
                // and blanks their search entries. Resetting page and selected index to 0 shows
                // the new result from its first row.
                ddlDtsbPassFlag.SelectedIndex = 0;
                ddltsbMarkDate.SelectedIndex = 0;
                SearchValue["tsbMarkDate"] = "";
                SearchValue["DtsbPassFlag"] = "";
                PageBar.PageIndex = 0;
                PageBar.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                string errmsg = "資料查詢發生錯誤！" + Environment.NewLine;
                // When an inner exception exists, its message replaces the outer one in the alert.
                if (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    errmsg += DBConver.ToErrorMsg(ex.Message);
                }
                else
                    errmsg += DBConver.ToErrorMsg(ex.Message);
                MyLibrary.JavaScriptExt.Alert(errmsg);
            }

        }
        /// <summary>
        /// 核可標記查詢 searchButton
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch2_Click(object sender, EventArgs e)
        {
            try
            {
                //儲存查詢條件至共用參數SearchValue
                SearchValue = this.GetSearchData();
                // Unlike btnSearch, this keeps the pass-flag and mark-date filters and does not
                // force the unit to the session unit.
                PageBar.PageIndex = 0;
                PageBar.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                string errmsg = "資料查詢發生錯誤！" + Environment.NewLine;
                if (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    errmsg += DBConver.ToErrorMsg(ex.Message);
                }
                else
                    errmsg += DBConver.ToErrorMsg(ex.Message);
                MyLibrary.JavaScriptExt.Alert(errmsg);
            }

        }
        /// <summary>
        /// 查詢條件儲存至參數
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetSearchData()
        {
            Dictionary<string, string> dicControlValue = new Dictionary<string, string>();
            Dictionary<string, string> dicSearchValue = new Dictionary<string, string>();
            //儲存查詢條件至共用參數SearchValue
            pnlSearch.GetControlsValue(dicControlValue);
            foreach (KeyValuePair<string, string> item in dicControlValue)
            {
                dicSearchValue.Add(item.Key, item.Value.CleanInput());
            }
            return dicSearchValue;
        }

        /// <summary>
        /// 設定查詢畫面
        /// </summary>
        /// <param name="Search"></param>
        public void SetSearchValue(Dictionary<string, string> Search)
        {

            if (Search != null)
            {
                foreach (Control item in pnlSearch.Controls)
                {
                    // Drops the first three characters of the client ID, e.g. "txttsbApplyWordNum"
                    // gives "tsbApplyWordNum", then takes the first search key containing that
                    // text; because this is a substring match, a longer key that contains the name
                    // can also match.
                    var ControlName = item.ClientID.Substring(3);
                    var SearchItem = Search.FirstOrDefault(x => x.Key.Contains(ControlName));

                    if (item is TextBox)
                        ((TextBox)item).Text = SearchItem.Value;
                    if (item is DropDownList)
                        ((DropDownList)item).SelectedValue = SearchItem.Value;
                }
            }
        }
        /// <summary>
        /// 清除功能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearchClear_Click(object sender, EventArgs e)
        {
            // Only the three text boxes and the plan code are cleared; the unit, mark-date and
            // pass-flag dropdowns and the stored SearchValue are left unchanged.
            this.txttsbApplyWordNum.Text = "";
            this.txtBtsbWorkUserNo.Text = "";
            this.txtDtsbMemo.Text = "";
            this.ddltsbPlanCode.SelectedValue = "";
            
        }

        private void BindControlsData()
        {
            ddltsbPlanCode.Items.Clear();
            ddltsbPlanCode.Enabled = true;
            int? tmpSelectYear = ToolsFun.StrFun.atoi(Session["default_Year"]);
            // Only plan codes whose codCodeVer equals the session year are listed.
            var tmpPlanCodes = _codePlanCodeService.SelectAllData().Where(x => x.codCodeVer == tmpSelectYear && tmpSelectYear != null);
            ddltsbPlanCode.Items.Add(new ListItem("....................", ""));
            //計畫代碼資料
            foreach (var item in tmpPlanCodes)
            {
                // The display text becomes "[code] name", e.g. code "P1" with name "X" shows "[P1]
                // X".
                item.plnPlanName = "[" + item.plnPlanCode + "] " + item.plnPlanName;

                ListItem DDLItem = new ListItem(item.plnPlanName, item.plnPlanCode);
                // Entries whose plnLevelEnd is not 99 get the value "0" instead of their plan
                // code; entries with plnLevelEnd 99 at plnLevel 2 keep their code and are indented
                // by a full-width space.
                if (item.plnLevelEnd != 99)
                    DDLItem.Value = "0";
                else if (item.plnLevel == 2)
                    DDLItem.Text = "　" + DDLItem.Text;
                this.ddltsbPlanCode.Items.Add(DDLItem);
            }

            ddltsbWorkUnitNo.Items.Clear();
            ddltsbWorkUnitNo.Enabled = true;
            var DepartNameDTO = _codDepartNameService.SelectAllData();
            ddltsbWorkUnitNo.Items.Add(new ListItem(".....", ""));
            foreach (codDepartNameDTO item in DepartNameDTO)
            {
                ListItem DDLItem = new ListItem(item.dptName, item.dptCode);
                ddltsbWorkUnitNo.Items.Add(DDLItem);
            }
            // Outside mode "2", the unit dropdown starts on the user's own unit.
            if (this.Mod != "2")
                ddltsbWorkUnitNo.SelectedValue = this.UnitNo;

            ddltsbMarkDate.Items.Clear();
            ddltsbMarkDate.Enabled = true;
            Dictionary<string, string> tmpLS_Data = new Dictionary<string, string>();
            tmpLS_Data.Add("", ".....");
            // Adds twelve month entries after the blank one. Each key is the session year plus
            // 1911, a slash and the two-digit month, with months 1 to 9 getting a leading "0";
            // each text is the month number followed by "月". For example, month 3 gives a key
            // ending in "/03" and text "3月".
            for (int i = 1; i < 13; i++)
            {
                if (i < 10)
                {
                    tmpLS_Data.Add((ToolsFun.StrFun.atoi(Session["default_Year"]) + 1911) + "/0" + i, Convert.ToString(i) + "月");
                }
                else
                {
                    tmpLS_Data.Add((ToolsFun.StrFun.atoi(Session["default_Year"]) + 1911) + "/" + i, Convert.ToString(i) + "月");
                }
            }

            MyLibrary.BindDataExt.BindListControlByDictData(ddltsbMarkDate, tmpLS_Data);


        }

        public void SetDropDownValue(string objName, string text, string value, IEnumerable<object> dataSource)
        {
            // Does nothing when objName is not found in pnlSearch or is not a DropDownList.
            DropDownList objControl = pnlSearch.FindControl(objName) as DropDownList;
            if (objControl != null)
            {
                objControl.DataSource = dataSource;
                objControl.DataValueField = value;
                objControl.DataTextField = text;
                objControl.DataBind();
            }
        }
        /// <summary>
        /// 轉換代號
        /// </summary>
        /// <param name="tsbWorkUnitNo"></param>
        /// <returns></returns>
        public string DepParNameFormat(string tsbWorkUnitNo)
        {
            if (tsbWorkUnitNo.Equals(""))
            {
                return "";
            }
            else
            {

                // Reuses the department list cached by Page_Load and reloads and re-caches it when
                // ViewState has none; a code with no matching dptCode is returned unchanged, e.g.
                // "A01" gives "A01".
                _codDepartName = this.ViewState["codDepartName"] as List<codDepartNameDTO>;
                if (_codDepartName == null)
                {
                    _codDepartName = _codDepartNameService.SelectAllData().ToList();
                    //將查詢得來的_codDepartName放到ViewState["codDepartName"]裡。
                    this.ViewState["codDepartName"] = _codDepartName;
                }
                codDepartNameDTO tmpcodDepartName = _codDepartName.Where(x => x.dptCode == tsbWorkUnitNo).FirstOrDefault();

                return tmpcodDepartName == null ? tsbWorkUnitNo : tmpcodDepartName.dptName;
            }
        }
        /// <summary>
        /// 類別名稱選單 轉換
        /// </summary>
        /// <param name="tsbPlanCode"></param>
        /// <returns></returns>
        public string PlanCodeFormat(string tsbPlanCode, string BgtYear)
        {
            //預算年度
            int tmpBgtYear = ToolsFun.StrFun.atoi(BgtYear);
            if (tsbPlanCode.Equals(""))
            {
                return "";
            }
            else
            {

                if (tmpLS_codPlanCode == null)
                    //抓全部方案代碼
                    tmpLS_codPlanCode = _codePlanCodeService.SelectAllData().ToList();

                // Matches on both the plan code and the version year parsed from BgtYear. For
                // example, ("P1", "105") finds the codCodeVer 105 entry and returns "[P1] name";
                // no match returns the code itself.
                codPlanCodeDTO tmpItem = tmpLS_codPlanCode.Where(x => x.plnPlanCode == tsbPlanCode && x.codCodeVer == tmpBgtYear).FirstOrDefault();
               
                if (tmpItem == null)
                {
                    return tsbPlanCode;
                }
                else
                {
                    return "[" + tsbPlanCode + "] " + tmpItem.plnPlanName;
                }
            }
        }
    }
}
