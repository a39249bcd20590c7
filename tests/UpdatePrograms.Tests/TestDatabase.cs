// A fresh database made from db/schema.sql for each test, on the Firebird server that
// db/setup.sh starts, with plain helpers to fill tables and read them back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Borland.Vcl;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Isql;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace UpdatePrograms.Tests
{
  public sealed class TestDatabase : IDisposable
  {
    public string ConnectionString { get; }

    public TestDatabase()
    {
      ConnectionString = new FbConnectionStringBuilder
      {
        DataSource = "127.0.0.1",
        Database = Path.Combine(Path.GetTempPath(), $"update-test-{Guid.NewGuid():N}.fdb"),
        UserID = "SYSDBA",
        Password = "masterkey",
        Charset = "UTF8",
      }.ToString();
      FbConnection.CreateDatabase(ConnectionString, 8192, false, true);
      var script = new FbScript(File.ReadAllText("schema.sql"));
      script.Parse();
      using var connection = new FbConnection(ConnectionString);
      connection.Open();
      var batch = new FbBatchExecution(connection);
      batch.AppendSqlStatements(script);
      batch.Execute();
    }

    /// <summary>Inserts one row; the names of the values' properties are the columns.</summary>
    public void Insert(string Table, object Values)
    {
      var properties = Values.GetType().GetProperties();
      Run($"insert into {Table} ({string.Join(",", properties.Select(p => p.Name))}) values ({string.Join(",", properties.Select(p => "@" + p.Name))})",
        properties.ToDictionary(p => p.Name, p => p.GetValue(Values)));
    }

    /// <summary>The rows of a query, each value as the provider gives it (DBNull for NULL).</summary>
    public List<object[]> Rows(string Sql)
    {
      var rows = new List<object[]>();
      Run(Sql, new Dictionary<string, object>(), command =>
      {
        using var reader = command.ExecuteReader();
        while (reader.Read())
        {
          var row = new object[reader.FieldCount];
          reader.GetValues(row);
          rows.Add(row);
        }
      });
      return rows;
    }

    public object Value(string Sql) => Rows(Sql).Single()[0];

    /// <summary>Points the form's connection at this database and raises OnActivate, as the
    /// application does when it shows the main form.</summary>
    public void Activate(TForm Form, TADOConnection Connection)
    {
      Connection.ConnectionString = ConnectionString;
      Form.OnActivate(Form);
    }

    private void Run(string Sql, Dictionary<string, object> Parameters, Action<FbCommand> Action = null)
    {
      using var connection = new FbConnection(ConnectionString);
      connection.Open();
      using var command = new FbCommand(Sql, connection);
      foreach (var parameter in Parameters)
        command.Parameters.AddWithValue("@" + parameter.Key, parameter.Value ?? DBNull.Value);
      if (Action == null)
        command.ExecuteNonQuery();
      else
        Action(command);
    }

    public void Dispose()
    {
      FbConnection.ClearAllPools();
      FbConnection.DropDatabase(ConnectionString);
    }
  }
}
