/*
 * Lets the user search payees page by page and build up a list of chosen payees across searches
 * and pages before returning them. Criteria and the running selection live in Session, so they
 * survive the page reloads that paging and reopening cause. The query string carries the page
 * index, the caller's own payee in P and an earlier selection in P2. Page_Load restores criteria
 * and list, click handlers change them, and Page_PreRender filters the payee table, stores the
 * current page in ViewState, binds the grid and writes the paging attributes. Returning sends
 * every list box entry back as a JSON array and closes the parent's kendoWindow.
 */
using MyLibrary;
using MyLibrary.Extensions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Unity;
// 這是 Service 意謂要引用 tsbCityT 且是介面
// Data 則是底層
using tsbCityT.Interface.Service;
using tsbCityT.Domain.DTOs;
using tsbPayeeRoleT.Interface.Service;
using tsbPayeeRoleT.Domain.DTOs;

using tsbPayeeGroupNameT.Interface.Service;
using tsbPayeeGroupNameT.Domain.DTOs;
using approved.Domain.DTOs;
using DB.sysMenu.DAT;
using approved.Biz;
using System.Data;
using Core.Model;
namespace approved.Web.Frmapproved_approved
{
    public partial class Payee2 : Core.BaseForm.basePage
    {
        /// <summary>
        /// Holds the full converted payee list during ReLoad and the current page afterwards; it is
        /// not kept between requests.
        /// </summary>
        private List<approvedPayeeDTO> tmpLS_approvedPayeeDTO;

        // 依賴注入
        [Dependency]
        public ItsbCityService _tsbCityService { get; set; }
        [Dependency]
        public ItsbPayeeRoleService _tsbPayeeRoleService { get; set; }
        [Dependency]
         public ItsbPayeeGroupNameService _tsbPayeeGroupNameService { get; set; }
        /// <summary>
        /// Loaded in Page_Load when still null; it supplies the PageSize for PageBar.
        /// </summary>
        public ViewModels.Frmapproved_approved.PayeePageSettingViewModel PageSetting { get; set; }
        /// <summary>
        /// Rebuilt on every request from the query string. ReLoad fills in ItemsCount later, and
        /// the search handlers reset its indices before Page_PreRender reads them.
        /// </summary>
        private PageBar PageBar { get; set; }

        //記住選取的相對應的修改mod
        public string Mod
        {
            get { return this.ViewState["Mod"] != null ? this.ViewState["Mod"] as string : null; }
            set { this.ViewState["Mod"] = value; }
        }
        //當搜尋時記錄當下查詢的條件
        private Dictionary<string, string> SearchValue
        {
            get
            {
                // Stored in Session under Payee_SearchValue, so the criteria carry over when the
                // page is reloaded with a new pageIndex in the query string rather than posted
                // back.
                return Session["Payee_SearchValue"] != null ? (Dictionary<string, string>)Session["Payee_SearchValue"] : null;
            }
            set { Session["Payee_SearchValue"] = value; }
        }
        private Dictionary<string, string> SelectPayeeData
        {
            get
            {
                // Running selection kept in Session, keyed by the item's JSON with the payee name as
                // the value. It lets the list box be rebuilt after each reopen or page change.
                return Session["selectPayeeData"] != null ? (Dictionary<string, string>)Session["selectPayeeData"] : null;
            }
            set { Session["selectPayeeData"] = value; }
        }

        /// <summary>
        /// Order matters: ReLoad stores the page of rows that BindGridData binds and sets the
        /// ItemsCount that BindPagination writes out.
        /// </summary>
        protected void Page_PreRender(object sender, EventArgs e)
        {
            ReLoad(false);
            BindGridData();
            BindPagination();
        }

        private void BindSearchData()
        {
            pnlSearch.SetControlsValue(SearchValue);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            DB.sysMenu.DAT.sysMenuBZ.CheckLogin();

            // Settings are looked up by the name of the page's base type, and PageBar below needs
            // them for the page size.
            if (PageSetting == null)
            {
                PageSetting = WebPage.GetPageSettingsByModel<ViewModels.Frmapproved_approved.PayeePageSettingViewModel>(this.GetType().BaseType.Name);
            }

            // PageIndex is zero-based, since ReLoad skips PageIndex × PageSize rows.
            PageBar = new PageBar()
            {
                PageSize = PageSetting.PageSize,
                PageIndex = MyLibrary.StringExt.GetInt(base.QueryString.GetValue<string, string>("pageIndex", true)),
                ItemsCount = 0,
                SelectedIndex = MyLibrary.StringExt.GetInt(base.QueryString.GetValue<string, string>("selectedIndex", true))
            };

            if (!IsPostBack)
            {
                #region 選取部分
                BindControlsData();

                // A reload for paging, or a window opened with WIN in the query string, restores
                // the saved text criteria; only pageindex is matched case-insensitively.
                if (Request.Url.Query.IndexOf("selectedIndex") > -1 || Request.Url.Query.IndexOf("WIN") > -1 || Request.Url.Query.ToLower().IndexOf("pageindex") > -1)
                {
                    // 搜尋頁碼分頁切換時，把當下的查詢條件做回填
                    SetSearchValue(SearchValue);
                }
                else
                {
                    // A fresh open on the first page drops the old filter, so the pop-up starts
                    // unfiltered. Clear() empties the Session dictionary in place, so the empty-filter
                    // check below then refills it from the controls.
                    if (SearchValue != null && SearchValue.Count > 0 && this.PageBar.PageIndex == 0) { SearchValue.Clear(); }
                    else SetSearchValue(SearchValue);
                }

                // F=0 drops the saved selection, so the list box is not rebuilt from Session later
                // in Page_Load.
                if (Request.QueryString["F"] != null) {
                    if (Request.QueryString["F"].ToString().Equals("0")) {
                        SelectPayeeData = null;
                    }
                }
                //  自已
                Dictionary<String,String> payeeMine = JsonConvert.DeserializeObject<Dictionary<String, String>>(Request.QueryString["P"].ToString());
                // P, parsed just above, must be present and hold a JSON object with Name,
                // PayeeKind and No. The entry is added only when all three are non-empty, and it
                // keeps the raw query text as its value.
                if (payeeMine["Name"].Length > 0 && payeeMine["PayeeKind"].Length > 0 && payeeMine["No"].Length > 0)
                {
                    LSBPayeeItem.Items.Add(new ListItem(payeeMine["Name"], Request.QueryString["P"].ToString()));
                }
                //  由選取撥款單API開啟...
                List<Dictionary<string, string>> payees = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(Request.QueryString["P2"].ToString());
                // P2 holds a JSON array of earlier selections and is echoed into txtReturnData as
                // is. Each complete entry is serialized again for its list item value, so the
                // count in the message can include entries that were not listed.
                if (payees != null)
                {
                    txtReturnData.Text = Request.QueryString["P2"].ToString();
                    txtMessage.Text = "已選取【" + payees.Count + "】筆資料";
                    foreach (Dictionary<string, string> payee in payees)
                    {
                        if (payee["Name"].Length > 0 && payee["PayeeKind"].Length > 0 && payee["No"].Length > 0)
                        {
                            LSBPayeeItem.Items.Add(new ListItem(payee["Name"], JsonConvert.SerializeObject(payee)));
                        }
                    }
                }
                #endregion
            }
            // On postbacks SearchValue is already set and only the search buttons change it; the
            // controls are read here just when nothing is stored.
            if (SearchValue == null || SearchValue.Count == 0)
            {
                SearchValue = GetSearchData();
            }
            // Rebuilds the list box from Session on every request; setPayeeData skips items
            // already present, so those that view state brought back are not doubled.
            if (SelectPayeeData != null) {
                setPayeeData(SelectPayeeData);
            }
        }
        /// <summary>
        /// <para>時間：2014/10/02下午 12:57:00</para>
        /// <para>說明：依查詢條件過濾對象資料，並取出目前頁的資料存入ViewState。</para>
        /// </summary>
        /// <param name="isResetIndex">未使用</param>
        public void ReLoad(Boolean isResetIndex = false)
        {
            #region 取得明細
            // 分頁筆數（總和）
            Int32 ItemsCount = 0;

          // The whole payee table is loaded and filtered in memory on every request.
          DataTable  tmpDatatable  = new approvedBase01().getPayeeALLData();
            tmpLS_approvedPayeeDTO = shareFunction01.DataToEntity.ToList<approvedPayeeDTO>(tmpDatatable).ToList();
            // Empty values mean no filter. Role, city and group must match exactly, while name and
            // payee number match as substrings. Every key read here must exist in SearchValue or
            // the indexer throws.
            var Where = tmpLS_approvedPayeeDTO.AsEnumerable().Where(x =>
                (!string.IsNullOrEmpty(this.SearchValue["tsbPayeeRole"]) ? x.AtsbPayeeRoleNo == this.SearchValue["tsbPayeeRole"] : true) &&
                (!string.IsNullOrEmpty(this.SearchValue["City"]) ? x.AtsbCityID == this.SearchValue["City"] : true) &&
                (!string.IsNullOrEmpty(this.SearchValue["tsbPayeeGroupName"]) ? x.ItsbPayeeGroupNo == this.SearchValue["tsbPayeeGroupName"] : true) &&
                (!string.IsNullOrEmpty(this.SearchValue["tsbPayeeName"]) ? x.AtsbPayeeName.Contains(this.SearchValue["tsbPayeeName"]) : true)
                 && (!string.IsNullOrEmpty(this.SearchValue["tsbPayeeNo"]) ? x.AtsbPayeeNo.Contains(this.SearchValue["tsbPayeeNo"]) : true)
                );
            // The total before paging goes to PageBar.ItemsCount. With PageSize 10 and PageIndex
            // 2, Skip(20).Take(10) keeps matches 21 to 30, and a page past the end gives an empty
            // list.
            ItemsCount = Where.Count();
            //過濾完把資料丟進暫存的DTOs裡
            var data = Where.Skip(this.PageBar.PageIndex * this.PageBar.PageSize).Take(this.PageBar.PageSize).ToList();


            // 顯示資料的物件ViewState
            this.ViewState["tmpLS_approvedPayeeDTO"] = data;
            PageBar.ItemsCount = ItemsCount;
            #endregion
        }
        /// <summary>
        /// <para>時間：2014/10/01</para>
        /// <para>說明：顯示Grid資料，為重覆取用故另行提出。</para>
        /// </summary>
        public void BindGridData()
        {
            // Binds only the current page that ReLoad stored.
            tmpLS_approvedPayeeDTO = (List<approvedPayeeDTO>)this.ViewState["tmpLS_approvedPayeeDTO"];
            this.GridView1.DataSource = tmpLS_approvedPayeeDTO;
            this.GridView1.DataBind();
        }
        /// <summary>
        /// <para>時間：2014/10/5 下午 05:57:00</para>
        /// <para>說明：將分頁資訊寫入分頁區塊的屬性。</para>
        /// </summary>
        private void BindPagination()
        {
            // Writes the paging state as HTML attributes on divPagination; ItemsCount is the
            // filtered total, not the number of rows on this page.
            divPagination.Attributes.Add("PageIndex", PageBar.PageIndex.ToString()); //本頁
            divPagination.Attributes.Add("PageSize", PageBar.PageSize.ToString());//一頁顯示幾個
            divPagination.Attributes.Add("ItemsCount", PageBar.ItemsCount.ToString());//一共幾個
            divPagination.Attributes.Add("SelectedIndex", PageBar.SelectedIndex.ToString());
        }

        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {

        }
   
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                SearchValue = GetSearchData();
                // A new search goes back to the first page; Page_PreRender reads these values
                // after this handler.
                PageBar.PageIndex = 0;   //從第一頁開始查  
                PageBar.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                // Inner messages come first, one per line.
                string errorMessage = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    errorMessage = ex.Message + Environment.NewLine + errorMessage;
                }
                JavaScriptExt.Alert(errorMessage);
                return;
            }
        }
        protected void btnSearch2_Click(object sender, EventArgs e)
        {
            try
            {
                SearchValue = GetSearchData();
                PageBar.PageIndex = 0;   //從第一頁開始查  
                PageBar.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    errorMessage = ex.Message + Environment.NewLine + errorMessage;
                }
                JavaScriptExt.Alert(errorMessage);
                return;
            }
        }
        /// <summary>
        /// <para>時間：2014/12/21 下午 19:42:00</para>
        /// <para>說明：依目前畫面條件取得查詢字典集。</para>
        /// </summary>
        /// <returns>傳回字典集</returns>
        public Dictionary<string, string> GetSearchData()
        {
            Dictionary<string, string> Data = new Dictionary<string, string>();
            pnlSearch.GetControlsValue(Data);
            return Data;
        }
        /// <summary>
        /// 回填查詢條件: 由於master因session狀態失效將會重新Load, 所以要回填查詢條件
        /// </summary>
        /// <param name="Search">查詢條件字典集</param>
        public void SetSearchValue(Dictionary<string, string> Search)
        {
            // Refills text boxes only; drop-down selections are not restored from the saved
            // criteria.
            if (Search != null)
            {
                foreach (Control c in pnlSearch.Controls)
                {
                    // 消除clientID起始 tab 名稱
                    string ControlName = c.ClientID.Substring(3);
                    //從相對應key值找出 value         
                    KeyValuePair<string, string> SearchItem = Search.Where(x => x.Key.Contains(ControlName)).FirstOrDefault();
                    if (c is TextBox)
                    {
                        ((TextBox)c).Text = SearchItem.Value;
                    }
                }
            }
        }

        protected void btnSearchClear_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// 設定下拉式選項
        /// </summary>
        private void BindControlsData()
        {
            /*城市*/
            ddlCity.Items.Clear();
            IEnumerable<tsbCityDTO> citylist = _tsbCityService.SelectAllData();
            // The "....." item has an empty value, which ReLoad treats as no filter.
            ddlCity.Items.Add(new ListItem(".....", ""));
            foreach (tsbCityT.Domain.DTOs.tsbCityDTO city in citylist)
            {
                ListItem item = new ListItem(city.tsbCityName, city.tsbCityID);
                ddlCity.Items.Add(item);
            }
            /*對象類別*/
            ddltsbPayeeRole.Items.Clear();
            IEnumerable<tsbPayeeRoleDTO> tsbPayeeRolelist = _tsbPayeeRoleService.SelectAllData();
            ddltsbPayeeRole.Items.Add(new ListItem(".....", ""));
            foreach (tsbPayeeRoleT.Domain.DTOs.tsbPayeeRoleDTO Role in tsbPayeeRolelist)
            {
                ListItem item = new ListItem(Role.tsbPayeeRoleName, Role.tsbPayeeRoleNo);
                ddltsbPayeeRole.Items.Add(item);
            }
            /*對象群組*/
            ddltsbPayeeGroupName.Items.Clear();
            IEnumerable<tsbPayeeGroupNameDTO> tsbPayeeGrouplist = _tsbPayeeGroupNameService.SelectAllData();
            ddltsbPayeeGroupName.Items.Add(new ListItem(".....", ""));
            foreach (tsbPayeeGroupNameT.Domain.DTOs.tsbPayeeGroupNameDTO Group in tsbPayeeGrouplist)
            {
                ListItem item = new ListItem(Group.tsbPayeeGroupName, Group.tsbPayeeGroupNo);
                ddltsbPayeeGroupName.Items.Add(item);
            }
        }

        public void SetDropDownValue(string objName, string text, string value, IEnumerable<object> dataSource)
        {
            DropDownList ddl = pnlSearch.FindControl(objName) as DropDownList;

            if (ddl != null)
            {
                ddl.DataSource = dataSource;
                ddl.DataValueField = value;
                ddl.DataTextField = text;
                ddl.DataBind();
            }
        }
        /// <summary>
        /// Returns the list box contents, not the grid's ticks. Each item value must parse as a
        /// JSON object, which holds for items added from P, P2, the grid and Session.
        /// </summary>
        protected void btnReturnSelectData_Click(object sender, EventArgs e)
        {
            List<Dictionary<string, string>> result = new List<Dictionary<string, string>>();
            foreach (ListItem Item in LSBPayeeItem.Items)
            {
                result.Add(JsonConvert.DeserializeObject<Dictionary<string, string>>(Item.Value));
            }
            string Re = JsonConvert.SerializeObject(result);
            if (result.Count < 1)
            {
                txtReturnData.Text = "";
                txtMessage.Text = "";
                JavaScriptExt.Alert("尚未選取資料，請檢查");
            }
            else
            {
                txtReturnData.Text = Re;
                txtMessage.Text = "已選取【" + result.Count + "】筆資料";

                // 關閉彈出的瀏灠器, kendoWindow
                String js = @"
setTimeout(function(){
    //alert('資料更新成功！');
    //parent.location.href = parent.location.href;
    parent.$('#win1').data('kendoWindow').close();
}, 50);
";
                // Closes the parent's win1 kendoWindow 50 ms after the response loads.
                JavaScriptExt.RegisterStartupJS("ReturnClose", js);
            }
        }

        /// <summary>
        /// Adds the ticked grid rows of the current page to the list box in the same No, Name,
        /// PayeeKind JSON shape as P2 entries. The list is then saved to Session so it survives a
        /// page change.
        /// </summary>
        protected void btnGVselectAdd_Click(object sender, EventArgs e)
        {
             foreach (Control dr in GridView1.Rows)
             {
                 Dictionary<string, string> values = new Dictionary<string, string>();
                 dr.GetControlsValue(values);
                 if (values["Select"].ToString().ToLower().Equals("true"))
                 {
                     Dictionary<string, string> v = new Dictionary<string, string>();
                     v["No"] = values["AtsbPayeeNo"];
                     v["Name"] = values["AtsbPayeeName"];
                     v["PayeeKind"] = values["AtsbPayeeKind"];

                     ListItem anItem = new ListItem();
                     anItem.Text = v["Name"];
                     anItem.Value = JsonConvert.SerializeObject(v);
                     
                     // ListItem equality compares text and value, so a payee counts as present
                     // only when its JSON string is identical; the same payee serialized with keys
                     // in another order is added again.
                     if (!LSBPayeeItem.Items.Contains(anItem)) {
                         LSBPayeeItem.Items.Add(anItem);
                     }
                   
                 }
             }
             UpdateSelectPayeeData();
        }

        /// <summary>
        /// Selected items are gathered first and removed in a second loop, because the collection
        /// cannot be changed while foreach is enumerating it.
        /// </summary>
        protected void btnRemove_Click(object sender, EventArgs e)
        {
            List<System.Web.UI.WebControls.ListItem> sltedItems = new List<System.Web.UI.WebControls.ListItem>();
            foreach (System.Web.UI.WebControls.ListItem Item in LSBPayeeItem.Items)
            {
                if (Item.Selected)
                {
                    sltedItems.Add(Item);
                }
            }
            foreach (System.Web.UI.WebControls.ListItem sltedItem in sltedItems)
            {
                LSBPayeeItem.Items.Remove(sltedItem);
            }
            UpdateSelectPayeeData();
        }

        /// <summary>
        /// Empties the list; UpdateSelectPayeeData then leaves any stored dictionary empty in
        /// Session.
        /// </summary>
        protected void btnClear_Click(object sender, EventArgs e)
        {
            LSBPayeeItem.Items.Clear();
            UpdateSelectPayeeData();
        }

        /// <summary>
        /// Each key is an item's JSON value and each dictionary value its display text, the reverse
        /// of the order the ListItem constructor takes them.
        /// </summary>
        protected void setPayeeData(Dictionary<string, string> selectPayeedata) {
            if (selectPayeedata != null)
            {
                foreach (var payeeJson in selectPayeedata.Keys) {

                    ListItem anItem = new ListItem();
                    anItem.Text = selectPayeedata[payeeJson];
                    anItem.Value = payeeJson;

                    if (!LSBPayeeItem.Items.Contains(anItem))
                    {
                        LSBPayeeItem.Items.Add(anItem);
                    }
                }
            }
        }
        /// <summary>
        /// Clears the Session dictionary in place before rebuilding, so an empty list box leaves
        /// the stored dictionary empty instead of keeping old entries. Otherwise it is replaced by
        /// a fresh one, and duplicate values keep the first item's text.
        /// </summary>
        protected void UpdateSelectPayeeData() {
            if (SelectPayeeData != null) SelectPayeeData.Clear();

            Dictionary<string,string> tmpPayeedata = new Dictionary<string,string>();

            foreach (System.Web.UI.WebControls.ListItem Item in LSBPayeeItem.Items)
            {
                if (!tmpPayeedata.ContainsKey(Item.Value))
                    tmpPayeedata.Add(Item.Value, Item.Text);
            }
            if (tmpPayeedata.Count > 0)  SelectPayeeData = tmpPayeedata;
        }
    }
}
