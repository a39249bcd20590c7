// What Delphi's form file held for TFGesamtupdate: its components, created with the form and
// joined to one connection (the setting UpdateDB in App.config), and OnActivate joined to
// FormActivate; beside it the unit class with the form variable.
using System.Configuration;
using Borland.Vcl;

namespace DBUpdate
{
  public partial class TFGesamtupdate
  {
    public TADOConnection ADOConnection1;
    public TADOQuery ADOQuery1, ADOQuery2, ADOQuery3, ADOQuery4;

    protected override void InitializeComponent()
    {
      ADOConnection1 = new TADOConnection(this) { ConnectionString = ConfigurationManager.ConnectionStrings["UpdateDB"]?.ConnectionString };
      ADOQuery1 = new TADOQuery(this) { Connection = ADOConnection1 };
      ADOQuery2 = new TADOQuery(this) { Connection = ADOConnection1 };
      ADOQuery3 = new TADOQuery(this) { Connection = ADOConnection1 };
      ADOQuery4 = new TADOQuery(this) { Connection = ADOConnection1 };
      OnActivate = FormActivate;
    }

    public partial class DBUpdateFactory
    {
      public static new TForm.FormFactory Instance;
    }
  }
}

namespace DBUpdate.Units
{
  public static class DBUpdate
  {
    public static TFGesamtupdate FGesamtupdate;
  }
}
