// Stand-in for Borland's VCL for .NET runtime: string lists and the ADO data access components
// (TStrings, TStringList, TDataSet, TCustomADODataSet, TADOQuery, TADOConnection). The database
// work is handed on to FirebirdSql.Data.FirebirdClient; each statement commits on its own, as ADO
// does by default. Parameter values go to Firebird as text, as ADO hands on a string, so that
// Firebird itself converts them (and rounds text into NUMERIC columns).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using Borland.Delphi;
using Borland.Vcl.Units;
using FirebirdSql.Data.FirebirdClient;

namespace Borland.Vcl
{
  public class TStrings
  {
    private readonly List<string> FLines = new List<string>();

    internal event Action OnChange;

    internal IReadOnlyList<string> Lines => FLines;

    public void Clear()
    {
      FLines.Clear();
      OnChange?.Invoke();
    }

    public int Add(string S)
    {
      FLines.Add(S);
      OnChange?.Invoke();
      return FLines.Count - 1;
    }
  }

  public class TStringList : TStrings
  {
    public void SaveToFile(string FileName) => File.WriteAllLines(FileName, Lines);
  }

  public class TField
  {
    private readonly object FValue;

    internal TField(object Value) { FValue = Value; }

    /// <summary>The value as VCL shows it: "" for NULL, numbers in the current culture without
    /// trailing zeros, dates with DateToStr, strings as stored.</summary>
    public string Text => FValue switch
    {
      null or DBNull => "",
      string s => s,
      DateTime d => SysUtils.DateToStr(new TDateTime(d)),
      decimal or double or float => SysUtils.FloatToStr(Convert.ToDouble(FValue, CultureInfo.InvariantCulture)),
      IFormattable f => f.ToString(null, CultureInfo.CurrentCulture),
      _ => FValue.ToString(),
    };
  }

  public class TFields
  {
    private readonly object[] FValues;

    internal TFields(object[] Values) { FValues = Values; }

    public TField this[int Index] => new TField(FValues[Index]);

    public TField get_Fields(int Index) => this[Index];
  }

  public abstract class TDataSet : TComponent
  {
    private List<object[]> FRows;
    private int FFieldCount;
    private int FRecNo;
    private bool FEof;

    protected TDataSet(Component AOwner) : base(AOwner) { }

    /// <summary>Opening runs the query and reads the whole result.</summary>
    public bool Active
    {
      get => FRows != null;
      set
      {
        if (value == Active)
          return;
        FRows = null;
        if (!value)
          return;
        (FRows, FFieldCount) = OpenCursor();
        FRecNo = 0;
        FEof = FRows.Count == 0;
      }
    }

    protected abstract (List<object[]> Rows, int FieldCount) OpenCursor();

    public bool Eof => FEof;

    public int RecordCount => Rows.Count;

    /// <summary>Moves to the next record; past the last one, Eof is set and the last stays current.</summary>
    public void Next()
    {
      if (FRecNo + 1 < RecordCount)
        FRecNo++;
      else
        FEof = true;
    }

    /// <summary>The current record; on an empty result every field is NULL.</summary>
    public TFields Fields => new TFields(RecordCount == 0 ? new object[FFieldCount] : Rows[FRecNo]);

    private List<object[]> Rows => FRows ?? throw new InvalidOperationException($"{GetType().Name}: Cannot perform this operation on a closed dataset");
  }

  public class TParameter
  {
    internal TParameter(string Name) { this.Name = Name; }

    internal string Name { get; }

    public object Value { get; set; }
  }

  public class TParameters
  {
    private readonly List<TParameter> FItems = new List<TParameter>();

    internal List<TParameter> Items => FItems;

    public TParameter ParamByName(string Value) =>
      FItems.Find(p => string.Equals(p.Name, Value, StringComparison.OrdinalIgnoreCase))
      ?? throw new InvalidOperationException($"Parameter '{Value}' not found");
  }

  public class TADOConnection : TComponent
  {
    public TADOConnection(Component AOwner) : base(AOwner) { }

    /// <summary>A FirebirdClient connection string.</summary>
    public string ConnectionString { get; set; }
  }

  public abstract class TCustomADODataSet : TDataSet
  {
    private string FCommandText = "";

    protected TCustomADODataSet(Component AOwner) : base(AOwner) { }

    public TADOConnection Connection { get; set; }

    public TParameters Parameters { get; private set; } = new TParameters();

    /// <summary>Sets the statement: the dataset closes and its parameters are rebuilt from the
    /// text, where each :NAME outside quotes is one parameter, handed on as text.</summary>
    protected void SetCommandText(string Text)
    {
      Active = false;
      var parameters = new TParameters();
      var command = new StringBuilder();
      char quote = '\0';
      for (int i = 0; i < Text.Length; i++)
      {
        char c = Text[i];
        if (quote != '\0')
        {
          if (c == quote)
            quote = '\0';
        }
        else if (c == '\'' || c == '"')
          quote = c;
        else if (c == ':' && i + 1 < Text.Length && IsNameChar(Text[i + 1]))
        {
          int start = ++i;
          while (i < Text.Length && IsNameChar(Text[i]))
            i++;
          parameters.Items.Add(new TParameter(Text.Substring(start, i - start)));
          command.Append("CAST(? AS VARCHAR(8191))");
          i--;
          continue;
        }
        command.Append(c);
      }
      FCommandText = command.ToString();
      Parameters = parameters;
    }

    private static bool IsNameChar(char c) => char.IsAsciiLetterOrDigit(c) || c == '_';

    protected override (List<object[]> Rows, int FieldCount) OpenCursor()
    {
      using var connection = Open();
      using var command = NewCommand(connection);
      using var reader = command.ExecuteReader();
      var rows = new List<object[]>();
      while (reader.Read())
      {
        var row = new object[reader.FieldCount];
        reader.GetValues(row);
        rows.Add(row);
      }
      return (rows, reader.FieldCount);
    }

    protected int Execute()
    {
      using var connection = Open();
      using var command = NewCommand(connection);
      return command.ExecuteNonQuery();
    }

    private FbConnection Open()
    {
      var connection = new FbConnection(Connection.ConnectionString);
      connection.Open();
      return connection;
    }

    private FbCommand NewCommand(FbConnection Connection)
    {
      var command = new FbCommand(FCommandText, Connection);
      foreach (var parameter in Parameters.Items)
        command.Parameters.Add(new FbParameter { Value = parameter.Value ?? DBNull.Value });
      return command;
    }
  }

  public class TADOQuery : TCustomADODataSet
  {
    private readonly TStringList FSQL = new TStringList();

    public TADOQuery(Component AOwner) : base(AOwner)
    {
      FSQL.OnChange += () => SetCommandText(string.Join(Environment.NewLine, FSQL.Lines));
    }

    public TStrings SQL => FSQL;

    public int ExecSQL() => Execute();
  }
}
