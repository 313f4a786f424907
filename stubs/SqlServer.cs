// Stand-in for SQL Server (none can be had here): a DbProviderFactory, registered in web.config, whose
// command rewrites the few T-SQL-only pieces that the project's SQL uses and hands the rest to SQLite.
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
  public class Factory : DbProviderFactory
  {
    public static readonly Factory Instance = new Factory();
    public override DbConnection CreateConnection() { return new SqliteConnection(); }
    public override DbCommand CreateCommand() { return new Command(); }
    public override DbParameter CreateParameter() { return new SqliteParameter(); }
    public override DbDataAdapter CreateDataAdapter() { return new Adapter(); }
  }

  class Adapter : DbDataAdapter { }

  class Command : DbCommand
  {
    readonly SqliteCommand inner = new SqliteCommand();

    public override string CommandText
    {
      get { return inner.CommandText; }
      // Reading CommandText here gives the rewritten SQLite text, whereas SqlCommand returns the
      // text as set. The rewrite drops dbo. prefixes, turns getdate() into the local time now,
      // turns convert(varchar, x, 111) into a yyyy/MM/dd strftime, and turns len( into length(.
      set
      {
        string sql = Regex.Replace(value, @"\bdbo\.", "");
        sql = Regex.Replace(sql, @"getdate\(\)", "datetime('now','localtime')", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"convert\(varchar,\s*(.+?),\s*111\)", "strftime('%Y/%m/%d',$1)", RegexOptions.IgnoreCase);
        inner.CommandText = Regex.Replace(sql, @"\blen\(", "length(", RegexOptions.IgnoreCase);
      }
    }
    public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
    public override CommandType CommandType { get { return inner.CommandType; } set { inner.CommandType = value; } }
    public override UpdateRowSource UpdatedRowSource { get; set; }
    public override bool DesignTimeVisible { get; set; }
    protected override DbConnection DbConnection { get { return inner.Connection; } set { inner.Connection = (SqliteConnection)value; } }
    protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }
    protected override DbTransaction DbTransaction { get { return inner.Transaction; } set { inner.Transaction = (SqliteTransaction)value; } }
    public override void Cancel() { inner.Cancel(); }
    public override void Prepare() { inner.Prepare(); }
    protected override DbParameter CreateDbParameter() { return inner.CreateParameter(); }
    protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return inner.ExecuteReader(behavior); }
    public override int ExecuteNonQuery() { return inner.ExecuteNonQuery(); }
    public override object ExecuteScalar() { return inner.ExecuteScalar(); }
  }
}
