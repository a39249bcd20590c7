/*
 * Works out the next ID from the previous one. Unless First_ID is "0", Last_ID is trimmed, read as
 * an integer from its first nonzero digit, raised by one and left-padded with zeros back to its
 * original width. The result is built up in three steps: Last_ID, then the digit tail X, then the
 * padded Z. The data module holds no state of its own, and the method reads only its arguments, so
 * calls have no required order.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace ID_Berechnung
{
    /// <summary>
    /// A Delphi VCL data module whose only behaviour beyond its constructors is the ID increment
    /// below.
    /// </summary>
    [TUnitName("ID_Berechnung")]
    public class TIDBerechnung : TDataModule
    {
        /// <summary>
        /// Returns the next ID as a string. Last_ID is passed by reference, so on the increment
        /// path the caller's variable comes back trimmed. First_ID only selects the path and is not
        /// changed. A digit string of width 2 to 8 keeps its width unless the increment needs more
        /// digits.
        /// </summary>
        public string IdBerechnen(ref string Last_ID, ref string First_ID)
        {
            string IdBerechnen_result = default;
            int A = 0;
            string Z = default, X = default;
            int Zähler = 0;
            int Ende = 0;
            // A First_ID of exactly "0" hands Last_ID back untouched: not trimmed, not incremented
            // and not padded. Any other value, including null, takes the increment path.
            if (First_ID == "0") {
                Z = Last_ID;
            } else {
                int Gesamtstellen = 0;
                int Abstrich = 0;
                int I = 0;
                int Obergrenze = 0;
                // Blanks around Last_ID are dropped first, so the scan below reads its digits only.
                Last_ID = SysUtils.Trim(Last_ID);
                Gesamtstellen = SysUtils.Trim(Last_ID)?.Length ?? 0;
                // Abstrich keeps the trimmed width and is used both as the scan limit and as the
                // target width for padding.
                Abstrich = Gesamtstellen;
                if (Gesamtstellen > 0) {
                    do {
                        Last_ID = Last_ID.Substring(0, Gesamtstellen - 1) + Last_ID[Gesamtstellen - 1] + Last_ID.Substring(Gesamtstellen);
                        Gesamtstellen--;
                    } while (!(Gesamtstellen <= 0));
                }
                // X starts as the whole ID, which is what is read when the scan finds no nonzero
                // digit in the first seven positions, such as "00000001" or "000000".
                X = Last_ID;
                // Obergrenze is set to one past the width, so the scan runs for Zähler from 1 to
                // Abstrich. For an empty ID the guard below fails and the scan is skipped.
                I = 1;
                Zähler = I;
                Obergrenze = Abstrich;
                if (Obergrenze >= Zähler) {
                    Obergrenze++;
                    // Each pass tests whether position Zähler is the first nonzero digit, and if
                    // so, X becomes Last_ID from that position on. Only the first seven positions
                    // are checked, so an ID whose first nonzero digit is eighth or later keeps X as
                    // the whole ID. Every digit read must parse with StrToInt, otherwise the call
                    // fails.
                    do {
                        // Branch k needs positions 1 to k-1 to be zero and position k to be
                        // nonzero, so at most one branch ever matches. For "00340012", pass 3 sets
                        // X to "340012". Passes 4 to 7 then fail because position 3 is not zero.
                        if (Zähler == 1 && SysUtils.StrToInt(Last_ID[0].ToString()) != 0) {
                            Ende = Zähler - 1;
                            X = Last_ID.Substring(Ende);
                        } else if (Zähler == 2 && SysUtils.StrToInt(Last_ID[0].ToString()) == 0 && SysUtils.StrToInt(Last_ID[1].ToString()) != 0) {
                            Ende = Zähler - 1;
                            X = Last_ID.Substring(Ende);
                        } else if (Zähler == 3 && SysUtils.StrToInt(Last_ID[0].ToString()) == 0 && SysUtils.StrToInt(Last_ID[1].ToString()) == 0 && SysUtils.StrToInt(Last_ID[2].ToString()) != 0) {
                            Ende = Zähler - 1;
                            X = Last_ID.Substring(Ende);
                        } else if (Zähler == 4 && SysUtils.StrToInt(Last_ID[0].ToString()) == 0 && SysUtils.StrToInt(Last_ID[1].ToString()) == 0 && SysUtils.StrToInt(Last_ID[2].ToString()) == 0 && SysUtils.StrToInt(Last_ID[3].ToString()) != 0) {
                            Ende = Zähler - 1;
                            X = Last_ID.Substring(Ende);
                        } else if (Zähler == 5 && SysUtils.StrToInt(Last_ID[0].ToString()) == 0 && SysUtils.StrToInt(Last_ID[1].ToString()) == 0 && SysUtils.StrToInt(Last_ID[2].ToString()) == 0 && SysUtils.StrToInt(Last_ID[3].ToString()) == 0 && SysUtils.StrToInt(Last_ID[4].ToString()) != 0) {
                            Ende = Zähler - 1;
                            X = Last_ID.Substring(Ende);
                        } else if (Zähler == 6 && SysUtils.StrToInt(Last_ID[0].ToString()) == 0 && SysUtils.StrToInt(Last_ID[1].ToString()) == 0 && SysUtils.StrToInt(Last_ID[2].ToString()) == 0 && SysUtils.StrToInt(Last_ID[3].ToString()) == 0 && SysUtils.StrToInt(Last_ID[4].ToString()) == 0 && SysUtils.StrToInt(Last_ID[5].ToString()) != 0) {
                            Ende = Zähler - 1;
                            X = Last_ID.Substring(Ende);
                        } else if (Zähler == 7 && SysUtils.StrToInt(Last_ID[0].ToString()) == 0 && SysUtils.StrToInt(Last_ID[1].ToString()) == 0 && SysUtils.StrToInt(Last_ID[2].ToString()) == 0 && SysUtils.StrToInt(Last_ID[3].ToString()) == 0 && SysUtils.StrToInt(Last_ID[4].ToString()) == 0 && SysUtils.StrToInt(Last_ID[5].ToString()) == 0 && SysUtils.StrToInt(Last_ID[6].ToString()) != 0) {
                            Ende = Zähler - 1;
                            X = Last_ID.Substring(Ende);
                        }
                        Zähler++;
                    } while (!(Zähler == Obergrenze));
                }
                // X is parsed and incremented, so "00000099" yields X = "100" and "000000" yields
                // X = "1".
                X = SysUtils.IntToStr(SysUtils.StrToInt(SysUtils.Trim(X)) + 1);
                // A is the digit count after incrementing. It is at least 1, so one of the
                // branches below always sets Z.
                A = X?.Length ?? 0;
                // Each width from 2 to 8 prepends enough zeros to bring X back to Abstrich
                // characters. For width 4, "0099" gives X = "100" with A = 3, so Z = "0" + "100" =
                // "0100".
                if (Abstrich == 8) {
                    if (A == 1) {
                        Z = "0000000" + X;
                    } else if (A == 2) {
                        Z = "000000" + X;
                    } else if (A == 3) {
                        Z = "00000" + X;
                    } else if (A == 4) {
                        Z = "0000" + X;
                    } else if (A == 5) {
                        Z = "000" + X;
                    } else if (A == 6) {
                        Z = "00" + X;
                    } else if (A == 7) {
                        Z = "0" + X;
                    } else if (A > 7) {
                        // When the increment carries past the width, the longer X is returned
                        // unpadded. "99999999" becomes "100000000", nine digits.
                        Z = X;
                    }
                } else if (Abstrich == 7) {
                    if (A == 1) {
                        Z = "000000" + X;
                    } else if (A == 2) {
                        Z = "00000" + X;
                    } else if (A == 3) {
                        Z = "0000" + X;
                    } else if (A == 4) {
                        Z = "000" + X;
                    } else if (A == 5) {
                        Z = "00" + X;
                    } else if (A == 6) {
                        Z = "0" + X;
                    } else if (A > 6) {
                        Z = X;
                    }
                } else if (Abstrich == 6) {
                    if (A == 1) {
                        Z = "00000" + X;
                    } else if (A == 2) {
                        Z = "0000" + X;
                    } else if (A == 3) {
                        Z = "000" + X;
                    } else if (A == 4) {
                        Z = "00" + X;
                    } else if (A == 5) {
                        Z = "0" + X;
                    } else if (A > 5) {
                        Z = X;
                    }
                } else if (Abstrich == 5) {
                    if (A == 1) {
                        Z = "0000" + X;
                    } else if (A == 2) {
                        Z = "000" + X;
                    } else if (A == 3) {
                        Z = "00" + X;
                    } else if (A == 4) {
                        Z = "0" + X;
                    } else if (A > 4) {
                        Z = X;
                    }
                } else if (Abstrich == 4) {
                    if (A == 1) {
                        Z = "000" + X;
                    } else if (A == 2) {
                        Z = "00" + X;
                    } else if (A == 3) {
                        Z = "0" + X;
                    } else if (A > 3) {
                        Z = X;
                    }
                } else if (Abstrich == 3) {
                    if (A == 1) {
                        Z = "00" + X;
                    } else if (A == 2) {
                        Z = "0" + X;
                    } else if (A > 2) {
                        Z = X;
                    }
                } else if (Abstrich == 2) {
                    if (A == 1) {
                        Z = "0" + X;
                    } else if (A > 1) {
                        Z = X;
                    }
                } else {
                    Z = X;
                }
            }
            IdBerechnen_result = Z;
            return IdBerechnen_result;
        }

        /// <summary>
        /// The standard data-module constructor, passing the owner to TDataModule.
        /// </summary>
        public TIDBerechnung(Component AOwner) : base(AOwner)
        {
        }

        /// <summary>
        /// Exposed under the identifier CreateNew. It forwards the owner, Dummy and Flags unchanged
        /// to the matching TDataModule constructor.
        /// </summary>
        [TIdentifier("CreateNew")]
        public TIDBerechnung(Component AOwner, [DefaultParameterValue(0)] int Dummy, [In] [DefaultParameterValue(default(CreateFlags))] CreateFlags Flags) : base(AOwner, Dummy, Flags)
        {
        }
    }
}
