/*
 * Brings the database's data and one column type into a newer layout in a single pass, then closes
 * the form. FormActivate replaces NULLs with '0' or blanks in VORGANG_BARVERKAUF, VORGANG and
 * KUNDE, and sets VERANSTALTER.AGENTUR_NR to char(30). It then fills a NULL RESTZAHLUNG from PREIS
 * and recomputes ANZAHLUNG and RESTZAHLUNG per POLICE from BANK_AUSZUG sums. Last, it splits
 * GEB_DATUM into KUNDE_TAG, KUNDE_MONAT and KUNDE_JAHR. ADOQuery1, ADOQuery3 and ADOQuery4 are
 * iterated as result sets, and each loop body runs its lookups and updates on other queries, so a
 * query is never reused inside its own loop.
 */
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace UpdateNovember;

[Borland.Delphi.TUnitName("UpdateNovember")]
public partial class TFUpdateNovember : TForm
{
    #region Methoden

    /// <summary>
    /// Runs every step in a fixed order in one call. Before each new statement the SQL text is
    /// cleared, because Add appends a line and would otherwise join it to the previous statement.
    /// An exception from any step leaves the method, so the later steps and the Close at the end do
    /// not run.
    /// </summary>
    public void FormActivate(System.Object Sender)
    {
        ADOQuery1!.SQL!.Clear();
        ADOQuery1!.SQL!.Add(
            "Update \"VORGANG_BARVERKAUF\" Set \"ANZAHLUNG\"='0' where \"ANZAHLUNG\" is NULL"
        );
        ADOQuery1.ExecSQL();

        ADOQuery1!.SQL!.Clear();
        ADOQuery1!.SQL!.Add(
            "Update \"VORGANG_BARVERKAUF\" Set \"ZAHLUNG\"='0' where \"ZAHLUNG\" is NULL"
        );
        ADOQuery1.ExecSQL();

        ADOQuery1!.SQL!.Clear();
        ADOQuery1!.SQL!.Add(
            "Update \"VORGANG_BARVERKAUF\" Set \"BARVERKAUF_ABGESCHLOSSEN\"='' where \"BARVERKAUF_ABGESCHLOSSEN\" is NULL"
        );
        ADOQuery1.ExecSQL();

        ADOQuery1!.SQL!.Clear();
        ADOQuery1!.SQL!.Add(
            "Update \"VORGANG\" Set \"VORGANG_ABGESCHLOSSEN\"='' where \"VORGANG_ABGESCHLOSSEN\" is NULL"
        );
        ADOQuery1.ExecSQL();

        ADOQuery1!.SQL!.Clear();
        // On rows where KD_NAME1 is NULL, KD_NAME1 and a NULL KD_NAME2 are set to a blank.
        ADOQuery1!.SQL!.Add(
            "Update \"VORGANG_BARVERKAUF\" Set \"KD_NAME1\"=' ',\"KD_NAME2\"=COALESCE(\"KD_NAME2\",' ') where \"KD_NAME1\" is NULL"
        );
        ADOQuery1.ExecSQL();

        //+ neues Datum im Kundenstamm (TAG,MONAT,JAHR,UMSATZ)

        ADOQuery1!.SQL!.Clear();
        ADOQuery1!.SQL!.Add("Update \"KUNDE\" Set \"KUNDE_TAG\"='0' where \"KUNDE_TAG\" is NULL");
        ADOQuery1.ExecSQL();
        ADOQuery1!.SQL!.Clear();
        ADOQuery1!.SQL!.Add(
            "Update \"KUNDE\" Set \"KUNDE_MONAT\"='0' where \"KUNDE_MONAT\" is NULL"
        );
        ADOQuery1.ExecSQL();
        ADOQuery1!.SQL!.Clear();
        ADOQuery1!.SQL!.Add(
            "Update \"KUNDE\" Set \"KUNDE_JAHR\"='0' where \"KUNDE_JAHR\" is NULL"
        );
        ADOQuery1.ExecSQL();
        ADOQuery1!.SQL!.Clear();
        ADOQuery1!.SQL!.Add(
            "Update \"KUNDE\" Set \"NOTIZ\"='' where \"NOTIZ\" is NULL"
        );
        ADOQuery1.ExecSQL();
        ADOQuery1!.SQL!.Clear();
        ADOQuery1!.SQL!.Add(
            "Update \"KUNDE\" Set \"WERBER_ID\"='' where \"WERBER_ID\" is NULL"
        );
        ADOQuery1.ExecSQL();
        ADOQuery1!.SQL!.Clear();
        ADOQuery1!.SQL!.Add(
            "Update \"KUNDE\" Set \"SPERREN\"='' where \"SPERREN\" is NULL"
        );
        ADOQuery1.ExecSQL();
        ADOQuery1!.SQL!.Clear();
        ADOQuery1!.SQL!.Add(
            "Update \"KUNDE\" Set \"KUNDE_UMSATZ\"='0' where \"KUNDE_UMSATZ\" is NULL"
        );

        ADOQuery1.ExecSQL();
        ADOQuery1!.SQL!.Clear();
        ADOQuery1!.SQL!.Add(
            "Alter Table \"VERANSTALTER\" Alter \"AGENTUR_NR\" Type char(30)"
        );
        // Unlike the updates above, this changes the schema rather than data, and it runs again on
        // every call.
        ADOQuery1.ExecSQL();

        // nur für die alte Version -Restzahlung neu berechnen

        var SQL_string = "Select \"BARVERKAUF_ID_PK\",\"PREIS\" from \"VORGANG_BARVERKAUF\" "
            + " where \"RESTZAHLUNG\" is NULL";

        // ADOQuery1 is closed before its SQL changes because it is opened here as a result set,
        // not run through ExecSQL.
        ADOQuery1.Active = false;
        ADOQuery1.SQL!.Clear();
        ADOQuery1.SQL!.Add(SQL_string);
        ADOQuery1.Active = true;
        while (!ADOQuery1!.Eof)
        {
            // Each row keeps its current PREIS as RESTZAHLUNG. This covers only rows where
            // RESTZAHLUNG is still NULL. An empty PREIS counts as 0, as in the loop below.
            var Preis = SysUtils.Trim(ADOQuery1!.Fields![1].Text);
            if (string.IsNullOrEmpty(Preis))
                Preis = "0";
            ADOQuery2!.SQL!.Clear();
            // PREIS is written as a quoted literal with commas turned into periods, so a text like
            // 12,50 is stored as 12.50. The row is picked through the BARVERKAUF_ID_PK parameter.
            ADOQuery2!.SQL!.Add(
                "Update \"VORGANG_BARVERKAUF\" Set \"RESTZAHLUNG\"='"
                    + Preis.Replace(",","\u002E")
                    + "'"
                    + " where \"BARVERKAUF_ID_PK\" ="
                    + ":BARVERKAUF_ID_PK"
            );
            ADOQuery2!.Parameters!.ParamByName("BARVERKAUF_ID_PK").Value =
                SysUtils.Trim(ADOQuery1!.Fields![0].Text);
            ADOQuery2.ExecSQL();
            ADOQuery1.Next();
        }

        // Reads the four account values from the first row of VERWALTUNG_PARAMETER. They are
        // copied into locals because ADOQuery3 is reopened for the loop below, which replaces its
        // fields.
        SQL_string =
            "Select \"ABZIEH_VORST_VOLL_KONTO_ID_FK\",\"ABZIEH_VORST_HALB_KONTO_ID_FK\", "
            + "\"UST_VOLL\",\"UST_HALB\" from \"VERWALTUNG_PARAMETER\"";
        ADOQuery3!.Active = false;
        ADOQuery3!.SQL!.Clear();
        ADOQuery3!.SQL!.Add(SQL_string);
        ADOQuery3!.Active = true;
        var ABZIEH_VORST_VOLL_KONTO_ID_FK = SysUtils.Trim(ADOQuery3!.Fields![0].Text);
        var ABZIEH_VORST_HALB_KONTO_ID_FK = SysUtils.Trim(ADOQuery3!.Fields![1].Text);
        var UST_VOLL = SysUtils.Trim(ADOQuery3!.Fields![2].Text);
        var UST_HALB = SysUtils.Trim(ADOQuery3!.Fields![3].Text);

        SQL_string =
            "Select \"BARVERKAUF_ID_PK\", \"POLICE\", \"PREIS\" from \"VORGANG_BARVERKAUF\"";
        ADOQuery3!.Active = false;
        ADOQuery3!.SQL!.Clear();
        ADOQuery3!.SQL!.Add(SQL_string);
        ADOQuery3!.Active = true;
        // For each VORGANG_BARVERKAUF row, ADOQuery4 reselects the rows with that same
        // BARVERKAUF_ID_PK, so the inner loop works on that record.
        while (!ADOQuery3!.Eof)
        {
            SQL_string =
                "Select \"BARVERKAUF_ID_PK\", \"POLICE\", \"PREIS\" from \"VORGANG_BARVERKAUF\"";
            var S =
                "where (\"BARVERKAUF_ID_PK\" =" +
                    ":BARVERKAUF_ID_PK" +
                ")";

            ADOQuery4!.Active = false;
            ADOQuery4!.SQL!.Clear();
            ADOQuery4!.SQL!.Add(SQL_string + S);
            ADOQuery4!.Parameters!.ParamByName("BARVERKAUF_ID_PK").Value =
                SysUtils.Trim(ADOQuery3!.Fields![0].Text);
            ADOQuery4!.Active = true;

            while (
                !ADOQuery4!.Eof // Restzahlung neu berechnen
            )
            {
                var Preis = SysUtils.Trim(ADOQuery4!.Fields![2].Text);
                if (string.IsNullOrEmpty(Preis))
                    Preis = "0";
                var Police = SysUtils.Trim(ADOQuery3!.Fields![1].Text);
                SQL_string = "Select Sum(\"EINNAHME\"), Sum(\"AUSGABE\") from \"BANK_AUSZUG\"";
                // The four groups are joined with and, and all four compare against the same
                // POLICE. The sums therefore cover BANK_AUSZUG rows of that POLICE whose
                // KONTENRAHMEN_ID_FK differs from every one of the four values read above.
                S =
                    "where (\"POLICE\" ="
                    + ":POLICE1"
                    + "  and \"KONTENRAHMEN_ID_FK\"<>"
                    + ":KONTO1"
                    + ")"
                    + " and ("
                    + "\"POLICE\" ="
                    + ":POLICE2"
                    + " and \"KONTENRAHMEN_ID_FK\"<>"
                    + ":KONTO2"
                    + ")"
                    + " and ("
                    + "\"POLICE\" ="
                    + ":POLICE3"
                    + " and \"KONTENRAHMEN_ID_FK\"<>"
                    + ":KONTO3"
                    + ")"
                    + " and ("
                    + "\"POLICE\" ="
                    + ":POLICE4"
                    + " and \"KONTENRAHMEN_ID_FK\"<>"
                    + ":KONTO4"
                    + ")";

                ADOQuery2!.Active = false;
                ADOQuery2!.SQL!.Clear();
                ADOQuery2!.SQL!.Add(SQL_string + S);
                ADOQuery2!.Parameters!.ParamByName("POLICE1").Value = Police;
                ADOQuery2!.Parameters!.ParamByName("KONTO1").Value = ABZIEH_VORST_VOLL_KONTO_ID_FK;
                ADOQuery2!.Parameters!.ParamByName("POLICE2").Value = Police;
                ADOQuery2!.Parameters!.ParamByName("KONTO2").Value = ABZIEH_VORST_HALB_KONTO_ID_FK;
                ADOQuery2!.Parameters!.ParamByName("POLICE3").Value = Police;
                ADOQuery2!.Parameters!.ParamByName("KONTO3").Value = UST_VOLL;
                ADOQuery2!.Parameters!.ParamByName("POLICE4").Value = Police;
                ADOQuery2!.Parameters!.ParamByName("KONTO4").Value = UST_HALB;
                ADOQuery2!.Active = true;
                // When no booking matches, SQL Sum yields NULL. The field's Text is then empty and
                // is turned into 0 below.
                if (SysUtils.IntToStr(ADOQuery2!.RecordCount) != "0")
                {
                    var Einnahme = SysUtils.Trim(ADOQuery2!.Fields![0].Text);
                    var Ausgabe = SysUtils.Trim(ADOQuery2!.Fields![1].Text);
                    if (string.IsNullOrEmpty(Einnahme))
                        Einnahme = "0";
                    if (string.IsNullOrEmpty(Ausgabe))
                        Ausgabe = "0";
                    // The down payment is income minus expenses. For example, an EINNAHME sum of
                    // 300 and an AUSGABE sum of 50 give 250. StrToFloat raises EConvertError on
                    // text it cannot parse, and that error is not caught here.
                    var Anzahlung = SysUtils.FloatToStr(
                        SysUtils.StrToFloat(SysUtils.Trim(Einnahme))
                            - SysUtils.StrToFloat(SysUtils.Trim(Ausgabe))
                    );
                    // The remaining balance is PREIS minus the down payment. For example, PREIS
                    // 1000 and down payment 250 give 750.
                    var Restzahlungen = SysUtils.FloatToStr(
                        SysUtils.StrToFloat(Preis) - SysUtils.StrToFloat(Anzahlung)
                    );
                    if (Anzahlung == "")
                        Anzahlung = "0";
                    if (Restzahlungen == "")
                        Restzahlungen = "0";

                    ADOQuery5!
                        .SQL!
                        .Clear();
                    // The update matches on POLICE, so every VORGANG_BARVERKAUF row sharing that
                    // POLICE gets the same ANZAHLUNG and RESTZAHLUNG. The decimal commas produced
                    // by FloatToStr are turned into periods.
                    ADOQuery5!
                        .SQL!
                        .Add(
                            "Update \"VORGANG_BARVERKAUF\" Set \"ANZAHLUNG\"='"
                            + Anzahlung.Replace(",","\u002E")
                            + "'"
                            + ",\"RESTZAHLUNG\"="
                            + "'"
                            + Restzahlungen.Replace(",","\u002E")
                            + "'"
                            + " where \"POLICE\"="
                            + ":POLICE"
                        );
                    ADOQuery5!.Parameters!.ParamByName("POLICE").Value =
                        SysUtils.Trim(ADOQuery3!.Fields![1].Text);
                    ADOQuery5.ExecSQL();

                }
                else
                {
                    // With no result row, ANZAHLUNG becomes 0 and RESTZAHLUNG the full PREIS.
                    // POLICE is read from ADOQuery4 here, which was selected by the same
                    // BARVERKAUF_ID_PK as the current ADOQuery3 row.
                    ADOQuery5!
                        .SQL!
                        .Clear();
                    ADOQuery5!
                        .SQL!
                        .Add(
                            "Update \"VORGANG_BARVERKAUF\" Set \"ANZAHLUNG\"='0',\"RESTZAHLUNG\"='"
                            + Preis.Replace(",","\u002E")
                            + "'"
                            + " where \"POLICE\"="
                            + ":POLICE"
                        );
                    ADOQuery5!.Parameters!.ParamByName("POLICE").Value =
                        SysUtils.Trim(ADOQuery4!.Fields![1].Text);
                    ADOQuery5.ExecSQL();
                }

                ADOQuery4!.Next();
            }

            ADOQuery3!.Next();
        }

        // Only customers with a non-empty GEB_DATUM are split. Other customers keep their day,
        // month and year values, which are 0 where they were NULL.
        SQL_string =
            "Select \"LF_NR\",\"GEB_DATUM\" from \"KUNDE\" "
            + "where \"GEB_DATUM\" is not NULL and \"GEB_DATUM\" <>''";
        ADOQuery1!.Active = false;
        ADOQuery1!.SQL!.Clear();
        ADOQuery1!.SQL!.Add(SQL_string);
        ADOQuery1!.Active = true;
        while (!ADOQuery1!.Eof)
        {
            var Kunde_LfNr = SysUtils.Trim(ADOQuery1!.Fields![0].Text);
            var K_Geburtstag = SysUtils.Trim(ADOQuery1!.Fields![1].Text);
            int Monat, Tag, Jahr;
            // Any failure sets all three values to 0, even when Tag or Monat was already parsed. A
            // non-numeric part raises EConvertError, a year part shorter than four characters
            // raises ArgumentOutOfRangeException, and fewer than three parts raise
            // IndexOutOfRangeException.
            try
            {
                // GEB_DATUM is read as D.M.YYYY, split at the dots. For example, "07.03.1985" and
                // "7.3.1985" give Tag 7, Monat 3, Jahr 1985.
                var Teile = K_Geburtstag.Split('.');
                Tag = SysUtils.StrToInt(Teile[0]);
                Monat = SysUtils.StrToInt(Teile[1]);
                // Only the first four characters of the third part are used, so text after the
                // year is ignored: "07.03.1985 10:00" still gives Jahr 1985.
                Jahr = SysUtils.StrToInt(Teile[2].Substring(0, 4));
            }
            catch (EConvertError)
            {
                Tag = 0;
                Monat = 0;
                Jahr = 0;
            }
            catch (System.ArgumentOutOfRangeException)
            {
                Tag = 0;
                Monat = 0;
                Jahr = 0;
            }
            catch (System.IndexOutOfRangeException)
            {
                Tag = 0;
                Monat = 0;
                Jahr = 0;
            }

            // The three numbers are written as quoted text literals, and the customer is matched
            // through the LF_NR parameter.
            ADOQuery2!.SQL!.Clear();
            ADOQuery2!.SQL!.Add(
                "Update \"KUNDE\" Set \"KUNDE_TAG\"='"
                    + SysUtils.IntToStr(Tag)
                    + "'"
                    + ",\"KUNDE_MONAT\"="
                    + "'"
                    + SysUtils.IntToStr(Monat)
                    + "'"
                    + ",\"KUNDE_JAHR\"="
                    + "'"
                    + SysUtils.IntToStr(Jahr)
                    + "'"
                    + " where \"LF_NR\" ="
                    + ":LF_NR"
            );
            ADOQuery2!.Parameters!.ParamByName("LF_NR").Value = SysUtils.Trim(Kunde_LfNr);
            ADOQuery2.ExecSQL();
            ADOQuery1.Next();
        }

        // Closes the form through the FUpdateNovember reference once every step above has
        // finished.
        Units.UpdateNovember.FUpdateNovember!.Close();
    }
    #endregion

    #region Konstruktoren

    public TFUpdateNovember(System.ComponentModel.Component AOwner)
        : base(AOwner) { }

    /// <summary>
    /// Hands Dummy and Flags unchanged to the matching TForm constructor.
    /// </summary>
    public TFUpdateNovember(System.ComponentModel.Component AOwner, [System.Runtime.InteropServices.DefaultParameterValue(0)]int Dummy, [System.Runtime.InteropServices.In][System.Runtime.InteropServices.DefaultParameterValue((Borland.Vcl.CreateFlags)0)]Borland.Vcl.CreateFlags Flags)
        : base(AOwner, Dummy, Flags) { }
    #endregion

}
