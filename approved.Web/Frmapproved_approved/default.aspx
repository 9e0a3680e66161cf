<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="default.aspx.cs" Inherits="approved.Web.Frmapproved_approved.Default" %>
<script runat="server">
    // 開啟核定維護畫面 (Modify.aspx) 的網址：Keys 為案件鍵值 JSON
    // 檢視 is 刪除模式 without formStatus1=Delete, as Modify.aspx tells them apart
    protected string ModifyUrl(object pItem, PageFormStatus pStatus, bool pDelete = false)
    {
        approved.Domain.DTOs.tsbApplyDTO dto = (approved.Domain.DTOs.tsbApplyDTO)pItem;
        string keys = Newtonsoft.Json.JsonConvert.SerializeObject(new { dto.tsbYear, dto.tsbApplyNo, dto.tsbDecideNo });
        return HttpUtility.HtmlAttributeEncode("Modify.aspx?MenuID=" + Server.UrlEncode(hdfMenuID.Value) + "&FormStatus=" + (int)pStatus
            + (pDelete ? "&formStatus1=Delete" : "") + "&Keys=" + Server.UrlEncode(keys));
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>核定作業</title>
    <script src="lib/jquery.min.js"></script>
    <script src="lib/stubs/kendo-window.js"></script>
    <script src="lib/stubs/MyLibraryJs.js"></script>
    <script src="pagebar.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="lab_title" runat="server" Text="核定作業" /></h3>
        <asp:Panel ID="pnlSearch" runat="server">
            會簽編號 <asp:TextBox ID="txttsbApplyWordNum" runat="server" />
            計畫 <asp:DropDownList ID="ddltsbPlanCode" runat="server" />
            承辦人 <asp:TextBox ID="txtBtsbWorkUserNo" runat="server" />
            事由 <asp:TextBox ID="txtDtsbMemo" runat="server" /><br />
            承辦單位 <asp:DropDownList ID="ddltsbWorkUnitNo" runat="server" />
            登記月份 <asp:DropDownList ID="ddltsbMarkDate" runat="server" />
            核可 <asp:DropDownList ID="ddlDtsbPassFlag" runat="server">
                <asp:ListItem Value="" Text="....." />
                <asp:ListItem Value="1" Text="已核可" />
                <asp:ListItem Value="0" Text="未核可" />
            </asp:DropDownList>
            <asp:Button ID="btnSearch" runat="server" Text="查詢" OnClick="btnSearch_Click" />
            <asp:Button ID="btnSearch2" runat="server" Text="核可標記查詢" OnClick="btnSearch2_Click" />
            <asp:Button ID="btnSearchClear" runat="server" Text="清除" OnClick="btnSearchClear_Click" />
        </asp:Panel>
        <p><asp:Button ID="btnsetPass" runat="server" Text="核可標記存檔" OnClientClick="return setPass();" /></p>
        <input type="hidden" id="hdfMenuID" runat="server" />
        <input type="hidden" id="hdfRptMenuID" runat="server" />
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound" EmptyDataText="查無資料">
            <Columns>
                <asp:TemplateField HeaderText="選取">
                    <ItemTemplate><asp:HyperLink ID="hlkSelect" runat="server" Text="選" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="會簽編號">
                    <ItemTemplate>
                        <%# Eval("tsbApplyWordNum") %>
                        <asp:Label ID="lbltsbLastApplyWordNum" runat="server" Text='<%# "(" + Eval("tsbLastApplyWordNum") + ")" %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="tsbDecideNo" HeaderText="核定次" />
                <asp:TemplateField HeaderText="計畫">
                    <ItemTemplate><%# PlanCodeFormat(Convert.ToString(Eval("tsbPlanCode")), Convert.ToString(Eval("tsbBgtYear"))) %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="tsbTrustSubsidyName" HeaderText="案名" />
                <asp:BoundField DataField="DtsbMemo" HeaderText="核定事由" />
                <asp:TemplateField HeaderText="承辦單位">
                    <ItemTemplate><%# DepParNameFormat(Convert.ToString(Eval("BtsbWorkUnitNo") ?? Eval("tsbWorkUnitNo"))) %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="BtsbWorkUserNo" HeaderText="承辦人" />
                <asp:BoundField DataField="tsbMarkDate" HeaderText="登記日期" DataFormatString="{0:yyyy/MM/dd}" />
                <asp:BoundField DataField="tsbMoney" HeaderText="會簽金額" DataFormatString="{0:N0}" />
                <asp:BoundField DataField="DtsbMoney" HeaderText="核定金額" DataFormatString="{0:N0}" />
                <asp:BoundField DataField="tsbDecideDate" HeaderText="核定日期" DataFormatString="{0:yyyy/MM/dd}" />
                <asp:TemplateField HeaderText="核可">
                    <ItemTemplate>
                        <span class="passFlag" data-apply='<%# Eval("tsbApplyNo") %>' data-decide='<%# Eval("tsbDecideNo") %>'>
                            <asp:CheckBox ID="chkDtsbPassFlag" runat="server" Checked='<%# Convert.ToString(Eval("DtsbPassFlag")) == "1" %>' Visible='<%# (int)Eval("tsbDecideNo") != 0 %>' />
                        </span>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="核定資料">
                    <ItemTemplate>
                        <asp:PlaceHolder runat="server" Visible='<%# (int)Eval("tsbDecideNo") == 0 %>'>
                            <a class="modify" href="<%# ModifyUrl(Container.DataItem, PageFormStatus.增加模式) %>">新增</a>
                        </asp:PlaceHolder>
                        <asp:PlaceHolder runat="server" Visible='<%# (int)Eval("tsbDecideNo") != 0 %>'>
                            <a class="modify" href="<%# ModifyUrl(Container.DataItem, PageFormStatus.修改模式) %>">修改</a>
                            <a class="modify" href="<%# ModifyUrl(Container.DataItem, PageFormStatus.刪除模式) %>">檢視</a>
                            <a class="modify" href="<%# ModifyUrl(Container.DataItem, PageFormStatus.刪除模式, true) %>">刪除</a>
                        </asp:PlaceHolder>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:Panel ID="divPagination" runat="server" />
        <div id="win1"></div>
    </form>
    <script>
        // 重新載入清單 (保留查詢條件)
        function reloadList() {
            location.href = pageUrl('WIN=0');
        }
        $(function () {
            $('#win1').kendoWindow({ title: '核定資料', width: '90%', height: '85%', visible: false });
            $('a.modify').click(function () {
                MyLibraryJs.JqPluginExt.fnKendoWindowOpen(this.href, $(this).text(), '#win1');
                return false;
            });
        });
        // 核可標記存檔：勾選 / 未勾選的核定送到 ajax02.aspx
        function setPass() {
            var list = [];
            $('span.passFlag').each(function () {
                var chk = $(this).find('input[type=checkbox]');
                if (chk.length === 0 || chk.prop('disabled')) return;
                list.push({ ApplyNo: String($(this).data('apply')), DecideNo: String($(this).data('decide')), IsCheck: String(chk.prop('checked')) });
            });
            if (list.length === 0) return false;
            $.post('ajax02.aspx', { Array: JSON.stringify(list) }, function (res) {
                alert(res.msg);
                reloadList();
            }, 'json').fail(function (xhr) { alert(xhr.responseText); });
            return false;
        }
    </script>
</body>
</html>
