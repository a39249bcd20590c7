// The start, as Delphi's project file held it: the form, created into the unit variable, runs as
// the main form.
using static Borland.Vcl.Units.Forms;

namespace UpdateNovember
{
  public static class Program
  {
    public static void Main()
    {
      Application.CreateForm(out Units.UpdateNovember.FUpdateNovember);
      Application.Run();
    }
  }
}
