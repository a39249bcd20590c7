/*
 * Recomputes the VAT and net amounts on bank statement rows each time the form is activated, then
 * closes the form. FormActivate reads account settings from VERWALTUNG_PARAMETER through ADOQuery3
 * and walks rows of BANK_AUSZUG with ADOQuery1. It writes each change as a parameterised UPDATE
 * through ADOQuery2, whose SQL text is replaced before every statement. The passes run in a fixed
 * order: VAT is split off gross amounts on ordinary accounts, then rows on six tax accounts
 * carrying a Vorgang or Police value are zeroed, and last all rows on two payment accounts are
 * zeroed. The nested factory lets the VCL create the form by class reference.
 */
namespace UpdateMwStNetto {
    using Borland.Delphi;
    using Borland.Vcl;
    using System.ComponentModel;
    using System;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// Represents the Delphi class TFUpdatMwStNetto.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("UpdateMwStNetto")]
    public partial class TFUpdatMwStNetto : Borland.Vcl.TForm {
        
        #region Methods
        
        /// <summary>
        /// All passes run in one call. A parsing exception, or one from CheckFinite, ends the
        /// method at that statement, so the later passes and the Close call are skipped.
        /// </summary>
        public void FormActivate(object Sender) {
            ADOQuery3.Active = false;
            ADOQuery3.SQL.Clear();
            ADOQuery3.SQL.Add("Select \"VERWALTUNG_PARAMETER\".\"ABZIEH_VORST_VOLL_KONTO_ID_FK\",\"VERWALTUNG_PARAMETER\".\"ABZIEH_VORST_HALB_KONTO_ID_FK\",\"VERWALTUNG_PARAMETER\".\"UST_VOL" +
                    "L\",\"VERWALTUNG_PARAMETER\".\"UST_HALB\",\"VERWALTUNG_PARAMETER\".\"UST_16\",\"VERWALTUNG_PARAMETER\".\"VST_16" +
                    "\",");
            ADOQuery3.SQL.Add("\"VERWALTUNG_PARAMETER\".\"ZAHLUNG_VERANSTALTER_KT_ID_FK\",\"VERWALTUNG_PARAMETER\".\"ZAHLUNG_KUNDE_ID_" +
                    "FK\" from \"VERWALTUNG_PARAMETER\"");
            ADOQuery3.Active = true;
            // Only the current (first) row of VERWALTUNG_PARAMETER is read. Fields 0 to 5 are the
            // six tax accounts the first pass skips, and fields 6 and 7 are the two accounts
            // zeroed at the end. Trimming keeps them comparable with the trimmed account ids of
            // the statement rows.
            string luschs = Borland.Vcl.Units.SysUtils.Trim(ADOQuery3.Fields.get_Fields(0).Text);
            string luschv = Borland.Vcl.Units.SysUtils.Trim(ADOQuery3.Fields.get_Fields(1).Text);
            string luuvoll = Borland.Vcl.Units.SysUtils.Trim(ADOQuery3.Fields.get_Fields(2).Text);
            string luuhalb = Borland.Vcl.Units.SysUtils.Trim(ADOQuery3.Fields.get_Fields(3).Text);
            string luusat = Borland.Vcl.Units.SysUtils.Trim(ADOQuery3.Fields.get_Fields(4).Text);
            string luvsat = Borland.Vcl.Units.SysUtils.Trim(ADOQuery3.Fields.get_Fields(5).Text);
            string zveknr = Borland.Vcl.Units.SysUtils.Trim(ADOQuery3.Fields.get_Fields(6).Text);
            string zkdknr = Borland.Vcl.Units.SysUtils.Trim(ADOQuery3.Fields.get_Fields(7).Text);
            ADOQuery1.Active = false;
            ADOQuery1.SQL.Clear();
            // Selects rows that have a VAT percentage but no VAT amount yet, stored either as '0'
            // or NULL. A row whose computed VAT is written as something other than '0' no longer
            // matches, so later runs leave it alone.
            ADOQuery1.SQL.Add("Select \"AUSZUG_ID_PK\",\"MWST_PRO\",\"EINNAHME\",\"AUSGABE\",\"KONTENRAHMEN_ID_FK\" from \"BANK_AUSZU" +
                    "G\" where (\"MWST_PRO\" <> \'0\' and \"MWST_EUR\" = \'0\') or (\"MWST_PRO\" <> \'0\' and \"MWST_EUR\" is NULL)");
            ADOQuery1.Active = true;
            double mehrwst;
            double nettbetr;
            string mwsteur;
            string netto;
            while (!(ADOQuery1.Eof)) {
                string ankey = Borland.Vcl.Units.SysUtils.Trim(ADOQuery1.Fields.get_Fields(0).Text);
                string mat = Borland.Vcl.Units.SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text);
                string einah = Borland.Vcl.Units.SysUtils.Trim(ADOQuery1.Fields.get_Fields(2).Text);
                string aus = Borland.Vcl.Units.SysUtils.Trim(ADOQuery1.Fields.get_Fields(3).Text);
                string kto = Borland.Vcl.Units.SysUtils.Trim(ADOQuery1.Fields.get_Fields(4).Text);
                mwsteur = "";
                netto = "";
                // Rows posted to any of the six tax accounts are skipped here and handled by the
                // Vorgang and Police passes below. An empty account id equals any empty parameter
                // value and is skipped in that case as well.
                if (luschs != kto 
                        && luschv != kto 
                        && luuvoll != kto 
                        && luuhalb != kto 
                        && luusat != kto 
                        && luvsat != kto) {
                    // Income wins when both income and expense are set; the expense is only used
                    // when income is the text "0" or empty. An empty expense counts as "0" too.
                    if (einah != "0" && einah != "") {
                        // Extracts the VAT contained in a gross amount as gross * rate / (100 +
                        // rate); for 119 at 19 percent that is 119 * 19 / 119 = 19. The rate is
                        // parsed as an integer, so a rate with decimals makes StrToInt throw, and
                        // a rate of -100 gives a zero divisor that CheckFinite turns into
                        // OverflowException.
                        mehrwst = CheckFinite(Borland.Vcl.Units.SysUtils.StrToFloat(einah) 
                                    * Borland.Vcl.Units.SysUtils.StrToInt(mat) / (100 + Borland.Vcl.Units.SysUtils.StrToInt(mat)));
                        mwsteur = Borland.Vcl.Units.SysUtils.FloatToStr(mehrwst);
                        // Net is derived from the VAT text, not the raw double, so net plus the
                        // stored VAT equals the gross as written: 119 - 19 = 100.
                        nettbetr = CheckFinite(Borland.Vcl.Units.SysUtils.StrToFloat(einah) - Borland.Vcl.Units.SysUtils.StrToFloat(mwsteur));
                        netto = Borland.Vcl.Units.SysUtils.FloatToStr(nettbetr);
                    }
                    else {
                        if (aus != "0" && aus != "") {
                            // Same calculation for the expense column. Both results follow the
                            // sign of the expense text, so a negative expense gives negative VAT
                            // and net.
                            mehrwst = CheckFinite(Borland.Vcl.Units.SysUtils.StrToFloat(aus) 
                                        * Borland.Vcl.Units.SysUtils.StrToInt(mat) / (100 + Borland.Vcl.Units.SysUtils.StrToInt(mat)));
                            mwsteur = Borland.Vcl.Units.SysUtils.FloatToStr(mehrwst);
                            nettbetr = CheckFinite(Borland.Vcl.Units.SysUtils.StrToFloat(aus) - Borland.Vcl.Units.SysUtils.StrToFloat(mwsteur));
                            netto = Borland.Vcl.Units.SysUtils.FloatToStr(nettbetr);
                        }
                    }
                    // Entries with both income and expense at "0" or empty still get written, with
                    // VAT and net set to "0", so they drop out of the selection on the next run.
                    if (string.IsNullOrEmpty(mwsteur)) {
                        mwsteur = "0";
                    }
                    if (string.IsNullOrEmpty(netto)) {
                        netto = "0";
                    }
                    ADOQuery2.SQL.Clear();
                    ADOQuery2.SQL.Add("Update \"BANK_AUSZUG\" Set \"MWST_EUR\"=:MWST_EUR, \"BETRAG_NETTO\"=:BETRAG_NETTO where \"AUSZUG_ID_PK\"=:AUSZUG_ID_PK");
                    // FloatToStr uses the current locale's decimal separator, which can be a
                    // comma. Replacing it with a dot fixes the text form in which the amounts are
                    // written.
                    ADOQuery2.Parameters.ParamByName("MWST_EUR").Value = mwsteur.Replace(',', '.');
                    ADOQuery2.Parameters.ParamByName("BETRAG_NETTO").Value = netto.Replace(',', '.');
                    // The row is addressed only by its primary key, so each UPDATE touches just
                    // the rows with that key.
                    ADOQuery2.Parameters.ParamByName("AUSZUG_ID_PK").Value = ankey ?? "";
                    ADOQuery2.ExecSQL();
                }
                ADOQuery1.Next();
            }
            ADOQuery1.Active = false;
            ADOQuery1.SQL.Clear();
            // Joins every statement row with the parameter row and keeps those posted to any of
            // the six tax accounts with a non-empty VORGANG_ID_FK. A NULL value fails the SQL <>
            // '' test, so such rows are not returned. With more than one parameter row, a
            // statement row can come back several times, which only repeats the same zeroing
            // update.
            ADOQuery1.SQL.Add("Select \"AUSZUG_ID_PK\",\"BANK_AUSZUG\".\"VORGANG_ID_FK\" from \"BANK_AUSZUG\",\"VERWALTUNG_PARAMETER\" where (" +
                    "\"BANK_AUSZUG\".\"VORGANG_ID_FK\" <> \'\' and  \"VERWALTUNG_PARAMETER\".\"ABZIEH_VORST_VOLL_KONTO_ID_FK\"=\"BA" +
                    "NK_AUSZUG\".\"KONTENRAHMEN_ID_FK\") ");
            ADOQuery1.SQL.Add("or  (\"BANK_AUSZUG\".\"VORGANG_ID_FK\" <> \'\' and \"VERWALTUNG_PARAMETER\".\"ABZIEH_VORST_HALB_KONTO_ID_FK\"=\"" +
                    "BANK_AUSZUG\".\"KONTENRAHMEN_ID_FK\") or");
            ADOQuery1.SQL.Add("(\"BANK_AUSZUG\".\"VORGANG_ID_FK\" <> \'\' and  \"VERWALTUNG_PARAMETER\".\"UST_VOLL\"=\"BANK_AUSZUG\".\"KONTENRAHMEN" +
                    "_ID_FK\") or (\"BANK_AUSZUG\".\"VORGANG_ID_FK\" <> \'\' and  \"VERWALTUNG_PARAMETER\".\"UST_HALB\"=\"BANK_AUSZU" +
                    "G\".\"KONTENRAHMEN_ID_FK\")");
            ADOQuery1.SQL.Add(" or (\"BANK_AUSZUG\".\"VORGANG_ID_FK\" <> \'\' and  \"VERWALTUNG_PARAMETER\".\"UST_16\"=\"BANK_AUSZUG\".\"KONTENRAHMEN_I" +
                    "D_FK\") or (\"BANK_AUSZUG\".\"VORGANG_ID_FK\" <> \'\' and  \"VERWALTUNG_PARAMETER\".\"VST_16\"=\"BANK_AUSZUG\".\"" +
                    "KONTENRAHMEN_ID_FK\")");
            ADOQuery1.Active = true;
            while (!(ADOQuery1.Eof)) {
                string vorgsatz = Borland.Vcl.Units.SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text);
                string ankey = Borland.Vcl.Units.SysUtils.Trim(ADOQuery1.Fields.get_Fields(0).Text);
                // The trimmed check also skips values made only of spaces, which can pass the SQL
                // test.
                if (!string.IsNullOrEmpty(vorgsatz)) {
                    this.ADOQuery2.SQL.Clear();
                    this.ADOQuery2.SQL.Add("Update \"BANK_AUSZUG\" Set \"MWST_EUR\"=\'0\', \"BETRAG_NETTO\"=\'0\' where \"AUSZUG_ID_PK\"=:AUSZUG_ID_PK");
                    this.ADOQuery2.Parameters.ParamByName("AUSZUG_ID_PK").Value = ankey ?? "";
                    this.ADOQuery2.ExecSQL();
                }
                ADOQuery1.Next();
            }
            ADOQuery1.Active = false;
            ADOQuery1.SQL.Clear();
            // Same pass as above, keyed on POLICE instead of VORGANG_ID_FK. A row with both values
            // set is zeroed twice, with the same result.
            ADOQuery1.SQL.Add("Select \"AUSZUG_ID_PK\",\"POLICE\" from \"BANK_AUSZUG\",\"VERWALTUNG_PARAMETER\" where (\"POLICE\" " +
                    "<> \'\' and  \"VERWALTUNG_PARAMETER\".\"ABZIEH_VORST_VOLL_KONTO_ID_FK\"=\"BANK_AUSZUG\".\"KONTENR" +
                    "AHMEN_ID_FK\") ");
            ADOQuery1.SQL.Add("or  (\"POLICE\" <> \'\' and \"VERWALTUNG_PARAMETER\".\"ABZIEH_VORST_HALB_KONTO_ID_FK\"=\"BANK_AUS" +
                    "ZUG\".\"KONTENRAHMEN_ID_FK\") or");
            ADOQuery1.SQL.Add("(\"POLICE\" <> \'\' and  \"VERWALTUNG_PARAMETER\".\"UST_VOLL\"=\"BANK_AUSZUG\".\"KONTENRAHMEN_ID_FK\"" +
                    ") or (\"POLICE\" <> \'\' and  \"VERWALTUNG_PARAMETER\".\"UST_HALB\"=\"BANK_AUSZUG\".\"KONTENRAHMEN" +
                    "_ID_FK\")");
            ADOQuery1.SQL.Add(" or (\"POLICE\" <> \'\' and  \"VERWALTUNG_PARAMETER\".\"UST_16\"=\"BANK_AUSZUG\".\"KONTENRAHMEN_ID_FK\")" +
                    " or (\"POLICE\" <> \'\' and  \"VERWALTUNG_PARAMETER\".\"VST_16\"=\"BANK_AUSZUG\".\"KONTENRAHMEN_ID_FK" +
                    "\")");
            ADOQuery1.Active = true;
            while (!(ADOQuery1.Eof)) {
                string police = Borland.Vcl.Units.SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text);
                string ankey = Borland.Vcl.Units.SysUtils.Trim(ADOQuery1.Fields.get_Fields(0).Text);
                if (!string.IsNullOrEmpty(police)) {
                    this.ADOQuery2.SQL.Clear();
                    this.ADOQuery2.SQL.Add("Update \"BANK_AUSZUG\" Set \"MWST_EUR\"=\'0\', \"BETRAG_NETTO\"=\'0\' where \"AUSZUG_ID_PK\"=:AUSZUG_ID_PK");
                    this.ADOQuery2.Parameters.ParamByName("AUSZUG_ID_PK").Value = ankey ?? "";
                    this.ADOQuery2.ExecSQL();
                }
                ADOQuery1.Next();
            }
            this.ADOQuery2.SQL.Clear();
            // Runs after the first pass, which does not exclude these two payment accounts and may
            // have written VAT to them. This update overwrites that VAT and also sets MWST_PRO to
            // '0', so the first pass no longer selects these rows on later runs.
            this.ADOQuery2.SQL.Add("Update \"BANK_AUSZUG\" Set \"MWST_EUR\"=\'0\', \"BETRAG_NETTO\"=\'0\', \"MWST_PRO\"=" +
                            "\'0\' where \"KONTENRAHMEN_ID_FK\"=:KONTENRAHMEN_ID_FK");
            // When the parameter value is empty, the rows matched are those whose account id
            // equals the empty string.
            this.ADOQuery2.Parameters.ParamByName("KONTENRAHMEN_ID_FK").Value = zveknr ?? "";
            this.ADOQuery2.ExecSQL();
            this.ADOQuery2.SQL.Clear();
            this.ADOQuery2.SQL.Add("Update \"BANK_AUSZUG\" Set \"MWST_EUR\"=\'0\', \"BETRAG_NETTO\"=\'0\', \"MWST_PRO\"=" +
                            "\'0\' where \"KONTENRAHMEN_ID_FK\"=:KONTENRAHMEN_ID_FK");
            this.ADOQuery2.Parameters.ParamByName("KONTENRAHMEN_ID_FK").Value = zkdknr ?? "";
            this.ADOQuery2.ExecSQL();
            // Closes the form held in the unit's FUpdatMwStNetto reference. That is this form only
            // if the reference points to it.
            UpdateMwStNetto.Units.UpdateMwStNetto.FUpdatMwStNetto.Close();
        }
        
        /// <summary>
        /// Guards every computed amount: NaN or infinity, such as from a zero divisor, raises
        /// OverflowException instead of being formatted and written to the database.
        /// </summary>
        private static double CheckFinite(double value) {
            if (double.IsNaN(value) || double.IsInfinity(value)) {
                throw new OverflowException();
            }
            return value;
        }
        #endregion
        
        #region Constructors
        /// <summary>
        /// Forces the unit's class constructor to run first, so unit-level initialisation is
        /// complete before any form of this type is used.
        /// </summary>
        static TFUpdatMwStNetto() {
            RuntimeHelpers.RunClassConstructor(typeof(UpdateMwStNetto.Units.UpdateMwStNetto).TypeHandle);
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="TFUpdatMwStNetto"/> class.
        /// </summary>
        public TFUpdatMwStNetto(System.ComponentModel.Component AOwner) : 
                base(AOwner) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="TFUpdatMwStNetto"/> class.
        /// </summary>
        [Borland.Delphi.TIdentifierAttribute("CreateNew")]
        public TFUpdatMwStNetto(System.ComponentModel.Component AOwner, [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] int Dummy, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(default(Borland.Vcl.CreateFlags))] Borland.Vcl.CreateFlags Flags) : 
                base(AOwner, Dummy, Flags) {
        }
        #endregion
        
        #region Nested Types
        /// <summary>
        /// Represents the Delphi class reference of TFUpdatMwStNetto.
        /// </summary>
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        public partial class UpdateMwStNettoFactory : Borland.Vcl.TForm.FormFactory {
            
            #region Constructors
            /// <summary>
            /// Records the form type this factory builds and links the factory to the generic form
            /// factory as its parent class reference.
            /// </summary>
            public UpdateMwStNettoFactory() {
                FInstanceTypeHandle = typeof(UpdateMwStNetto.TFUpdatMwStNetto).TypeHandle;
                FClassParent = Borland.Vcl.TForm.FormFactory.Instance;
            }
            
            static UpdateMwStNettoFactory() {
                // Creates the shared factory instance, then makes sure the form type's own static
                // setup has run.
                Instance = new UpdateMwStNetto.TFUpdatMwStNetto.UpdateMwStNettoFactory();
                RuntimeHelpers.RunClassConstructor(typeof(UpdateMwStNetto.TFUpdatMwStNetto).TypeHandle);
            }
            #endregion
            
            #region Methods
            /// <summary>
            /// Both overloads forward to the matching constructor; the second serves the CreateNew
            /// path with its Dummy and Flags arguments.
            /// </summary>
            public override object CreateInstance(System.ComponentModel.Component AOwner) {
                return new UpdateMwStNetto.TFUpdatMwStNetto(AOwner);
            }
            
            public override object CreateInstance(System.ComponentModel.Component AOwner, [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] int Dummy, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(default(Borland.Vcl.CreateFlags))] Borland.Vcl.CreateFlags Flags) {
                return new UpdateMwStNetto.TFUpdatMwStNetto(AOwner, Dummy, Flags);
            }
            #endregion
        }
        #endregion
    }
}
