// The start, as Delphi's project file held it: the form, created into the unit variable, runs as
// the main form.
using static Borland.Vcl.Units.Forms;

namespace Gesamtupdate_November
{
  public static class Program
  {
    public static void Main()
    {
      Application.CreateForm(out Units.Gesamtupdate_November.FGesamtupdateNovember);
      Application.Run();
    }
  }
}
