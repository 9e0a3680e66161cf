namespace approved.Web.Frmapproved_approved
{
    public partial class Payee
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtReturnData;
        protected global::System.Web.UI.WebControls.TextBox txtMessage;
        protected global::System.Web.UI.WebControls.Panel pnlSearch;
        protected global::System.Web.UI.WebControls.TextBox txttsbPayeeName;
        protected global::System.Web.UI.WebControls.DropDownList ddltsbPayeeRole;
        protected global::System.Web.UI.WebControls.DropDownList ddlCity;
        protected global::System.Web.UI.WebControls.DropDownList ddltsbPayeeGroupName;
        protected global::System.Web.UI.WebControls.Button btnReturnSelectData;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.WebControls.Button btnSearch2;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdfMenuID;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.WebControls.Panel divPagination;
    }
}
