/*
 * Rebuilds and normalises accounting data in one pass when the form is activated, then closes the
 * form. It first empties VORGANG_ZAHLUNGEN and inserts one row per process with price, collection,
 * payment to the organizer and the rest owed, and then fills in each row's down payment from
 * customer-account bank entries. Later phases rewrite dashed year-month-day dates as
 * day.month.year, recompute running statement balances per bank, and zero-pad statement numbers
 * and customer ids. The four ADOQuery components are shared: ADOQuery1 (or ADOQuery3) drives each
 * outer loop, ADOQuery2 runs the lookups and updates, ADOQuery3 looks up payment types, and
 * ADOQuery4 only runs the insert. Amounts travel as strings through StrToFloat and FloatToStr, and
 * commas are swapped for dots before they are written.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace DBUpdate
{
  ///<Summary>
  ///Formularklasse TFGesamtupdate
  ///</Summary>
  [TUnitName("DBUpdate")]
  public partial class TFGesamtupdate : TForm
  {
    /// <summary>
    /// Does the whole update in order when the form is activated and ends by closing the form. The
    /// payment rows must be inserted before the down-payment pass, because that pass only updates
    /// rows that already exist.
    /// </summary>
    public void  FormActivate( System.Object Sender )
    {
      // The caption of the form instance held in the unit's FGesamtupdate field serves as progress
      // text, and each later phase sets its own caption.
      DBUpdate.Units.DBUpdate.FGesamtupdate.Caption = "Update Vorgang Zahlungen wird ausgef\x00FChrt!";
      Int32 
        dashPos = 0, 
        count = 0, 
        length = 0;
      // Amounts are kept as text, and each arithmetic step parses and formats them again with the
      // locale-dependent StrToFloat and FloatToStr.
      System.String 
        organizerAccountId = default(System.String), 
        income = default(System.String), 
        incomeSum = "0", 
        expenseSum = "0", 
        payment = "0", 
        downPayment = "0", 
        collection = "0", 
        expense = default(System.String), 
        paymentTypeId = default(System.String), 
        lastStatementId = default(System.String), 
        customerAccountId = default(System.String), 
        price = default(System.String), 
        organizerPayment = "0", 
        processId = default(System.String), 
        recordId = default(System.String), 
        month = default(System.String), 
        year = default(System.String), 
        bankId = default(System.String), 
        organizerRest = default(System.String), 
        amount = default(System.String), 
        priceFormatted = default(System.String), 
        balance = default(System.String), 
        day = default(System.String), 
        statementId = default(System.String), 
        dateText = default(System.String), 
        statementNumber = default(System.String), 
        customerId = default(System.String);
      incomeSum = "0";
      expenseSum = "0";
      payment = "0";
      collection = "0";
      ADOQuery1.Active = false;
      ADOQuery1.SQL.Clear();
      // Reads the organizer payment account id from the first row of VERWALTUNG_PARAMETER. Only
      // bank entries booked on this account count as payments to the organizer.
      ADOQuery1.SQL.Add("Select \"ZAHLUNG_VERANSTALTER_KT_ID_FK\" from \"VERWALTUNG_PARAMETER\"");
      ADOQuery1.Active = true;
      organizerAccountId = SysUtils.Trim(ADOQuery1.Fields.get_Fields(0).Text);
      ///zuerst die tabelle löschen
      ADOQuery1.SQL.Clear();
      // Deleting every row makes the loop below recreate exactly one row per process from scratch.
      // The generator is set back to 1 at the same time.
      ADOQuery1.SQL.Add("Delete from \"VORGANG_ZAHLUNGEN\"");
      ADOQuery1.ExecSQL();
      ADOQuery1.SQL.Clear();
      ADOQuery1.SQL.Add("SET GENERATOR VORGANG_ZAHLUNGEN_GEN TO 1");
      ADOQuery1.ExecSQL();
      ADOQuery1.Active = false;
      ADOQuery1.SQL.Clear();
      ADOQuery1.SQL.Add("Select \"VORGANG_ID_PK\" from \"VORGANG\"");
      ADOQuery1.Active = true;
      ///VorgangVeranstalterZahlung ermitteln
      while (!ADOQuery1.Eof) {
        // Resets the per-process accumulators so the values of the previous process don't carry
        // over into this row.
        processId = SysUtils.Trim(ADOQuery1.Fields.get_Fields(0).Text);
        incomeSum = "0";
        expenseSum = "0";
        payment = "0";
        organizerPayment = "0";
        organizerRest = "0";
        collection = "0";
        organizerPayment = "0";
        ADOQuery2.Active = false;
        ADOQuery2.SQL.Clear();
        ADOQuery2.SQL.Add("Select Sum(\"PREIS1\") Gesamtpreis from \"VORGANG_LEISTUNGEN\" where \"VORGANG_ID_FK\"="+
          ":VORGANG_ID");
        // Parameters are bound after the SQL text is set, since the parameter list is built from
        // the :names in that text.
        ADOQuery2.Parameters.ParamByName("VORGANG_ID").Value = processId;
        ADOQuery2.Active = true;
        // Sum returns NULL when a process has no services, so the text is empty and the else
        // branch writes zeros for this process.
        if (!System.String.IsNullOrEmpty(ADOQuery2.Fields.get_Fields(0).Text)) {
          // "%10.2f" pads to width 10 with two decimals and Trim removes the padding. For example,
          // 1234.5 becomes "1234,50" under a comma decimal separator.
          priceFormatted = SysUtils.Format("%10.2f", new System.Object [] {SysUtils.StrToFloat(SysUtils.Trim(ADOQuery2.Fields.get_Fields(0).Text))});
          price = SysUtils.Trim(priceFormatted);
          ADOQuery2.Active = false;
          ADOQuery2.SQL.Clear();
          ADOQuery2.SQL.Add("Select Max(\"AUSZUG_ID_PK\") Auszug_ID from \"BANK_AUSZUG\" where \"VORGANG_ID_FK\""+
            "=:VORGANG_ID");
          ADOQuery2.Parameters.ParamByName("VORGANG_ID").Value = SysUtils.Trim(processId);
          ADOQuery2.Active = true;
          // Max returns NULL when the process has no bank statement, and the empty text picks the
          // branch without bank sums.
          lastStatementId = ADOQuery2.Fields.get_Fields(0).Text;
          if (!System.String.IsNullOrEmpty(lastStatementId)) {
            ADOQuery2.Active = false;
            ADOQuery2.SQL.Clear();
            // Only entries booked on the organizer account are summed here, so other bank entries
            // of the process do not count as organizer payments.
            ADOQuery2.SQL.Add("Select \"EINNAHME\",\"AUSGABE\" from \"BANK_AUSZUG\" where \"VORGANG_ID_FK\"=" + 
              ":VORGANG_ID"+" and \"KONTENRAHMEN_ID_FK\" ="+ ":KT_ID");
            ADOQuery2.Parameters.ParamByName("VORGANG_ID").Value = processId;
            ADOQuery2.Parameters.ParamByName("KT_ID").Value = organizerAccountId;
            ADOQuery2.Active = true;
            while (!ADOQuery2.Eof) {
              // While income is still empty, the row's value replaces incomeSum; once it is set,
              // each further row is added. For example, rows with 100 and 50 give 100 and then
              // 150, and a blank field counts as 0.
              if (System.String.IsNullOrEmpty(income)) {
                income = SysUtils.Trim(ADOQuery2.Fields.get_Fields(0).Text);
                if (System.String.IsNullOrEmpty(income)) {
                  income = "0";
                }
                incomeSum = income;
              }
              else {
                income = SysUtils.Trim(ADOQuery2.Fields.get_Fields(0).Text);
                if (System.String.IsNullOrEmpty(income)) {
                  income = "0";
                }

                incomeSum = SysUtils.FloatToStr(SysUtils.StrToFloat(incomeSum) + SysUtils.StrToFloat(income));
              }

              // Mirrors the income accumulation for the AUSGABE column.
              if (System.String.IsNullOrEmpty(expense)) {
                expense = SysUtils.Trim(ADOQuery2.Fields.get_Fields(1).Text);
                if (System.String.IsNullOrEmpty(expense)) {
                  expense = "0";
                }

                expenseSum = expense;
              }
              else {
                expense = SysUtils.Trim(ADOQuery2.Fields.get_Fields(1).Text);
                if (System.String.IsNullOrEmpty(expense)) {
                  expense = "0";
                }

                expenseSum = SysUtils.FloatToStr(SysUtils.StrToFloat(expenseSum) + SysUtils.StrToFloat(expense));
              }

              ADOQuery2.Next();
            }

            ///ermitteln wieviel an Restzahlung hier bezahlt wurde
            if (System.String.IsNullOrEmpty(incomeSum)) {
              // The fallback uses a comma, which StrToFloat accepts only under a comma decimal
              // separator.
              incomeSum = "0,00";
            }
            if (System.String.IsNullOrEmpty(expenseSum)) {
              expenseSum = "0,00";
            }

            // The payment is the total paid out to the organizer, AUSGABE minus EINNAHME on that
            // account. For example, outflow 500 and inflow 200 give 300.
            payment = SysUtils.FloatToStr(SysUtils.StrToFloat(expenseSum) - SysUtils.StrToFloat(incomeSum));
            ADOQuery2.Active = false;
            ADOQuery2.SQL.Clear();
            ADOQuery2.SQL.Add("Select \"PREIS1\", \"ZAHLUNGSART_ID_FK\" from \"VORGANG_LEISTUNGEN\" where"+
              " \"VORGANG_ID_FK\"="+":VORGANG_ID");
            ADOQuery2.Parameters.ParamByName("VORGANG_ID").Value = SysUtils.Trim(processId);
            ADOQuery2.Active = true;
            while (!ADOQuery2.Eof) {
              // Each service is checked one by one: its payment type id is looked up in
              // ZAHLUNGSART through ADOQuery3 while ADOQuery2 keeps its position in the service
              // list.
              paymentTypeId = ADOQuery2.Fields.get_Fields(1).Text;
              ADOQuery3.Active = false;
              ADOQuery3.SQL.Clear();
              ADOQuery3.SQL.Add("Select \"ABKZ\" from \"ZAHLUNGSART\" where \"ZAHLUNGSART_ID_PK\"="+":ZAHLUNGSART_ID");
              ADOQuery3.Parameters.ParamByName("ZAHLUNGSART_ID").Value = SysUtils.Trim(paymentTypeId);
              ADOQuery3.Active = true;
              // Only services whose payment type has the short code "Inkasso" add to the
              // collection. All other payment types leave it unchanged.
              if (SysUtils.Trim(ADOQuery3.Fields.get_Fields(0).Text) == "Inkasso") {
                collection = SysUtils.FloatToStr(SysUtils.StrToFloat(collection) + SysUtils.StrToFloat(ADOQuery2.Fields.get_Fields(0).Text));
              }

              ADOQuery2.Next();
            }

            // What the organizer is owed is the price minus what is collected directly. For
            // example, price 1000 and collection 300 give 700.
            organizerPayment = SysUtils.FloatToStr(SysUtils.StrToFloat(price) - SysUtils.StrToFloat(collection));
          }
          else {
            // Without a bank statement no payment was made, so only the collection is worked out,
            // the same way as in the branch above.
            ADOQuery2.Active = false;
            ADOQuery2.SQL.Clear();
            ADOQuery2.SQL.Add("Select \"PREIS1\", \"ZAHLUNGSART_ID_FK\" from \"VORGANG_LEISTUNGEN\" where"+
              " \"VORGANG_ID_FK\"="+":VORGANG_ID");
            ADOQuery2.Parameters.ParamByName("VORGANG_ID").Value = SysUtils.Trim(processId);
            ADOQuery2.Active = true;
            while (!ADOQuery2.Eof) {
              paymentTypeId = ADOQuery2.Fields.get_Fields(1).Text;
              ADOQuery3.Active = false;
              ADOQuery3.SQL.Clear();
              ADOQuery3.SQL.Add("Select \"ABKZ\" from \"ZAHLUNGSART\" where \"ZAHLUNGSART_ID_PK\"="+":ZAHLUNGSART_ID");
              ADOQuery3.Parameters.ParamByName("ZAHLUNGSART_ID").Value = SysUtils.Trim(paymentTypeId);
              ADOQuery3.Active = true;
              if (SysUtils.Trim(ADOQuery3.Fields.get_Fields(0).Text) == "Inkasso") {
                collection = SysUtils.FloatToStr(SysUtils.StrToFloat(collection) + SysUtils.StrToFloat(ADOQuery2.Fields.get_Fields(0).Text));
              }

              ADOQuery2.Next();
            }

            // When no service adds to the collection, the formatted price is taken over unchanged
            // as the organizer payment.
            if (collection != "0") {
              organizerPayment = SysUtils.FloatToStr(SysUtils.StrToFloat(price) - SysUtils.StrToFloat(collection));
            }
            else {
              organizerPayment = SysUtils.Trim(price);
            }

          }

          ///ermitteln ob noch Betrag offen ist
          organizerRest = SysUtils.FloatToStr(SysUtils.StrToFloat(organizerPayment) - SysUtils.StrToFloat(payment));
        }
        else {
          // A process without services gets an all-zero row, so it still appears in
          // VORGANG_ZAHLUNGEN.
          organizerPayment = "0";
          organizerRest = "0";
          payment = "0";
          price = "0,00";
          incomeSum = "0";
          expenseSum = "0";
          collection = "0";
        }

        // These are text comparisons, so only the exact text "0" matches. FloatToStr writes zero
        // as "0".
        if (organizerPayment == "0") {
          organizerRest = "0";
          payment = "0";
        }

        if (price == "0") {
          organizerRest = "0";
          payment = "0";
          organizerPayment = "0";
        }

        // ADOQuery4 is used only for this insert and is never opened as a dataset, so ADOQuery1
        // can keep iterating over the processes.
        ADOQuery4.SQL.Clear();
        ADOQuery4.SQL.Add("Insert into \"VORGANG_ZAHLUNGEN\" (\"VORGANG_ID_FK\",\"VERANSTALTER_ZAHLUNG\","+
          "\"VERANSTALTER_RESTZAHLUNG\",\"ZAHLUNG\",\"PREIS\",\"INKASSO\") values ("+":VORGANG_ID"+", "
          +":VERANSTALTER_ZAHLUNG"+", "+":VERANSTALTER_RESTZAHLUNG"+", "+":ZAHLUNG"+", "
          +":PREIS"+", "+":INKASSO"+")");
        ADOQuery4.Parameters.ParamByName("VORGANG_ID").Value = processId;
        // Decimal commas are replaced by dots before the values are passed. For example, "1234,5"
        // is written as "1234.5".
        ADOQuery4.Parameters.ParamByName("VERANSTALTER_ZAHLUNG").Value = organizerPayment.Replace(','  , '.');
        ADOQuery4.Parameters.ParamByName("VERANSTALTER_RESTZAHLUNG").Value = organizerRest.Replace(','  , '.');
        ADOQuery4.Parameters.ParamByName("ZAHLUNG").Value = payment.Replace(','  , '.');
        ADOQuery4.Parameters.ParamByName("PREIS").Value = price.Replace(','  , '.');
        ADOQuery4.Parameters.ParamByName("INKASSO").Value = collection.Replace(','  , '.');
        ADOQuery4.ExecSQL();
        ADOQuery1.Next();
      }

      ADOQuery1.Active = false;
      ADOQuery1.SQL.Clear();
      ADOQuery1.SQL.Add("Select \"VORGANG_ID_PK\" from \"VORGANG\"");
      ADOQuery1.Active = true;
      // A second pass over all processes fills ANZAHLUNG into the rows inserted above.
      while (!ADOQuery1.Eof) {
        collection = "0";
        incomeSum = "0";
        expenseSum = "0";
        downPayment = "0";
        processId = SysUtils.Trim(ADOQuery1.Fields.get_Fields(0).Text);
        ADOQuery2.Active = false;
        ADOQuery2.SQL.Clear();
        // The customer payment account id is read again from VERWALTUNG_PARAMETER for each
        // process.
        ADOQuery2.SQL.Add("Select \"ZAHLUNG_KUNDE_ID_FK\" from \"VERWALTUNG_PARAMETER\"");
        ADOQuery2.Active = true;
        customerAccountId = SysUtils.Trim(ADOQuery2.Fields.get_Fields(0).Text);
        ADOQuery2.Active = false;
        ADOQuery2.SQL.Clear();
        ADOQuery2.SQL.Add("Select Max(\"AUSZUG_ID_PK\") Auszug from \"BANK_AUSZUG\" where \"VORGANG_ID_FK\"="+":VORGANG_ID");
        ADOQuery2.Parameters.ParamByName("VORGANG_ID").Value = processId;
        ADOQuery2.Active = true;
        // The record count of the Max query decides whether the customer-account entries are
        // summed or the down payment stays "0".
        count = ADOQuery2.RecordCount;
        if (count != 0) {
          ADOQuery2.Active = false;
          ADOQuery2.SQL.Clear();
          ADOQuery2.SQL.Add("Select \"EINNAHME\",\"AUSGABE\" from \"BANK_AUSZUG\" where \"VORGANG_ID_FK\"=" + 
            ":VORGANG_ID"+" and \"KONTENRAHMEN_ID_FK\" ="+ ":KT_ID");
          ADOQuery2.Parameters.ParamByName("VORGANG_ID").Value = processId;
          ADOQuery2.Parameters.ParamByName("KT_ID").Value = customerAccountId;
          ADOQuery2.Active = true;
          // The sums are reset right before the loop, so only this process's customer-account
          // entries count.
          incomeSum = "0";
          expenseSum = "0";
          downPayment = "0";
          while (!ADOQuery2.Eof) {
            if (System.String.IsNullOrEmpty(income)) {
              income = SysUtils.Trim(ADOQuery2.Fields.get_Fields(0).Text);
              if (System.String.IsNullOrEmpty(income)) {
                income = "0";
              }

              incomeSum = income;
            }
            else {
              income = SysUtils.Trim(ADOQuery2.Fields.get_Fields(0).Text);
              if (System.String.IsNullOrEmpty(income)) {
                income = "0";
              }

              incomeSum = SysUtils.FloatToStr(SysUtils.StrToFloat(incomeSum) + SysUtils.StrToFloat(income));
            }

            if (System.String.IsNullOrEmpty(expense)) {
              expense = SysUtils.Trim(ADOQuery2.Fields.get_Fields(1).Text);
              if (System.String.IsNullOrEmpty(expense)) {
                expense = "0";
              }

              expenseSum = expense;
            }
            else {
              expense = SysUtils.Trim(ADOQuery2.Fields.get_Fields(1).Text);
              if (System.String.IsNullOrEmpty(expense)) {
                expense = "0";
              }

              expenseSum = SysUtils.FloatToStr(SysUtils.StrToFloat(expenseSum) + SysUtils.StrToFloat(expense));
            }

            ADOQuery2.Next();
          }

          // A down payment is money received from the customer, so it is income minus expense on
          // the customer account. For example, 800 in and 100 out give 700.
          downPayment = SysUtils.FloatToStr(SysUtils.StrToFloat(incomeSum) - SysUtils.StrToFloat(expenseSum));
        }
        else {
          downPayment = "0";
        }

        ADOQuery2.SQL.Clear();
        // The update changes only the row inserted for this process in the first pass; a process
        // with no such row is left untouched.
        ADOQuery2.SQL.Add("Update \"VORGANG_ZAHLUNGEN\" Set \"ANZAHLUNG\"="+":ANZAHLUNG"+
          " where \"VORGANG_ID_FK\"="+":VORGANG_ID");
        ADOQuery2.Parameters.ParamByName("ANZAHLUNG").Value = downPayment.Replace(','  , '.');
        ADOQuery2.Parameters.ParamByName("VORGANG_ID").Value = processId;
        ADOQuery2.ExecSQL();
        ADOQuery1.Next();
      }

      DBUpdate.Units.DBUpdate.FGesamtupdate.Caption = "Update Geburtsdaten wird ausgef\x00FChrt!";
      ADOQuery1.Active = false;
      ADOQuery1.SQL.Clear();
      // A NULL GEB_DATUM does not satisfy <> '' in SQL, so only non-empty dates are read.
      ADOQuery1.SQL.Add("Select \"KD_ID_PK\",\"GEB_DATUM\" From \"KUNDE\" where \"GEB_DATUM\" <>''");
      ADOQuery1.Active = true;
      if (ADOQuery1.RecordCount != 0) {
        while (!ADOQuery1.Eof) {
          // Pos returns a 1-based index, or 0 when there is no dash. Dates without a dash are left
          // as they are, so a value already converted to day.month.year is skipped when the update
          // runs again.
          dashPos = Borland.Delphi.Units.System.Pos("-", SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text));
          if (dashPos != 0) {
            recordId = SysUtils.Trim(ADOQuery1.Fields.get_Fields(0).Text);
            // The fixed offsets expect year-month-day, for example "1975-03-28" becomes
            // "28.03.1975". The trimmed value must be at least ten characters long, or Substring
            // throws.
            year = SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text).Substring(0, 4);
            month = SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text).Substring(5, 2);
            day = SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text).Substring(8, 2);
            dateText = day+"."+month+"."+year;
            ADOQuery2.SQL.Clear();
            ADOQuery2.SQL.Add("Update \"KUNDE\" Set \"GEB_DATUM\"="+":GEB_DATUM"+" where \"KD_ID_PK\"="+":KD_ID");
            ADOQuery2.Parameters.ParamByName("GEB_DATUM").Value = dateText;
            ADOQuery2.Parameters.ParamByName("KD_ID").Value = recordId;
            ADOQuery2.ExecSQL();
          }

          ADOQuery1.Next();
        }

      }

      ADOQuery1.Active = false;
      ADOQuery1.SQL.Clear();
      // Same conversion as for KUNDE, applied to staff birth dates.
      ADOQuery1.SQL.Add("Select \"MITARBEITER_ID_PK\",\"GEB_DATUM\" From \"VERWALTUNG_MITARBEITER\" where \"GEB_DATUM\" <>''");
      ADOQuery1.Active = true;
      if (ADOQuery1.RecordCount != 0) {
        while (!ADOQuery1.Eof) {
          dashPos = Borland.Delphi.Units.System.Pos("-", SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text));
          if (dashPos != 0) {
            recordId = SysUtils.Trim(ADOQuery1.Fields.get_Fields(0).Text);
            year = SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text).Substring(0, 4);
            month = SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text).Substring(5, 2);
            day = SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text).Substring(8, 2);
            dateText = day+"."+month+"."+year;
            ADOQuery2.SQL.Clear();
            ADOQuery2.SQL.Add("Update \"VERWALTUNG_MITARBEITER\" Set \"GEB_DATUM\"="+":GEB_DATUM"+" where \"MITARBEITER_ID_PK\"="
              +":MITARBEITER_ID");
            ADOQuery2.Parameters.ParamByName("GEB_DATUM").Value = dateText;
            ADOQuery2.Parameters.ParamByName("MITARBEITER_ID").Value = recordId;
            ADOQuery2.ExecSQL();
          }

          ADOQuery1.Next();
        }

      }

      ADOQuery1.Active = false;
      ADOQuery1.SQL.Clear();
      // Same conversion, applied to birth dates in KUNDE_AP.
      ADOQuery1.SQL.Add("Select \"KD_AP_ID_PK\",\"GEB_DATUM\" From \"KUNDE_AP\" where \"GEB_DATUM\" <>''");
      ADOQuery1.Active = true;
      if (ADOQuery1.RecordCount != 0) {
        while (!ADOQuery1.Eof) {
          dashPos = Borland.Delphi.Units.System.Pos("-", SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text));
          if (dashPos != 0) {
            recordId = SysUtils.Trim(ADOQuery1.Fields.get_Fields(0).Text);
            year = SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text).Substring(0, 4);
            month = SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text).Substring(5, 2);
            day = SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text).Substring(8, 2);
            dateText = day+"."+month+"."+year;
            ADOQuery2.SQL.Clear();
            ADOQuery2.SQL.Add("Update \"KUNDE_AP\" Set \"GEB_DATUM\"="+":GEB_DATUM"+" where \"KD_AP_ID_PK\"="
              +":KD_AP_ID");
            ADOQuery2.Parameters.ParamByName("GEB_DATUM").Value = dateText;
            ADOQuery2.Parameters.ParamByName("KD_AP_ID").Value = recordId;
            ADOQuery2.ExecSQL();
          }

          ADOQuery1.Next();
        }

      }

      ADOQuery1.Active = false;
      ADOQuery1.SQL.Clear();
      // This query has no filter, so empty GUELTIG_BIS values are skipped in the loop instead.
      ADOQuery1.SQL.Add("Select \"KD_AP_ID_PK\",\"GUELTIG_BIS\" From \"KUNDE_AP\"");
      ADOQuery1.Active = true;
      if (ADOQuery1.RecordCount != 0) {
        while (!ADOQuery1.Eof) {
          if (!System.String.IsNullOrEmpty(SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text))) {
            dashPos = Borland.Delphi.Units.System.Pos("-", SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text));
            if (dashPos != 0) {
              recordId = SysUtils.Trim(ADOQuery1.Fields.get_Fields(0).Text);
              year = SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text).Substring(0, 4);
              month = SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text).Substring(5, 2);
              day = SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text).Substring(8, 2);
              dateText = day+"."+month+"."+year;
              ADOQuery2.SQL.Clear();
              ADOQuery2.SQL.Add("Update \"KUNDE_AP\" Set \"GUELTIG_BIS\"="+":GUELTIG_BIS"+" where \"KD_AP_ID_PK\"="
                +":KD_AP_ID");
              ADOQuery2.Parameters.ParamByName("GUELTIG_BIS").Value = dateText;
              ADOQuery2.Parameters.ParamByName("KD_AP_ID").Value = recordId;
              ADOQuery2.ExecSQL();
            }

          }

          ADOQuery1.Next();
        }

      }

      DBUpdate.Units.DBUpdate.FGesamtupdate.Caption = "Saldenneuberechnung wird ausgef\x00FChrt!";
      ///Kontoauszug mit Saldostand füllen!
      ADOQuery3.Active = false;
      ADOQuery3.SQL.Clear();
      ADOQuery3.SQL.Add("Select \"BANK_ID_PK\" from \"BANK\"");
      ADOQuery3.Active = true;
      if (ADOQuery3.RecordCount != 0) {
        while (!ADOQuery3.Eof) {
          balance = "0";
          amount = "0";
          bankId = SysUtils.Trim(ADOQuery3.Fields.get_Fields(0).Text);
          ADOQuery1.Active = false;
          ADOQuery1.SQL.Clear();
          // Ascending id order makes the balance run through the statements in the order they were
          // created.
          ADOQuery1.SQL.Add("Select \"AUSZUG_ID_PK\",\"EINNAHME\", \"AUSGABE\", \"SALDO\" from \"BANK_AUSZUG\" where \"BANK_ID_FK\"="
            +":BANK_ID"+" order by \"AUSZUG_ID_PK\" ASC");
          ADOQuery1.Parameters.ParamByName("BANK_ID").Value = SysUtils.Trim(bankId);
          ADOQuery1.Active = true;
          if (ADOQuery1.RecordCount != 0) {
            // The first statement's SALDO is the starting balance and is not rewritten; the loop
            // starts from the second row.
            balance = SysUtils.Trim(ADOQuery1.Fields.get_Fields(3).Text);
            ADOQuery1.Next();
            while (!ADOQuery1.Eof) {
              // A row with a non-zero, non-empty EINNAHME adds that income; any other row
              // subtracts its AUSGABE. For example, start 1000, income 200, then expense 50 gives
              // 1200 and then 1150.
              if (SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text) != "0"&& !System.String.IsNullOrEmpty(SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text))) {
                statementId = SysUtils.Trim(ADOQuery1.Fields.get_Fields(0).Text);
                amount = SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text);
                balance = SysUtils.FloatToStr(SysUtils.StrToFloat(balance) + SysUtils.StrToFloat(amount));
                amount = "0";
              }
              else {
                statementId = SysUtils.Trim(ADOQuery1.Fields.get_Fields(0).Text);
                amount = SysUtils.Trim(ADOQuery1.Fields.get_Fields(2).Text);
                balance = SysUtils.FloatToStr(SysUtils.StrToFloat(balance) - SysUtils.StrToFloat(amount));
                amount = "0";
              }

              ADOQuery2.SQL.Clear();
              // Each statement gets the running balance after its own entry.
              ADOQuery2.SQL.Add("Update \"BANK_AUSZUG\" Set \"SALDO\" = :SALDO"
                +" where \"AUSZUG_ID_PK\"="+":AUSZUG_ID");
              ADOQuery2.Parameters.ParamByName("SALDO").Value = balance.Replace(','  , '.');
              ADOQuery2.Parameters.ParamByName("AUSZUG_ID").Value = statementId;
              ADOQuery2.ExecSQL();
              ADOQuery1.Next();
            }

            ADOQuery2.SQL.Clear();
            // The balance after the last statement becomes the bank's SALDO. Banks without
            // statements keep their stored balance.
            ADOQuery2.SQL.Add("Update \"BANK\" Set \"SALDO\" = :SALDO"
              +" where \"BANK_ID_PK\"="+":BANK_ID");
            ADOQuery2.Parameters.ParamByName("SALDO").Value = balance.Replace(','  , '.');
            ADOQuery2.Parameters.ParamByName("BANK_ID").Value = bankId;
            ADOQuery2.ExecSQL();
          }

          ADOQuery3.Next();
        }

      }

      DBUpdate.Units.DBUpdate.FGesamtupdate.Caption = "Update Auszugnummer wird ausgef\x00FChrt!";
      ADOQuery1.Active = false;
      ADOQuery1.SQL.Clear();
      ADOQuery1.SQL.Add("Select \"AUSZUG_ID_PK\", \"AUSZUG_NR\" from \"BANK_AUSZUG\"");
      ADOQuery1.Active = true;
      while (!ADOQuery1.Eof) {
        statementId = SysUtils.Trim(ADOQuery1.Fields.get_Fields(0).Text);
        statementNumber = SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text);
        // The ?? "" turns a null from Trim into an empty string so Length can be read.
        length = (SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text) ?? "").Length;
        // Numbers of one to three characters are padded to four, for example "7" becomes "0007".
        // Empty or longer values are written back unchanged.
        if (length == 1) {
          statementNumber = "000"+statementNumber;
        }
        else if (length == 2) {
          statementNumber = "00"+statementNumber;
        }
        else if (length == 3) {
          statementNumber = "0"+statementNumber;
        }

        ADOQuery2.SQL.Clear();
        ADOQuery2.SQL.Add("Update \"BANK_AUSZUG\" Set \"AUSZUG_NR\"="+":AUSZUG_NR"+" where \"AUSZUG_ID_PK\"="
          +":AUSZUG_ID");
        ADOQuery2.Parameters.ParamByName("AUSZUG_NR").Value = statementNumber;
        ADOQuery2.Parameters.ParamByName("AUSZUG_ID").Value = statementId;
        ADOQuery2.ExecSQL();
        ADOQuery1.Next();
      }

      DBUpdate.Units.DBUpdate.FGesamtupdate.Caption = "Update Vorgang Kundenummer wird ausgef\x00FChrt!";
      ADOQuery1.Active = false;
      ADOQuery1.SQL.Clear();
      ADOQuery1.SQL.Add("Select \"VORGANG_ID_PK\", \"KD_ID_FK\" from \"VORGANG\"");
      ADOQuery1.Active = true;
      if (ADOQuery1.RecordCount != 0) {
        while (!ADOQuery1.Eof) {
          processId = SysUtils.Trim(ADOQuery1.Fields.get_Fields(0).Text);
          customerId = SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text);
          // Customer ids of one to five characters are padded to six, for example "42" becomes
          // "000042". All other lengths pass through unchanged.
          length = (SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text) ?? "").Length;
          if (length == 1) {
            customerId = "00000"+customerId;
          }
          else if (length == 2) {
            customerId = "0000"+customerId;
          }
          else if (length == 3) {
            customerId = "000"+customerId;
          }
          else if (length == 4) {
            customerId = "00"+customerId;
          }
          else if (length == 5) {
            customerId = "0"+customerId;
          }
          else {
          }

          // Every process row is written back, including rows whose id was not padded.
          ADOQuery2.SQL.Clear();
          ADOQuery2.SQL.Add("Update \"VORGANG\" Set \"KD_ID_FK\"="+":KD_ID"+" where \"VORGANG_ID_PK\"="
            +":VORGANG_ID");
          ADOQuery2.Parameters.ParamByName("KD_ID").Value = customerId;
          ADOQuery2.Parameters.ParamByName("VORGANG_ID").Value = processId;
          ADOQuery2.ExecSQL();
          ADOQuery1.Next();
        }

      }

      // Closing the form here ends the update once every phase has finished.
      DBUpdate.Units.DBUpdate.FGesamtupdate.Close();
    }
    //-----------------------------------------------------------------------------

    static TFGesamtupdate()
    {
      // Makes sure the class constructor of DBUpdate.Units.DBUpdate has run before this form type
      // is used, so the static state of that unit, such as FGesamtupdate, is set up.
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DBUpdate.Units.DBUpdate).TypeHandle);
    }

    #pragma warning disable 1591
    /// <summary>
    /// Passes the owner on to TForm.
    /// </summary>
    public TFGesamtupdate(System.ComponentModel.Component AOwner)
             : base(AOwner) {}
    /// <summary>
    /// Exposed to Delphi code under the name CreateNew, and passes the owner, Dummy and the flags
    /// on to the matching TForm constructor.
    /// </summary>
    [TIdentifier("CreateNew")]
    public TFGesamtupdate(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] Int32 Dummy, [DefaultParameterValue( (CreateFlags)0 )] [In] Borland.Vcl.CreateFlags  Flags)
             : base(AOwner, Dummy, Flags) {}
    /// <summary>
    /// runtime type info object for TFGesamtupdate
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    public partial class DBUpdateFactory : TForm.FormFactory
    {
      /// <summary>
      /// Records which form type this factory builds and links the factory to the TForm factory as
      /// its parent.
      /// </summary>
      public DBUpdateFactory() : base()
      {
        FInstanceTypeHandle = typeof(TFGesamtupdate).TypeHandle;
        FClassParent = TForm.FormFactory.Instance;
      }
      
      static DBUpdateFactory()
      {
        // Creates the single factory instance and then runs TFGesamtupdate's class constructor, so
        // the unit's static state is ready before any form is built.
        Instance = new TFGesamtupdate.DBUpdateFactory();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFGesamtupdate).TypeHandle);
      }
      public override System.Object CreateInstance(System.ComponentModel.Component AOwner)
      {
        // Builds the form through the owner-only constructor.
        return new TFGesamtupdate(AOwner);
      }
      public override System.Object CreateInstance(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] Int32 Dummy, [In] [DefaultParameterValue( (CreateFlags)0 )] Borland.Vcl.CreateFlags  Flags)
      {
        // Builds the form through the CreateNew constructor with the given Dummy and flags.
        return new TFGesamtupdate(AOwner, Dummy, Flags);
      }
    }
    #pragma warning restore 1591
  } // TFGesamtupdate

} // DBUpdate
