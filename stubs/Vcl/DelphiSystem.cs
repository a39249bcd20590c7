// Stand-in for Borland's VCL for .NET runtime: Delphi's System unit (Borland.Delphi.Units.System),
// only Pos. The class is named System as in Delphi, so this file names no .NET type.
namespace Borland.Delphi.Units
{
  public static class System
  {
    /// <summary>The 1-based position of Substr in S, 0 when it is absent.</summary>
    public static int Pos(string Substr, string S)
    {
      if (string.IsNullOrEmpty(Substr) || S == null)
        return 0;
      return S.IndexOf(Substr, global::System.StringComparison.Ordinal) + 1;
    }
  }
}
