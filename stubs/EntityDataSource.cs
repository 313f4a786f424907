// Stand-in for EntityDataSource (System.Web.Entity is not part of Mono): selects
// "select * from dbo.<EntitySetName> it where <Where>" through the named connection string's provider.
using System.Web.Configuration;

namespace System.Web.UI.WebControls
{
  public class EntityDataSource : DataSourceControl
  {
    public string ConnectionString { get; set; } //name=<連線字串名稱>
    public string EntitySetName { get; set; }
    public string Where { get; set; }

    protected override DataSourceView GetView(string viewName)
    {
      var setting = WebConfigurationManager.ConnectionStrings[ConnectionString.Substring("name=".Length)];
      // Where runs here as plain SQL, not Entity SQL.
      string sql = "select * from dbo." + EntitySetName + " it" + (string.IsNullOrEmpty(Where) ? "" : " where " + Where);
      return ((IDataSource)new SqlDataSource(setting.ProviderName, setting.ConnectionString, sql)).GetView(viewName);
    }
  }
}
