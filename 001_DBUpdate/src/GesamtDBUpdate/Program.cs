// The start, as Delphi's project file held it: the form, created into the unit variable, runs as
// the main form.
using static Borland.Vcl.Units.Forms;

namespace GesamtDBUpdate
{
  public static class Program
  {
    public static void Main()
    {
      Application.CreateForm(out Units.GesamtDBUpdate.FGesamtupdate);
      Application.Run();
    }
  }
}
