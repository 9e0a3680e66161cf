/*
 * Shows a filterable grid of payees in a pop-up and hands back the rows the user ticks. Page_Load
 * checks the login and fills the three drop-downs on the first request. It also captures the
 * search panel into SearchValue when nothing is stored yet, and the search buttons replace
 * SearchValue during postback events. Page_PreRender runs after any click handler, so ReLoad
 * filters the full payee table with the current criteria into ViewState and BindGridData binds
 * that list. On return, ticked rows go to txtReturnData as JSON and a startup script closes the
 * parent's kendoWindow.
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
namespace approved.Web.Frmapproved_approved
{
    public partial class Payee : Core.BaseForm.basePage
    {
        /// <summary>
        /// Scratch list: ReLoad fills it with every converted payee, and BindGridData reassigns it
        /// from ViewState; as an instance field it does not survive between requests.
        /// </summary>
        private List<approvedPayeeDTO> tmpLS_approvedPayeeDTO;

        // 依賴注入
        [Dependency]
        public ItsbCityService _tsbCityService { get; set; }
        [Dependency]
        public ItsbPayeeRoleService _tsbPayeeRoleService { get; set; }
        [Dependency]
        public ItsbPayeeGroupNameService _tsbPayeeGroupNameService { get; set; }

        //記住選取的相對應的修改mod
        public string Mod
        {
            // Returns null both when nothing is stored and when the stored value is not a string,
            // since as yields null on a type mismatch.
            get { return this.ViewState["Mod"] != null ? this.ViewState["Mod"] as string : null; }
            set { this.ViewState["Mod"] = value; }
        }
        //當搜尋時記錄當下查詢的條件
        private Dictionary<string, string> SearchValue
        {
            get
            {
                // Kept in ViewState, so the criteria last only for this page's postbacks; a
                // missing entry reads as null, which Page_Load treats like an empty dictionary.
                return this.ViewState["SearchValue"] != null ? (Dictionary<string, string>)this.ViewState["SearchValue"] : null;
            }
            set { this.ViewState["SearchValue"] = value; }
        }
        /// <summary>
        /// Runs after the click handlers, so a search just made is already in SearchValue when
        /// ReLoad filters; ReLoad must come first because BindGridData reads the list it leaves in
        /// ViewState.
        /// </summary>
        protected void Page_PreRender(object sender, EventArgs e)
        {
            ReLoad(false);
            BindGridData();
        }

        private void BindSearchData()
        {
            pnlSearch.SetControlsValue(SearchValue);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            DB.sysMenu.DAT.sysMenuBZ.CheckLogin();

            // Drop-down items are built only on the first request; on postbacks they come back
            // from view state, so the user's selection is kept.
            if (!IsPostBack)
            {
                #region 選取部分
                BindControlsData();
                #endregion
            }

            // The current panel values become the filter when none is stored, so ReLoad has a
            // dictionary to read.
            if (SearchValue == null || SearchValue.Count == 0)
            {
                SearchValue = GetSearchData();
            }
        }
        /// <summary>
        /// <para>時間：2014/10/02下午 12:57:00</para>
        /// <para>說明：依查詢條件過濾對象資料並存入ViewState。</para>
        /// </summary>
        /// <param name="isResetIndex">未使用</param>
        public void ReLoad(Boolean isResetIndex = false)
        {
            #region 取得明細

            // Loads the whole payee table through approvedBase01 and converts each row to
            // approvedPayeeDTO before filtering in memory.
            DataTable tmpDatatable = new approvedBase01().getPayeeALLData();
            tmpLS_approvedPayeeDTO = shareFunction01.DataToEntity.ToList<approvedPayeeDTO>(tmpDatatable).ToList();
            // Each criterion applies only when its value is non-empty, and the drop-downs' "....."
            // entry has an empty value, so it means no filter. Role, city and group must match
            // exactly; the name matches as a substring, so "Lee" also keeps "Lee Ann". The indexer
            // needs the keys tsbPayeeRole, City, tsbPayeeGroupName and tsbPayeeName in
            // SearchValue, or it throws KeyNotFoundException.
            var Where = tmpLS_approvedPayeeDTO.AsEnumerable().Where(x =>
                (!string.IsNullOrEmpty(this.SearchValue["tsbPayeeRole"]) ? x.AtsbPayeeRoleNo == this.SearchValue["tsbPayeeRole"] : true) &&
                (!string.IsNullOrEmpty(this.SearchValue["City"]) ? x.AtsbCityID == this.SearchValue["City"] : true) &&
                (!string.IsNullOrEmpty(this.SearchValue["tsbPayeeGroupName"]) ? x.ItsbPayeeGroupNo == this.SearchValue["tsbPayeeGroupName"] : true) &&
                (!string.IsNullOrEmpty(this.SearchValue["tsbPayeeName"]) ? x.AtsbPayeeName.Contains(this.SearchValue["tsbPayeeName"]) : true)
                );


            // 顯示資料的物件ViewState
            this.ViewState["tmpLS_approvedPayeeDTO"] = Where.ToList();
            #endregion
        }
        /// <summary>
        /// <para>時間：2014/10/01</para>
        /// <para>說明：顯示Grid資料，為重覆取用故另行提出。</para>
        /// </summary>
        public void BindGridData()
        {
            tmpLS_approvedPayeeDTO = (List<approvedPayeeDTO>)this.ViewState["tmpLS_approvedPayeeDTO"];
            this.GridView1.DataSource = tmpLS_approvedPayeeDTO;
            this.GridView1.DataBind();
        }

        private void BindPagination()
        {
        }

        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {

        }
        /// <summary>
        /// Only replaces SearchValue; the grid is refiltered later in Page_PreRender.
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                SearchValue = GetSearchData();
            }
            catch (Exception ex)
            {
                // Walks the InnerException chain, putting each inner message before the outer
                // ones, so an outer "A" wrapping "B" alerts "B" then "A" on separate lines.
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
            // Keys and values come from the GetControlsValue extension on pnlSearch; ReLoad relies
            // on it producing every criterion key it indexes.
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
            // Matches each panel control to the first key that contains its ClientID minus the
            // first three characters, so txttsbPayeeName maps to a key containing tsbPayeeName.
            // Only text boxes are refilled; when no key matches, FirstOrDefault yields a pair
            // whose Value is null.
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
            // The leading "....." item carries an empty value, which ReLoad reads as no filter for
            // that field.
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

        /// <summary>
        /// Looks the control up by ID within pnlSearch and binds it only when it is a DropDownList;
        /// text and value name the properties to show and to submit.
        /// </summary>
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
        protected void btnReturnSelectData_Click(object sender, EventArgs e)
        {
            tmpLS_approvedPayeeDTO = (List<approvedPayeeDTO>)this.ViewState["tmpLS_approvedPayeeDTO"];
            List<Dictionary<string, string>> result = new List<Dictionary<string, string>>();
            foreach (GridViewRow dr in GridView1.Rows)
            {
                Dictionary<string, string> values = new Dictionary<string, string>();
                dr.GetControlsValue(values);
                // Each row's values come from GetControlsValue; the Select entry is compared
                // case-insensitively with "true", so a row needs that key to be read at all.
                if (values["Select"].ToString().ToLower().Equals("true"))
                {
                    Dictionary<string, string> v = new Dictionary<string, string>();
                    // Only number, name and kind are returned, under the keys No, Name and
                    // PayeeKind that Payee2 also reads from its P and P2 query values.
                    v["No"] = values["AtsbPayeeNo"];
                    v["Name"] = values["AtsbPayeeName"];
                    v["PayeeKind"] = values["AtsbPayeeKind"];

                    result.Add(v);
                }
            }
            string Re = JsonConvert.SerializeObject(result);
            // With nothing ticked, both text boxes are cleared and the window stays open with an
            // alert.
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
                // Registered as a startup script, it runs when the response loads and closes the
                // parent's win1 kendoWindow 50 ms later, with the JSON left in txtReturnData.
                JavaScriptExt.RegisterStartupJS("ReturnClose", js);
            }
        }

    }
}
