// The start, as Delphi's project file held it: the form, created through its class reference into
// the unit variable, runs as the main form.
using static Borland.Vcl.Units.Forms;

namespace DBUpdate
{
  public static class Program
  {
    public static void Main()
    {
      Application.CreateForm(TFGesamtupdate.DBUpdateFactory.Instance, out Units.DBUpdate.FGesamtupdate);
      Application.Run();
    }
  }
}
