namespace approved.Web.Frmapproved_approved
{
    public partial class Modify
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lbltitle;
        protected global::System.Web.UI.WebControls.FormView FormView1;
        protected global::System.Web.UI.WebControls.Panel Panel2;
        protected global::System.Web.UI.WebControls.TextBox txttsbDecideSeq;
        protected global::System.Web.UI.WebControls.DropDownList ddlApplyDtlData;
        protected global::System.Web.UI.WebControls.DropDownList ddlEcodAccKindName;
        protected global::System.Web.UI.WebControls.DropDownList ddlEcodBgtOrigin;
        protected global::System.Web.UI.WebControls.DropDownList ddlEcodDepartName;
        protected global::System.Web.UI.WebControls.DropDownList ddlcodBiz;
        protected global::System.Web.UI.WebControls.DropDownList ddltsbPlanCode;
        protected global::System.Web.UI.WebControls.DropDownList ddloulOutlayCode;
        protected global::System.Web.UI.WebControls.TextBox txtEtsbPayeeName;
        protected global::System.Web.UI.WebControls.TextBox txtEtsbPayeeNo;
        protected global::System.Web.UI.WebControls.TextBox txtEtsbPayeeKind;
        protected global::System.Web.UI.WebControls.Label lblselectPayeeCount;
        protected global::System.Web.UI.WebControls.TextBox txtPayeeReturnData;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnPayee;
        protected global::System.Web.UI.WebControls.Button btnPayClear;
        protected global::System.Web.UI.WebControls.TextBox txtEtsbMoney;
        protected global::System.Web.UI.WebControls.TextBox txtEtsbMoney1;
        protected global::System.Web.UI.WebControls.TextBox txtEtsbContractMoney;
        protected global::System.Web.UI.WebControls.TextBox txttsbContractDTime;
        protected global::System.Web.UI.WebControls.TextBox txtEtsbHostName;
        protected global::System.Web.UI.WebControls.DropDownList ddlEinspect;
        protected global::System.Web.UI.WebControls.Button btnAddApplyDtl;
        protected global::System.Web.UI.WebControls.Button btnModifyApplyDtl;
        protected global::System.Web.UI.WebControls.Button btnDeleteApplyDtl;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.WebControls.Panel divPagination;
        protected global::System.Web.UI.WebControls.Panel Panel1;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnClose;
    }
}
