// Stand-in for the DevExpress ASP.NET controls (commercial, not to be had here): only the types and
// members that mainpage1.aspx and its code use, each built on the nearest System.Web control.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Web.ASPxEditors
{
  public class ASPxLabel : Label { }

  public class ASPxButton : Button { }

  //Text 即所選項目；有 Columns 時以 TextFormatString 組出各欄位
  [ParseChildren(true)]
  public class ASPxComboBox : DropDownList
  {
    public string TextFormatString { get; set; }
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public List<ListBoxColumn> Columns { get; } = new List<ListBoxColumn>();

    protected override void PerformDataBinding(IEnumerable data)
    {
      if (Columns.Count == 0) { base.PerformDataBinding(data); return; }
      if (!AppendDataBoundItems) Items.Clear();
      foreach (object row in data)
        Items.Add(string.Format(TextFormatString, Columns.ConvertAll(c => DataBinder.Eval(row, c.FieldName)).ToArray()));
    }
  }

  public class ListBoxColumn { public string FieldName { get; set; } }
}

namespace DevExpress.Web.ASPxPanel
{
  public class ASPxPanel : Panel { }
}

namespace DevExpress.Web.ASPxRoundPanel
{
  public class ASPxRoundPanel : Panel
  {
    public string HeaderText { get { return GroupingText; } set { GroupingText = value; } }
  }
}

namespace DevExpress.Web.ASPxSplitter
{
  public class ASPxSplitter : Panel { }
}

namespace DevExpress.Web.ASPxClasses
{
  public class Border
  {
    public BorderStyle BorderStyle { get; set; }
    public Unit BorderWidth { get; set; }
  }
}

namespace DevExpress.Web.ASPxHeadline
{
  //標題連結、日期、內容(去 HTML 標記，截至 MaxLength)及結尾連結
  public class ASPxHeadline : Panel
  {
    public string HeaderText { get; set; }
    public DateTime Date { get; set; }
    public string ContentText { get; set; }
    public string NavigateUrl { get; set; }
    public string TailText { get; set; }
    public int MaxLength { get; set; }
    public string Theme { get; set; }
    public DevExpress.Web.ASPxClasses.Border BorderBottom { get; } = new DevExpress.Web.ASPxClasses.Border();

    protected override void AddAttributesToRender(HtmlTextWriter writer)
    {
      base.AddAttributesToRender(writer);
      writer.AddStyleAttribute("border-bottom", BorderBottom.BorderWidth + " " + BorderBottom.BorderStyle);
    }

    protected override void RenderContents(HtmlTextWriter writer)
    {
      string text = Regex.Replace(ContentText ?? "", "<[^>]*>", "");
      if (MaxLength > 0 && text.Length > MaxLength) text = text.Substring(0, MaxLength);
      string link = "<a href=\"" + HttpUtility.HtmlAttributeEncode(NavigateUrl) + "\" style=\"color:inherit\">";
      writer.Write("{0}{1}</a> {2:yyyy/MM/dd}<br />{3} {0}{4}</a>", link, HttpUtility.HtmlEncode(HeaderText),
                   Date, HttpUtility.HtmlEncode(text), HttpUtility.HtmlEncode(TailText));
    }
  }
}

namespace DevExpress.Web.ASPxGridView
{
  public class GridViewDataColumnSettings { public bool AllowHeaderFilter { get; set; } }

  public class GridViewDataColumn : BoundField
  {
    public string FieldName { get { return DataField; } set { DataField = value; } }
    public string Caption { get { return HeaderText; } set { HeaderText = value; } }
    public GridViewDataColumnSettings Settings { get; } = new GridViewDataColumnSettings();
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public ITemplate DataItemTemplate { get; set; }

    public override void InitializeCell(DataControlFieldCell cell, DataControlCellType cellType, DataControlRowState rowState, int rowIndex)
    {
      if (cellType == DataControlCellType.DataCell && DataItemTemplate != null) DataItemTemplate.InstantiateIn(cell);
      else base.InitializeCell(cell, cellType, rowState, rowIndex);
    }
  }

  public class ASPxGridViewTableDataCellEventArgs : EventArgs
  {
    public GridViewDataColumn DataColumn { get; set; }
    public int VisibleIndex { get; set; }
    public object CellValue { get; set; }
  }

  public class ASPxGridViewHeaderFilterEventArgs : EventArgs
  {
    public GridViewDataColumn Column { get; set; }
    //Text 為顯示文字，Value 為篩選條件
    public List<ListItem> Values { get; } = new List<ListItem>();
    public void AddShowAll() { Values.Add(new ListItem("(All)", "")); }
    /// <summary>
    /// This stub drops the value argument and stores the query as the item's Value, which Render
    /// posts back and PerformDataBinding applies as DataView.RowFilter; the DevExpress class keeps
    /// value and query as separate parts of the filter item.
    /// </summary>
    public void AddValue(string text, string value, string query) { Values.Add(new ListItem(text, query)); }
  }

  public class ASPxGridView : GridView
  {
    public event EventHandler<ASPxGridViewTableDataCellEventArgs> HtmlDataCellPrepared;
    public event EventHandler<ASPxGridViewHeaderFilterEventArgs> HeaderFilterFillItems;

    GridViewRow boundRow; //繫結中的資料列，Rows 於繫結完成後才有

    public ASPxGridView() { AutoGenerateColumns = false; }

    public Control FindRowCellTemplateControl(int visibleIndex, GridViewDataColumn column, string id)
    {
      GridViewRow row = (boundRow != null && boundRow.RowIndex == visibleIndex) ? boundRow : Rows[visibleIndex];
      return row.Cells[Columns.IndexOf(column)].FindControl(id);
    }

    protected override void OnRowDataBound(GridViewRowEventArgs e)
    {
      base.OnRowDataBound(e);
      if (e.Row.RowType != DataControlRowType.DataRow || HtmlDataCellPrepared == null) return;
      boundRow = e.Row;
      foreach (DataControlField field in Columns)
      {
        GridViewDataColumn column = field as GridViewDataColumn;
        if (column != null)
          HtmlDataCellPrepared(this, new ASPxGridViewTableDataCellEventArgs { DataColumn = column, VisibleIndex = e.Row.RowIndex,
                                                                              CellValue = DataBinder.Eval(e.Row.DataItem, column.FieldName) });
      }
    }

    //表頭篩選：所選條件存於 ViewState，繫結時套用於資料列
    protected override void RaisePostBackEvent(string eventArgument)
    {
      if (!eventArgument.StartsWith("HF$")) { base.RaisePostBackEvent(eventArgument); return; }
      Page.ClientScript.ValidateEvent(UniqueID, eventArgument);
      ViewState["HF"] = eventArgument.Substring(3);
      RequiresDataBinding = true;
    }

    protected override void PerformDataBinding(IEnumerable data)
    {
      DataView view = data as DataView;
      if (view != null) view.RowFilter = ViewState["HF"] as string;
      base.PerformDataBinding(data);
    }

    protected override void Render(HtmlTextWriter writer)
    {
      foreach (DataControlField field in Columns)
      {
        GridViewDataColumn column = field as GridViewDataColumn;
        if (HeaderRow == null || column == null || !column.Settings.AllowHeaderFilter) continue;
        ASPxGridViewHeaderFilterEventArgs e = new ASPxGridViewHeaderFilterEventArgs { Column = column };
        if (HeaderFilterFillItems != null) HeaderFilterFillItems(this, e);
        TableCell cell = HeaderRow.Cells[Columns.IndexOf(field)];
        StringBuilder html = new StringBuilder(cell.Text + " <select onchange=\"__doPostBack('" + UniqueID + "',this.value)\"><option></option>");
        foreach (ListItem value in e.Values)
        {
          Page.ClientScript.RegisterForEventValidation(UniqueID, "HF$" + value.Value);
          html.AppendFormat("<option value=\"HF${0}\">{1}</option>", HttpUtility.HtmlAttributeEncode(value.Value), HttpUtility.HtmlEncode(value.Text));
        }
        cell.Controls.Add(new LiteralControl(html + "</select>"));
      }
      base.Render(writer);
    }
  }
}
