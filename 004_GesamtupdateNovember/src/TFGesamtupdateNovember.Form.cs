// What Delphi's form file held for TFGesamtupdateNovember: its components, created with the form
// and joined to one connection (the setting UpdateDB in App.config), and OnActivate joined to
// FormActivate; beside it the unit class with the form variable.
using System.Configuration;
using Borland.Vcl;

namespace Gesamtupdate_November
{
  public partial class TFGesamtupdateNovember
  {
    public TADOConnection ADOConnection1;
    public TADOQuery ADOQuery1, ADOQuery2, ADOQuery3, ADOQAllgemain, ADOQall;

    protected override void InitializeComponent()
    {
      ADOConnection1 = new TADOConnection(this) { ConnectionString = ConfigurationManager.ConnectionStrings["UpdateDB"]?.ConnectionString };
      ADOQuery1 = new TADOQuery(this) { Connection = ADOConnection1 };
      ADOQuery2 = new TADOQuery(this) { Connection = ADOConnection1 };
      ADOQuery3 = new TADOQuery(this) { Connection = ADOConnection1 };
      ADOQAllgemain = new TADOQuery(this) { Connection = ADOConnection1 };
      ADOQall = new TADOQuery(this) { Connection = ADOConnection1 };
      OnActivate = FormActivate;
    }
  }
}

namespace Gesamtupdate_November.Units
{
  public static class Gesamtupdate_November
  {
    public static TFGesamtupdateNovember FGesamtupdateNovember;
  }
}
