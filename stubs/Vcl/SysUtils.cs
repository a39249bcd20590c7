// Stand-in for Borland's VCL for .NET runtime: the SysUtils unit (Borland.Vcl.Units.SysUtils) and
// its EConvertError, with Delphi's behaviour under the current culture (decimal separator and
// short date format of LANG).
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Borland.Delphi;

namespace Borland.Vcl
{
  /// <summary>Raised when a text does not convert to a number or a date.</summary>
  public class EConvertError : Exception
  {
    public EConvertError(string Msg) : base(Msg) { }
  }
}

namespace Borland.Vcl.Units
{
  public static class SysUtils
  {
    /// <summary>Drops blanks and control characters at both ends; null gives "".</summary>
    public static string Trim(string S)
    {
      if (S == null)
        return "";
      int first = 0, last = S.Length - 1;
      while (first <= last && S[first] <= ' ')
        first++;
      while (last >= first && S[last] <= ' ')
        last--;
      return S.Substring(first, last - first + 1);
    }

    public static string IntToStr(int Value) => Value.ToString(CultureInfo.InvariantCulture);

    public static int StrToInt(string S)
    {
      if (int.TryParse(S, NumberStyles.AllowLeadingWhite | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out int value))
        return value;
      throw new EConvertError($"'{S}' is not a valid integer value");
    }

    /// <summary>Reads a number written with the current culture's decimal separator; blanks
    /// around it are allowed, thousands separators are not.</summary>
    public static double StrToFloat(string S)
    {
      if (double.TryParse(S, NumberStyles.Float, CultureInfo.CurrentCulture, out double value))
        return value;
      throw new EConvertError($"'{S}' is not a valid floating point value");
    }

    /// <summary>Delphi's general format with 15 significant digits: 1234.5 gives "1234,5" under de-DE.</summary>
    public static string FloatToStr(double Value) => Value.ToString("G15", CultureInfo.CurrentCulture);

    /// <summary>Delphi's Format for fixed-point specs %[width][.precision]f, such as "%10.2f":
    /// the number in the current culture, padded with blanks on the left to the width.</summary>
    public static string Format(string Format, object[] Args)
    {
      int arg = 0;
      return Regex.Replace(Format, @"%(\d*)(?:\.(\d+))?(.)", spec =>
      {
        if (spec.Groups[3].Value != "f" || arg >= Args.Length || Args[arg] is not (double or float or decimal or int))
          throw new EConvertError($"Format '{Format}' invalid or incompatible with argument");
        string precision = spec.Groups[2].Success ? spec.Groups[2].Value : "2";
        string text = Convert.ToDouble(Args[arg++], CultureInfo.InvariantCulture).ToString("F" + precision, CultureInfo.CurrentCulture);
        return text.PadLeft(spec.Groups[1].Length > 0 ? int.Parse(spec.Groups[1].Value, CultureInfo.InvariantCulture) : 0);
      });
    }

    /// <summary>Reads a date in the order of the current culture's short date format with its
    /// separator: day and month of one or two digits, the year of one to four (one or two digits
    /// fall within the 50 years around now); without a year, the current year is taken.</summary>
    public static TDateTime StrToDate(string S)
    {
      var format = CultureInfo.CurrentCulture.DateTimeFormat;
      string[] parts = Trim(S).Split(format.DateSeparator);
      string order = "";
      foreach (char c in format.ShortDatePattern.ToLowerInvariant())
        if ((c == 'd' || c == 'm' || c == 'y') && order.IndexOf(c) < 0)
          order += c;
      int day = 0, month = 0, year = DateTime.Today.Year;
      if ((parts.Length == 3 || parts.Length == 2) && order.Length == 3)
      {
        int n = 0;
        foreach (char c in order)
        {
          if (c == 'y' && parts.Length == 2)
            continue;
          string part = parts[n++];
          if (part.Length == 0 || part.Length > 4 || !int.TryParse(part, NumberStyles.None, CultureInfo.InvariantCulture, out int value))
            throw new EConvertError($"'{S}' is not a valid date");
          if (c == 'd') day = value;
          else if (c == 'm') month = value;
          else if (part.Length <= 2)
          {
            int centuryBase = DateTime.Today.Year - 50;
            year = centuryBase / 100 * 100 + value;
            if (year < centuryBase)
              year += 100;
          }
          else year = value;
        }
        if (year >= 1 && month >= 1 && month <= 12 && day >= 1 && day <= DateTime.DaysInMonth(year, month))
          return new TDateTime(new DateTime(year, month, day));
      }
      throw new EConvertError($"'{S}' is not a valid date");
    }

    public static string DateToStr(TDateTime Date) => Date.Value.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, CultureInfo.CurrentCulture);

    public static TDateTime Now() => new TDateTime(DateTime.Now);

    /// <summary>Ordinal, case-sensitive comparison: below, at or above 0.</summary>
    public static int CompareStr(string S1, string S2) => string.CompareOrdinal(S1 ?? "", S2 ?? "");
  }
}
