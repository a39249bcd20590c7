// What Delphi's form file held for TFGesamtupdateJanuar2007: its components, created with the
// form and joined to one connection (the setting UpdateDB in App.config), and OnActivate joined
// to FormActivate; beside it the unit class with the form variable.
using System.Configuration;
using Borland.Vcl;

namespace GesamtupdateJanuar_2007
{
  public partial class TFGesamtupdateJanuar2007
  {
    public TADOConnection ADOConnection1;
    public TADOQuery ADOQuery1, ADOQuery2;

    protected override void InitializeComponent()
    {
      ADOConnection1 = new TADOConnection(this) { ConnectionString = ConfigurationManager.ConnectionStrings["UpdateDB"]?.ConnectionString };
      ADOQuery1 = new TADOQuery(this) { Connection = ADOConnection1 };
      ADOQuery2 = new TADOQuery(this) { Connection = ADOConnection1 };
      OnActivate = FormActivate;
    }
  }
}

namespace GesamtupdateJanuar_2007.Units
{
  public static class GesamtupdateJanuar_2007
  {
    public static TFGesamtupdateJanuar2007 FGesamtupdateJanuar2007;
  }
}
