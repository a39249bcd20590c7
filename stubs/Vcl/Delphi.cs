// Stand-in for Borland's VCL for .NET runtime: the parts of Borland.Delphi that the programs use
// (the unit and identifier attributes the compiler wrote, and TDateTime).
using System;

namespace Borland.Delphi
{
  /// <summary>Names the Delphi unit a class was compiled from.</summary>
  [AttributeUsage(AttributeTargets.Class)]
  public sealed class TUnitNameAttribute : Attribute
  {
    public TUnitNameAttribute(string UnitName) { }
  }

  /// <summary>Names the Delphi identifier of a member whose .NET name differs.</summary>
  [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method)]
  public sealed class TIdentifierAttribute : Attribute
  {
    public TIdentifierAttribute(string Identifier) { }
  }

  /// <summary>Delphi's date and time value.</summary>
  public readonly struct TDateTime
  {
    internal TDateTime(DateTime Value) { this.Value = Value; }
    internal DateTime Value { get; }
  }
}
