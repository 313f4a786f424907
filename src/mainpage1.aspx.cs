/*
 * Renders a start page that lists announcements and shows three query grids for one store.
 * Page_Load, on each request, resolves the user's store from the session through mainlib.mainfunc,
 * adds one headline per announcement row to plBoard1 via rdBoard, and binds sdsQRY1–3 through
 * rdQRY. Headquarters users (store type "1") choose a store in cbQRY, whose text is split on ';'
 * into number, name and type; other users always see their own store. rdBoard's result is kept in
 * NEW_TODAY during Page_Load and read in Page_LoadComplete to show an alert. Grid handlers shift
 * "sno" values by 10 and fill the "pay" header filter from today's sales records.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Web.SessionState;
using DevExpress.Web.ASPxEditors;
using DevExpress.Web.ASPxGridView;
using DevExpress.Web.ASPxClasses;
using DevExpress.Web.ASPxPanel;
using System.Data.SqlClient;
using System.Data.Odbc;

public partial class Default0 : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
/// <summary>
/// Fields for the page's server controls; several methods still look controls up by ID with
/// FindControl&lt;T&gt; instead of reading these fields.
/// </summary>
protected DevExpress.Web.ASPxEditors.ASPxComboBox cbBoard1;

protected DevExpress.Web.ASPxPanel.ASPxPanel plBoard1;

protected DevExpress.Web.ASPxPanel.ASPxPanel ASPxPanel1;

protected System.Web.UI.UpdatePanel UpdatePanel3;

protected DevExpress.Web.ASPxEditors.ASPxLabel ASPxLabel1;

protected DevExpress.Web.ASPxRoundPanel.ASPxRoundPanel ASPxRoundPanel1;

protected DevExpress.Web.ASPxEditors.ASPxComboBox cbQRY;

protected DevExpress.Web.ASPxEditors.ASPxButton btnQRY;

protected DevExpress.Web.ASPxPanel.ASPxPanel ASPxPanel4;

protected DevExpress.Web.ASPxEditors.ASPxLabel ASPxLabel6;

protected DevExpress.Web.ASPxGridView.ASPxGridView gvQRY1;

protected DevExpress.Web.ASPxGridView.ASPxGridView gvQRY2;

protected DevExpress.Web.ASPxGridView.ASPxGridView gvQRY3;

protected DevExpress.Web.ASPxPanel.ASPxPanel ASPxPanel2;

protected System.Web.UI.UpdatePanel UpdatePanel1;

protected DevExpress.Web.ASPxEditors.ASPxLabel ASPxLabel2;

protected DevExpress.Web.ASPxRoundPanel.ASPxRoundPanel ASPxRoundPanel2;

protected DevExpress.Web.ASPxEditors.ASPxButton btnREPAIR;

protected System.Web.UI.WebControls.Image Image8;

protected DevExpress.Web.ASPxPanel.ASPxPanel ASPxPanel3;

protected System.Web.UI.UpdatePanel UpdatePanel2;

protected DevExpress.Web.ASPxRoundPanel.ASPxRoundPanel ASPxRoundPanel3;

protected DevExpress.Web.ASPxSplitter.ASPxSplitter ASPxSplitter1;

protected System.Web.UI.WebControls.SqlDataSource SqlDataSource1;

protected System.Web.UI.WebControls.EntityDataSource edsPOS_storedat;

protected System.Web.UI.WebControls.SqlDataSource sdsQRY1;

protected System.Web.UI.WebControls.SqlDataSource sdsQRY2;

protected System.Web.UI.WebControls.SqlDataSource sdsQRY3;

protected System.Web.UI.WebControls.SqlDataSource sdsPayQRY3;

/// <summary>
/// Strongly typed view of the request's profile, obtained by casting Context.Profile.
/// </summary>
protected System.Web.Profile.DefaultProfile Profile {
 get {
 return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
 }
}

/// <summary>
/// Exposes the running application object cast to ASP.global_asax.
/// </summary>
protected ASP.global_asax ApplicationInstance {
 get {
 return ((ASP.global_asax)(this.Context.ApplicationInstance));
 }
}

public T FindControl<T>(string id) where T : System.Web.UI.Control
{
    // Searches the whole page tree, starting from this.Page.
    return FindControl<T>(this.Page, id);
}
 
/// <summary>
/// Depth-first, pre-order search for the first control of type T whose ID matches id ignoring case,
/// so "cbqry" finds a control with ID "cbQRY"; returns null when nothing matches.
/// </summary>
public static T FindControl<T>(Control startingControl, string id)
    where T : Control
{
    T found = default(T);
    // A control without children ends the search at once with null.
    int controlCount = startingControl.Controls.Count;
    if (controlCount > 0)
    { 
        for (int i = 0; i < controlCount; i++)
        {
            Control activeControl = startingControl.Controls[i];
            // A control is accepted only if it is of type T and its ID matches; otherwise its
            // children are searched.
            if (activeControl is T && String.Compare(id, activeControl.ID, true) == 0)
            {
                found = startingControl.Controls[i] as T;
                if (String.Compare(id, found.ID, true) == 0)
                    break;
                else
                    found = null;
            }
            else
            {
                // found is reassigned on each child, so a null from one subtree just moves on to
                // the next sibling.
                found = FindControl<T>(activeControl, id);
                if (found != null)
                    break;
            }
        }
    }
    return found;
}

//Message.js 複寫
public void showAlert(string mesg)
{      
  // JavaScriptStringEncode escapes quotes and line breaks so the message cannot end the alert
  // string early. The key "ALERT" is shared by every call, and ASP.NET keeps only the first script
  // registered under a given type and key, so only one alert is emitted per request.
  ScriptManager.RegisterStartupScript(this, this.GetType(), "ALERT", "alert('" + HttpUtility.JavaScriptStringEncode(mesg) + "');", true);            
}

/// <summary>
/// Runs on every request, so the announcement headlines and grid bindings are rebuilt on postbacks
/// as well.
/// </summary>
protected void Page_Load(object sender, EventArgs e) 
{
  mainlib.mainfunc myfunc = new mainlib.mainfunc();
  ASPxComboBox mybCbox1 = this.FindControl<ASPxComboBox>("cbBoard1");
  ASPxComboBox myqCbox1 = this.FindControl<ASPxComboBox>("cbQRY");
  ASPxPanel paQRY = this.FindControl<ASPxPanel>("ASPxPanel4");
  // The query-string alert and combo defaults apply only on the first load; on postbacks the
  // combos keep the user's choice.
  if(!this.Page.IsPostBack)
  {
     if(myfunc.ISDBNULLT(Request.QueryString["Sel"]).Length > 0)
     {
       // "OLAP" reports a finished reset; any other non-empty Sel value is echoed back inside the
       // no-permission message.
       if(myfunc.ISDBNULLT(Request.QueryString["Sel"]).Equals("OLAP"))
       {
         showAlert("完成重設OLAP狀態！");
       }
       else
       {
         showAlert(string.Format("您無此作業權限({0})。"
                  ,Request.QueryString["Sel"] ));
       }       
     }
     // Index 0 selects the first board type; -1 leaves no store preselected in cbQRY.
     mybCbox1.SelectedIndex = 0;
     myqCbox1.SelectedIndex = -1;
  }
  
  // The user's store number, looked up from the LoginUserId session value, also decides which
  // store board rdBoard reads.
  string mySTORE_NO = myfunc.GetUserNO_STORE(myfunc.ISDBNULLT(Session["LoginUserId"]));
  //公告
  NEW_TODAY = rdBoard(mybCbox1.Text, mySTORE_NO);
  //查詢銷售資訊(??送貨進貨)            
  string mySTORE_TYPE = myfunc.GetUserTYPE_STORE(myfunc.ISDBNULLT(Session["LoginUserId"]));    
  //取得所屬門市                    
  if(mySTORE_TYPE.Equals(CONST_TYPE_STORE_HQ))
  {        
     // Limits the entity data source to stores whose NO_STORE differs from the user's headquarters
     // store number.
     edsPOS_storedat.Where = string.Format("it.NO_STORE <> '{0}'", myfunc.GetUserNO_STORE_HQ(Session["LoginUserId"].ToString()));
     myqCbox1.Visible = true;
     // The combo text is expected as "number;name;type"; the parts are picked by the
     // CONST_QRY_PART indexes and only the store number is passed on to rdQRY.
     mySTORE_NO = myqCbox1.Text;
     if(mySTORE_NO.Length > 0 )
     {
        string[] array = mySTORE_NO.Split(';');
        //讀取資訊分三部份
        string NO_STORE = array[(int)CONST_QRY_PART.NO_STORE].Trim();             
        string NM_STORE = array[(int)CONST_QRY_PART.NM_STORE].Trim();             
        string TYPE_STORE = array[(int)CONST_QRY_PART.TYPE_STORE].Trim();
        rdQRY(NO_STORE);
     }
  } else
     {
        // Non-headquarters users get a collapsed query panel and no store picker, and the grids
        // show their own store.
        paQRY.Height = 30;
        myqCbox1.Visible = false;
        rdQRY(mySTORE_NO);
     }
}

//Page load完成
protected void Page_LoadComplete(object sender, EventArgs e)
{
   // LoadComplete runs after postback event handlers, so NEW_TODAY is the value Page_Load stored
   // in this request.
   if (NEW_TODAY)
   {
     //當有當日新消息出現
      showAlert("今日有新消息發布。");
   }
}

int CONST_SUCCEED = 0;

int CONST_FAILURE = 1;

/// <summary>
/// Compared with cbBoard1.Text in rdBoard; any other board text is handled as the store board.
/// </summary>
string CONST_STORE_HQ = "總公司公告";

string CONST_STORE = "門市公告";

/// <summary>
/// User store type marking headquarters; compared with GetUserTYPE_STORE results in Page_Load and
/// gvQRY3_HeaderFilterFillItems.
/// </summary>
string CONST_TYPE_STORE_HQ = "1";

string CONST_TYPE_STORE = "2";

string CONST_L1 = "1";

string CONST_L2 = "2";

string CONST_L3 = "3";

short CONST_USED = 0;

short CONST_NOUSED = 1;

/// <summary>
/// Set from rdBoard in Page_Load: true when at least one shown announcement was created today.
/// </summary>
bool NEW_TODAY;

//公告資訊
public bool rdBoard(string BOARD_TYPE, string STORE_NO)
{
   // Selects the current announcements for the chosen board, adds one ASPxHeadline per row to
   // plBoard1 in query order, and returns true if any row's CREATE_DT falls on today.
   mainlib.mainfunc myfunc = new mainlib.mainfunc();  
   bool NEW_DT = false;
   //判斷目前是否查詢公司公告或門市公告
   if(BOARD_TYPE.Equals(CONST_STORE_HQ))
   {
      // Headquarters board: HQ_postdoc entries for all stores. Style 111 gives "yyyy/mm/dd";
      // removing the slashes yields "yyyymmdd", compared as text with BEG_DATE and END_DATE, both
      // ends inclusive. Rows are sorted by MESGLEVEL, then newest first.
      SqlDataSource1.SelectCommand = "select " +
                                     "m.UID,m.NO_STORE,d.NM_STORE,m.SUBJECT,m.DESCRIPTIONHTML,"+
                                     "m.CREATE_ID,m.CREATE_DT,m.MESGLEVEL " +                                                                          
                                     "from dbo.HQ_postdoc m left join dbo.POS_storedat d " +                                           
                                     "on d.NO_STORE=m.NO_STORE " + 
                                     "where replace(convert(varchar, getdate(), 111), '/', '')>=BEG_DATE and replace(convert(varchar, getdate(), 111), '/', '')<=END_DATE " + 
                                     "order by m.MESGLEVEL,m.CREATE_DT desc";                                     
   }else
   {
      // Store board filtered to the given store through the @NO_STORE parameter; an empty store
      // number falls through to every store's postings.
      if(STORE_NO.Length > 0)
      {
         SqlDataSource1.SelectCommand = "select " +
                                        "m.UID,m.NO_STORE,d.NM_STORE,m.SUBJECT,m.DESCRIPTIONHTML,"+
                                        "m.CREATE_ID,m.CREATE_DT,m.MESGLEVEL " +                       
                                        "from dbo.POS_postdoc m left join dbo.POS_storedat d " +    
                                        "on d.NO_STORE=m.NO_STORE " +
                                        "where m.NO_STORE = @NO_STORE and " +
                                        "replace(convert(varchar, getdate(), 111), '/', '')>=BEG_DATE and replace(convert(varchar, getdate(), 111), '/', '')<=END_DATE " +
                                        "order by m.MESGLEVEL,m.CREATE_DT desc";        
      }else
      {
         SqlDataSource1.SelectCommand = "select " +
                                        "m.UID,m.NO_STORE,d.NM_STORE,m.SUBJECT,m.DESCRIPTIONHTML,"+
                                        "m.CREATE_ID,m.CREATE_DT,m.MESGLEVEL " +                       
                                        "from dbo.POS_postdoc m left join dbo.POS_storedat d " +    
                                        "on d.NO_STORE=m.NO_STORE " +
                                        "where replace(convert(varchar, getdate(), 111), '/', '')>=BEG_DATE and replace(convert(varchar, getdate(), 111), '/', '')<=END_DATE " +
                                        "order by m.MESGLEVEL,m.CREATE_DT desc";
      }     
   }      
  
   // Parameters are cleared first so none are left from an earlier select; NO_STORE is added under
   // exactly the condition that chose the command containing @NO_STORE.
   SqlDataSource1.SelectParameters.Clear();
   if(!BOARD_TYPE.Equals(CONST_STORE_HQ) && STORE_NO.Length > 0)
   {
      SqlDataSource1.SelectParameters.Add("NO_STORE", STORE_NO);
   }
   // Select with empty arguments returns a DataView when the data source runs in DataSet mode,
   // which the cast depends on.
   System.Data.DataView myDV1 = (System.Data.DataView)SqlDataSource1.Select(DataSourceSelectArguments.Empty);
   
   string myNOSTORE = string.Empty; //post store  
   string myNMSTORE = string.Empty;
   string myNOED = string.Empty; //postdoc UID
   string mySUBJECT = string.Empty; //post Headline
   string myCONTENT = string.Empty; //post content
   string myMESGLEVEL = string.Empty; //公告等級
   string myCREATE_ID = string.Empty;
                      
   DateTime mymsgdate = System.DateTime.Now;
   string myLEVEL = string.Empty;
   int myi = 1;
   
   if(myDV1.Count > 0)
   {
      System.Data.DataTable mydt1 = new DataTable();
      
      //取得鍵值欄位
      mydt1.Columns.Add("UID", typeof(String));
      mydt1.Columns.Add("NO_STORE", typeof(String));
      mydt1.Columns.Add("NM_STORE", typeof(String));
      mydt1.Columns.Add("SUBJECT", typeof(String));    
      mydt1.Columns.Add("DESCRIPTIONHTML", typeof(String));  
      mydt1.Columns.Add("CREATE_ID", typeof(String));
      mydt1.Columns.Add("CREATE_DT", typeof(DateTime));                      
      mydt1.Columns.Add("MESGLEVEL", typeof(String));                      
     
      // ToTable builds the table from the view, so its columns are the ones returned by the
      // select.
      mydt1 = myDV1.ToTable();    
          
      foreach (DataRow mydr in mydt1.Rows)
      {
         // Each row's fields are copied into locals by column name before the headline is built.
         foreach(DataColumn dc1 in mydt1.Columns)
         {
            if(dc1.ColumnName == "UID")
            {
               myNOED = mydr[dc1].ToString();                                                                                                               
            }
            if(dc1.ColumnName == "NO_STORE")
            {
               myNOSTORE = mydr[dc1].ToString();
            }
            if(dc1.ColumnName == "NM_STORE")
            {
               myNMSTORE = mydr[dc1].ToString();
            }
            if(dc1.ColumnName == "SUBJECT")
            {
               mySUBJECT = mydr[dc1].ToString();
            }
            if(dc1.ColumnName == "DESCRIPTIONHTML")
            {
               // Missing content shows a placeholder; otherwise line breaks, tabs and every space
               // are removed, so "Shop\r\nclosed today" becomes "Shopclosedtoday".
               myCONTENT = myfunc.ISDBNULLT(mydr[dc1].ToString());
               if(myCONTENT.Length == 0) myCONTENT = "(没有内容)";
               else myCONTENT = myCONTENT.Replace("\n","").Replace(" ","").Replace("\t", "").Replace("\r","");
            }
            if(dc1.ColumnName == "CREATE_ID")
            {
               myCREATE_ID = mydr[dc1].ToString();
            }
            if(dc1.ColumnName == "CREATE_DT")
            {
               // CREATE_DT is parsed back from its string form using the current culture.
               mymsgdate = Convert.ToDateTime(mydr[dc1].ToString()); //公告發布時間
            }                        
            if(dc1.ColumnName == "MESGLEVEL")
            {
               myLEVEL = mydr[dc1].ToString();
            }                
         }        
         //判斷公告是否今日發布
         if(mymsgdate.ToShortDateString() == System.DateTime.Now.ToShortDateString())
         {
            NEW_DT = true;
         } 
        
         DevExpress.Web.ASPxHeadline.ASPxHeadline ASPxHeadline1 = new DevExpress.Web.ASPxHeadline.ASPxHeadline();
         // myi counts from 1, giving IDs Headline1, Headline2, … that are unique within the
         // request.
         ASPxHeadline1.ID = string.Format("Headline{0}", myi);
         ASPxHeadline1.HeaderText = string.Format("{0}-{1}", myNMSTORE, mySUBJECT);         
         ASPxHeadline1.Date = mymsgdate;
          //內容以ASPxHTMLEditor為編輯器，轉換成純文字(去ASPxHTMLEditor編輯符號)呈現
         ASPxHeadline1.ContentText = myCONTENT;
         //公告內容查詢，以點選Headline名稱，取得網址傳遞到公告統一表單UTL_Board.aspx，在另外開啟視窗以供查看公告訊息
         if(BOARD_TYPE.Equals(CONST_STORE_HQ))
         {
            // The link passes the announcement UID as Sel and marks the board as HQ or ST through
            // Sel2 for the client-side BoardPopUpWin function.
            ASPxHeadline1.NavigateUrl = "javascript:BoardPopUpWin('UTL_Board.aspx?Sel=" + myNOED + "&Sel2=HQ')";
         }else
         {
            ASPxHeadline1.NavigateUrl = "javascript:BoardPopUpWin('UTL_Board.aspx?Sel=" + myNOED + "&Sel2=ST')";
         }
         ASPxHeadline1.TailText = "<內詳>";
         ASPxHeadline1.BorderBottom.BorderStyle = System.Web.UI.WebControls.BorderStyle.Groove;
         ASPxHeadline1.BorderBottom.BorderWidth = 0;
         // Caps the displayed content at 70 characters.
         ASPxHeadline1.MaxLength = 70;
         // Level "H" is drawn in red; every other level, including empty, in black.
         if(myLEVEL == "H")
         {
            ASPxHeadline1.ForeColor = System.Drawing.Color.Red;
         }else
         {
            ASPxHeadline1.ForeColor = System.Drawing.Color.Black;
         }
         ASPxHeadline1.Theme = "";
         ASPxHeadline1.Visible = true;
         // Controls added here are not kept in view state, which is why Page_Load rebuilds them on
         // each request.
         this.plBoard1.Controls.Add(ASPxHeadline1);
         myi++;
      }
   }
   return(NEW_DT);
}

//查詢統計資訊
public void rdQRY(string STORE_NO)
{
   // Stamps the report time, then binds all three query sources for the same store number.
   ASPxLabel ASPxLabel6 = this.FindControl<ASPxLabel>("ASPxLabel6");
   ASPxLabel6.Text = string.Format("製表日期時間　{0}", System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));   
   rdQRY1(STORE_NO);
   rdQRY2(STORE_NO);
   rdQRY3(STORE_NO);
}

//查詢製貨資訊
public void rdQRY1(string STORE_NO)
{
   // Clearing before adding keeps COMNO as the only parameter, however many times this runs in a
   // request.
   sdsQRY1.SelectParameters.Clear();
   sdsQRY1.SelectParameters.Add("COMNO", STORE_NO);
   sdsQRY1.DataBind();
}

//查詢出貨資訊
public void rdQRY2(string STORE_NO)
{
   sdsQRY2.SelectParameters.Clear();
   sdsQRY2.SelectParameters.Add("COMNO", STORE_NO);
   sdsQRY2.DataBind();
}

//查詢銷售資訊
public void rdQRY3(string STORE_NO)
{
   sdsQRY3.SelectParameters.Clear();
   sdsQRY3.SelectParameters.Add("COMNO", STORE_NO);   
   sdsQRY3.DataBind();
}

//身份別取得查詢門市記號   
protected void cbQRY_SelectedIndexChanged(object sender, EventArgs e)
{
  // Refreshes the report time, then reloads the three grids for the store picked in cbQRY.
  ASPxLabel ASPxLabel6 = this.FindControl<ASPxLabel>("ASPxLabel6");
  ASPxLabel6.Text = string.Format("製表日期時間　{0}", System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));   
                                
  // The sender is used as the combo, so this handler is meant to be attached to cbQRY.
  ASPxComboBox myCbox = sender as ASPxComboBox;    
  string myNO_STORE = myCbox.Text;         
  if(myNO_STORE.Length > 0)
  {      
      string[] array = myNO_STORE.Split(';');
   
      //讀取資訊分三部份
      string NO_STORE = array[(int)CONST_QRY_PART.NO_STORE].Trim(); 
      // Only NO_STORE is used; the name and type parts are read but not passed on.
      string NM_STORE = array[(int)CONST_QRY_PART.NM_STORE].Trim(); 
      string TYPE_STORE = array[(int)CONST_QRY_PART.TYPE_STORE].Trim(); 

      //製貨
      sdsQRY1.SelectParameters.Clear();
      sdsQRY1.SelectParameters.Add("COMNO", NO_STORE);      
      sdsQRY1.DataBind();
      // rdQRY1 clears and sets the same COMNO parameter again before binding, so the source ends
      // with one parameter.
      rdQRY1(NO_STORE);

      //送貨進貨
      sdsQRY2.SelectParameters.Clear();
      sdsQRY2.SelectParameters.Add("COMNO", NO_STORE);      
      sdsQRY2.DataBind();
      rdQRY2(NO_STORE);

      //銷售      
      sdsQRY3.SelectParameters.Clear();
      sdsQRY3.SelectParameters.Add("COMNO", NO_STORE);      
      sdsQRY3.DataBind();
      rdQRY3(NO_STORE);      
  }         
}

   protected void gvQRY1_HtmlDataCellPrepared(object sender, ASPxGridViewTableDataCellEventArgs e)
   {
     // For each "sno" cell, the template label snoQRY1 shows the stored number minus 10.
     mainlib.mainfunc myfunc = new mainlib.mainfunc();
     ASPxGridView grid = sender as ASPxGridView;
     if (grid != null)
     {
         if (e.DataColumn.FieldName == "sno")
         {
             ASPxLabel lbl = grid.FindRowCellTemplateControl(e.VisibleIndex, e.DataColumn, "snoQRY1") as ASPxLabel;
             string tmpData = myfunc.ISDBNULLT(e.CellValue.ToString()); 
             if(tmpData.Length > 0)
             {
                 // For example, a cell value of 15 displays as "5"; an empty value is shown as
                 // empty, while non-numeric text makes Convert.ToInt32 throw.
                 tmpData = string.Format("{0}", Convert.ToInt32(tmpData) - 10);
             }    
             lbl.Text = tmpData;         
         }      
     }    
   }
   
   protected void gvQRY2_HtmlDataCellPrepared(object sender, ASPxGridViewTableDataCellEventArgs e)
   {
     // Same as gvQRY1_HtmlDataCellPrepared, but for the snoQRY2 label in the second grid.
     mainlib.mainfunc myfunc = new mainlib.mainfunc();
     ASPxGridView grid = sender as ASPxGridView;
     if (grid != null)
     {
         if (e.DataColumn.FieldName == "sno")
         {
             ASPxLabel lbl = grid.FindRowCellTemplateControl(e.VisibleIndex, e.DataColumn, "snoQRY2") as ASPxLabel;
             string tmpData = myfunc.ISDBNULLT(e.CellValue.ToString());                          
             if(tmpData.Length > 0)
             {
                 tmpData = string.Format("{0}", Convert.ToInt32(tmpData) - 10);
             }    
             lbl.Text = tmpData;   
         }      
     }     
   }
      
   //查詢鍵
   protected void btnQRY_Click(object sender, EventArgs e)
   {
     // Refreshes the report time and reloads the grids for the store currently in cbQRY; with no
     // store text, nothing is rebound.
     ASPxLabel ASPxLabel6 = this.FindControl<ASPxLabel>("ASPxLabel6");
     ASPxLabel6.Text = string.Format("製表日期時間　{0}", System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));     
            
     string mySTORE_NO = string.Empty;
     ASPxComboBox myqCbox1 = this.FindControl<ASPxComboBox>("cbQRY");          
     if(myqCbox1 != null)
     {    
        mySTORE_NO = myqCbox1.Text;                        
     }
      
     if(mySTORE_NO.Length > 0)
     {
       string[] array = mySTORE_NO.Split(';');
   
       //讀取資訊分三部份
       string NO_STORE = array[(int)CONST_QRY_PART.NO_STORE].Trim(); 
       string NM_STORE = array[(int)CONST_QRY_PART.NM_STORE].Trim(); 
       string TYPE_STORE = array[(int)CONST_QRY_PART.TYPE_STORE].Trim(); 
       
       //製貨
       sdsQRY1.SelectParameters.Clear();
       sdsQRY1.SelectParameters.Add("COMNO", NO_STORE);      
       sdsQRY1.DataBind();
       rdQRY1(NO_STORE);

       //送貨進貨
       sdsQRY2.SelectParameters.Clear();
       sdsQRY2.SelectParameters.Add("COMNO", NO_STORE);      
       sdsQRY2.DataBind();
       rdQRY2(NO_STORE);
        
       //銷售      
       sdsQRY3.SelectParameters.Clear();
       sdsQRY3.SelectParameters.Add("COMNO", NO_STORE);      
       sdsQRY3.DataBind();
       rdQRY3(NO_STORE);      
     }                      
   }
   
   protected void gvQRY3_HeaderFilterFillItems(object sender, ASPxGridViewHeaderFilterEventArgs e)
   {
     // Replaces the header filter list of the "pay" column with today's sold items for the current
     // store.
     mainlib.mainfunc myfunc = new mainlib.mainfunc();
     if (e.Column.FieldName == "pay")
     {
       string mySTORE_TYPE = myfunc.GetUserTYPE_STORE(myfunc.ISDBNULLT(Session["LoginUserId"]));    
       string mySTORE_NO = string.Empty;
       //取得所屬門市                    
       if(mySTORE_TYPE.Equals(CONST_TYPE_STORE_HQ))
       {        
          // Headquarters users use the store chosen in cbQRY; if it is empty, the query runs with
          // an empty comcode.
          ASPxComboBox myqCbox1 = this.FindControl<ASPxComboBox>("cbQRY");          
          if(myqCbox1 != null)
          {    
             mySTORE_NO = myqCbox1.Text;                        
          }
                    
          if(mySTORE_NO.Length > 0 )
          {
             string[] array = mySTORE_NO.Split(';');
             //讀取資訊分三部份
             string NO_STORE = array[(int)CONST_QRY_PART.NO_STORE].Trim(); 
             string NM_STORE = array[(int)CONST_QRY_PART.NM_STORE].Trim(); 
             string TYPE_STORE = array[(int)CONST_QRY_PART.TYPE_STORE].Trim(); 
             mySTORE_NO = NO_STORE;
          }
       } else
       {
         // Other users always filter on their own store from the session.
         mySTORE_NO = myfunc.GetUserNO_STORE(myfunc.ISDBNULLT(Session["LoginUserId"]));  
       }
       
       // Removes the default filter values and puts back only the "show all" entry.
       e.Values.Clear();
       e.AddShowAll();

       // Today's date in "yyyy-MM-dd" form is written into the SQL text, while the store goes in
       // through @comcode. Grouping yields distinct barcode and name pairs, skipping blank
       // barcodes, ordered by barcode.
       sdsPayQRY3.SelectCommand = string.Format("select barcode'plu_id',FA2'plu_name' from dbo.salerec where sys_date='{0}' and comcode=@comcode and len(RTRIM(barcode))>0 group by barcode,FA2 order by barcode", 
                                        System.DateTime.Now.ToString("yyyy-MM-dd"));
       sdsPayQRY3.SelectParameters.Clear();                   
       sdsPayQRY3.SelectParameters.Add("comcode", mySTORE_NO);
       DataView myDV = (System.Data.DataView)sdsPayQRY3.Select(DataSourceSelectArguments.Empty);
       if(myDV.Count > 0)
       {
          DataTable mydt = myDV.ToTable(); 
          
          string mypluno = string.Empty;
          string plname = string.Empty;          
          foreach (System.Data.DataRow mydr in mydt.Rows)
          {
             foreach(System.Data.DataColumn dc in mydt.Columns)
             {
               if(dc.ColumnName == "plu_id")
               {
                 mypluno = mydr[dc].ToString().Trim();
               }else if(dc.ColumnName == "plu_name")
               {
                 plname = mydr[dc].ToString().Trim();
               }
             }
             // Each item shows "barcode - name" and filters on the barcode; for example, barcode
             // "123" and name "Tea" give the text "123 - Tea" and the filter [pay]='123'.
             e.AddValue(string.Format("{0} - {1}", mypluno, plname), "", string.Format("[pay]='{0}'", mypluno));
          }
       }        
    }
  }
}
