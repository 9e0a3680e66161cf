<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Modify.aspx.cs" Inherits="approved.Web.Frmapproved_approved.Modify" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>核定資料</title>
    <script src="lib/jquery.min.js"></script>
    <script src="lib/stubs/kendo-window.js"></script>
    <script src="lib/stubs/MyLibraryJs.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="lbltitle" runat="server" Text="核定資料新增作業" /></h3>
        <asp:FormView ID="FormView1" runat="server" OnDataBound="FormView1_DataBound">
            <ItemTemplate>
                案號 <asp:TextBox ID="txttsbApplyNo" runat="server" Text='<%# Eval("tsbApplyNo") %>' Width="60" />
                核定號 <asp:TextBox ID="txttsbDecideNo" runat="server" Text='<%# Eval("tsbDecideNo") %>' Width="40" />
                會簽編號 <asp:TextBox ID="txttsbApplyWordNum" runat="server" Text='<%# Eval("tsbApplyWordNum") %>' />
                登記日期 <asp:TextBox ID="txttsbMarkDate" runat="server" Text='<%# DBConver.ToRocDate(Eval("tsbMarkDate")) %>' Width="80" />
                預算年度 <asp:TextBox ID="txttsbBgtYear" runat="server" Text='<%# Eval("tsbBgtYear") %>' Width="40" /><br />
                案名 <asp:TextBox ID="txttsbTrustSubsidyName" runat="server" Text='<%# Eval("tsbTrustSubsidyName") %>' Width="300" />
                會簽金額 <asp:TextBox ID="txttsbMoney" runat="server" Text='<%# Eval("tsbMoney", "{0:N0}") %>' /><br />
                核定註記 <asp:DropDownList ID="ddltsbDecideFlag" runat="server">
                    <asp:ListItem Value="1" Text="下次核定" />
                    <asp:ListItem Value="0" Text="餘額釋放" />
                </asp:DropDownList>
                承辦單位 <asp:DropDownList ID="ddltsbWorkUnitNo" runat="server" />
                申請人 <asp:TextBox ID="txtBtsbWorkUserNo" runat="server" Text='<%# Eval("BtsbWorkUserNo") %>' />
                核定日期 <asp:TextBox ID="txttsbDecideDate" runat="server" Text='<%# DBConver.ToRocDate(Eval("tsbDecideDate")) %>' Width="80" />
                <asp:CheckBox ID="chbapplyplus" runat="server" Text="追加會簽金額" /><br />
                事由 <asp:TextBox ID="txtDtsbMemo" runat="server" Text='<%# Eval("DtsbMemo") %>' Width="400" />
                核定金額 <asp:TextBox ID="txtDtsbMoney" runat="server" Text='<%# Eval("DtsbMoney", "{0:N0}") %>' />
            </ItemTemplate>
        </asp:FormView>
        <asp:Panel ID="Panel2" runat="server" GroupingText="核定明細">
            申請項目 <asp:DropDownList ID="ddlApplyDtlData" runat="server" onchange="loadOutlay()" />
            用途別 <asp:DropDownList ID="ddloulOutlayCode" runat="server" />
            明細序號 <asp:TextBox ID="txttsbDecideSeq" runat="server" Width="30" /><br />
            計畫 <asp:DropDownList ID="ddltsbPlanCode" runat="server" />
            業務計畫 <asp:DropDownList ID="ddlcodBiz" runat="server" />
            收支別 <asp:DropDownList ID="ddlEcodAccKindName" runat="server" />
            來源別 <asp:DropDownList ID="ddlEcodBgtOrigin" runat="server" />
            編列單位 <asp:DropDownList ID="ddlEcodDepartName" runat="server" /><br />
            受款人編號 <asp:TextBox ID="txtEtsbPayeeNo" runat="server" Width="80" />
            名稱 <asp:TextBox ID="txtEtsbPayeeName" runat="server" />
            類別 <asp:TextBox ID="txtEtsbPayeeKind" runat="server" Width="30" />
            <input type="button" id="btnPayee" runat="server" value="選取受款人" onclick="openPayee()" />
            <asp:Button ID="btnPayClear" runat="server" Text="清除受款人" OnClick="btnPayClear_Click" />
            <asp:Label ID="lblselectPayeeCount" runat="server" />
            <asp:TextBox ID="txtPayeeReturnData" runat="server" style="display:none" /><br />
            核定金額 <asp:TextBox ID="txtEtsbMoney" runat="server" Width="90" />
            金額1 <asp:TextBox ID="txtEtsbMoney1" runat="server" Width="90" />
            簽約金額 <asp:TextBox ID="txtEtsbContractMoney" runat="server" Width="90" />
            簽約日期 <asp:TextBox ID="txttsbContractDTime" runat="server" Width="80" />
            主持人 <asp:TextBox ID="txtEtsbHostName" runat="server" />
            就地審計 <asp:DropDownList ID="ddlEinspect" runat="server">
                <asp:ListItem Value="0" Text="否" />
                <asp:ListItem Value="1" Text="是" />
            </asp:DropDownList><br />
            <asp:Button ID="btnAddApplyDtl" runat="server" Text="新增明細" OnClick="btnAddApplyDtl_Click" />
            <asp:Button ID="btnModifyApplyDtl" runat="server" Text="修改明細" OnClick="btnModifyApplyDtl_Click" />
            <asp:Button ID="btnDeleteApplyDtl" runat="server" Text="刪除明細" OnClick="btnDeleteApplyDtl_Click" />
        </asp:Panel>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowCreated="GridView1_RowCreated" EmptyDataText="尚無明細">
            <Columns>
                <asp:TemplateField HeaderText="項次" />
                <asp:TemplateField HeaderText="選取">
                    <ItemTemplate>
                        <a href="javascript:;" class="pick" data-applyseq='<%# Eval("BtsbApplySeq") %>' data-decideseq='<%# Eval("BtsbDecideSeq") %>'
                            data-outlay='<%# Eval("BtsbOutlayCode") %>' data-biz='<%# Eval("BtsbBizCode") %>'
                            data-payeeno='<%# Eval("BtsbPayeeNo") %>' data-payeename='<%# Eval("BtsbPayeeName") %>' data-payeekind='<%# Eval("BtsbPayeeKind") %>'
                            data-money='<%# Eval("BtsbMoney", "{0:0}") %>' data-money1='<%# Eval("BtsbMoney1", "{0:0}") %>' data-contractmoney='<%# Eval("BtsbContractMoney", "{0:0}") %>'
                            data-contractdate='<%# DBConver.ToRocDate(Eval("BtsbContractDTime")) %>' data-host='<%# Eval("BtsbHostName") %>' data-inspect='<%# Eval("Binspect") %>'>選</a>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="BtsbApplySeq" HeaderText="申請項目" />
                <asp:BoundField DataField="BtsbDecideSeq" HeaderText="明細序號" />
                <asp:TemplateField HeaderText="用途別">
                    <ItemTemplate><%# OutlayFormat(Convert.ToString(Eval("BtsbOutlayCode"))) %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="計畫">
                    <ItemTemplate><%# CodeFormat(Convert.ToString(Eval("BtsbPlanCode")), "ddltsbPlanCode") %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="業務計畫">
                    <ItemTemplate><%# CodeFormat(Convert.ToString(Eval("BtsbBizCode")), "ddlcodBiz") %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="BtsbPayeeName" HeaderText="受款人" />
                <asp:BoundField DataField="BtsbMoney" HeaderText="核定金額" DataFormatString="{0:N0}" />
                <asp:BoundField DataField="BtsbMoney1" HeaderText="金額1" DataFormatString="{0:N0}" />
                <asp:BoundField DataField="BtsbContractMoney" HeaderText="簽約金額" DataFormatString="{0:N0}" />
                <asp:TemplateField HeaderText="簽約日期">
                    <ItemTemplate><%# DBConver.ToRocDate(Eval("BtsbContractDTime")) %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="BtsbHostName" HeaderText="主持人" />
            </Columns>
        </asp:GridView>
        <asp:Panel ID="divPagination" runat="server" />
        <asp:Panel ID="Panel1" runat="server">
            <asp:Button ID="btnSave" runat="server" Text="存檔" OnClick="btnSave_Click" />
            <asp:Button ID="btnDelete" runat="server" Text="刪除" OnClick="btnDel_Click" OnClientClick="return confirm('確定刪除此筆核定資料？');" />
            <asp:Button ID="btnClose" runat="server" Text="關閉" OnClientClick="parent.MyLibraryJs.JqPluginExt.fnKendoWindowClose(); return false;" />
        </asp:Panel>
        <div id="win1"></div>
    </form>
    <script>
        var applyNo = '<%= Keys.tsbApplyNo %>';
        function field(id) { return $('#' + id); }
        // 依申請項目向 ajax01.aspx 取可選的用途別與代碼 (pick: 選取的明細，用它的用途別與業務計畫；計畫為案件的計畫，不可改)
        function loadOutlay(pick) {
            var seq = field('ddlApplyDtlData').val(), ddl = field('ddloulOutlayCode');
            ddl.empty();
            if (!seq) return;
            $.getJSON('ajax01.aspx', { applyNo: applyNo, seqNo: seq }, function (r) {
                $.each(r.codOutlayCodeItem || [], function (i, item) { ddl.append($('<option/>').val(item.Value).text(item.Text)); });
                ddl.val(pick ? pick.outlay : r.selectOutlayCode);
                field('ddlEcodAccKindName').val(r.tsbAccKind);
                field('ddlEcodBgtOrigin').val(r.tsbBgtSourceCode);
                field('ddlEcodDepartName').val(r.tsbBgtDepCode);
                field('ddlcodBiz').val(pick ? String(pick.biz) : r.tsbBizCode);
            });
        }
        // 選取明細：填入明細編輯欄
        $(document).on('click', 'a.pick', function () {
            var d = $(this).data();
            field('ddlApplyDtlData').val(String(d.applyseq));
            field('txttsbDecideSeq').val(d.decideseq);
            field('txtEtsbMoney').val(d.money);
            field('txtEtsbMoney1').val(d.money1);
            field('txtEtsbContractMoney').val(d.contractmoney);
            field('txttsbContractDTime').val(d.contractdate);
            field('txtEtsbHostName').val(d.host);
            field('ddlEinspect').val(String(d.inspect || '0'));
            field('txtEtsbPayeeNo').val(d.payeeno);
            field('txtEtsbPayeeName').val(d.payeename);
            field('txtEtsbPayeeKind').val(d.payeekind);
            loadOutlay(d);
        });
        // 受款人選取視窗 (Payee2.aspx)：P 本明細的受款人、P2 已選取的清單；關窗時取回選取結果
        function openPayee() {
            var p = JSON.stringify({ No: field('txtEtsbPayeeNo').val(), Name: field('txtEtsbPayeeName').val(), PayeeKind: field('txtEtsbPayeeKind').val() });
            MyLibraryJs.JqPluginExt.fnKendoWindowOpen('Payee2.aspx?F=0&P=' + encodeURIComponent(p) + '&P2=' + encodeURIComponent(field('txtPayeeReturnData').val()), '受款人選取', '#win1');
        }
        $(function () {
            $('#win1').kendoWindow({
                visible: false,
                close: function () {
                    var ret = $(this.iframe[0].contentWindow.document).find('#txtReturnData').val();
                    if (ret === undefined) return;
                    field('txtPayeeReturnData').val(ret);
                    field('lblselectPayeeCount').text(ret ? '已選取【' + JSON.parse(ret).length + '】筆受款人' : '');
                }
            });
            loadOutlay();
        });
    </script>
</body>
</html>
