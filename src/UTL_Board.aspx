<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>公告</title></head>
<body>
<form id="form1" runat="server">
<%-- 公告統一表單：Sel 為公告 UID，Sel2 為 HQ(總公司公告) 或 ST(門市公告) --%>
<asp:Repeater ID="rpBoard" runat="server" DataSourceID="sdsBoard">
  <ItemTemplate>
    <h3><%# HttpUtility.HtmlEncode(Eval("NM_STORE") + "-" + Eval("SUBJECT")) %></h3>
    <p><%# Eval("CREATE_DT", "{0:yyyy/MM/dd HH:mm}") %></p>
    <div><%# Eval("DESCRIPTIONHTML") %></div>
  </ItemTemplate>
</asp:Repeater>
<asp:SqlDataSource ID="sdsBoard" runat="server" ConnectionString="<%$ ConnectionStrings:POS %>" ProviderName="<%$ ConnectionStrings:POS.ProviderName %>"
    SelectCommand="select d.NM_STORE,m.SUBJECT,m.CREATE_DT,m.DESCRIPTIONHTML from dbo.HQ_postdoc m left join dbo.POS_storedat d on d.NO_STORE=m.NO_STORE where m.UID=@Sel and @Sel2='HQ'
                   union all
                   select d.NM_STORE,m.SUBJECT,m.CREATE_DT,m.DESCRIPTIONHTML from dbo.POS_postdoc m left join dbo.POS_storedat d on d.NO_STORE=m.NO_STORE where m.UID=@Sel and @Sel2='ST'">
  <SelectParameters>
    <asp:QueryStringParameter Name="Sel" QueryStringField="Sel" />
    <asp:QueryStringParameter Name="Sel2" QueryStringField="Sel2" />
  </SelectParameters>
</asp:SqlDataSource>
</form>
</body>
</html>
