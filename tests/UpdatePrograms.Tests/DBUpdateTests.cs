/*
 * Checks the DBUpdate form's results against a test database. Each test seeds rows with Db.Insert,
 * builds the form through Run, which hands the form and its ADOConnection1 to Db.Activate, and
 * then reads the tables back with Db.Rows and Db.Value. xUnit builds a new instance for each test,
 * so each test gets its own TestDatabase, released in Dispose.
 */
using System;
using System.Linq;
using DBUpdate;
using Xunit;
using static Borland.Vcl.Units.Forms;

namespace UpdatePrograms.Tests
{
  public sealed class DBUpdateTests : IDisposable
  {
    private readonly TestDatabase Db = new TestDatabase();

    public void Dispose() => Db.Dispose();

    private void Run()
    {
      // The form is made through its class reference with Application as owner, and it is stored
      // in the unit variable before Db.Activate runs.
      DBUpdate.Units.DBUpdate.FGesamtupdate = (TFGesamtupdate)TFGesamtupdate.DBUpdateFactory.Instance.CreateInstance(Application);
      var form = DBUpdate.Units.DBUpdate.FGesamtupdate;
      Db.Activate(form, form.ADOConnection1);
    }

    private void Booking(string Id)
    {
      // Seeds what the payment summary needs: a parameter row naming 1600 as the organizer's
      // account and 1400 as the customer's, payment types 1 (Bar) and 2 (Inkasso), and the booking
      // with customer 000001.
      Db.Insert("VERWALTUNG_PARAMETER", new { PARAMETER_ID_PK = "1", ZAHLUNG_VERANSTALTER_KT_ID_FK = "1600", ZAHLUNG_KUNDE_ID_FK = "1400" });
      Db.Insert("ZAHLUNGSART", new { ZAHLUNGSART_ID_PK = "1", ABKZ = "Bar" });
      Db.Insert("ZAHLUNGSART", new { ZAHLUNGSART_ID_PK = "2", ABKZ = "Inkasso" });
      Db.Insert("VORGANG", new { VORGANG_ID_PK = Id, KD_ID_FK = "000001" });
    }

    /// <summary>
    /// Single fails the test unless the booking has exactly one summary row.
    /// </summary>
    private object[] Payments(string Id) =>
      Db.Rows($"select PREIS, INKASSO, VERANSTALTER_ZAHLUNG, ZAHLUNG, VERANSTALTER_RESTZAHLUNG, ANZAHLUNG from VORGANG_ZAHLUNGEN where VORGANG_ID_FK = '{Id}'").Single();

    [Fact]
    public void PaymentSummaryIsRebuiltFromServicesAndBankEntries()
    {
      Booking("V1");
      // A stale row for another booking, which must be gone after the run (see the row count
      // below).
      Db.Insert("VORGANG_ZAHLUNGEN", new { VORGANG_ID_FK = "OLD", PREIS = 1m });
      Db.Insert("VORGANG_LEISTUNGEN", new { VORGANG_LEISTUNGEN_ID_PK = "L1", VORGANG_ID_FK = "V1", ZAHLUNGSART_ID_FK = "1", PREIS1 = 800m });
      Db.Insert("VORGANG_LEISTUNGEN", new { VORGANG_LEISTUNGEN_ID_PK = "L2", VORGANG_ID_FK = "V1", ZAHLUNGSART_ID_FK = "2", PREIS1 = 200m });
      Db.Insert("BANK_AUSZUG", new { AUSZUG_ID_PK = 1, VORGANG_ID_FK = "V1", KONTENRAHMEN_ID_FK = "1600", EINNAHME = 0m, AUSGABE = 500m });
      Db.Insert("BANK_AUSZUG", new { AUSZUG_ID_PK = 2, VORGANG_ID_FK = "V1", KONTENRAHMEN_ID_FK = "1600", EINNAHME = 200m, AUSGABE = 0m });
      Db.Insert("BANK_AUSZUG", new { AUSZUG_ID_PK = 3, VORGANG_ID_FK = "V1", KONTENRAHMEN_ID_FK = "1400", EINNAHME = 600m, AUSGABE = 0m });
      Db.Insert("BANK_AUSZUG", new { AUSZUG_ID_PK = 4, VORGANG_ID_FK = "V1", KONTENRAHMEN_ID_FK = "1400", EINNAHME = 0m, AUSGABE = 100m });

      Run();

      // Worked through: PREIS 800+200 = 1000, INKASSO the 200 paid by Inkasso,
      // VERANSTALTER_ZAHLUNG 1000-200 = 800, ZAHLUNG 500-200 = 300 on account 1600,
      // VERANSTALTER_RESTZAHLUNG 800-300 = 500, ANZAHLUNG 600-100 = 500 on account 1400.
      Assert.Equal(new object[] { 1000m, 200m, 800m, 300m, 500m, 500m }, Payments("V1"));
      Assert.Single(Db.Rows("select * from VORGANG_ZAHLUNGEN"));
      // The generator is expected to stand at 1 after the run.
      Assert.Equal(1L, Db.Value("select gen_id(VORGANG_ZAHLUNGEN_GEN, 0) from RDB$DATABASE"));
    }

    [Fact]
    public void BookingsWithoutBankEntriesOrServices()
    {
      Booking("V2");
      // V3 has neither services nor a customer, yet it still gets a summary row, with zeros rather
      // than NULLs.
      Db.Insert("VORGANG", new { VORGANG_ID_PK = "V3" });
      Db.Insert("VORGANG_LEISTUNGEN", new { VORGANG_LEISTUNGEN_ID_PK = "L3", VORGANG_ID_FK = "V2", ZAHLUNGSART_ID_FK = "1", PREIS1 = 300m });
      Db.Insert("VORGANG_LEISTUNGEN", new { VORGANG_LEISTUNGEN_ID_PK = "L4", VORGANG_ID_FK = "V2", ZAHLUNGSART_ID_FK = "2", PREIS1 = 50m });

      Run();

      // Without bank entries: 300+50 = 350, Inkasso 50, 350-50 = 300 to the organizer, nothing
      // paid, so all 300 remain.
      Assert.Equal(new object[] { 350m, 50m, 300m, 0m, 300m, 0m }, Payments("V2"));
      Assert.Equal(new object[] { 0m, 0m, 0m, 0m, 0m, 0m }, Payments("V3"));
    }

    [Fact]
    public void IsoDatesBecomeGermanDates()
    {
      Db.Insert("KUNDE", new { KD_ID_PK = "1", GEB_DATUM = "1975-04-23" });
      Db.Insert("KUNDE", new { KD_ID_PK = "2", GEB_DATUM = "24.12.1961" });
      // Empty dates stay empty, and dates already written as day.month.year are left as they are.
      Db.Insert("KUNDE", new { KD_ID_PK = "3", GEB_DATUM = "" });
      Db.Insert("VERWALTUNG_MITARBEITER", new { MITARBEITER_ID_PK = "1", GEB_DATUM = "1980-01-02" });
      Db.Insert("KUNDE_AP", new { KD_AP_ID_PK = "1", GEB_DATUM = "1975-04-23", GUELTIG_BIS = "2008-12-31" });
      Db.Insert("KUNDE_AP", new { KD_AP_ID_PK = "2", GEB_DATUM = "", GUELTIG_BIS = "" });

      Run();

      Assert.Equal(new[] { "23.04.1975", "24.12.1961", "" }, Db.Rows("select GEB_DATUM from KUNDE order by KD_ID_PK").Select(r => r[0]));
      Assert.Equal("02.01.1980", Db.Value("select GEB_DATUM from VERWALTUNG_MITARBEITER"));
      Assert.Equal(new object[] { "23.04.1975", "31.12.2008" }, Db.Rows("select GEB_DATUM, GUELTIG_BIS from KUNDE_AP where KD_AP_ID_PK = '1'").Single());
      Assert.Equal(new object[] { "", "" }, Db.Rows("select GEB_DATUM, GUELTIG_BIS from KUNDE_AP where KD_AP_ID_PK = '2'").Single());
    }

    [Fact]
    public void BalancesAreCarriedOnFromTheOpeningBalance()
    {
      Db.Insert("BANK", new { BANK_ID_PK = "1", SALDO = 0m });
      Db.Insert("BANK", new { BANK_ID_PK = "2", SALDO = 77m });
      // Only the first statement carries an opening SALDO: 100+50 gives 150, then 150-30 gives
      // 120, and bank 1 takes that 120, while bank 2 without statements keeps 77.
      Db.Insert("BANK_AUSZUG", new { AUSZUG_ID_PK = 1, BANK_ID_FK = "1", EINNAHME = 0m, AUSGABE = 0m, SALDO = 100m });
      Db.Insert("BANK_AUSZUG", new { AUSZUG_ID_PK = 2, BANK_ID_FK = "1", EINNAHME = 50m, AUSGABE = 0m });
      Db.Insert("BANK_AUSZUG", new { AUSZUG_ID_PK = 3, BANK_ID_FK = "1", EINNAHME = 0m, AUSGABE = 30m });

      Run();

      Assert.Equal(new object[] { 100m, 150m, 120m }, Db.Rows("select SALDO from BANK_AUSZUG order by AUSZUG_ID_PK").Select(r => r[0]));
      Assert.Equal(new object[] { 120m, 77m }, Db.Rows("select SALDO from BANK order by BANK_ID_PK").Select(r => r[0]));
    }

    [Fact]
    public void StatementNumbersArePaddedToFourDigits()
    {
      Db.Insert("BANK_AUSZUG", new { AUSZUG_ID_PK = 1, AUSZUG_NR = "7" });
      Db.Insert("BANK_AUSZUG", new { AUSZUG_ID_PK = 2, AUSZUG_NR = "123" });
      // Numbers longer than four digits are kept unchanged.
      Db.Insert("BANK_AUSZUG", new { AUSZUG_ID_PK = 3, AUSZUG_NR = "12345" });

      Run();

      Assert.Equal(new object[] { "0007", "0123", "12345" }, Db.Rows("select AUSZUG_NR from BANK_AUSZUG order by AUSZUG_ID_PK").Select(r => r[0]));
    }

    [Fact]
    public void CustomerNumbersOfBookingsArePaddedToSixDigits()
    {
      Db.Insert("VORGANG", new { VORGANG_ID_PK = "1", KD_ID_FK = "42" });
      // Seven digits are kept unchanged.
      Db.Insert("VORGANG", new { VORGANG_ID_PK = "2", KD_ID_FK = "1234567" });

      Run();

      Assert.Equal(new object[] { "000042", "1234567" }, Db.Rows("select KD_ID_FK from VORGANG order by VORGANG_ID_PK").Select(r => r[0]));
    }
  }
}
