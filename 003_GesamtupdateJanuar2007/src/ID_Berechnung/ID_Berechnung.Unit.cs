// The unit class of ID_Berechnung with the data module variable.
namespace ID_Berechnung.Units
{
  public static class ID_Berechnung
  {
    public static TIDBerechnung IdBerechnung;
  }
}
