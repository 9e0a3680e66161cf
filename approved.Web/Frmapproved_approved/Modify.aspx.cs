/*
 * Runs an ASP.NET Web Forms page that adds, edits, views or deletes one decide (核定) master record
 * and its detail lines for an application identified by year and application number. Page state
 * lives in ViewState, which this page deflate-compresses into its own hidden field: the JSON keys
 * from the query string, the joined application and decide rows, and the carry-over flag. On the
 * first request Page_Load checks menu rights and loads the joined rows. PreRender then binds the
 * master, and FormView1_DataBound fills the dropdowns. The add, modify and delete detail buttons
 * change only the ViewState list. The save button rebuilds the master and detail rows inside a
 * TransactionScope, runs budget checks and commits only when no blocking message is left; the
 * delete button removes the master and details in a similar scope.
 */
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using Unity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.IO;
using System.Linq;
using System.Transactions;

using MyLibrary;
using MyLibrary.Plugin;
using Newtonsoft.Json;

using codOutlayCodeT.Domain;
using codOutlayCodeT.Domain.DTOs;
using codOutlayCodeT.Interface.Service;
using codPlanCodeT.Domain;
using codPlanCodeT.Interface.Service;
using codDepartNameT.Domain;
using codDepartNameT.Interface.Service;
using tsbDecideT.Domain;
using tsbDecideT.Domain.DTOs;
using tsbDecideT.Interface.Service;
using tsbDecideDtlT.Domain;
using tsbDecideDtlT.Domain.DTOs;
using tsbDecideDtlT.Interface.Service;
using tsbApplyT.Interface.Service;
using approved.Domain;
using approved.Domain.DTOs;
using approved.Interface.Service;
using approved.Biz;
using tsbApplyDtlT.Domain;
using tsbApplyDtlT.Interface.Service;
using tsbPayeeT.Interface.Service;
using codBgtOriginT.Interface.Service;
using codAccKindNameT.Interface.Service;
using codBizNameT.Interface.Service;
using tsbPayeeT.Domain;
using codBgtOriginT.Domain;
using codAccKindNameT.Domain;
using codBizNameT.Domain;
using ToolsFun;
using shareFunction01;
using System.Configuration;
using approved.Web.ViewModels.Frmapproved_approved;
using tsbDecideDtlDTO = tsbDecideDtlT.Domain.DTOs.tsbDecideDtlDTO;

namespace approved.Web.Frmapproved_approved
{

    /// <summary>
    /// 核定主檔修改作業
    /// </summary>
    public partial class Modify : Core.BaseForm.basePage
    {        
        #region IOC

        /// <summary>
        /// Unity sets these [Dependency] properties after it creates the page. The page calls the
        /// services without null checks, so it relies on the container having set every one of them
        /// before Page_Load runs.
        /// </summary>
        [Dependency]
        public approved.Interface.Service.ItsbApplyService _ApptsbApplyService { get; set; }

        [Dependency]
        public ItsbDecideService _tsbDecideService { get; set; }

        [Dependency]
        public ItsbDecideDtlService _tsbDecideDtlService { get; set; }

        /// <summary>
        /// Has the same interface name as _ApptsbApplyService but comes from the tsbApplyT
        /// namespace, which is why both declarations use the fully qualified type.
        /// </summary>
        [Dependency]
        public tsbApplyT.Interface.Service.ItsbApplyService _tsbApplyService { get; set; }

        [Dependency]
        public ItsbApplyDtlService _tsbApplyDtlService { get; set; }

        [Dependency]
        public IcodPlanCodeService _codePlanCodeService { get; set; }
                
        [Dependency]
        public IcodDepartNameService _codDepartNameService { get; set; }
        
        [Dependency]
        public IcodOutlayCodeService _codOutlayCodeService { get; set; }

        [Dependency]
        public ItsbPayeeService _ItsbPayeeService { get; set; }

        [Dependency]
        public IcodBgtOriginService _codBgtOriginService { get; set; }

        [Dependency]
        public IcodAccKindNameService _codAccKindNameService { get; set; }
        
        [Dependency]
        public IcodBizNameService _IcodBizNameService { get; set; }
        #endregion
                
        /// <summary>
        /// Detail rows built during one save. This is a plain field, so it starts null on every
        /// request and btnSave_Click always assigns it before reading it.
        /// </summary>
        List<tsbDecideDtlDTO> tmpLS_tsbDecideDtlDTO;
        /// <summary>
        /// Modify-mode accumulator that holds every rebuilt detail row of one save. Like the field
        /// above, it lasts only for the current request.
        /// </summary>
        List<tsbDecideDtlDTO> tmpLS_tsbDecideDtlDTO2;
        /// <summary>
        /// The formStatus1 query value, read again on every request in Page_Load.
        /// SetControlsVisible compares it with "Delete" to choose the delete layout over the
        /// read-only view layout.
        /// </summary>
        string sFormStatus1 = "";
        /// <summary>
        /// Outlay code list loaded on the first request and cached in ViewState["outLayCode"]. On
        /// postbacks this field is empty, which is why OutlayFormat reads the list back from
        /// ViewState.
        /// </summary>
        List<codOutlayCodeDTO> _codOutlayCode;        
        /// <summary>
        /// Carry-over status, copied by ReLoad from the application's IsTransfer value. "1" and "2"
        /// switch year lookups to the carried-over year. "2" also locks outlay changes, and outside
        /// Mod "2" it disables saving. Readers treat null as "0".
        /// </summary>
        public string CarryOver
        {
            get { return (ViewState["CarryOver"] != null) ? ViewState["CarryOver"] as string : null; }
            set { ViewState["CarryOver"] = value; }
        }
        /// <summary>
        /// Key record taken from the Keys query JSON on the first request. Its tsbYear, tsbApplyNo
        /// and tsbDecideNo address the database in load, save and delete. Anything kept in
        /// ViewState must be serializable by the page's LosFormatter.
        /// </summary>
        public tsbApply Keys
        {
            get { return (ViewState["Keys"] != null) ? ViewState["Keys"] as tsbApply : null; }
            set { ViewState["Keys"] = value; }
        }
        /// <summary>
        /// A second copy of the same keys. It is deserialized separately from the same JSON, so it
        /// is a distinct object from Keys.
        /// </summary>
        public tsbApply KeysOld
        {
            get { return (ViewState["KeysOld"] != null) ? ViewState["KeysOld"] as tsbApply : null; }
            set { ViewState["KeysOld"] = value; }
        }
        /// <summary>
        /// 核定主檔+提案檔資料
        /// </summary>
        public tsbApplyDTO _apptsbApply
        {
            // Set by ReLoad, and read by Render, FormView1_DataBound and the save path through
            // CarryOver. It holds the joined master and application data for the record being
            // edited.
            get { return (ViewState["tsbApplyDTO"] != null) ? ViewState["tsbApplyDTO"] as tsbApplyDTO : null; }
            set { ViewState["tsbApplyDTO"] = value; }
        }   
        
        /// <summary>
        /// 核定明細檔+提案明細檔資料
        /// </summary>
        public List<approvedModify01DTO> tmpLS_approvedModify01DTO
        {
            // Working copy of every application row joined with its decide row. A row whose
            // BtsbDecideSeq is 0 is an application row without a decide line. Such rows stay in
            // the list so that dropdown and year lookups still find them, while the grid and the
            // save filter them out.
            get { return (ViewState["approvedModify01DTO"] != null) ? ViewState["approvedModify01DTO"] as List<approvedModify01DTO> : null; }
            set { ViewState["approvedModify01DTO"] = value; }
        }

        /// <summary>
        /// Settings model looked up once by the page's base type name. Keeping it in ViewState
        /// means later postbacks skip the lookup.
        /// </summary>
        public ModifyPageSettingViewModel PageSetting
        {
            get { return (ViewState["PageSetting"] != null) ? ViewState["PageSetting"] as ModifyPageSettingViewModel : null; }
            set { ViewState["PageSetting"] = value; }
        }

        #region ViewState and Compress and DeCompress
        /// <summary>
        /// Replaces the default page-state storage. The LosFormatter output is decoded, deflated
        /// and written to the __TMBMVSTATE hidden field. The MAC flag and key string passed to the
        /// formatter here must stay identical to those in LoadPageStateFromPersistenceMedium, or
        /// the posted state will not deserialize.
        /// </summary>
        protected override void SavePageStateToPersistenceMedium(object pViewState)
        {
            LosFormatter _LosFormatter = new LosFormatter(true, "__TMBMVSTATE");
            StringWriter _StringWriter = new StringWriter();
            _LosFormatter.Serialize(_StringWriter, pViewState);
            string viewstateString = _StringWriter.ToString();
            // LosFormatter produces Base64 text. Decoding it first lets the deflater work on the
            // raw serialized bytes rather than on text.
            byte[] bytes = Convert.FromBase64String(viewstateString);

            //資料壓縮
            bytes = Compress(bytes);
            // The compressed bytes are Base64-encoded again so they can travel in a hidden form
            // field.
            string _VsString = Convert.ToBase64String(bytes);
            //儲存資料至viewstate
            ClientScript.RegisterHiddenField("__TMBMVSTATE", _VsString);
        }

        /// <summary>
        /// Reverses the save: it reads __TMBMVSTATE from the posted form, Base64-decodes it,
        /// inflates it and re-encodes it. A formatter with the same MAC setting and key then
        /// deserializes it. A postback without this field passes null to Convert.FromBase64String,
        /// which throws.
        /// </summary>
        protected override object LoadPageStateFromPersistenceMedium()
        {
            string vsString = Request.Form.Get("__TMBMVSTATE");
            byte[] bytes = Convert.FromBase64String(vsString);//解壓縮
            bytes = DeCompress(bytes);
            LosFormatter _LosFormatter = new LosFormatter(true, "__TMBMVSTATE");
            return _LosFormatter.Deserialize(Convert.ToBase64String(bytes));
        }

        /// <summary>
        /// Deflates a byte array at the highest compression level through a 131072-byte output
        /// buffer. Close must come before ToArray because it writes the final compressed block.
        /// MemoryStream.ToArray still returns the data after the stream has been closed.
        /// </summary>
        public static byte[] Compress(byte[] pBytes)
        {
            MemoryStream _MemoryStream = new MemoryStream();
            Deflater _Deflater = new Deflater(Deflater.BEST_COMPRESSION);//最大壓縮
            DeflaterOutputStream _DeflaterOutputStream = new DeflaterOutputStream(_MemoryStream, _Deflater, 131072);//建立壓縮data stream
            _DeflaterOutputStream.Write(pBytes, 0, pBytes.Length);//寫入資料
            _DeflaterOutputStream.Close();
            return _MemoryStream.ToArray();
        }

        /// <summary>
        /// Inflates data produced by Compress. It reads 4096-byte chunks until Read returns 0 and
        /// appends each chunk to a MemoryStream, so output of any size is handled without knowing
        /// the length in advance.
        /// </summary>
        public static byte[] DeCompress(byte[] pBytes)
        {
            InflaterInputStream _InflaterInputStream = new InflaterInputStream(new MemoryStream(pBytes));
            MemoryStream memoryStream = new MemoryStream();
            int count;
            byte[] buffer = new byte[4096];

            while ((count = _InflaterInputStream.Read(buffer, 0, buffer.Length)) > 0)
            {
                memoryStream.Write(buffer, 0, count);
            }
            _InflaterInputStream.Close();
            return memoryStream.ToArray();
        }
        #endregion

        #region override methods
        /// <summary>
        /// Runs on every request. It checks the login, reads formStatus1 and, on the first request,
        /// checks menu rights and caches the outlay codes. InitAllKeys must run before the
        /// first-load detail query, because that query reads Keys.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            #region 權限判斷
            DB.sysMenu.DAT.sysMenuBZ.CheckLogin(-1, DB.sysMenu.DAT.sysMenuBZ.AutoExitType.選單, true);
            sFormStatus1 = Request.QueryString["formStatus1"];
            if (!IsPostBack)
            {

                // The first request must carry MenuID. Without it, or when the menu lookup returns
                // no PK_MnuNo, a message is shown and Response.End stops the request.
                string dbMnuID = Request.QueryString["MenuID"];          //若以此參數執行功能表則要有此一條件式
                if (dbMnuID != null)
                {
                    System.Collections.SortedList value = DB.SystemData.DAT.SysDataDT.GetMenuModeDT(dbMnuID);
                    if (string.IsNullOrEmpty(Convert.ToString(value["PK_MnuNo"])))
                    {
                        WebMsgFun.Show("您沒有權限進入此單元。");
                        Response.End();
                    }
                    else
                    {
                        // mnuMode is an '&'-separated list. The first segment containing "mod" is
                        // split on '=' and its right side becomes Mod; for example "a=1&mod=2"
                        // gives Mod "2". PreRender uses that value to unlock the unit, worker,
                        // date and plus fields.
                        string[] tmpModeItems = value["mnuMode"].ToString().Split('&');
                        string mode = tmpModeItems.Where(x => x.Contains("mod")).ToList()[0];

                        if (mode.Length > 0)
                        {
                            Mod = mode.Split('=')[1];
                        }
                    }
                }
                else
                {
                    WebMsgFun.Show("您沒有權限進入此單元。");
                    Response.End();
                }
            #endregion
                // Stored in ViewState because the field does not survive the request. OutlayFormat
                // reloads the list from the service if the ViewState entry is missing.
                _codOutlayCode = _codOutlayCodeService.SelectAllData().ToList<codOutlayCodeDTO>();
                ViewState["outLayCode"] = _codOutlayCode;
            }
            InitAllKeys();

            #region 頁面初始化
            if (!IsPostBack)
            {
                // Runs only on the first request. The joined application and decide rows for the
                // key year and application number become approvedModify01DTO objects. Later
                // postbacks keep working on the ViewState copy, which the detail buttons edit.
                var dt = new approvedBase01().getJoinDecideDtlData(Keys.tsbYear, Keys.tsbApplyNo);
                tmpLS_approvedModify01DTO = shareFunction01.DataToEntity.ToList<approvedModify01DTO>(dt).ToList();
            }

            // Checked on every request, but the settings lookup runs only while ViewState holds
            // none.
            if (PageSetting == null)
            {
                PageSetting = MyLibrary.WebPage.GetPageSettingsByModel<ModifyPageSettingViewModel>(this.GetType().BaseType.Name);
            }
            #endregion
        }
        /// <summary>
        /// ddloulOutlayCode is never data-bound in this class and its value is read from Request.
        /// So every outlay code of the selected year is registered for event validation; otherwise
        /// a posted value outside the server-side items would fail validation. ASP.NET accepts this
        /// registration only during Render, so it must run before base.Render.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            int? tmpSelectYear = DefYear;
            // 只有申請書已結轉 ,才會用申請書的結轉年度
            if ((CarryOver ?? "0") == "1" | (CarryOver ?? "0") == "2") tmpSelectYear = _apptsbApply.tsbBgtYear;

            var tmpOutlayCodes = _codOutlayCodeService.SelectAllData().Where(x => x.codCodeVer == tmpSelectYear);
            foreach (var item in tmpOutlayCodes)
            {
                Page.ClientScript.RegisterForEventValidation(ddloulOutlayCode.UniqueID, item.oulOutlayCode);
            }
            base.Render(writer);
        }

        /// <summary>
        /// Runs after the event handlers, so it sees the result of any button click. On the first
        /// request it binds the master and the visible decide rows. On every request it then sets
        /// the enabled and visible states and clears the detail entry boxes.
        /// </summary>
        protected void Page_PreRender(object sender, EventArgs e)
        {
            // An empty contract date defaults to today, formatted by DBConver.ToRocDate.
            if (txttsbContractDTime.Text.Equals(""))
                txttsbContractDTime.Text = DBConver.ToRocDate(DateTime.Now);
            if (!IsPostBack)
            {
                #region 抓取單筆資料，給service使用                
                // ReLoad binds FormView1, whose DataBound handler fills the dropdowns and selects
                // the current values. It runs once, because later requests keep the bound controls
                // through ViewState.
                ReLoad(Keys);
                #endregion

                #region 顯示明細
                // Only modify and delete modes show stored lines. Rows with BtsbDecideSeq 0 are
                // application rows without a decide line and are left out.
                if (FormStatus == PageFormStatus.修改模式 || FormStatus == PageFormStatus.刪除模式)
                {
                    var tmpdata = tmpLS_approvedModify01DTO.Where(x => x.BtsbDecideSeq != 0);
                    GridView1.DataSource = tmpdata;
                    GridView1.DataBind();
                }
                #endregion
            }
            // FormView1 and Panel2 are enabled as a whole only in modify or add mode. The
            // individual calls below then override single fields, so they must come after this
            // call.
            SetControlsEnable(FormStatus == PageFormStatus.修改模式 || FormStatus == PageFormStatus.增加模式);
            SetControlsVisible();

            #region Control設定enable狀態
            // These identifying and summary fields stay read-only in every mode.
            FormView1.SetControlsEnable("txttsbApplyNo", false);
            FormView1.SetControlsEnable("txttsbDecideNo", false);
            FormView1.SetControlsEnable("txttsbApplyWordNum", false);
            FormView1.SetControlsEnable("txttsbMoney", false);
            FormView1.SetControlsEnable("txttsbMarkDate", false);
            FormView1.SetControlsEnable("txttsbTrustSubsidyName", false);
            FormView1.SetControlsEnable("ddltsbPlanCode", false);
            // Decide flag "0" hides the add, modify and delete detail buttons with an inline
            // style. The buttons are still rendered; only their display is suppressed.
            if ((FormView1.FindControl("ddltsbDecideFlag") as DropDownList).SelectedValue.Equals("0"))
            {
                (form1.FindControl("btnAddApplyDtl") as Button).Attributes.Add("style", "display:none");
                (form1.FindControl("btnModifyApplyDtl") as Button).Attributes.Add("style", "display:none");
                (form1.FindControl("btnDeleteApplyDtl") as Button).Attributes.Add("style", "display:none");
            }
            // Mod "2" unlocks the unit, worker, decide date and plus fields. With carry-over "2",
            // the apply and outlay selectors blur and alert on click, and the payee, add and
            // delete buttons are removed, so existing lines can still be modified but not added or
            // removed.
            if (Mod.Equals("2"))
            {
                FormView1.SetControlsEnable("ddltsbWorkUnitNo", true);
                FormView1.SetControlsEnable("txtBtsbWorkUserNo", true);
                FormView1.SetControlsEnable("txttsbDecideDate", true);
                FormView1.SetControlsEnable("chbapplyplus", true);
                if ((CarryOver ?? "0") == "2")
                {
                    ddlApplyDtlData.Attributes.Add("onclick", "blur();alert('結轉禁止修改用途別')");
                    ddloulOutlayCode.Attributes.Add("onclick", "blur();alert('結轉禁止修改用途別')");
                    btnPayee.Visible = false;
                    btnPayClear.Visible = false;
                    btnAddApplyDtl.Visible = false;
                    btnDeleteApplyDtl.Visible = false;
                }
            }
            else
            {
                // Any other Mod locks the same four fields, and carry-over "2" also disables
                // saving.
                FormView1.SetControlsEnable("ddltsbWorkUnitNo", false);
                FormView1.SetControlsEnable("txtBtsbWorkUserNo", false);
                FormView1.SetControlsEnable("txttsbDecideDate", false);
                FormView1.SetControlsEnable("chbapplyplus", false);
                if ((CarryOver ?? "0") == "2")
                {
                    form1.SetControlsEnable("btnSave", false);
                }
            }
            // The entry boxes are cleared on every request, after the handlers have used their
            // values. Each add or modify therefore starts from blank input.
            txtEtsbMoney.Text = "";
            txtEtsbMoney1.Text = "";
            txttsbDecideSeq.Text = "";
            txtEtsbPayeeNo.Text = "";
            txtEtsbPayeeName.Text = "";
            txtEtsbPayeeKind.Text = "";

            txtEtsbContractMoney.Text = "";
            txtEtsbHostName.Text = "";

            // Added as HTML attributes for client-side checks. The memo is required and capped at
            // 120 characters, the worker is required, and the decide date is required and marked
            // as a date.
            var txtDtsbMemo = FormView1.FindControl("txtDtsbMemo") as TextBox;
            txtDtsbMemo.Attributes.Add("required", "");
            txtDtsbMemo.Attributes.Add("maxLength", "120");
            TextBox txtBtsbWorkUserNo = FormView1.FindControl("txtBtsbWorkUserNo") as TextBox;
            txtBtsbWorkUserNo.Attributes.Add("required", "");
            TextBox txttsbDecideDate = FormView1.FindControl("txttsbDecideDate") as TextBox;
            txttsbDecideDate.Attributes.Add("required", "");
            txttsbDecideDate.Attributes.Add("date", "true");
            #endregion
        }
        #endregion        
        #region set Key/Status
        /// <summary>
        /// key初始化
        /// </summary>
        private void InitAllKeys()
        {
            // Each ViewState-backed value is created empty when missing. Later code can then read
            // its members without null checks, even when no keys were passed.
            Keys = (Keys != null) ? Keys : new tsbApply();
            KeysOld = (KeysOld != null) ? KeysOld : new tsbApply();
            _apptsbApply = (_apptsbApply != null) ? _apptsbApply : new tsbApplyDTO();
            tmpLS_approvedModify01DTO = (tmpLS_approvedModify01DTO != null) ? tmpLS_approvedModify01DTO : new List<approvedModify01DTO>();

            if (!IsPostBack)
            {
                // On the first request only, the Keys JSON fills both Keys and KeysOld. An empty
                // value leaves both as blank tsbApply objects.
                string KeysJson = QueryString.GetValue("Keys", true);

                if (!string.IsNullOrEmpty(KeysJson))
                {
                    Keys = KeysJson.GetDeserializeData<tsbApply>();
                    KeysOld = KeysJson.GetDeserializeData<tsbApply>();
                }
            }
        }

        #endregion       
        #region load data
        /// <summary>
        /// 重載原資料
        /// </summary>
        /// <param name="pKeys"></param>
        public void ReLoad(tsbApply pKeys = null)
        {
            // A new decide record (add mode with tsbDecideNo 0) is prefilled from the application
            // data. It gets the next decide number from getMaxDecideNo, today's date, the trust
            // subsidy name as the memo and the session user as the worker.
            if (FormStatus == PageFormStatus.增加模式 && pKeys.tsbDecideNo == 0)
            {
                _apptsbApply = new tsbApplyDTO();
                var dt = new approvedBase01().getJoinData(pKeys.tsbYear, pKeys.tsbApplyNo);
                _apptsbApply = shareFunction01.DataToEntity.ToList<tsbApplyDTO>(dt).ToList().FirstOrDefault();
                // getMaxDecideNo returns the number to use for this application. A result of 0
                // raises an alert asking the user to contact an administrator.
                int maxNo = new tsbDecideT.Biz.tsbDecideTBase01().getMaxDecideNo(pKeys.tsbYear, pKeys.tsbApplyNo);
                if (maxNo.Equals(0))
                {
                    JavaScriptExt.Alert("無法取得核定號，請聯絡管理員");
                }
                _apptsbApply.tsbDecideNo = maxNo;
                _apptsbApply.tsbDecideDate = DateTime.Now;
                _apptsbApply.DtsbMemo = _apptsbApply.tsbTrustSubsidyName;
                _apptsbApply.BtsbWorkUserNo = Session["default_UserName"].ToString();
            }
            else
            {
                // Every other case reloads the stored application and decide master through the
                // same join query.
                var dt = new approvedBase01().getJoinData(pKeys.tsbYear, pKeys.tsbApplyNo);
                _apptsbApply = shareFunction01.DataToEntity.ToList<tsbApplyDTO>(dt).ToList().FirstOrDefault();
            }
            // CarryOver is refreshed from the loaded record each time ReLoad runs, and a missing
            // IsTransfer counts as "0".
            CarryOver = _apptsbApply.IsTransfer ?? "0";
            // FormView needs an enumerable source, so the single record is wrapped in a one-item
            // list. DataBind then raises FormView1_DataBound.
            FormView1.DataSource = new List<tsbApplyDTO>() { _apptsbApply };
            FormView1.DataBind();
        }




        #endregion
        #region method===Control_Action===
        /// <summary>
        /// SetControlsEnable
        /// </summary>
        /// <param name="isEnable"></param>     
        private void SetControlsEnable(bool isEnable)
        {
            // Applies the same enabled state to both the master FormView and the detail entry
            // panel.
            FormView1.SetControlsEnable(isEnable);
            Panel2.SetControlsEnable(isEnable);
        }
        /// <summary>
        /// 控制項-隱藏設定
        /// </summary>
        private void SetControlsVisible()
        {
            // Modify and add modes show Save and hide Delete, and a new record's unit dropdown is
            // preset from the session on the first request. View and delete modes hide the detail
            // buttons and Panel2. formStatus1 "Delete" then chooses the delete layout; any other
            // value gives the read-only view, where a client script also hides the phrase button.
            if (FormStatus == PageFormStatus.修改模式 || FormStatus == PageFormStatus.增加模式)
            {
                Panel1.SetControlVisible("btnSave", true);
                Panel1.SetControlVisible("btnDelete", false);
                if (!IsPostBack)
                {
                    if (FormStatus == PageFormStatus.增加模式)
                        FormView1.SetControlValue("ddltsbWorkUnitNo", Session["default_UnitNo"].ToString());
                }
                if (FormStatus == PageFormStatus.修改模式)
                    lbltitle.Text = "核定資料修改作業";
            }
            else
            {
                form1.SetControlVisible("btnAddApplyDtl", false);
                form1.SetControlVisible("btnModifyApplyDtl", false);
                form1.SetControlVisible("btnDeleteApplyDtl", false);
                Panel2.Visible = false;
                if (sFormStatus1 == "Delete")
                {
                    Panel1.SetControlVisible("btnDelete", true);
                    Panel1.SetControlVisible("btnSave", false);
                    lbltitle.Text = "核定資料刪除作業";
                }
                else
                {
                    Panel1.SetControlVisible("btnDelete", false);
                    Panel1.SetControlVisible("btnSave", false);
                    lbltitle.Text = "核定資料檢視作業";
                    WebScriptFun.Write("js:document.getElementById('btnChoosePhrase').style.display='none';");
                }
            }
        }
        /// <summary>
        /// FormView資料顯示樣式設定
        /// </summary>
        protected void FormView1_DataBound(object sender, EventArgs e)
        {
            // Dropdowns must have their items before values can be selected, so BindControlsData
            // runs first. Add mode takes the unit from the session. Other modes restore the stored
            // unit, plan and decide flag.
            if (_apptsbApply != null)
            {
                BindControlsData(_apptsbApply);
                if (FormStatus == PageFormStatus.增加模式)
                {
                    FormView1.SetControlValue("ddltsbWorkUnitNo", Session["default_UnitNo"].ToString());
                    FormView1.SetControlValue("ddltsbPlanCode", _apptsbApply.tsbPlanCode);
                }
                else
                {
                    FormView1.SetControlValue("ddltsbPlanCode", _apptsbApply.tsbPlanCode);
                    FormView1.SetControlValue("ddltsbWorkUnitNo", _apptsbApply.BtsbWorkUnitNo);
                    FormView1.SetControlValue("ddltsbDecideFlag", _apptsbApply.tsbDecideFlag);
                }
            }
        }
        /// <summary>
        /// 填充下拉式選單
        /// </summary>
        /// <param name="dataModel"></param>
        private void BindControlsData(tsbApplyDTO dataModel)
        {
            // Plan, business and outlay lists are filtered by a code year. That year is DefYear,
            // or, under carry-over "1" or "2", the AtsbOutlayYear of the first detail row. An
            // empty row list keeps DefYear.
            int? tmpSelectYear = DefYear;
            if ((CarryOver ?? "0") == "1" | (CarryOver ?? "0") == "2")
            {
                if (tmpLS_approvedModify01DTO.Count > 0)
                {
                    var tmpinfo = tmpLS_approvedModify01DTO.FirstOrDefault();
                    if (tmpinfo != null)
                    {
                        tmpSelectYear = tmpinfo.AtsbOutlayYear;
                    }
                }
            }

            #region DropDownList
            #region 計畫
            // Plan labels become "[code] name"; for example, code P1 with name Alpha shows as
            // "[P1] Alpha". CodeFormat removes square brackets when it turns dropdown text back
            // into a label.
            var tmpcodPlanCode = _codePlanCodeService.SelectAllData().Where(x => x.codCodeVer == tmpSelectYear);
            foreach (var item in tmpcodPlanCode)
                item.plnPlanName = "[" + item.plnPlanCode + "] " + item.plnPlanName;
            this.SetDropDownValue("ddltsbPlanCode", "plnPlanName", "plnPlanCode", tmpcodPlanCode);
            #endregion
            #region  機關單位
            // The same department list feeds two dropdowns: the shared work unit and the
            // department for apply entries.
            var tmpcodDepart = _codDepartNameService.SelectAllData();
            SetDropDownValue("ddltsbWorkUnitNo", "dptName", "dptCode", tmpcodDepart);//共用欄位
            SetDropDownValue("ddlEcodDepartName", "dptName", "dptCode", tmpcodDepart);//申請用          
            #endregion
            #region  申請項目
            // Apply items are built as "seq_ plan_outlay_money" with the money in N0 format. For
            // example, seq 1, plan P1, outlay X and money 12345 give "1_ P1_X_12,345". ListItem
            // equality compares both text and value, so an apply item shared by several rows is
            // added only once.
            foreach (approvedModify01DTO info in tmpLS_approvedModify01DTO)
            {
                ListItem listItem = new ListItem();
                listItem.Text = info.AtsbApplySeq + "_ " + info.AtsbPlanCode + "_" + info.AtsbOutlayCode + "_" + String.Format("{0:N0}", info.AtsbMoney);
                listItem.Value = info.AtsbApplySeq.ToString();
                if (!ddlApplyDtlData.Items.Contains(listItem))
                    ddlApplyDtlData.Items.Add(listItem);
            }
            #endregion
            #region 來源別
            // Origin and account-kind lists are not filtered by year, unlike plan and business
            // codes.
            var tmpcodBgtOrigin = _codBgtOriginService.SelectAllData();
            SetDropDownValue("ddlEcodBgtOrigin", "orgName", "orgCode", tmpcodBgtOrigin);
            #endregion
            #region 收支別
            var tmpcodAccKindName = _codAccKindNameService.SelectAllData();
            SetDropDownValue("ddlEcodAccKindName", "accKindName", "accKind", tmpcodAccKindName);
            #endregion
            #region 業務計畫代碼
            // Business codes use the same year filter as plans.
            var tmpBizCode = _IcodBizNameService.SelectAllData().Where(x => x.codCodeVer == tmpSelectYear);
            SetDropDownValue("ddlcodBiz", "BizName", "BizCode", tmpBizCode);
            #endregion
            #endregion
        }
        /// <summary>
        /// 自動填入內容至<asp:DropDownList />內
        /// </summary>
        /// <param name="objName">ID</param>
        /// <param name="text">text名稱</param>
        /// <param name="value">value名稱</param>
        /// <param name="dataSource">要補入的結果</param>
        public void SetDropDownValue(string objName, string text, string value, IEnumerable<object> dataSource)
        {
            // Looks in FormView1 first and then in the form. When neither holds a DropDownList
            // with that ID, the call does nothing. Otherwise the dropdown is bound to the data
            // source, using the named properties for value and text.
            DropDownList tmpddl = FormView1.FindControl(objName) as DropDownList;
            if (tmpddl == null)
                tmpddl = form1.FindControl(objName) as DropDownList;
            if (tmpddl != null)
            {
                tmpddl.DataSource = dataSource;
                tmpddl.DataValueField = value;
                tmpddl.DataTextField = text;
                tmpddl.DataBind();
            }
        }
        /// <summary>
        /// 表單RowCreated，列印項目表單顯示排序
        /// </summary>
        protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
        {
            // Only data rows change: the first cell shows a running number starting at 1, so
            // RowIndex 0 shows 1.
            switch (e.Row.RowType)
            {
                case DataControlRowType.Header:     //表格標題 
                    break;
                case DataControlRowType.Footer:     //表格底層
                    break;
                case DataControlRowType.DataRow:    //資料列
                    TableCellCollection tcc = e.Row.Cells;
                    tcc[0].Text = (e.Row.RowIndex + 1).ToString();       //排序從1開始
                    break;
                case DataControlRowType.EmptyDataRow: //資料為空白列
                    break;
            }
        }
        #endregion

        #region 資料存檔
        /// <summary>
        /// Saves the decide master and its detail rows inside one TransactionScope. Add mode
        /// inserts new rows; modify mode edits the master and replaces its details. Both then sync
        /// related data and adjust amounts. Both also run budget checks whose findings either block
        /// the commit or are only reported, depending on AppSettings.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            //取得輸入資料
            #region 取得控制項資料
            Dictionary<string, string> tmpDI = new Dictionary<string, string>();
            // Both dictionaries are read by key below. A key missing from either one makes the
            // indexer throw before any database work starts.
            Panel2.GetControlsValue(tmpDI);

            Dictionary<string, string> tmpDIM = new Dictionary<string, string>();
            FormView1.GetControlsValue(tmpDIM);
            #endregion
            #region config setting
            // Each AppSettings key must exist, because ToString is called on the result.
            // CheckOverBudget and CheckOverBudgetMonth turn the two budget checks on with "1". The
            // SaveFlag pair decides whether findings block saving ("0") or are only reported after
            // the commit ("1"). UseTriggerCopy "0" selects the NoTrigger and fun08 copy paths.
            string tmp檢查超支明細 = ConfigurationManager.AppSettings["CheckOverBudget"].ToString();
            string tmp超支明細可存檔1 = ConfigurationManager.AppSettings["OverBudgetSaveFlag"].ToString();
            string tmp檢查超支明細月 = ConfigurationManager.AppSettings["CheckOverBudgetMonth"].ToString();
            string tmp超支明細可存檔月 = ConfigurationManager.AppSettings["OverBudgetMonthSaveFlag"].ToString();
            string tmpIsUseTriggerCopy = ConfigurationManager.AppSettings["UseTriggerCopy"].ToString();
            #endregion
            var tmpTable = _ItsbPayeeService.SelectAllData();

            // Maps each payee number to the first decide sequence seen for it, and later rows for
            // the same payee reuse that number as acmNo1. For rows with sequences 1, 2 and 3 and
            // payees A, B and A, acmNo1 becomes 1, 2 and 1. The map is shared by the whole save.
            Dictionary<string, string> tmpDIPayeeAcmNo1 = new Dictionary<string, string>();
            // Unless the plus box is checked, the decided total may not exceed the countersigned
            // amount. For example, 12,000 against 10,000 stops the save before anything is
            // written.
            if (!tmpDIM["applyplus"].ToString().Equals("True"))
            {
                if (decimal.Compare(ConverMoney(tmpDIM["DtsbMoney"].ToString()), ConverMoney(tmpDIM["tsbMoney"].ToString())) > 0) // 比較金額
                {
                    JavaScriptExt.Alert("核定金額 不可以大於 會簽金額");
                    return;
                }
            }

            // A memo, at least one shown detail row and an applicant are required before the
            // transaction opens.
            if (tmpDIM["DtsbMemo"].ToString().Equals(""))
            {
                JavaScriptExt.Alert("請輸入事由");
            }
            else if (GridView1.Rows.Count == 0)
            {
                JavaScriptExt.Alert("請確認是否有明細資料");
            }
            else if (string.IsNullOrEmpty(tmpDIM["BtsbWorkUserNo"]))
            {
                JavaScriptExt.Alert("申請人欄位不得為空值");
            }
            else
            {
                #region 宣告變數
                string strMsg = "";
                string strMsg_tmp1 = "";
                string strMsg_tmp2 = "";
                string StrMsg_U = "";
                bool bigOK = false;
                #endregion
                #region 交易控管
                #region 存檔交易
                // Enlisted database work inside this scope commits only when Complete is called.
                // Leaving the block without it rolls everything back, including after an exception
                // handled by the catch below.
                using (TransactionScope TS = new TransactionScope())
                {
                    try
                    {
                        #region 各類資料宣告及取得     
                        #region Master   
                        tsbDecideDTO tmptsbDecide;
                        List<approvedModify01DTO> dataList;
                        tsbDecideDtlDTO tmpDtsbDecideDtl;
                        #endregion
                        #endregion
                        #region 修改存檔
                        if (FormStatus == PageFormStatus.增加模式)
                        {
                            #region  增加
                            // GetData without an argument builds a new master from the form, with
                            // DefYear as the year and the decide number shown on the form.
                            tmptsbDecide = GetData();
                            this._tsbDecideService.NewData(tmptsbDecide);
                            // Keeps only rows that carry a decide line: apply number, apply
                            // sequence, budget year and decide sequence must all be non-empty and
                            // non-zero. A null nullable value prints as an empty string, so both
                            // null and 0 are excluded.
                            dataList = tmpLS_approvedModify01DTO.Where(x => !(x.BtsbApplyNo.ToString().Equals("") | x.BtsbApplyNo.ToString().Equals("0")) && !(x.BtsbApplySeq.ToString().Equals("") | x.BtsbApplySeq.ToString().Equals("0"))
                && !(x.BtsbBgtYear.ToString().Equals("") | x.BtsbBgtYear.ToString().Equals("0")) && !(x.BtsbDecideSeq.ToString().Equals("") | x.BtsbDecideSeq.ToString().Equals("0"))).ToList();
                            tmpLS_tsbDecideDtlDTO = new List<tsbDecideDtlDTO>();
                            foreach (approvedModify01DTO tmpInfo in dataList)
                            {
                                tmpDtsbDecideDtl = new tsbDecideDtlDTO();
                                tmpDtsbDecideDtl.tsbAccKind = tmpInfo.BtsbAccKind;
                                tmpDtsbDecideDtl.tsbApplyNo = tmpInfo.BtsbApplyNo;
                                tmpDtsbDecideDtl.tsbApplySeq = tmpInfo.BtsbApplySeq;
                                tmpDtsbDecideDtl.tsbBgtKind = tmpInfo.BtsbBgtKind;
                                tmpDtsbDecideDtl.tsbBgtMonth = tmpInfo.BtsbBgtMonth;
                                tmpDtsbDecideDtl.tsbBgtSourceCode = tmpInfo.BtsbBgtSourceCode;
                                tmpDtsbDecideDtl.tsbBgtYear = tmpInfo.BtsbBgtYear;
                                tmpDtsbDecideDtl.tsbBizCode = tmpInfo.BtsbBizCode;
                                tmpDtsbDecideDtl.tsbContractDTime = tmpInfo.BtsbContractDTime;
                                // New details take the decide number of the master just inserted,
                                // not the row's own value.
                                tmpDtsbDecideDtl.tsbDecideNo = tmptsbDecide.tsbDecideNo;
                                tmpDtsbDecideDtl.tsbDecideSeq = tmpInfo.BtsbDecideSeq;
                                tmpDtsbDecideDtl.tsbOutlayCode = tmpInfo.BtsbOutlayCode;
                                tmpDtsbDecideDtl.tsbOutlayYear = tmpInfo.BtsbOutlayYear;
                                tmpDtsbDecideDtl.tsbPayeeName = tmpInfo.BtsbPayeeName;
                                tmpDtsbDecideDtl.tsbPayeeNo = tmpInfo.BtsbPayeeNo;
                                tmpDtsbDecideDtl.tsbPayeeKind = tmpInfo.BtsbPayeeKind;
                                tmpDtsbDecideDtl.tsbPlanCode = tmpInfo.BtsbPlanCode;
                                tmpDtsbDecideDtl.tsbYear = tmpInfo.BtsbYear;
                                tmpDtsbDecideDtl.tsbMemo = tmpInfo.BtsbMemo;
                                tmpDtsbDecideDtl.tsbMoney = tmpInfo.BtsbMoney;
                                tmpDtsbDecideDtl.tsbMoney1 = tmpInfo.BtsbMoney1;
                                tmpDtsbDecideDtl.tsbBgtDepCode = tmpInfo.BtsbBgtDepCode;
                                tmpDtsbDecideDtl.tsbContractMoney = tmpInfo.BtsbContractMoney;
                                tmpDtsbDecideDtl.tsbHostName = tmpInfo.BtsbHostName;
                                tmpDtsbDecideDtl.inspect = tmpInfo.Binspect;
                                tmpDtsbDecideDtl.acmNo1 = tmpDtsbDecideDtl.tsbDecideSeq;
                                // acmNo1 starts as the row's own decide sequence. It is then
                                // replaced by the payee's first sequence from tmpDIPayeeAcmNo1, or
                                // recorded there if the payee is new.
                                if (tmpDIPayeeAcmNo1.ContainsKey(tmpDtsbDecideDtl.tsbPayeeNo))
                                {
                                    tmpDtsbDecideDtl.acmNo1 = (tmpDIPayeeAcmNo1[tmpDtsbDecideDtl.tsbPayeeNo]).ToInt();
                                }
                                else
                                {
                                    tmpDIPayeeAcmNo1.Add(tmpDtsbDecideDtl.tsbPayeeNo, tmpDtsbDecideDtl.acmNo1.ToString());
                                }
                                // Case kind is "1" only when both amounts are positive. A null
                                // amount compares as false and gives "0".
                                if (tmpDtsbDecideDtl.tsbMoney > 0 && tmpDtsbDecideDtl.tsbMoney1 > 0)
                                    tmpDtsbDecideDtl.tsbCaseKind = "1";
                                else
                                    tmpDtsbDecideDtl.tsbCaseKind = "0";
                                // The total is the sum of both amounts, or null when either is
                                // missing; for example, 3000 and 500 give 3500.
                                tmpDtsbDecideDtl.tsbMoneyTotal = (tmpDtsbDecideDtl.tsbMoney.HasValue && tmpDtsbDecideDtl.tsbMoney1.HasValue) ? (tmpDtsbDecideDtl.tsbMoney.GetValueOrDefault() + tmpDtsbDecideDtl.tsbMoney1.GetValueOrDefault()) : (decimal?)null;
                                if (tmpLS_tsbDecideDtlDTO != null)
                                    tmpLS_tsbDecideDtlDTO.Add(tmpDtsbDecideDtl);
                            }
                            // All detail rows are inserted in one call before any follow-up
                            // update. The follow-ups address the rows by their keys.
                            this._tsbDecideDtlService.NewData(tmpLS_tsbDecideDtlDTO);

                            #region 啟用未建TRIGGER加值就要先拿掉，避免重複複製
                            // With UseTriggerCopy "0", each detail is mapped to the shared DTO,
                            // and its AM2/AV2/AM1/AV1 rows are deleted and then added. Deleting
                            // first leaves one fresh set per key.
                            if (tmpIsUseTriggerCopy.Equals("0"))
                            {
                                // 對應定義於 shareFunction01.AutoMapperProfile.tsbDecideDtlProfile (啟動時註冊)
                                List<shareFunction01.tsbDecideDtlDTO> tmpLS_sharetsbDecideDtlDTO = AutoMapper.Mapper.Map<List<shareFunction01.tsbDecideDtlDTO>>(tmpLS_tsbDecideDtlDTO);
                                foreach (shareFunction01.tsbDecideDtlDTO tmpsharetsbDecideDtl in tmpLS_sharetsbDecideDtlDTO)
                                {
                                    fun08.Delete_AM2_AV2_AM1_AV1(tmpsharetsbDecideDtl.tsbYear, tmpsharetsbDecideDtl.tsbApplyNo, tmpsharetsbDecideDtl.tsbApplySeq, tmpsharetsbDecideDtl.tsbDecideNo, tmpsharetsbDecideDtl.tsbDecideSeq);
                                    fun08.Add_AM2_AV2_AM1_AV1(tmpsharetsbDecideDtl);
                                }
                            }
                            #endregion

                            // Each inserted detail then has its outlay code applied through fun07.
                            // The NoTrigger variant is chosen under the same setting.
                            foreach (tsbDecideDtlDTO tmpInfo in tmpLS_tsbDecideDtlDTO)
                            {
                                #region 啟用未建TRIGGER加值
                                if (tmpIsUseTriggerCopy.Equals("0"))
                                {
                                    fun07.Update_OutlayCode_NoTrigger(tmpInfo.tsbOutlayCode, tmpInfo.tsbYear, tmpInfo.tsbApplyNo, tmpInfo.tsbApplySeq, tmpInfo.tsbDecideNo, tmpInfo.tsbDecideSeq);
                                }
                                else
                                {
                                    fun07.Update_OutlayCode(tmpInfo.tsbOutlayCode, tmpInfo.tsbYear, tmpInfo.tsbApplyNo, tmpInfo.tsbApplySeq, tmpInfo.tsbDecideNo, tmpInfo.tsbDecideSeq);
                                }
                                #endregion

                            }
                            // With plus checked, each distinct apply item (year, number, sequence
                            // and amount) compares its applied amount with the new decide total
                            // for that sequence. Only an increase is written back: 10,000 applied
                            // and 6,000 + 5,000 decided writes 11,000. The main amount is then
                            // recalculated once for the whole application.
                            if (tmpDIM["applyplus"].ToString().Equals("True"))
                            {
                                var tmpinfos = from x in dataList
                                               group x by new
                                               {
                                                   x.AtsbYear,
                                                   x.AtsbApplyNo,
                                                   x.AtsbApplySeq,
                                                   x.AtsbMoney
                                               } into g
                                               select new
                                               {
                                                   g.Key.AtsbYear,
                                                   g.Key.AtsbApplyNo,
                                                   g.Key.AtsbApplySeq,
                                                   g.Key.AtsbMoney
                                               };
                                foreach (var tmpinfo in tmpinfos)
                                {
                                    int beforemoney = (tmpinfo.AtsbMoney).ToInt();
                                    int aftermoney = (from x in tmpLS_tsbDecideDtlDTO
                                                      where x.tsbApplySeq == tmpinfo.AtsbApplySeq
                                                      select x.tsbMoney).Sum().ToInt();
                                    if (beforemoney < aftermoney)
                                    {
                                        new approvedBase01().Updat_actVisa_Money(tmpinfo.AtsbYear, tmpinfo.AtsbApplyNo, tmpinfo.AtsbApplySeq, aftermoney);
                                    }
                                }
                                new approvedBase01().Update_ActMain_Money(Keys.tsbYear, Keys.tsbApplyNo);
                            }
                            #region 該案全撥時調整
                            // Decide flag "0" starts the per-item balance step, and in add mode
                            // only when the countersigned amount is not below the decided total.
                            // For each apply item in the dropdown, gapmoney2 is the apply amount
                            // minus that item's decided sum; 5,000 minus 3,000 gives 2,000. A
                            // negative gap is skipped.
                            if ((string.IsNullOrEmpty(tmptsbDecide.tsbDecideFlag) ? "" : tmptsbDecide.tsbDecideFlag) == "0")
                            {
                                int gapmoney = (tmpDIM["tsbMoney"]).ToInt() - (tmpDIM["DtsbMoney"]).ToInt();

                                if (gapmoney >= 0)
                                {
                                    int seq1 = 0;
                                    foreach (System.Web.UI.WebControls.ListItem tmpInfo in this.ddlApplyDtlData.Items)
                                    {
                                        //串出目前 seq1的slip明細
                                        var tmpnowmoney = tmpLS_tsbDecideDtlDTO.Where(x => x.tsbApplySeq == (tmpInfo.Value).ToInt());
                                        int nowmoney = tmpnowmoney.Sum(x => x.tsbMoney).ToInt();

                                        // 串目前 seq1 的申請明細
                                        int totalmoney = (this.tmpLS_approvedModify01DTO.Where(x => x.AtsbApplySeq == (tmpInfo.Value).ToInt()).FirstOrDefault().AtsbMoney).ToInt();

                                        int gapmoney2 = totalmoney - nowmoney;

                                        // tsbDecideSeq for 沖銷調整檔
                                        int tsbDecideSeq1 = 0;
                                        if (gapmoney2 >= 0)
                                        {
                                            // The gap is booked on the item's detail with the
                                            // latest contract time, passing that detail's acmNo1
                                            // and true as the flag.
                                            var item = tmpnowmoney.OrderByDescending(x=>x.tsbContractDTime).FirstOrDefault();
                                            if (item != null)
                                            {
                                                new approvedBase01().UpdateActVisa2AdjustMoney(item.tsbYear, item.tsbApplyNo, item.tsbApplySeq, item.tsbDecideSeq, gapmoney2, true, item.acmNo1);
                                            }
                                            else
                                            {
                                                // When the item has no detail, a zero-amount
                                                // placeholder detail is created so the gap has a row
                                                // to attach to. Placeholder sequences continue after
                                                // the highest existing one: with a maximum of 4, the
                                                // first placeholder gets 5 and the next gets 6.
                                                var info = tmpLS_approvedModify01DTO.Where(x => x.AtsbYear == ConverInt(Session["default_Year"].ToString()) & x.AtsbApplyNo == ConverInt(tmpDIM["tsbApplyNo"].ToString()) & x.AtsbApplySeq == (tmpInfo.Value).ToInt()).FirstOrDefault();

                                                if (seq1 == 0)
                                                    seq1 = tmpLS_tsbDecideDtlDTO.Max(s => s.tsbDecideSeq) + 1;
                                                else
                                                    seq1 = seq1 + 1;
                                                tsbDecideSeq1 = seq1;

                                                #region 加value=0的資料進去核定明細
                                                tsbDecideDtl tmpdm = new tsbDecideDtl();
                                                tmpdm.tsbYear = ConverInt(Session["default_Year"].ToString());
                                                tmpdm.tsbApplyNo = info.AtsbApplyNo;
                                                tmpdm.tsbApplySeq = info.AtsbApplySeq;
                                                tmpdm.tsbDecideNo = tmptsbDecide.tsbDecideNo;
                                                tmpdm.tsbDecideSeq = tsbDecideSeq1;
                                                tmpdm.tsbBgtKind = "0";
                                                tmpdm.tsbAccKind = info.AtsbAccKind;
                                                tmpdm.tsbBgtSourceCode = info.AtsbBgtSourceCode;
                                                tmpdm.tsbBgtDepCode = info.AtsbBgtDepCode;
                                                tmpdm.tsbBizCode = info.AtsbBizCode;
                                                // Carry-over placeholders take the budget year from
                                                // the form and the outlay year from the apply row.
                                                // Otherwise both use the session year.
                                                if ((CarryOver ?? "0") == "1" | (CarryOver ?? "0") == "2")
                                                    tmpdm.tsbBgtYear = ConverInt(tmpDIM["tsbBgtYear"].ToString());
                                                else
                                                    tmpdm.tsbBgtYear = ConverInt(Session["default_Year"].ToString());
                                                if ((CarryOver ?? "0") == "1" | (CarryOver ?? "0") == "2")
                                                {
                                                    tmpdm.tsbOutlayYear = info.AtsbOutlayYear;
                                                }
                                                else
                                                {
                                                    tmpdm.tsbOutlayYear = ConverInt(Session["default_Year"].ToString());
                                                }
                                                tmpdm.tsbOutlayCode = info.AtsbOutlayCode;
                                                tmpdm.tsbMoney = 0;
                                                tmpdm.tsbMoney1 = 0;
                                                tmpdm.tsbContractMoney = 0;
                                                tmpdm.inspect = "0";
                                                // Contract time comes from the first detail of this
                                                // save, or the current time when that detail has
                                                // none.
                                                tmpdm.tsbContractDTime = tmpLS_tsbDecideDtlDTO.FirstOrDefault().tsbContractDTime ?? DateTime.Now;
                                                tmpdm.tsbPlanCode = info.AtsbPlanCode;
                                                // The placeholder is written directly through
                                                // approvedBase01, not through the detail service,
                                                // and then receives the gap.
                                                new approvedBase01().Add_AM2_AV2_AM1_AV1(tmpdm);
                                                #endregion

                                                new approvedBase01().UpdateActVisa2AdjustMoney(tmpdm.tsbYear, tmpdm.tsbApplyNo, tmpdm.tsbApplySeq, tmpdm.tsbDecideSeq, gapmoney2, true);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // For any other flag, the gap is booked only on existing details,
                                // with false as the flag. Items without details are left alone.
                                foreach (System.Web.UI.WebControls.ListItem tmpInfo in this.ddlApplyDtlData.Items)
                                {
                                    //串出目前 seq1的slip明細
                                    var tmpnowmoney = tmpLS_tsbDecideDtlDTO.Where(x => x.tsbApplySeq == (tmpInfo.Value).ToInt());
                                    int nowmoney = tmpnowmoney.Sum(x => x.tsbMoney).ToInt();

                                    // 串目前 seq1 的申請明細
                                    int totalmoney = (this.tmpLS_approvedModify01DTO.Where(x => x.AtsbApplySeq == (tmpInfo.Value).ToInt()).FirstOrDefault().AtsbMoney).ToInt();

                                    int gapmoney2 = totalmoney - nowmoney;

                                    if (gapmoney2 >= 0)
                                    {
                                        var item = tmpnowmoney.OrderByDescending(x => x.tsbContractDTime).FirstOrDefault();
                                        if (item != null)
                                        {
                                            new approvedBase01().UpdateActVisa2AdjustMoney(item.tsbYear, item.tsbApplyNo, item.tsbApplySeq, item.tsbDecideSeq, gapmoney2, false, item.acmNo1);
                                        }
                                    }
                                }
                            }
                            // 超出預算控制以 線上實號單案 檢查
                            if (tmp檢查超支明細 == "1")
                            {
                                // Online check. Details are grouped by year, plan, outlay code,
                                // outlay year, account kind, budget unit, business and source, and
                                // each group is checked once. Any result other than empty or "OK"
                                // is collected into strMsg_tmp1.
                                string strTmp超支明細1 = "";
                                var Checkadjustinfos = from X in tmpLS_tsbDecideDtlDTO
                                                       group X by new { X.tsbYear, X.tsbPlanCode, X.tsbOutlayCode, X.tsbOutlayYear, X.tsbAccKind, X.tsbBgtDepCode, X.tsbBizCode, X.tsbBgtSourceCode } into g
                                                       select new { tsbYear = g.Key.tsbYear, tsbPlanCode = g.Key.tsbPlanCode, tsbOutlayCode = g.Key.tsbOutlayCode, tsbMoney = g.Sum(s => s.tsbMoney), g.Key.tsbOutlayYear, g.Key.tsbAccKind, g.Key.tsbBgtDepCode, g.Key.tsbBizCode, g.Key.tsbBgtSourceCode };

                                // The month passed on is the current month, or 12 when DefYear
                                // plus 1911 is earlier than the current calendar year.
                                int tmpNowMonth = System.DateTime.Now.Month;
                                if ((DefYear + 1911) < System.DateTime.Now.Year)
                                    tmpNowMonth = 12;

                                foreach (var Checkadjustinfo in Checkadjustinfos)
                                {
                                    // The call receives the month limit and every grouping key of
                                    // the group.
                                    strTmp超支明細1 = DB.LSBAct.DAT.CheckBudget.FrieActCheckOverVisaBudget(null, null, 0, tmpNowMonth, Checkadjustinfo.tsbYear, null, Checkadjustinfo.tsbPlanCode, (Checkadjustinfo.tsbOutlayYear).ToInt(), Checkadjustinfo.tsbOutlayCode, Checkadjustinfo.tsbBizCode, Checkadjustinfo.tsbBgtSourceCode, Checkadjustinfo.tsbAccKind, Checkadjustinfo.tsbBgtDepCode, null, 0, false, true);
                                    if ((strTmp超支明細1 ?? "") != "" && strTmp超支明細1 != "OK")
                                        strMsg_tmp1 = strMsg_tmp1 + strTmp超支明細1 + Environment.NewLine;
                                }
                            }
                            // 超出預算控制以 月實號單案 檢查
                            if (tmp檢查超支明細月 == "1")
                            {
                                string strTmp超支明細月 = "";
                                // Monthly check. It uses the same grouping, but only the first two
                                // characters of the outlay code are passed on, so every code needs
                                // at least two characters. Findings go to strMsg_tmp2.
                                var Checkadjustinfos = from X in tmpLS_tsbDecideDtlDTO
                                                       group X by new { X.tsbYear, X.tsbPlanCode, X.tsbOutlayCode, X.tsbOutlayYear, X.tsbAccKind, X.tsbBgtDepCode, X.tsbBizCode, X.tsbBgtSourceCode } into g
                                                       select new { tsbYear = g.Key.tsbYear, tsbPlanCode = g.Key.tsbPlanCode, tsbOutlayCode = g.Key.tsbOutlayCode.Substring(0, 2), tsbMoney = g.Sum(s => s.tsbMoney), g.Key.tsbOutlayYear, g.Key.tsbAccKind, g.Key.tsbBgtDepCode, g.Key.tsbBizCode, g.Key.tsbBgtSourceCode };

                                int tmpNowMonth = System.DateTime.Now.Month;
                                if ((DefYear + 1911) < System.DateTime.Now.Year)
                                    tmpNowMonth = 12;

                                foreach (var Checkadjustinfo in Checkadjustinfos)
                                {
                                    strTmp超支明細月 = DB.LSBAct.DAT.CheckBudget.FrieActCheckOverPayBudget(null, null, 0, tmpNowMonth, Checkadjustinfo.tsbYear, null, Checkadjustinfo.tsbPlanCode, (Checkadjustinfo.tsbOutlayYear).ToInt(), Checkadjustinfo.tsbOutlayCode, Checkadjustinfo.tsbBizCode, Checkadjustinfo.tsbBgtSourceCode, Checkadjustinfo.tsbAccKind, Checkadjustinfo.tsbBgtDepCode);
                                    if ((strTmp超支明細月 ?? "") != "" && strTmp超支明細月 != "OK")
                                        strMsg_tmp2 = strMsg_tmp2 + strTmp超支明細月 + Environment.NewLine;
                                }
                            }
                            #endregion
                            #endregion
                        }
                        else if (FormStatus == PageFormStatus.修改模式)
                        {
                            #region  修改
                            // Modify path. The stored master is fetched by the original keys,
                            // overwritten with form values by GetData, and saved back under those
                            // same keys.
                            tsbDecideDTO tmpsbDecide = _tsbDecideService.SelectDataByKeys(Keys.tsbApplyNo, Keys.tsbYear, Keys.tsbDecideNo).FirstOrDefault();   //先存original 資料
                            tsbDecideDTO tmptsbDecide2 = GetData(tmpsbDecide);                                           //reload新值
                            _tsbDecideService.EditData(tmptsbDecide2, Keys.tsbApplyNo, Keys.tsbYear, Keys.tsbDecideNo);  //sent to editing 
                            // Same filter as add mode, plus a non-zero decide number, since edited
                            // rows keep their existing number.
                            dataList = tmpLS_approvedModify01DTO.Where(x => !(x.BtsbApplyNo.ToString().Equals("") | x.BtsbApplyNo.ToString().Equals("0")) && !(x.BtsbApplySeq.ToString().Equals("") | x.BtsbApplySeq.ToString().Equals("0"))
                && !(x.BtsbBgtYear.ToString().Equals("") | x.BtsbBgtYear.ToString().Equals("0")) && !(x.BtsbDecideSeq.ToString().Equals("") | x.BtsbDecideSeq.ToString().Equals("0")) && !(x.BtsbDecideNo.ToString().Equals("") | x.BtsbDecideNo.ToString().Equals("0"))).ToList();
                            // Collects one SQL update fragment per row, to be run after the rows
                            // are inserted again.
                            string StrSql_U = "";
                            tmpLS_tsbDecideDtlDTO2 = new List<tsbDecideDtlDTO>();
                            foreach (approvedModify01DTO tmpInfo in dataList)
                            {
                                // Reset for every row, so the one-row table built below holds just
                                // this row. After the loop it holds only the last row, while
                                // tmpLS_tsbDecideDtlDTO2 holds all of them.
                                tmpLS_tsbDecideDtlDTO = new List<tsbDecideDtlDTO>();

                                tmpDtsbDecideDtl = new tsbDecideDtlDTO();
                                tmpDtsbDecideDtl.tsbAccKind = tmpInfo.BtsbAccKind;
                                tmpDtsbDecideDtl.tsbApplyNo = tmpInfo.BtsbApplyNo;
                                tmpDtsbDecideDtl.tsbApplySeq = tmpInfo.BtsbApplySeq;
                                tmpDtsbDecideDtl.tsbBgtKind = tmpInfo.BtsbBgtKind;
                                tmpDtsbDecideDtl.tsbBgtMonth = tmpInfo.BtsbBgtMonth;
                                tmpDtsbDecideDtl.tsbBgtSourceCode = tmpInfo.BtsbBgtSourceCode;
                                tmpDtsbDecideDtl.tsbBgtYear = tmpInfo.BtsbBgtYear;
                                tmpDtsbDecideDtl.tsbBizCode = tmpInfo.BtsbBizCode;
                                tmpDtsbDecideDtl.tsbContractDTime = tmpInfo.BtsbContractDTime;
                                tmpDtsbDecideDtl.tsbDecideNo = tmpInfo.BtsbDecideNo;
                                tmpDtsbDecideDtl.tsbDecideSeq = tmpInfo.BtsbDecideSeq;
                                tmpDtsbDecideDtl.tsbOutlayCode = tmpInfo.BtsbOutlayCode;
                                tmpDtsbDecideDtl.tsbOutlayYear = tmpInfo.BtsbOutlayYear;
                                tmpDtsbDecideDtl.tsbPayeeName = tmpInfo.BtsbPayeeName;
                                tmpDtsbDecideDtl.tsbPayeeNo = tmpInfo.BtsbPayeeNo;
                                tmpDtsbDecideDtl.tsbPayeeKind = tmpInfo.BtsbPayeeKind;
                                tmpDtsbDecideDtl.tsbPlanCode = tmpInfo.BtsbPlanCode;
                                tmpDtsbDecideDtl.tsbYear = tmpInfo.BtsbYear;
                                tmpDtsbDecideDtl.tsbMemo = tmpInfo.BtsbMemo;
                                tmpDtsbDecideDtl.tsbMoney = tmpInfo.BtsbMoney;
                                tmpDtsbDecideDtl.tsbMoney1 = tmpInfo.BtsbMoney1;
                                tmpDtsbDecideDtl.tsbBgtDepCode = tmpInfo.BtsbBgtDepCode;
                                tmpDtsbDecideDtl.tsbContractMoney = tmpInfo.BtsbContractMoney;
                                tmpDtsbDecideDtl.tsbHostName = tmpInfo.BtsbHostName;
                                tmpDtsbDecideDtl.inspect = tmpInfo.Binspect;
                                tmpDtsbDecideDtl.acmNo1 = tmpDtsbDecideDtl.tsbDecideSeq;
                                if (tmpDIPayeeAcmNo1.ContainsKey(tmpDtsbDecideDtl.tsbPayeeNo))
                                {
                                    tmpDtsbDecideDtl.acmNo1 = (tmpDIPayeeAcmNo1[tmpDtsbDecideDtl.tsbPayeeNo]).ToInt();
                                }
                                else
                                {
                                    tmpDIPayeeAcmNo1.Add(tmpDtsbDecideDtl.tsbPayeeNo, tmpDtsbDecideDtl.acmNo1.ToString());
                                }
                                if (tmpDtsbDecideDtl.tsbMoney > 0 && tmpDtsbDecideDtl.tsbMoney1 > 0)
                                    tmpDtsbDecideDtl.tsbCaseKind = "1";
                                else
                                    tmpDtsbDecideDtl.tsbCaseKind = "0";
                                // Here the total uses lifted addition, which also gives null when
                                // either amount is null.
                                tmpDtsbDecideDtl.tsbMoneyTotal = (tmpDtsbDecideDtl.tsbMoney + tmpDtsbDecideDtl.tsbMoney1);
                                tmpLS_tsbDecideDtlDTO.Add(tmpDtsbDecideDtl);
                                tmpLS_tsbDecideDtlDTO2.Add(tmpDtsbDecideDtl);
                                // The five key columns locate the row. fun06.getExtra_UpdateData
                                // returns SQL text for it, which is appended to StrSql_U.
                                Dictionary<string, object> tmpDIKeys = new Dictionary<string, object>();
                                tmpDIKeys.Add("tsbYear", tmpDtsbDecideDtl.tsbYear);
                                tmpDIKeys.Add("tsbApplyNo", tmpDtsbDecideDtl.tsbApplyNo);
                                tmpDIKeys.Add("tsbApplySeq", tmpDtsbDecideDtl.tsbApplySeq);
                                tmpDIKeys.Add("tsbDecideNo", tmpDtsbDecideDtl.tsbDecideNo);
                                tmpDIKeys.Add("tsbDecideSeq", tmpDtsbDecideDtl.tsbDecideSeq);
                                var dt = tmpLS_tsbDecideDtlDTO.LinqQueryToDataTable();
                                StrSql_U = StrSql_U + fun06.getExtra_UpdateData("tsbDecideDtl", tmpDIKeys, dt);
                            }

                            #region 啟用未建TRIGGER加值就要先拿掉，避免重複複製
                            // Existing details of the application are removed before the rows are
                            // inserted again. With triggers, the related AM2/AV2/AM1/AV1 rows are
                            // deleted too. Without triggers, only Del_tsbDecideDtl_NoTrigger is
                            // called.
                            if (tmpIsUseTriggerCopy.Equals("0"))
                            {
                                new approvedBase01().Del_tsbDecideDtl_NoTrigger(Keys.tsbYear, Keys.tsbApplyNo);
                            }
                            else
                            {
                                new approvedBase01().Del_tsbDecideDtl(Keys.tsbYear, Keys.tsbApplyNo);
                                new approvedBase01().Del_AM2_AV2_AM1_AV1(Keys.tsbYear, Keys.tsbApplyNo);
                            }
                            #endregion
                            // 用trigger做資料備份至核定明細檔,無法增現改的value
                            foreach (tsbDecideDtlDTO tmpInfo in tmpLS_tsbDecideDtlDTO2)
                            {
                                // Appends every rebuilt row to tmpLS_tsbDecideDtlDTO. Later steps
                                // read that list for the AM2 copy, the placeholder sequence and
                                // the monthly check.
                                if (tmpLS_tsbDecideDtlDTO != null)
                                {
                                    tmpLS_tsbDecideDtlDTO.Add(tmpInfo);
                                }
                            }
                            // Rows are inserted again from the accumulated list. The collected
                            // update SQL then runs through DataBaseExt.SelectQueryData so its
                            // values reach the inserted rows.
                            this._tsbDecideDtlService.NewData(tmpLS_tsbDecideDtlDTO2);
                            if (StrSql_U.Length > 0)
                            {
                                DataBaseExt.SelectQueryData(StrSql_U);
                            }
                            #region 啟用未建TRIGGER加值
                            // Without triggers, the AM2/AV2/AM1/AV1 rows are rebuilt per key from
                            // the mapped list: each key is deleted, then added.
                            if (tmpIsUseTriggerCopy.Equals("0"))
                            {
                                // 對應定義於 shareFunction01.AutoMapperProfile.tsbDecideDtlProfile (啟動時註冊)
                                List<shareFunction01.tsbDecideDtlDTO> tmpLS_sharetsbDecideDtlDTO = AutoMapper.Mapper.Map<List<shareFunction01.tsbDecideDtlDTO>>(tmpLS_tsbDecideDtlDTO);
                                foreach (shareFunction01.tsbDecideDtlDTO tmpsharetsbDecideDtl in tmpLS_sharetsbDecideDtlDTO)
                                {
                                    fun08.Delete_AM2_AV2_AM1_AV1(tmpsharetsbDecideDtl.tsbYear, tmpsharetsbDecideDtl.tsbApplyNo, tmpsharetsbDecideDtl.tsbApplySeq, tmpsharetsbDecideDtl.tsbDecideNo, tmpsharetsbDecideDtl.tsbDecideSeq);
                                    fun08.Add_AM2_AV2_AM1_AV1(tmpsharetsbDecideDtl);
                                }
                            }
                            #endregion
                            foreach (tsbDecideDtlDTO tmpInfo in tmpLS_tsbDecideDtlDTO2)
                            {
                                #region 啟用未建TRIGGER加值
                                if (tmpIsUseTriggerCopy.Equals("0"))
                                {
                                    fun07.Update_OutlayCode_NoTrigger(tmpInfo.tsbOutlayCode, tmpInfo.tsbYear, tmpInfo.tsbApplyNo, tmpInfo.tsbApplySeq, tmpInfo.tsbDecideNo, tmpInfo.tsbDecideSeq);
                                }
                                else
                                {
                                    fun07.Update_OutlayCode(tmpInfo.tsbOutlayCode, tmpInfo.tsbYear, tmpInfo.tsbApplyNo, tmpInfo.tsbApplySeq, tmpInfo.tsbDecideNo, tmpInfo.tsbDecideSeq);
                                }
                                #endregion
                            }
                            #region 啟用TRIGGER處增刪改後再更新一次 受款人資料
                            // After all inserts and copies, payee number, kind and name are
                            // written once more for every detail.
                            foreach (tsbDecideDtlDTO tmpInfo in tmpLS_tsbDecideDtlDTO2)
                            {
                                fun07.Update_tsbPayeeNo(tmpInfo.tsbPayeeNo, tmpInfo.tsbPayeeKind, tmpInfo.tsbPayeeName, tmpInfo.tsbYear, tmpInfo.tsbApplyNo, tmpInfo.tsbApplySeq, tmpInfo.tsbDecideNo, tmpInfo.tsbDecideSeq);
                            }
                            #endregion
                            // Same plus-amount write-back as in add mode, computed from the
                            // rebuilt rows.
                            if (tmpDIM["applyplus"].ToString().Equals("True"))
                            {
                                var tmpinfos = from x in dataList
                                               group x by new
                                               {
                                                   x.AtsbYear,
                                                   x.AtsbApplyNo,
                                                   x.AtsbApplySeq,
                                                   x.AtsbMoney
                                               } into g
                                               select new
                                               {
                                                   g.Key.AtsbYear,
                                                   g.Key.AtsbApplyNo,
                                                   g.Key.AtsbApplySeq,
                                                   g.Key.AtsbMoney
                                               };
                                foreach (var tmpinfo in tmpinfos)
                                {
                                    int beforemoney = (tmpinfo.AtsbMoney).ToInt();
                                    int aftermoney = (from x in tmpLS_tsbDecideDtlDTO2
                                                      where x.tsbApplySeq == tmpinfo.AtsbApplySeq
                                                      select x.tsbMoney).Sum().ToInt();
                                    if (beforemoney < aftermoney)
                                    {
                                        new approvedBase01().Updat_actVisa_Money(tmpinfo.AtsbYear, tmpinfo.AtsbApplyNo, tmpinfo.AtsbApplySeq, aftermoney);
                                    }
                                }
                                new approvedBase01().Update_ActMain_Money(Keys.tsbYear, Keys.tsbApplyNo);
                            }
                            #region 該案全撥時調整
                            // Same per-item balance step as in add mode. Here it needs the
                            // countersigned amount strictly above the decided total, so equal
                            // amounts skip it.
                            if ((string.IsNullOrEmpty(tmptsbDecide2.tsbDecideFlag) ? "" : tmptsbDecide2.tsbDecideFlag) == "0")
                            {
                                int gapmoney = (tmpDIM["tsbMoney"]).ToInt() - (tmpDIM["DtsbMoney"]).ToInt();
                                if (gapmoney > 0)
                                {
                                    int seq1 = 0;
                                    foreach (System.Web.UI.WebControls.ListItem tmpInfo in this.ddlApplyDtlData.Items)
                                    {
                                        //串出目前 seq1的核定發放明細
                                        var tmpnowmoney = tmpLS_tsbDecideDtlDTO2.Where(x => x.tsbApplySeq == (tmpInfo.Value).ToInt());
                                        int nowmoney = tmpnowmoney.Sum(x => x.tsbMoney).ToInt();

                                        // 串目前 seq1 的申請明細
                                        int totalmoney = (this.tmpLS_approvedModify01DTO.Where(x => x.AtsbApplySeq == (tmpInfo.Value).ToInt()).FirstOrDefault().AtsbMoney).ToInt();

                                        int gapmoney2 = totalmoney - nowmoney;
                                        // 補tsbDecideSeq for 沖銷調整檔
                                        int tsbDecideSeq1 = 0;
                                        if (gapmoney2 >= 0)
                                        {
                                            var item = tmpnowmoney.OrderByDescending(x => x.tsbContractDTime).FirstOrDefault();
                                            if (item != null)
                                            {
                                                new approvedBase01().UpdateActVisa2AdjustMoney(item.tsbYear, item.tsbApplyNo, item.tsbApplySeq, item.tsbDecideSeq, gapmoney2, true, item.acmNo1);
                                            }
                                            else
                                            {
                                                var info = tmpLS_approvedModify01DTO.Where(x => x.AtsbYear == ConverInt(Session["default_Year"].ToString()) & x.AtsbApplyNo == ConverInt(tmpDIM["tsbApplyNo"].ToString()) & x.AtsbApplySeq == (tmpInfo.Value).ToInt()).FirstOrDefault();

                                                // Placeholder sequences start after the highest
                                                // sequence found in tmpLS_tsbDecideDtlDTO.
                                                if (seq1 == 0)
                                                    seq1 = tmpLS_tsbDecideDtlDTO.Max(s => s.tsbDecideSeq) + 1;
                                                else
                                                    seq1 = seq1 + 1;
                                                tsbDecideSeq1 = seq1;

                                                #region 加value=0的資料進去核定明細
                                                tsbDecideDtl tmpdm = new tsbDecideDtl();
                                                tmpdm.tsbYear = ConverInt(Session["default_Year"].ToString());
                                                tmpdm.tsbApplyNo = info.AtsbApplyNo;
                                                tmpdm.tsbApplySeq = info.AtsbApplySeq;
                                                tmpdm.tsbDecideNo = tmptsbDecide2.tsbDecideNo;
                                                tmpdm.tsbDecideSeq = tsbDecideSeq1;
                                                tmpdm.tsbBgtKind = "0";
                                                tmpdm.tsbAccKind = info.AtsbAccKind;
                                                tmpdm.tsbBgtSourceCode = info.AtsbBgtSourceCode;
                                                tmpdm.tsbBgtDepCode = info.AtsbBgtDepCode;
                                                tmpdm.tsbBizCode = info.AtsbBizCode;
                                                if ((CarryOver ?? "0") == "1" | (CarryOver ?? "0") == "2")
                                                    tmpdm.tsbBgtYear = ConverInt(tmpDIM["tsbBgtYear"].ToString());
                                                else
                                                    tmpdm.tsbBgtYear = ConverInt(Session["default_Year"].ToString());
                                                if ((CarryOver ?? "0") == "1" | (CarryOver ?? "0") == "2")
                                                {
                                                    tmpdm.tsbOutlayYear = info.AtsbOutlayYear;
                                                }
                                                else
                                                {
                                                    tmpdm.tsbOutlayYear = ConverInt(Session["default_Year"].ToString());
                                                }
                                                tmpdm.tsbOutlayCode = info.AtsbOutlayCode;
                                                tmpdm.tsbMoney = 0;
                                                tmpdm.tsbMoney1 = 0;
                                                tmpdm.tsbContractMoney = 0;
                                                tmpdm.inspect = "0";
                                                tmpdm.tsbContractDTime = tmpLS_tsbDecideDtlDTO.FirstOrDefault().tsbContractDTime ?? DateTime.Now;
                                                tmpdm.tsbPlanCode = info.AtsbPlanCode;
                                                new approvedBase01().Add_AM2_AV2_AM1_AV1(tmpdm);
                                                #endregion

                                                new approvedBase01().UpdateActVisa2AdjustMoney(tmpdm.tsbYear, tmpdm.tsbApplyNo, tmpdm.tsbApplySeq, tmpdm.tsbDecideSeq, gapmoney2, true);
                                            }
                                        }

                                    }
                                }
                            }
                            else
                            {
                                // For other flags, only existing details receive the gap, with
                                // false as the flag.
                                foreach (System.Web.UI.WebControls.ListItem tmpInfo in this.ddlApplyDtlData.Items)
                                {
                                    //串出目前 seq1的核定發放明細
                                    var tmpnowmoney = tmpLS_tsbDecideDtlDTO2.Where(x => x.tsbApplySeq == (tmpInfo.Value).ToInt());
                                    int nowmoney = tmpnowmoney.Sum(x => x.tsbMoney).ToInt();

                                    // 串目前 seq1 的申請明細
                                    int totalmoney = (this.tmpLS_approvedModify01DTO.Where(x => x.AtsbApplySeq == (tmpInfo.Value).ToInt()).FirstOrDefault().AtsbMoney).ToInt();

                                    int gapmoney2 = totalmoney - nowmoney;

                                    if (gapmoney2 >= 0)
                                    {
                                        var item = tmpnowmoney.OrderByDescending(x => x.tsbContractDTime).FirstOrDefault();
                                        if (item != null)
                                        {
                                            new approvedBase01().UpdateActVisa2AdjustMoney(item.tsbYear, item.tsbApplyNo, item.tsbApplySeq, item.tsbDecideSeq, gapmoney2, false, item.acmNo1);
                                        }
                                    }
                                }
                            }
                            // 超出預算控制以 線上實號單案 檢查
                            if (tmp檢查超支明細 == "1")
                            {
                                string strTmp超支明細1 = "";
                                // The online check here groups the rebuilt rows in
                                // tmpLS_tsbDecideDtlDTO2.
                                var Checkadjustinfos = from X in tmpLS_tsbDecideDtlDTO2
                                                       group X by new { X.tsbYear, X.tsbPlanCode, X.tsbOutlayCode, X.tsbOutlayYear, X.tsbAccKind, X.tsbBgtDepCode, X.tsbBizCode, X.tsbBgtSourceCode } into g
                                                       select new { tsbYear = g.Key.tsbYear, tsbPlanCode = g.Key.tsbPlanCode, tsbOutlayCode = g.Key.tsbOutlayCode, tsbMoney = g.Sum(s => s.tsbMoney), g.Key.tsbOutlayYear, g.Key.tsbAccKind, g.Key.tsbBgtDepCode, g.Key.tsbBizCode, g.Key.tsbBgtSourceCode };

                                int tmpNowMonth = System.DateTime.Now.Month;
                                if ((DefYear + 1911) < System.DateTime.Now.Year)
                                    tmpNowMonth = 12;

                                foreach (var Checkadjustinfo in Checkadjustinfos)
                                {
                                    strTmp超支明細1 = DB.LSBAct.DAT.CheckBudget.FrieActCheckOverVisaBudget(null, null, 0, tmpNowMonth, Checkadjustinfo.tsbYear, null, Checkadjustinfo.tsbPlanCode, (Checkadjustinfo.tsbOutlayYear).ToInt(), Checkadjustinfo.tsbOutlayCode, Checkadjustinfo.tsbBizCode, Checkadjustinfo.tsbBgtSourceCode, Checkadjustinfo.tsbAccKind, Checkadjustinfo.tsbBgtDepCode, null, 0, false, true);
                                    if ((strTmp超支明細1 ?? "") != "" && strTmp超支明細1 != "OK")
                                        strMsg_tmp1 = strMsg_tmp1 + strTmp超支明細1 + Environment.NewLine;
                                }
                            }
                            // 超出預算控制以 月實號單案 檢查
                            if (tmp檢查超支明細月 == "1")
                            {
                                string strTmp超支明細月 = "";
                                // The monthly check here reads tmpLS_tsbDecideDtlDTO, the list
                                // filled after the re-insert loop.
                                var Checkadjustinfos = from X in tmpLS_tsbDecideDtlDTO
                                                       group X by new { X.tsbYear, X.tsbPlanCode, X.tsbOutlayCode, X.tsbOutlayYear, X.tsbAccKind, X.tsbBgtDepCode, X.tsbBizCode, X.tsbBgtSourceCode } into g
                                                       select new { tsbYear = g.Key.tsbYear, tsbPlanCode = g.Key.tsbPlanCode, tsbOutlayCode = g.Key.tsbOutlayCode.Substring(0, 2), tsbMoney = g.Sum(s => s.tsbMoney), g.Key.tsbOutlayYear, g.Key.tsbAccKind, g.Key.tsbBgtDepCode, g.Key.tsbBizCode, g.Key.tsbBgtSourceCode };

                                int tmpNowMonth = System.DateTime.Now.Month;
                                if ((DefYear + 1911) < System.DateTime.Now.Year)
                                    tmpNowMonth = 12;

                                foreach (var Checkadjustinfo in Checkadjustinfos)
                                {
                                    strTmp超支明細月 = DB.LSBAct.DAT.CheckBudget.FrieActCheckOverPayBudget(null, null, 0, tmpNowMonth, Checkadjustinfo.tsbYear, null, Checkadjustinfo.tsbPlanCode, (Checkadjustinfo.tsbOutlayYear).ToInt(), Checkadjustinfo.tsbOutlayCode, Checkadjustinfo.tsbBizCode, Checkadjustinfo.tsbBgtSourceCode, Checkadjustinfo.tsbAccKind, Checkadjustinfo.tsbBgtDepCode);
                                    if ((strTmp超支明細月 ?? "") != "" && strTmp超支明細月 != "OK")
                                        strMsg_tmp2 = strMsg_tmp2 + strTmp超支明細月 + Environment.NewLine;
                                }
                            }
                            #endregion
                            #endregion
                        }
                        #endregion

                        #region 執行存檔交易 
                        // 做核定數檢查
                        strMsg += fun05.ChekALL(Keys.tsbYear, Keys.tsbApplyNo);
                        // fun05.ChekALL always runs first. Its text, plus each budget finding
                        // whose SaveFlag is "0", joins strMsg, and any text in strMsg blocks the
                        // commit.
                        if (tmp超支明細可存檔1 == "0" && strMsg_tmp1 != "")
                            strMsg = strMsg + strMsg_tmp1 + Environment.NewLine;
                        if (tmp超支明細可存檔月 == "0" && strMsg_tmp2 != "")
                            strMsg = strMsg + strMsg_tmp2 + Environment.NewLine;

                        #region 決定是否可以存檔執行交易
                        // An empty strMsg allows the commit. Otherwise a closing line is added,
                        // the whole message is shown, and disposing the scope rolls the work back.
                        if (strMsg.Length == 0)
                        {
                            bigOK = true;
                        }
                        else
                        {
                            strMsg = strMsg + "檢查結果:禁止儲存" + Environment.NewLine;
                            bigOK = false;
                        }
                        #endregion


                        if (bigOK)
                        {
                            TS.Complete();  //存檔執行
                            // With a SaveFlag of "1", findings do not block. They are shown in a
                            // success alert after the commit, in place of the auto-closing script.
                            if (tmp超支明細可存檔1 == "1" && strMsg_tmp1 != "")
                                StrMsg_U = StrMsg_U + strMsg_tmp1 + Environment.NewLine;
                            if (tmp超支明細可存檔月 == "1" && strMsg_tmp2 != "")
                                StrMsg_U = StrMsg_U + strMsg_tmp2 + Environment.NewLine;

                            if (StrMsg_U.Equals(""))
                            {
                                // The script waits 50 ms, shows an alert, reloads the parent page
                                // with &WIN=0 appended, and closes the hosting window through a
                                // parent helper.
                                string script = @"
setTimeout(function(){
   alert('資料更新成功！');
    parent.location.href = parent.location.href + encodeURI('&WIN=0');
    parent.MyLibraryJs.JqPluginExt.fnKendoWindowClose();
}, 50);
";                                
                                // 正常使用
                                JavaScriptExt.RegisterStartupJS("save", script);
                            }
                            else
                            {
                                JavaScriptExt.Alert("【存檔成功】" + Environment.NewLine + StrMsg_U);
                            }

                        }
                        else
                            JavaScriptExt.Alert(strMsg);
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        // Any exception skips Complete, so the scope rolls back. One level of
                        // inner exception is unwrapped when present, because its message is
                        // usually the more specific one.
                        string strmsg2 = "資料儲存發生錯誤！" + Environment.NewLine;
                        if (ex.InnerException != null)
                        {
                            ex = ex.InnerException;
                            strmsg2 += DBConver.ToErrorMsg(ex.Message);
                        }
                        else
                            strmsg2 += DBConver.ToErrorMsg(ex.Message);
                        JavaScriptExt.Alert(strmsg2);
                    }
                }
                #endregion
                #endregion
            }
        }
        #endregion

        #region 資料刪除
        /// <summary>
        /// Deletes the decide master and its details only when fun03 finds neither prepayment nor
        /// payment data for the keys.
        /// </summary>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            string IsUseTriggerCopy = ConfigurationManager.AppSettings["UseTriggerCopy"].ToString();
            bool isExist = fun03.ChekhavePrePay(Keys.tsbYear, Keys.tsbApplyNo, Keys.tsbDecideNo);
            bool isExist1 = fun03.ChekhavePay(Keys.tsbYear, Keys.tsbApplyNo, Keys.tsbDecideNo);
            if (isExist == true)
            {
                JavaScriptExt.Alert("已有預撥資料，禁止刪除");
            }
            else if (isExist1 == true)
            {
                JavaScriptExt.Alert("已有核銷資料，禁止刪除");
            }
            else
            {
                #region 宣告變數
                string strMsg = "";
                bool bigOK = false;
                #endregion
                #region 交易控管
                using (TransactionScope TS = new TransactionScope())
                {
                    try
                    {
                        #region 刪除
                        // The master is deleted first, then the details. With triggers, the
                        // AM2/AV2/AM1/AV1 rows go in one bulk call. Without triggers, each decide
                        // row in the ViewState list has its own set removed through fun08.
                        _tsbDecideService.DeleteDataByKeys(Keys.tsbApplyNo, Keys.tsbYear, Keys.tsbDecideNo);
                        #region 啟用未建TRIGGER加值
                        if (IsUseTriggerCopy.Equals("0"))
                        {
                            new approvedBase01().Del_tsbDecideDtl_NoTrigger(Keys.tsbYear, Keys.tsbApplyNo);
                        }
                        else
                        {
                            new approvedBase01().Del_tsbDecideDtl(Keys.tsbYear, Keys.tsbApplyNo);
                            new approvedBase01().Del_AM2_AV2_AM1_AV1(Keys.tsbYear, Keys.tsbApplyNo);
                        }
                        #endregion
                        #region 啟用未建TRIGGER加值
                        if (IsUseTriggerCopy.Equals("0"))
                        {
                            List<approvedModify01DTO> dataList = tmpLS_approvedModify01DTO.Where(x => !(x.BtsbApplyNo.ToString().Equals("") | x.BtsbApplyNo.ToString().Equals("0")) && !(x.BtsbApplySeq.ToString().Equals("") | x.BtsbApplySeq.ToString().Equals("0"))
&& !(x.BtsbBgtYear.ToString().Equals("") | x.BtsbBgtYear.ToString().Equals("0")) && !(x.BtsbDecideSeq.ToString().Equals("") | x.BtsbDecideSeq.ToString().Equals("0"))).ToList();
                            foreach (approvedModify01DTO tmpInfo in dataList)
                            {
                                fun08.Delete_AM2_AV2_AM1_AV1(tmpInfo.BtsbYear, tmpInfo.BtsbApplyNo, tmpInfo.BtsbApplySeq, tmpInfo.BtsbDecideNo, tmpInfo.BtsbDecideSeq);
                            }
                        }
                        #endregion
                        #endregion
                        #region 執行交易
                        // strMsg is never appended to in this method, so the scope completes
                        // whenever no exception occurs.
                        if (strMsg.Length == 0)
                        {
                            bigOK = true;
                        }
                        else
                        {
                            bigOK = false;
                        }



                        if (bigOK)
                        {
                            TS.Complete();  //存檔執行
                            string script = @"
setTimeout(function(){
   alert('刪除成功！');
    parent.location.href = parent.location.href + encodeURI('&WIN=0');
    parent.MyLibraryJs.JqPluginExt.fnKendoWindowClose();
}, 50);
";
                            // 正常使用
                            JavaScriptExt.RegisterStartupJS("delete", script);
                        }
                        else
                            JavaScriptExt.Alert(strMsg);
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        string strmsg2 = "資料刪除發生錯誤！" + Environment.NewLine;
                        if (ex.InnerException != null)
                        {
                            ex = ex.InnerException;
                            strmsg2 += DBConver.ToErrorMsg(ex.Message);
                        }
                        else
                            strmsg2 += DBConver.ToErrorMsg(ex.Message);
                        JavaScriptExt.Alert(strmsg2);
                    }
                }
                #endregion
            }
        }
        #endregion

        #region  明細表
        /// <summary>
        /// 申請明細新增
        /// </summary>
        protected void btnAddApplyDtl_Click(object sender, EventArgs e)
        {
            #region 取得控制項資料
            // Adds one or more decide lines to the ViewState list for the apply item chosen in
            // ddlApplyDtlData. Nothing reaches the database until btnSave_Click.
            Dictionary<string, string> tmpDI = new Dictionary<string, string>();
            Panel2.GetControlsValue(tmpDI);

            Dictionary<string, string> tmpDIM = new Dictionary<string, string>();
            FormView1.GetControlsValue(tmpDIM);
            #endregion
            // An amount and a contract date are required for every line.
            if (string.IsNullOrWhiteSpace(tmpDI["EtsbMoney"].ToString()))
            {
                JavaScriptExt.Alert("請輸入核定金額。");
            }
            else if (string.IsNullOrWhiteSpace(tmpDI["tsbContractDTime"].ToString()))
            {
                JavaScriptExt.Alert("請輸入簽約日期。");
            }
            else 
            {
                // The outlay value is read from the posted form by field name, because the
                // dropdown's server-side items are not bound in this class.
                var tmpedoulOutlayCode = Request["ddloulOutlayCode"].ToString();
                // A code containing "0251" anywhere also needs a host name and contract money. The
                // decided amount may not exceed the contract money, so 8,000 against 5,000 is
                // refused.
                if (tmpedoulOutlayCode.IndexOf("0251") > -1)
                {
                    #region 0251用途別驗證
                    if (string.IsNullOrWhiteSpace(tmpDI["EtsbHostName"].ToString()))
                    {
                        JavaScriptExt.Alert("請輸入主持人。");
                        return;
                    }
                    if (string.IsNullOrWhiteSpace(tmpDI["EtsbContractMoney"].ToString()))
                    {
                        JavaScriptExt.Alert("請輸入簽約金額。");
                        return;
                    }
                    if (tmpDI["EtsbMoney"].ToInt() > tmpDI["EtsbContractMoney"].ToInt())
                    {
                        JavaScriptExt.Alert("核定金額不可小於簽約金額");
                        return;
                    }
                    #endregion
                }

                // The same three checks apply when an entry of this list contains the posted code
                // as a substring.
                string[] tmpList = { "281", "286", "287", "288", "28A" };
                foreach (var tmpinfo in tmpList)
                {
                    #region tmpList用途別驗證
                    if (tmpinfo.Contains(tmpedoulOutlayCode))
                    {
                        if (string.IsNullOrWhiteSpace(tmpDI["EtsbHostName"].ToString()))
                        {
                            JavaScriptExt.Alert("請輸入主持人。");
                            return;
                        }
                        if (string.IsNullOrWhiteSpace(tmpDI["EtsbContractMoney"].ToString()))
                        {
                            JavaScriptExt.Alert("請輸入簽約金額。");
                            return;
                        }
                        if (tmpDI["EtsbMoney"].ToInt() > tmpDI["EtsbContractMoney"].ToInt())
                        {
                            JavaScriptExt.Alert("核定金額不可小於簽約金額");
                            return;
                        }
                    }
                    #endregion
                }

                // The value is read again by ClientID. An empty value means no outlay code could
                // be chosen.
                if (string.IsNullOrEmpty(Request[this.ddloulOutlayCode.ClientID]))
                {
                    JavaScriptExt.Alert("請確認用途別是否可選取");
                }
                else
                {
                    #region 參考可用的變數
                    // The apply row is matched on DefYear, the form's application number and the
                    // selected apply sequence. setDefaultData copies it into each new line.
                    var tmpApplyInfo = tmpLS_approvedModify01DTO.Where(x => x.AtsbYear == DefYear & x.AtsbApplyNo == ConverInt(tmpDIM["tsbApplyNo"].ToString())
                          & x.AtsbApplySeq == ConverInt(ddlApplyDtlData.SelectedValue)).FirstOrDefault();
                    int tmpBtsbDecideSeq = 0;
                    if (tmpLS_approvedModify01DTO.Count > 0)
                    {
                        // New sequences continue from the highest BtsbDecideSeq among this
                        // application's rows. That maximum includes 0 for rows without a line.
                        tmpBtsbDecideSeq = tmpLS_approvedModify01DTO.Where(x => x.AtsbYear == DefYear & x.AtsbApplyNo == ConverInt(tmpDIM["tsbApplyNo"].ToString())).Max(s => s.BtsbDecideSeq);
                    }
                    // txtPayeeReturnData holds the payee picker's result as JSON, which is parsed
                    // into a DataTable with the columns No, Name and PayeeKind.
                    var tmp_tsbPayeeT = JsonConvert.DeserializeObject<DataTable>(txtPayeeReturnData.Text);

                    #endregion


                    // Three cases are tried in order. With picker data and empty payee boxes, one
                    // line is added per picked payee, each with the next sequence: a maximum of 3
                    // and two payees give 4 and 5. A picker table without rows is refused.
                    if (tmp_tsbPayeeT != null && tmpApplyInfo != null && txtEtsbPayeeName.Text.Equals("") && txtEtsbPayeeNo.Text.Equals(""))
                    {
                        if (tmp_tsbPayeeT.Rows.Count == 0)
                        {
                            JavaScriptExt.Alert("尚未選取受款人資料");
                            return;
                        }
                        foreach (DataRow tmpInfo in tmp_tsbPayeeT.Rows)
                        {
                            #region 加入
                            approvedModify01DTO tmpDataModel = new approvedModify01DTO();
                            setDefaultData(ref  tmpDataModel, tmpApplyInfo);
                            tmpDataModel.BtsbYear = DefYear;
                            tmpDataModel.BtsbApplyNo = ConverInt(tmpDIM["tsbApplyNo"].ToString());
                            tmpDataModel.BtsbApplySeq = ConverInt(ddlApplyDtlData.SelectedValue);
                            tmpDataModel.BtsbDecideNo = ConverInt(tmpDIM["tsbDecideNo"].ToString());
                            tmpDataModel.BtsbDecideSeq = ++tmpBtsbDecideSeq;
                            tmpDataModel.BtsbBgtKind = "0";
                            // Carry-over lines use the form's budget year and the apply row's
                            // outlay year. Other lines use DefYear for both.
                            if ((CarryOver ?? "0") == "1" | (CarryOver ?? "0") == "2")
                                tmpDataModel.BtsbBgtYear = ConverInt(tmpDIM["tsbBgtYear"].ToString());
                            else
                                tmpDataModel.BtsbBgtYear = DefYear;
                            tmpDataModel.BtsbPayeeNo = tmpInfo["No"].ToString();
                            tmpDataModel.BtsbPayeeName = tmpInfo["Name"].ToString();
                            tmpDataModel.BtsbPayeeKind = tmpInfo["PayeeKind"].ToString();
                            if ((CarryOver ?? "0") == "1" | (CarryOver ?? "0") == "2")
                            {
                                tmpDataModel.BtsbOutlayYear = tmpDataModel.AtsbOutlayYear;
                            }
                            else
                            {
                                tmpDataModel.BtsbOutlayYear = DefYear;
                            }
                            tmpDataModel.BtsbOutlayCode = Request[this.ddloulOutlayCode.ClientID].ToString();
                            tmpDataModel.BtsbMoney = ConverMoney(tmpDI["EtsbMoney"].ToString());
                            tmpDataModel.BtsbMoney1 = ConverMoney(tmpDI["EtsbMoney1"].ToString());
                            tmpDataModel.BtsbContractMoney = ConverMoney(tmpDI["EtsbContractMoney"].ToString());
                            tmpDataModel.Binspect = tmpDI["Einspect"].ToString();
                            tmpDataModel.BtsbHostName = tmpDI["EtsbHostName"].ToString();
                            // An empty date falls back to the current time; otherwise ConvertoAD
                            // parses it.
                            tmpDataModel.BtsbContractDTime = string.IsNullOrEmpty(tmpDI["tsbContractDTime"].ToString()) ? DateTime.Now : ConvertoAD(tmpDI["tsbContractDTime"].ToString());
                            tmpDataModel.BtsbPlanCode = tmpDI["tsbPlanCode"].ToString();
                            tmpDataModel.BtsbAccKind = tmpDataModel.AtsbAccKind;
                            tmpDataModel.BtsbBgtSourceCode = tmpDataModel.AtsbBgtSourceCode;
                            tmpDataModel.BtsbBgtDepCode = tmpDataModel.AtsbBgtDepCode;
                            tmpDataModel.BtsbBizCode = tmpDataModel.AtsbBizCode;
                            this.tmpLS_approvedModify01DTO.Add(tmpDataModel);
                            #endregion
                        }
                    }
                    else if (tmpApplyInfo != null && txtEtsbPayeeName.Text.Equals("") && txtEtsbPayeeNo.Text.Equals(""))
                    {
                        // With no picker data and no payee boxes, a line is allowed only for
                        // outlay codes whose kind is 一般, and it is added without a payee.
                        if (!fun01.check_OutlayCodeKind(Request[this.ddloulOutlayCode.ClientID].ToString()).Equals(OutlayCodeKindEnum.一般))
                        {
                            JavaScriptExt.Alert("非一般類別受款人不得為空值");
                            return;
                        }
                        #region 不加入
                        approvedModify01DTO tmpDataModel = new approvedModify01DTO();
                        setDefaultData(ref  tmpDataModel, tmpApplyInfo);
                        tmpDataModel.BtsbYear = DefYear;
                        tmpDataModel.BtsbApplyNo = ConverInt(tmpDIM["tsbApplyNo"].ToString());
                        tmpDataModel.BtsbApplySeq = ConverInt(ddlApplyDtlData.SelectedValue);
                        tmpDataModel.BtsbDecideNo = ConverInt(tmpDIM["tsbDecideNo"].ToString());
                        // Both branches give the maximum plus one, so 0 becomes 1 and 3 becomes 4.
                        tmpDataModel.BtsbDecideSeq = (tmpBtsbDecideSeq > 0) ? ++tmpBtsbDecideSeq : tmpBtsbDecideSeq + 1;
                        tmpDataModel.BtsbBgtKind = "0";
                        tmpDataModel.BtsbAccKind = tmpDataModel.AtsbAccKind;
                        if ((CarryOver ?? "0") == "1" | (CarryOver ?? "0") == "2")
                            tmpDataModel.BtsbBgtYear = ConverInt(tmpDIM["tsbBgtYear"].ToString());
                        else
                            tmpDataModel.BtsbBgtYear = DefYear;
                        if ((CarryOver ?? "0") == "1" | (CarryOver ?? "0") == "2")
                        {
                            tmpDataModel.BtsbOutlayYear = tmpDataModel.AtsbOutlayYear;
                        }
                        else
                            tmpDataModel.BtsbOutlayYear = DefYear;
                        tmpDataModel.BtsbOutlayCode = Request[this.ddloulOutlayCode.ClientID].ToString();
                        tmpDataModel.BtsbMoney = ConverMoney(tmpDI["EtsbMoney"].ToString());
                        tmpDataModel.BtsbMoney1 = ConverMoney(tmpDI["EtsbMoney1"].ToString());
                        tmpDataModel.BtsbContractMoney = ConverMoney(tmpDI["EtsbContractMoney"].ToString());
                        tmpDataModel.Binspect = tmpDI["Einspect"].ToString();
                        tmpDataModel.BtsbHostName = tmpDI["EtsbHostName"].ToString();
                        tmpDataModel.BtsbContractDTime = string.IsNullOrEmpty(tmpDI["tsbContractDTime"].ToString()) ? DateTime.Now : ConvertoAD(tmpDI["tsbContractDTime"].ToString());
                        tmpDataModel.BtsbPlanCode = tmpDI["tsbPlanCode"].ToString();
                        tmpDataModel.BtsbBgtSourceCode = tmpDataModel.AtsbBgtSourceCode;
                        tmpDataModel.BtsbBgtDepCode = tmpDataModel.AtsbBgtDepCode;
                        tmpDataModel.BtsbBizCode = tmpDataModel.AtsbBizCode;
                        this.tmpLS_approvedModify01DTO.Add(tmpDataModel);
                        #endregion
                    }
                    else if ((!txtEtsbPayeeName.Text.Equals("") && !txtEtsbPayeeNo.Text.Equals("")) && tmpApplyInfo != null)
                    {
                        #region 加入
                        // With a payee typed into the boxes, a single line is added with that
                        // payee.
                        approvedModify01DTO tmpDataModel = new approvedModify01DTO();
                        setDefaultData(ref  tmpDataModel, tmpApplyInfo);
                        tmpDataModel.BtsbYear = DefYear;
                        tmpDataModel.BtsbApplyNo = ConverInt(tmpDIM["tsbApplyNo"].ToString());
                        tmpDataModel.BtsbApplySeq = ConverInt(ddlApplyDtlData.SelectedValue);
                        tmpDataModel.BtsbDecideNo = ConverInt(tmpDIM["tsbDecideNo"].ToString());
                        tmpDataModel.BtsbDecideSeq = ++tmpBtsbDecideSeq;
                        tmpDataModel.BtsbBgtKind = "0";
                        if ((CarryOver ?? "0") == "1" | (CarryOver ?? "0") == "2")
                            tmpDataModel.BtsbBgtYear = ConverInt(tmpDIM["tsbBgtYear"].ToString());
                        else
                            tmpDataModel.BtsbBgtYear = DefYear;
                        tmpDataModel.BtsbPayeeNo = tmpDI["EtsbPayeeNo"].ToString();
                        tmpDataModel.BtsbPayeeName = tmpDI["EtsbPayeeName"].ToString();
                        tmpDataModel.BtsbPayeeKind = tmpDI["EtsbPayeeKind"].ToString();
                        if ((CarryOver ?? "0") == "1" | (CarryOver ?? "0") == "2")
                        {
                            tmpDataModel.BtsbOutlayYear = tmpDataModel.AtsbOutlayYear;
                        }
                        else
                            tmpDataModel.BtsbOutlayYear = DefYear;
                        tmpDataModel.BtsbOutlayCode = Request[this.ddloulOutlayCode.ClientID].ToString();
                        tmpDataModel.BtsbMoney = ConverMoney(tmpDI["EtsbMoney"].ToString());
                        tmpDataModel.BtsbMoney1 = ConverMoney(tmpDI["EtsbMoney1"].ToString());
                        tmpDataModel.BtsbContractMoney = ConverMoney(tmpDI["EtsbContractMoney"].ToString());
                        tmpDataModel.Binspect = tmpDI["Einspect"].ToString();
                        tmpDataModel.BtsbHostName = tmpDI["EtsbHostName"].ToString();
                        tmpDataModel.BtsbContractDTime = string.IsNullOrEmpty(tmpDI["tsbContractDTime"].ToString()) ? DateTime.Now : ConvertoAD(tmpDI["tsbContractDTime"].ToString());
                        tmpDataModel.BtsbPlanCode = tmpDI["tsbPlanCode"].ToString();
                        tmpDataModel.BtsbAccKind = tmpDataModel.AtsbAccKind;
                        tmpDataModel.BtsbBgtSourceCode = tmpDataModel.AtsbBgtSourceCode;
                        tmpDataModel.BtsbBgtDepCode = tmpDataModel.AtsbBgtDepCode;
                        tmpDataModel.BtsbBizCode = tmpDataModel.AtsbBizCode;
                        this.tmpLS_approvedModify01DTO.Add(tmpDataModel);
                        #endregion
                    }
                    // The decided total in txtDtsbMoney is recalculated from all shown lines and
                    // the grid is rebound. The picker result is then cleared so the next click
                    // does not reuse it.
                    var data = tmpLS_approvedModify01DTO.Where(x => x.BtsbDecideSeq != 0);
                    (FormView1.FindControl("txtDtsbMoney") as TextBox).Text = String.Format("{0:N0}", data.Sum(x => ConverMoney(x.BtsbMoney)));
                    GridView1.DataSource = data;
                    GridView1.DataBind();

                    txtPayeeReturnData.Text = "";
                    lblselectPayeeCount.Text = "";
                }
            }
        }


        /// <summary>
        /// 申請明細修改
        /// </summary>
        protected void btnModifyApplyDtl_Click(object sender, EventArgs e)
        {
            // Updates the line addressed by the selected apply item, the form's decide number and
            // the sequence in txttsbDecideSeq. The same amount, date and outlay checks as for
            // adding run first.
            Dictionary<string, string> tmpDI = new Dictionary<string, string>();
            Panel2.GetControlsValue(tmpDI);

            Dictionary<string, string> tmpDIM = new Dictionary<string, string>();
            FormView1.GetControlsValue(tmpDIM);

            if (string.IsNullOrWhiteSpace(tmpDI["EtsbMoney"].ToString()))
            {
                JavaScriptExt.Alert("請輸入核定金額。");
            }
            else if (string.IsNullOrWhiteSpace(tmpDI["tsbContractDTime"].ToString()))
            {
                JavaScriptExt.Alert("請輸入簽約日期。");
            }
            else
            {
                var tmpedoulOutlayCode = Request["ddloulOutlayCode"].ToString();
                if (tmpedoulOutlayCode.IndexOf("0251") > -1)
                {
                    #region 0251
                    if (string.IsNullOrWhiteSpace(tmpDI["EtsbHostName"].ToString()))
                    {
                        JavaScriptExt.Alert("請輸入主持人。");
                        return;
                    }
                    if (string.IsNullOrWhiteSpace(tmpDI["EtsbContractMoney"].ToString()))
                    {
                        JavaScriptExt.Alert("請輸入簽約金額。");
                        return;
                    }
                    if (tmpDI["EtsbMoney"].ToInt() > tmpDI["EtsbContractMoney"].ToInt())
                    {
                        JavaScriptExt.Alert("核定金額不可小於簽約金額");
                        return;
                    }
                    #endregion
                }
                string[] tmpList = { "281", "286", "287", "288", "28A" };
                foreach (var tmpinfo in tmpList)
                {
                    if (tmpinfo.Contains(tmpedoulOutlayCode))
                    {
                        if (string.IsNullOrWhiteSpace(tmpDI["EtsbHostName"].ToString()))
                        {
                            JavaScriptExt.Alert("請輸入主持人。");
                            return;
                        }
                        if (string.IsNullOrWhiteSpace(tmpDI["EtsbContractMoney"].ToString()))
                        {
                            JavaScriptExt.Alert("請輸入簽約金額。");
                            return;
                        }
                        if (tmpDI["EtsbMoney"].ToInt() > tmpDI["EtsbContractMoney"].ToInt())
                        {
                            JavaScriptExt.Alert("核定金額不可小於簽約金額");
                            return;
                        }
                    }
                }

                if (string.IsNullOrEmpty(Request[this.ddloulOutlayCode.ClientID]))
                {
                    JavaScriptExt.Alert("請確認用途別是否可選取");
                }
                else
                {
                    #region 參考可用的變數
                    // All five keys must match, so a line is found only when its sequence has been
                    // put into txttsbDecideSeq before the postback.
                    approvedModify01DTO tmptonowApplyInfo = tmpLS_approvedModify01DTO.Where(x => x.AtsbYear == DefYear & x.AtsbApplyNo == ConverInt(tmpDIM["tsbApplyNo"].ToString()) & x.AtsbApplySeq == ConverInt(ddlApplyDtlData.SelectedValue) & x.BtsbDecideNo == ConverInt(tmpDIM["tsbDecideNo"].ToString()) & x.BtsbDecideSeq == ConverInt(tmpDI["tsbDecideSeq"].ToString())).FirstOrDefault();
                    if (tmptonowApplyInfo == null)
                    {
                        JavaScriptExt.Alert("尚未選擇要修改的項目");
                    }
                    else
                    {
                        #endregion
                        // Payee sources are tried in order: the first row of the picker data, then
                        // the typed boxes, then no payee. No payee is accepted only for 一般 outlay
                        // codes.
                        var tmp_tsbPayeeT = JsonConvert.DeserializeObject<DataTable>(txtPayeeReturnData.Text);
                        if ((tmp_tsbPayeeT == null ? 0 : tmp_tsbPayeeT.Rows.Count) > 0)
                        {
                            tmptonowApplyInfo.BtsbPayeeNo = tmp_tsbPayeeT.Rows[0]["No"].ToString();
                            tmptonowApplyInfo.BtsbPayeeKind = tmp_tsbPayeeT.Rows[0]["PayeeKind"].ToString();
                            tmptonowApplyInfo.BtsbPayeeName = tmp_tsbPayeeT.Rows[0]["Name"].ToString();
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(tmpDI["EtsbPayeeName"]) && !string.IsNullOrEmpty(tmpDI["EtsbPayeeNo"]))
                            {
                                tmptonowApplyInfo.BtsbPayeeNo = tmpDI["EtsbPayeeNo"].ToString();
                                tmptonowApplyInfo.BtsbPayeeKind = tmpDI["EtsbPayeeKind"].ToString();
                                tmptonowApplyInfo.BtsbPayeeName = tmpDI["EtsbPayeeName"].ToString();
                            }
                            else
                            {
                                if (fun01.check_OutlayCodeKind(Request[this.ddloulOutlayCode.ClientID].ToString()).Equals(OutlayCodeKindEnum.一般))
                                {
                                    tmptonowApplyInfo.BtsbPayeeNo = "";
                                    tmptonowApplyInfo.BtsbPayeeKind = "";
                                    tmptonowApplyInfo.BtsbPayeeName = "";

                                }
                                else
                                {
                                    JavaScriptExt.Alert("非一般類別受款人不得為空值");
                                    return;
                                }
                            }
                        }

                        // The row object is changed in place. The list itself stays in ViewState,
                        // so the change is saved with the page state.
                        tmptonowApplyInfo.BtsbOutlayCode = Request[this.ddloulOutlayCode.ClientID].ToString();
                        tmptonowApplyInfo.BtsbMoney = ConverMoney(tmpDI["EtsbMoney"].ToString());
                        tmptonowApplyInfo.BtsbMoney1 = ConverMoney(tmpDI["EtsbMoney1"].ToString());
                        tmptonowApplyInfo.BtsbPlanCode = tmpDI["tsbPlanCode"].ToString();
                        // The business code comes from the codBiz dropdown here, while adding
                        // copies it from the apply row.
                        tmptonowApplyInfo.BtsbBizCode = tmpDI["codBiz"].ToString();
                        tmptonowApplyInfo.BtsbContractMoney = ConverMoney(tmpDI["EtsbContractMoney"].ToString());
                        tmptonowApplyInfo.Binspect = tmpDI["Einspect"].ToString();
                        tmptonowApplyInfo.BtsbHostName = tmpDI["EtsbHostName"].ToString();
                        tmptonowApplyInfo.BtsbContractDTime = string.IsNullOrEmpty(tmpDI["tsbContractDTime"].ToString()) ? DateTime.Now : ConvertoAD(tmpDI["tsbContractDTime"].ToString());
                        var data = tmpLS_approvedModify01DTO.Where(x => x.BtsbDecideSeq != 0);
                        (FormView1.FindControl("txtDtsbMoney") as TextBox).Text = String.Format("{0:N0}", data.Sum(x => ConverMoney(x.BtsbMoney)));
                        GridView1.DataSource = data;
                        GridView1.DataBind();
                        txtPayeeReturnData.Text = "";
                        lblselectPayeeCount.Text = "";
                    }
                }
            }
        }

        /// <summary>
        /// 申請明細刪除
        /// </summary>
        protected void btnDeleteApplyDtl_Click(object sender, EventArgs e)
        {
            // Removes the selected decide line from the ViewState list, using the same five-key
            // match as modifying.
            Dictionary<string, string> tmpDI = new Dictionary<string, string>();
            Panel2.GetControlsValue(tmpDI);

            Dictionary<string, string> tmpDIM = new Dictionary<string, string>();
            FormView1.GetControlsValue(tmpDIM);

            var tmptonowApplyInfo = tmpLS_approvedModify01DTO.Where(x => x.AtsbYear == DefYear & x.AtsbApplyNo == ConverInt(tmpDIM["tsbApplyNo"].ToString()) & x.AtsbApplySeq == ConverInt(ddlApplyDtlData.SelectedValue) & x.BtsbDecideNo == ConverInt(tmpDIM["tsbDecideNo"].ToString()) & x.BtsbDecideSeq == ConverInt(tmpDI["tsbDecideSeq"].ToString())).FirstOrDefault();
            if (tmptonowApplyInfo == null)
            {
                JavaScriptExt.Alert("尚未選擇要修改的項目");
            }
            else
            {
                // The row is removed, its decide fields are cleared with BtsbDecideSeq set to 0,
                // and it is appended again. Its apply data therefore stays available for lookups,
                // while the grid and the save skip it.
                this.tmpLS_approvedModify01DTO.Remove(tmptonowApplyInfo);
                if (tmptonowApplyInfo != null)
                {
                    tmptonowApplyInfo.BtsbAccKind = null;
                    tmptonowApplyInfo.BtsbApplyNo = 0;
                    tmptonowApplyInfo.BtsbApplySeq = 0;
                    tmptonowApplyInfo.BtsbBgtDepCode = null;
                    tmptonowApplyInfo.BtsbBgtKind = null;
                    tmptonowApplyInfo.BtsbBgtMonth = null;
                    tmptonowApplyInfo.BtsbBgtSourceCode = null;
                    tmptonowApplyInfo.BtsbBgtYear = null;
                    tmptonowApplyInfo.BtsbBizCode = null;
                    tmptonowApplyInfo.BtsbContractDTime = null;
                    tmptonowApplyInfo.BtsbDecideNo = 0;
                    tmptonowApplyInfo.BtsbDecideSeq = 0;
                    tmptonowApplyInfo.BtsbHostName = null;
                    tmptonowApplyInfo.BtsbMemo = null;
                    tmptonowApplyInfo.BtsbMoney = null;
                    tmptonowApplyInfo.BtsbMoney1 = null;
                    tmptonowApplyInfo.BtsbOutlayCode = null;
                    tmptonowApplyInfo.BtsbOutlayYear = null;
                    tmptonowApplyInfo.BtsbPayeeKind = null;
                    tmptonowApplyInfo.BtsbPayeeName = null;
                    tmptonowApplyInfo.BtsbPayeeNo = null;
                    tmptonowApplyInfo.BtsbPlanCode = null;
                    tmptonowApplyInfo.BtsbYear = 0;
                    tmptonowApplyInfo.BtsbCaseKind = null;
                    this.tmpLS_approvedModify01DTO.Add(tmptonowApplyInfo);
                }
                // The total and the grid are refreshed from the remaining lines.
                var data = tmpLS_approvedModify01DTO.Where(x => x.BtsbDecideSeq != 0);
                (FormView1.FindControl("txtDtsbMoney") as TextBox).Text = String.Format("{0:N0}", data.Sum(x => ConverMoney(x.BtsbMoney)));
                GridView1.DataSource = data;
                GridView1.DataBind();
            }
        }
        #endregion
   #region 用途別
        /// <summary>
        /// Turns an outlay code into "code name" using the cached list for the selected year:
        /// DefYear, or the first row's AtsbOutlayYear under carry-over. An unknown code is returned
        /// unchanged. An empty code raises an alert and returns an empty string.
        /// </summary>
        public string OutlayFormat(string tsbOutlayCode)
        {
            if (tsbOutlayCode.Equals(""))
            {
                JavaScriptExt.Alert("用途別代碼空值");
                return "";
            }
            else
            {
                // The cached list is read from ViewState because the field is empty on postbacks.
                // When the entry is missing, the list is loaded and cached again.
                _codOutlayCode = ViewState["outLayCode"] as List<codOutlayCodeDTO>;
                if (_codOutlayCode == null)
                {
                    _codOutlayCode = _codOutlayCodeService.SelectAllData().ToList<codOutlayCodeDTO>();
                    ViewState["outLayCode"] = _codOutlayCode;
                }
                int? tmpSelectYear = DefYear;
                if ((CarryOver ?? "0") == "1" | (CarryOver ?? "0") == "2")
                {
                    if (tmpLS_approvedModify01DTO.Count > 0)
                    {
                        var tmpinfo = tmpLS_approvedModify01DTO.FirstOrDefault();
                        if (tmpinfo != null)
                        {
                            tmpSelectYear = tmpinfo.AtsbOutlayYear;
                        }
                    }
                }
                var tmpOutlayCode = _codOutlayCode.Where(x => x.codCodeVer == tmpSelectYear && x.oulOutlayCode == tsbOutlayCode).FirstOrDefault();
                return tmpOutlayCode == null ? tsbOutlayCode : tsbOutlayCode + " " + tmpOutlayCode.oulOutlayName;
            }
        }

        #endregion

        /// <summary>
        /// 代號轉換(轉文字)
        /// </summary>
        /// <param name="tmpValue">代號</param>
        /// <param name="tmpddlName">DropdownListID</param>
        /// <returns>文字說明</returns>
        public string CodeFormat(string tmpValue, string tmpddlName = null)
        {
            // Returns the code itself when no dropdown ID is given. Otherwise it returns the
            // matching item text from that dropdown on the form, with square brackets removed, so
            // "[P1] Alpha" becomes "P1 Alpha". An empty code raises an alert and returns an empty
            // string.
            if (tmpValue.Equals(""))
            {
                JavaScriptExt.Alert("代碼空值");
                return "";
            }
            else
            {
                if (string.IsNullOrEmpty(tmpddlName))
                    return tmpValue;
                else
                {
                    DropDownList tmpDDL = form1.FindControl(tmpddlName) as DropDownList;
                    return tmpDDL.Items.FindByValue(tmpValue).Text.Replace("]", "").Replace("[", "");
                }
            }
        }
        #region Func
        /// <summary>
        /// 轉Int
        /// </summary>
        /// <param name="tmpObj">物件</param>
        /// <returns></returns>
        public int ConverInt(object tmpObj)
        {
            // All integer conversions on this page go through StrFun.atoi via this wrapper.
            return StrFun.atoi(tmpObj);
        }
        /// <summary>
        /// 轉Decimal
        /// </summary>
        /// <param name="tmpObj">物件</param>
        /// <returns></returns>
        public decimal ConverMoney(object tmpObj)
        {
            // Money conversion for form text and nullable amounts goes through DBConver.ToDecimal.
            return DBConver.ToDecimal(tmpObj);
        }
        /// <summary>
        /// 丟到明細表前的重新定義
        /// </summary>
        /// <param name="tmpNewAddData"></param>
        /// <param name="tmpDefaultData"></param>
        /// <returns></returns>
        public approvedModify01DTO setDefaultData(ref approvedModify01DTO tmpNewAddData, approvedModify01DTO tmpDefaultData)
        {
            #region tmpDefaultData 提案明細檔
            // Copies the apply (A-side) fields from the matched apply row into the new line; the
            // caller fills the decide (B-side) fields. The same object is changed and returned.
            tmpNewAddData.AtsbYear = tmpDefaultData.AtsbYear;
            tmpNewAddData.AtsbApplyNo = tmpDefaultData.AtsbApplyNo;
            tmpNewAddData.AtsbApplySeq = tmpDefaultData.AtsbApplySeq;
            tmpNewAddData.AtsbBgtYear = tmpDefaultData.AtsbBgtYear;
            tmpNewAddData.AtsbBgtMonth = tmpDefaultData.AtsbBgtMonth;
            tmpNewAddData.AtsbOutlayYear = tmpDefaultData.AtsbOutlayYear;
            tmpNewAddData.AtsbOutlayCode = tmpDefaultData.AtsbOutlayCode;
            tmpNewAddData.AtsbBgtSourceCode = tmpDefaultData.AtsbBgtSourceCode;
            tmpNewAddData.AtsbAccKind = tmpDefaultData.AtsbAccKind;
            tmpNewAddData.AtsbBizCode = tmpDefaultData.AtsbBizCode;
            tmpNewAddData.AtsbMoney = tmpDefaultData.AtsbMoney; // 申請金額
            tmpNewAddData.AtsbMemo = tmpDefaultData.AtsbMemo; //審查意見：移送會簽檔
            tmpNewAddData.AtsbPlanCode = tmpDefaultData.AtsbPlanCode;
            tmpNewAddData.AtsbDecideFlag = tmpDefaultData.AtsbDecideFlag;
            tmpNewAddData.AtsbBgtDepCode = tmpDefaultData.AtsbBgtDepCode; //編列單位
            #endregion
            return tmpNewAddData;
        }

        /// <summary>        
        /// 轉成西元
        /// </summary>
        /// <param name="tmpDateString">日期字串</param>
        /// <returns>轉換成datetime?，無效日期將會轉成目前時間</returns>
        public DateTime? ConvertoAD(string tmpDateString)
        {
            DateTime tmpdate;
            // Parsing is left to IsValidDate. Any string it rejects becomes the current time
            // rather than an error.
            if (tmpDateString.IsValidDate(out tmpdate))
                return tmpdate;
            else
                return DateTime.Now;
        }
        #endregion
        #region interface
        /// <summary>
        /// 取得儲存格資料
        /// </summary>
        /// <returns></returns>
        public tsbDecideDTO GetData(tsbDecideDTO tmptsbDecide = null)
        {
            // Builds the decide master from form values. Without an argument, a new object gets
            // creator fields from the session and pass flag "0". With an argument, that object is
            // updated in place and stamped with modify time and user, keeping its stored creation
            // data.
            Dictionary<string, string> tmpDI = new Dictionary<string, string>();
            Panel2.GetControlsValue(tmpDI);

            Dictionary<string, string> tmpDIM = new Dictionary<string, string>();
            FormView1.GetControlsValue(tmpDIM);
            if (tmptsbDecide == null)
            {
                tsbDecideDTO tmpInfo = new tsbDecideDTO();
                tmpInfo.tsbYear = DefYear;
                tmpInfo.tsbApplyNo = ConverInt(tmpDIM["tsbApplyNo"]);
                tmpInfo.tsbDecideNo = ConverInt(tmpDIM["tsbDecideNo"].ToString());
                tmpInfo.tsbDecideDate = StringExt.GetDateTimeNullable(FormView1.GetControlValue("txttsbDecideDate", EnumExt.ControlValueType.文字方塊));
                tmpInfo.tsbMarkUnitNo = Session["default_UnitNo"].ToString();
                tmpInfo.tsbMarkUserNo = Session["default_UserName"].ToString();
                tmpInfo.tsbWorkUnitNo = tmpDIM["tsbWorkUnitNo"].ToString();
                tmpInfo.tsbWorkUserNo = tmpDIM["BtsbWorkUserNo"].ToString();
                tmpInfo.tsbMoney = ConverMoney(tmpDIM["DtsbMoney"].ToString());
                tmpInfo.tsbMemo = tmpDIM["DtsbMemo"].ToString();
                // The creation time is kept when already present; otherwise it is set to the
                // current time.
                tmpInfo.tsbCreateDTime = string.IsNullOrEmpty(tmpInfo.tsbCreateDTime.ToString()) ? DateTime.Now : tmpInfo.tsbCreateDTime;
                tmpInfo.tsbCreateUser = Session["default_UserName"].ToString();
                tmpInfo.tsbPassFlag = "0";
                tmpInfo.tsbDecideFlag = tmpDIM["tsbDecideFlag"].ToString();
                return tmpInfo;
            }
            else
            {
                tmptsbDecide.tsbYear = DefYear;
                tmptsbDecide.tsbApplyNo = ConverInt(tmpDIM["tsbApplyNo"]);
                tmptsbDecide.tsbDecideNo = ConverInt(tmpDIM["tsbDecideNo"].ToString());
                tmptsbDecide.tsbDecideDate = StringExt.GetDateTimeNullable(FormView1.GetControlValue("txttsbDecideDate", EnumExt.ControlValueType.文字方塊));
                tmptsbDecide.tsbWorkUnitNo = tmpDIM["tsbWorkUnitNo"].ToString();
                tmptsbDecide.tsbWorkUserNo = tmpDIM["BtsbWorkUserNo"].ToString();
                tmptsbDecide.tsbMoney = ConverMoney(tmpDIM["DtsbMoney"].ToString());
                tmptsbDecide.tsbMemo = tmpDIM["DtsbMemo"].ToString();
                tmptsbDecide.tsbModifyDTime = DateTime.Now;
                tmptsbDecide.tsbModifyUser = Session["default_UserName"].ToString();
                tmptsbDecide.tsbDecideFlag = tmpDIM["tsbDecideFlag"].ToString();

                return tmptsbDecide;
            }
        }
        #endregion

        protected void btnPayClear_Click(object sender, EventArgs e)
        {
            // Clears the typed payee and the picker result, so the next detail line has no payee
            // until one is chosen.
            this.txtEtsbPayeeName.Text = "";
            this.txtEtsbPayeeNo.Text = "";
            this.lblselectPayeeCount.Text = "";
            this.txtPayeeReturnData.Text = "";
            this.txtEtsbPayeeKind.Text = "";
        }
    }
}
