<%@ Page Language="C#" Src="mainpage1.aspx.cs" Inherits="Default0" %>
<%@ Register Assembly="stubs" Namespace="DevExpress.Web.ASPxEditors" TagPrefix="dxe" %>
<%@ Register Assembly="stubs" Namespace="DevExpress.Web.ASPxPanel" TagPrefix="dxp" %>
<%@ Register Assembly="stubs" Namespace="DevExpress.Web.ASPxRoundPanel" TagPrefix="dxrp" %>
<%@ Register Assembly="stubs" Namespace="DevExpress.Web.ASPxSplitter" TagPrefix="dxsp" %>
<%@ Register Assembly="stubs" Namespace="DevExpress.Web.ASPxGridView" TagPrefix="dxwgv" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <meta charset="utf-8" />
  <title>主畫面</title>
  <script type="text/javascript">
    //公告於另一視窗開啟公告統一表單
    function BoardPopUpWin(url) { window.open(url, 'Board', 'width=640,height=480,scrollbars=yes,resizable=yes'); }
  </script>
</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<dxsp:ASPxSplitter ID="ASPxSplitter1" runat="server">
  <dxrp:ASPxRoundPanel ID="ASPxRoundPanel1" runat="server">
    <dxe:ASPxLabel ID="ASPxLabel1" runat="server" Text="公告欄" Font-Bold="true" />
    <asp:UpdatePanel ID="UpdatePanel3" runat="server"><ContentTemplate>
      <dxp:ASPxPanel ID="ASPxPanel1" runat="server">
        <dxe:ASPxComboBox ID="cbBoard1" runat="server" AutoPostBack="true">
          <Items><asp:ListItem Text="總公司公告" /><asp:ListItem Text="門市公告" /></Items>
        </dxe:ASPxComboBox>
        <dxp:ASPxPanel ID="plBoard1" runat="server" />
      </dxp:ASPxPanel>
    </ContentTemplate></asp:UpdatePanel>
  </dxrp:ASPxRoundPanel>
  <dxrp:ASPxRoundPanel ID="ASPxRoundPanel2" runat="server">
    <dxe:ASPxLabel ID="ASPxLabel2" runat="server" Text="今日製貨、送貨進貨及銷售" Font-Bold="true" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
      <dxp:ASPxPanel ID="ASPxPanel2" runat="server">
        <dxp:ASPxPanel ID="ASPxPanel4" runat="server">
          <dxe:ASPxComboBox ID="cbQRY" runat="server" DataSourceID="edsPOS_storedat" TextFormatString="{0};{1};{2}"
              AppendDataBoundItems="true" AutoPostBack="true" OnSelectedIndexChanged="cbQRY_SelectedIndexChanged">
            <Columns><dxe:ListBoxColumn FieldName="NO_STORE" /><dxe:ListBoxColumn FieldName="NM_STORE" /><dxe:ListBoxColumn FieldName="TYPE_STORE" /></Columns>
            <Items><asp:ListItem Text="" /></Items>
          </dxe:ASPxComboBox>
          <dxe:ASPxButton ID="btnQRY" runat="server" Text="查詢" OnClick="btnQRY_Click" />
        </dxp:ASPxPanel>
        <dxe:ASPxLabel ID="ASPxLabel6" runat="server" />
        <dxwgv:ASPxGridView ID="gvQRY1" runat="server" DataSourceID="sdsQRY1" Caption="製貨" OnHtmlDataCellPrepared="gvQRY1_HtmlDataCellPrepared">
          <Columns>
            <dxwgv:GridViewDataColumn FieldName="sno" Caption="序號"><DataItemTemplate><dxe:ASPxLabel ID="snoQRY1" runat="server" /></DataItemTemplate></dxwgv:GridViewDataColumn>
            <dxwgv:GridViewDataColumn FieldName="FA2" Caption="品名" />
            <dxwgv:GridViewDataColumn FieldName="qty" Caption="數量" />
          </Columns>
        </dxwgv:ASPxGridView>
        <dxwgv:ASPxGridView ID="gvQRY2" runat="server" DataSourceID="sdsQRY2" Caption="送貨進貨" OnHtmlDataCellPrepared="gvQRY2_HtmlDataCellPrepared">
          <Columns>
            <dxwgv:GridViewDataColumn FieldName="sno" Caption="序號"><DataItemTemplate><dxe:ASPxLabel ID="snoQRY2" runat="server" /></DataItemTemplate></dxwgv:GridViewDataColumn>
            <dxwgv:GridViewDataColumn FieldName="FA2" Caption="品名" />
            <dxwgv:GridViewDataColumn FieldName="qty" Caption="數量" />
          </Columns>
        </dxwgv:ASPxGridView>
        <dxwgv:ASPxGridView ID="gvQRY3" runat="server" DataSourceID="sdsQRY3" Caption="銷售" OnHeaderFilterFillItems="gvQRY3_HeaderFilterFillItems">
          <Columns>
            <dxwgv:GridViewDataColumn FieldName="pay" Caption="條碼" Settings-AllowHeaderFilter="true" />
            <dxwgv:GridViewDataColumn FieldName="FA2" Caption="品名" />
            <dxwgv:GridViewDataColumn FieldName="qty" Caption="數量" />
            <dxwgv:GridViewDataColumn FieldName="amt" Caption="金額" />
          </Columns>
        </dxwgv:ASPxGridView>
      </dxp:ASPxPanel>
    </ContentTemplate></asp:UpdatePanel>
  </dxrp:ASPxRoundPanel>
  <dxrp:ASPxRoundPanel ID="ASPxRoundPanel3" runat="server" HeaderText="系統維護">
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate>
      <dxp:ASPxPanel ID="ASPxPanel3" runat="server">
        <dxe:ASPxButton ID="btnREPAIR" runat="server" Text="重設OLAP狀態" />
        <asp:Image ID="Image8" runat="server" AlternateText="OLAP" />
      </dxp:ASPxPanel>
    </ContentTemplate></asp:UpdatePanel>
  </dxrp:ASPxRoundPanel>
</dxsp:ASPxSplitter>
<asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:POS %>" ProviderName="<%$ ConnectionStrings:POS.ProviderName %>">
  <SelectParameters></SelectParameters>
</asp:SqlDataSource>
<asp:EntityDataSource ID="edsPOS_storedat" runat="server" ConnectionString="name=POS" EntitySetName="POS_storedat" />
<asp:SqlDataSource ID="sdsQRY1" runat="server" ConnectionString="<%$ ConnectionStrings:POS %>" ProviderName="<%$ ConnectionStrings:POS.ProviderName %>"
    SelectCommand="select sno,FA2,qty from dbo.makerec where comcode=@COMNO and sys_date=replace(convert(varchar, getdate(), 111), '/', '-') order by sno">
  <SelectParameters><asp:Parameter Name="COMNO" /></SelectParameters>
</asp:SqlDataSource>
<asp:SqlDataSource ID="sdsQRY2" runat="server" ConnectionString="<%$ ConnectionStrings:POS %>" ProviderName="<%$ ConnectionStrings:POS.ProviderName %>"
    SelectCommand="select sno,FA2,qty from dbo.shiprec where comcode=@COMNO and sys_date=replace(convert(varchar, getdate(), 111), '/', '-') order by sno">
  <SelectParameters><asp:Parameter Name="COMNO" /></SelectParameters>
</asp:SqlDataSource>
<asp:SqlDataSource ID="sdsQRY3" runat="server" ConnectionString="<%$ ConnectionStrings:POS %>" ProviderName="<%$ ConnectionStrings:POS.ProviderName %>"
    SelectCommand="select barcode pay,FA2,sum(qty) qty,sum(amt) amt from dbo.salerec where comcode=@COMNO and sys_date=replace(convert(varchar, getdate(), 111), '/', '-') group by barcode,FA2 order by barcode">
  <SelectParameters><asp:Parameter Name="COMNO" /></SelectParameters>
</asp:SqlDataSource>
<asp:SqlDataSource ID="sdsPayQRY3" runat="server" ConnectionString="<%$ ConnectionStrings:POS %>" ProviderName="<%$ ConnectionStrings:POS.ProviderName %>" />
</form>
</body>
</html>
