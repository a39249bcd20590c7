// The start, as Delphi's project file held it: the data module and the form, created into their
// unit variables; the form runs as the main form.
using static Borland.Vcl.Units.Forms;

namespace GesamtupdateJanuar_2007
{
  public static class Program
  {
    public static void Main()
    {
      Application.CreateForm(out ID_Berechnung.Units.ID_Berechnung.IdBerechnung);
      Application.CreateForm(out Units.GesamtupdateJanuar_2007.FGesamtupdateJanuar2007);
      Application.Run();
    }
  }
}
