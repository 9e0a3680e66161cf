<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Payee2.aspx.cs" Inherits="approved.Web.Frmapproved_approved.Payee2" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>受款人選取</title>
    <script src="lib/jquery.min.js"></script>
    <script src="pagebar.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Panel ID="pnlSearch" runat="server">
            編號 <asp:TextBox ID="txttsbPayeeNo" runat="server" />
            名稱 <asp:TextBox ID="txttsbPayeeName" runat="server" />
            <asp:Button ID="btnSearch2" runat="server" Text="查詢" OnClick="btnSearch2_Click" /><br />
            類別 <asp:DropDownList ID="ddltsbPayeeRole" runat="server" />
            縣市 <asp:DropDownList ID="ddlCity" runat="server" />
            群組 <asp:DropDownList ID="ddltsbPayeeGroupName" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查詢" OnClick="btnSearch_Click" />
        </asp:Panel>
        <input type="hidden" id="hdfMenuID" runat="server" />
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound" EmptyDataText="查無資料">
            <Columns>
                <asp:TemplateField HeaderText="選取">
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSelect" runat="server" />
                        <asp:HiddenField ID="hdfAtsbPayeeNo" runat="server" Value='<%# Eval("AtsbPayeeNo") %>' />
                        <asp:HiddenField ID="hdfAtsbPayeeName" runat="server" Value='<%# Eval("AtsbPayeeName") %>' />
                        <asp:HiddenField ID="hdfAtsbPayeeKind" runat="server" Value='<%# Eval("AtsbPayeeKind") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="AtsbPayeeNo" HeaderText="編號" />
                <asp:BoundField DataField="AtsbPayeeName" HeaderText="名稱" />
                <asp:BoundField DataField="EtsbPayeeRoleName" HeaderText="類別" />
                <asp:BoundField DataField="GtsbCityName" HeaderText="縣市" />
                <asp:BoundField DataField="FtsbCityAreaName" HeaderText="鄉鎮市區" />
                <asp:BoundField DataField="ItsbPayeeGroupName" HeaderText="群組" />
            </Columns>
        </asp:GridView>
        <asp:Panel ID="divPagination" runat="server" />
        <p><asp:Button ID="btnGVselectAdd" runat="server" Text="加入勾選" OnClick="btnGVselectAdd_Click" /></p>
        <asp:ListBox ID="LSBPayeeItem" runat="server" SelectionMode="Multiple" Rows="8" Width="300px" /><br />
        <asp:Button ID="btnRemove" runat="server" Text="移除" OnClick="btnRemove_Click" />
        <asp:Button ID="btnClear" runat="server" Text="清除" OnClick="btnClear_Click" />
        <asp:Button ID="btnReturnSelectData" runat="server" Text="確定" OnClick="btnReturnSelectData_Click" />
        <asp:TextBox ID="txtMessage" runat="server" ReadOnly="true" BorderStyle="None" Width="300px" />
        <asp:TextBox ID="txtReturnData" runat="server" style="display:none" />
    </form>
</body>
</html>
