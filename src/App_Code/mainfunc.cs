/*
 * Looks up a user's store data through the POS connection string. Each public lookup passes its
 * own SQL with an @USER_ID parameter to rdUSER. rdUSER returns the first column of the first row
 * as text, or an empty string when no row matches or the value is null or DBNull.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

//門市下拉選單文字 NO_STORE;NM_STORE;TYPE_STORE 的三部份
public enum CONST_QRY_PART { NO_STORE, NM_STORE, TYPE_STORE }

namespace mainlib
{
  public class mainfunc
  {
    //null 及 DBNull 傳回空字串
    public string ISDBNULLT(object value)
    {
      return (value == null || value == DBNull.Value) ? string.Empty : value.ToString();
    }

    //使用者所屬門市
    public string GetUserNO_STORE(string USER_ID)
    {
      return rdUSER("select NO_STORE from dbo.POS_userdat where USER_ID=@USER_ID", USER_ID);
    }

    //使用者所屬門市類別 1:總公司 2:門市
    public string GetUserTYPE_STORE(string USER_ID)
    {
      return rdUSER("select d.TYPE_STORE from dbo.POS_userdat u join dbo.POS_storedat d on d.NO_STORE=u.NO_STORE where u.USER_ID=@USER_ID", USER_ID);
    }

    //使用者所屬總公司
    public string GetUserNO_STORE_HQ(string USER_ID)
    {
      // Gives the user's own store number only when that store's TYPE_STORE is '1'; a user whose
      // store has another type gets an empty string.
      return rdUSER("select d.NO_STORE from dbo.POS_userdat u join dbo.POS_storedat d on d.NO_STORE=u.NO_STORE where u.USER_ID=@USER_ID and d.TYPE_STORE='1'", USER_ID);
    }

    string rdUSER(string SQL, string USER_ID)
    {
      ConnectionStringSettings myCS = ConfigurationManager.ConnectionStrings["POS"];
      SqlDataSource mySDS = new SqlDataSource(myCS.ProviderName, myCS.ConnectionString, SQL);
      mySDS.SelectParameters.Add("USER_ID", USER_ID);
      DataView myDV = (DataView)mySDS.Select(DataSourceSelectArguments.Empty);
      return (myDV != null && myDV.Count > 0) ? ISDBNULLT(myDV[0][0]) : string.Empty;
    }
  }
}
