/*
 * Runs the November update form against a fresh test database and checks what it writes: the
 * customer's remaining payment in VORGANG_ZAHLUNGEN, the booking payment totals gathered from
 * services, service fees and bank entries, a note relation row for each customer note, and the
 * "Ausgaben" cash-sale option. Run builds the form and lets Db.Activate raise OnActivate, so one
 * call runs every step. Rest and Payments read a booking's payment row back, and Booking creates a
 * booking whose payment row the totals step fills. The failing-row test shows that a bad row is
 * written to Error_KD_Restzahlung.log in the working directory and the run carries on.
 */
using System;
using System.IO;
using System.Linq;
using Gesamtupdate_November;
using Xunit;
using static Borland.Vcl.Units.Forms;

namespace UpdatePrograms.Tests
{
  public sealed class GesamtupdateNovemberTests : IDisposable
  {
    private readonly TestDatabase Db = new TestDatabase();

    public void Dispose() => Db.Dispose();

    private void Run()
    {
      Gesamtupdate_November.Units.Gesamtupdate_November.FGesamtupdateNovember = new TFGesamtupdateNovember(Application);
      var form = Gesamtupdate_November.Units.Gesamtupdate_November.FGesamtupdateNovember;
      Db.Activate(form, form.ADOConnection1);
    }

    private object Rest(string Booking) => Db.Value($"select RESTZAHLUNG from VORGANG_ZAHLUNGEN where VORGANG_ID_FK = '{Booking}'");

    private object[] Payments(string Booking) =>
      Db.Rows($"select PREIS, INKASSO, VERANSTALTER_ZAHLUNG, ZAHLUNG, ANZAHLUNG, VERANSTALTER_RESTZAHLUNG from VORGANG_ZAHLUNGEN where VORGANG_ID_FK = '{Booking}'").Single();

    /// <summary>
    /// A VORGANG row and a payment row with zero price, collection and deposit are inserted, so the
    /// totals tests start from a booking whose payment row already exists.
    /// </summary>
    private void Booking(string Id)
    {
      Db.Insert("VORGANG", new { VORGANG_ID_PK = Id });
      Db.Insert("VORGANG_ZAHLUNGEN", new { VORGANG_ID_FK = Id, PREIS = 0m, INKASSO = 0m, ANZAHLUNG = 0m });
    }

    [Fact]
    public void RemainingPaymentSubtractsTheDeposit()
    {
      Db.Insert("VORGANG_ZAHLUNGEN", new { VORGANG_ID_FK = "1", PREIS = 1000m, INKASSO = 200m, ANZAHLUNG = 300m });

      Run();

      // A price of 1000, less 200 collected and 300 deposit, leaves 500.
      Assert.Equal(500m, Rest("1"));
    }

    [Fact]
    public void NegativeBalanceHasTheDepositAdded()
    {
      Db.Insert("VORGANG_ZAHLUNGEN", new { VORGANG_ID_FK = "1", PREIS = 100m, INKASSO = 250m, ANZAHLUNG = 50m });

      Run();

      // 100 - 250 is -150; the deposit of 50 is added to that negative result, giving -100.
      Assert.Equal(-100m, Rest("1"));
    }

    [Fact]
    public void FailingRowIsLoggedAndSkipped()
    {
      // The log is removed first so that a file left by another run can't satisfy the StartsWith
      // check, and it is removed again at the end.
      File.Delete("Error_KD_Restzahlung.log");
      // Row 1 has no PREIS, which makes its calculation fail.
      Db.Insert("VORGANG_ZAHLUNGEN", new { VORGANG_ID_FK = "1", INKASSO = 0m, ANZAHLUNG = 0m });
      Db.Insert("VORGANG_ZAHLUNGEN", new { VORGANG_ID_FK = "2", PREIS = 10m, INKASSO = 0m, ANZAHLUNG = 0m });

      Run();

      // The log line begins with the table name and the booking id. Row 1 keeps NULL, row 2 is
      // still computed as 10, and the later cash-sale step still ran.
      Assert.StartsWith("Vorgang_Zahlungen: 1 - ", File.ReadAllText("Error_KD_Restzahlung.log"));
      Assert.Equal(DBNull.Value, Rest("1"));
      Assert.Equal(10m, Rest("2"));
      Assert.Equal("Ausgaben", Db.Value("select BAR_AUSWAHL from VORGANG_BARVERKAUF_AUSWAHL"));
      File.Delete("Error_KD_Restzahlung.log");
    }

    [Fact]
    public void NotesBecomeNoteRelationsOfTheDemoUser()
    {
      Db.Insert("VERWALTUNG_MITARBEITER", new { MITARBEITER_ID_PK = "1", USER_NAME = "Chef" });
      Db.Insert("VERWALTUNG_MITARBEITER", new { MITARBEITER_ID_PK = "2", USER_NAME = "Demo-Benutzer" });
      Db.Insert("KUNDE", new { KD_ID_PK = "K1", NAME1 = "Muster", NAME2 = "Max", NOTIZ = "ruft abends an" });
      Db.Insert("KUNDE", new { KD_ID_PK = "K2", NAME1 = "", NAME3 = "Firma Beispiel", NOTIZ = "Rabatt" });

      Run();

      var today = DateTime.Today;
      // The relation belongs to the employee named Demo-Benutzer (id 2), has category 1, is dated
      // and marked changed today, and has the subject "NAME1, NAME2". K2's NAME1 is empty, so its
      // subject is NAME3.
      Assert.Equal(new object[] { "K1", today, "1", "Muster, Max", "ruft abends an", today, "2" },
        Db.Rows("select KD_ID_FK, DATUM, KATEGORIE_ID_FK, BETREFF, NOTIZ, GEAENDERT, USER_ID_FK from KUNDE_NOTIZ_RELATION where KD_ID_FK = 'K1'").Single());
      Assert.Equal("Firma Beispiel", Db.Value("select BETREFF from KUNDE_NOTIZ_RELATION where KD_ID_FK = 'K2'"));
    }

    [Fact]
    public void CustomerWithANoteRelationGetsNoNewOne()
    {
      Db.Insert("VERWALTUNG_MITARBEITER", new { MITARBEITER_ID_PK = "7", USER_NAME = "Chef" });
      Db.Insert("KUNDE", new { KD_ID_PK = "K1", NAME1 = "Muster", NOTIZ = "neu" });
      Db.Insert("KUNDE", new { KD_ID_PK = "K2", NAME1 = "Beispiel", NOTIZ = "neu" });
      Db.Insert("KUNDE_NOTIZ_RELATION", new { KD_ID_FK = "K1", NOTIZ = "alt" });

      Run();

      // K1 already has a relation, so its old note stays the only one. K2's new row goes to
      // employee 7, the only employee, because no Demo-Benutzer exists.
      Assert.Equal(new object[] { "alt" }, Db.Rows("select NOTIZ from KUNDE_NOTIZ_RELATION where KD_ID_FK = 'K1'").Single());
      Assert.Equal("7", Db.Value("select USER_ID_FK from KUNDE_NOTIZ_RELATION where KD_ID_FK = 'K2'"));
    }

    [Fact]
    public void BookingPaymentsComeFromServicesFeesAndBankEntries()
    {
      Db.Insert("VERWALTUNG_PARAMETER", new { PARAMETER_ID_PK = "1", ZAHLUNG_VERANSTALTER_KT_ID_FK = "1600", ZAHLUNG_KUNDE_ID_FK = "1400" });
      Db.Insert("ZAHLUNGSART", new { ZAHLUNGSART_ID_PK = "1", ABKZ = "Bar" });
      Db.Insert("ZAHLUNGSART", new { ZAHLUNGSART_ID_PK = "2", ABKZ = "Inkasso" });
      Db.Insert("LEISTUNG_SERVICEENTGELT", new { LEISTUNG_SERVICEENTGELT_ID_PK = "S1" });
      Booking("V1");
      Db.Insert("VORGANG_LEISTUNGEN", new { VORGANG_LEISTUNGEN_ID_PK = "L1", VORGANG_ID_FK = "V1", ZAHLUNGSART_ID_FK = "1", PREIS1 = 800m });
      Db.Insert("VORGANG_LEISTUNGEN", new { VORGANG_LEISTUNGEN_ID_PK = "L2", VORGANG_ID_FK = "V1", ZAHLUNGSART_ID_FK = "2", PREIS1 = 400m });
      Db.Insert("VORGANG_SERVICE_RELATION", new { LEISTUNG_ID_FK = "L1", SERVICEENTGELT_ID_FK = "S1", ENTGELT = 15m, ANZAHL = 2 });
      Db.Insert("VORGANG_SERVICE_RELATION", new { LEISTUNG_ID_FK = "L2", SERVICEENTGELT_ID_FK = "S1", ENTGELT = 20m });
      Db.Insert("BANK_AUSZUG", new { AUSZUG_ID_PK = 1, VORGANG_ID_FK = "V1", KONTENRAHMEN_ID_FK = "1600", TEXT = "Zahlung", EINNAHME = 0m, AUSGABE = 750m });
      Db.Insert("BANK_AUSZUG", new { AUSZUG_ID_PK = 2, VORGANG_ID_FK = "V1", KONTENRAHMEN_ID_FK = "1600", TEXT = "Serviceentgelt", EINNAHME = 0m, AUSGABE = 99m });
      Db.Insert("BANK_AUSZUG", new { AUSZUG_ID_PK = 3, VORGANG_ID_FK = "V1", KONTENRAHMEN_ID_FK = "1400", TEXT = "Anzahlung", EINNAHME = 600m, AUSGABE = 0m });

      Run();

      // PREIS 1200 is the sum of both services. ZAHLUNG 750 is the 1600 expense with the text
      // Zahlung, not the 99 service-fee entry. ANZAHLUNG 600 is the 1400 income. The last value,
      // 20, is 770 less the 750 paid.
      Assert.Equal(new object[] { 1200m, 380m, 770m, 750m, 600m, 20m }, Payments("V1"));
    }

    [Fact]
    public void BookingsWithoutBankEntriesOrServices()
    {
      Db.Insert("ZAHLUNGSART", new { ZAHLUNGSART_ID_PK = "1", ABKZ = "Bar" });
      Booking("V1");
      Booking("V2");
      Db.Insert("VORGANG_LEISTUNGEN", new { VORGANG_LEISTUNGEN_ID_PK = "L1", VORGANG_ID_FK = "V1", ZAHLUNGSART_ID_FK = "1", PREIS1 = 500m });

      Run();

      // V1's single Bar service of 500 gives a price, organiser payment and organiser rest of 500
      // each, with nothing paid. V2 has no services and gets zeros rather than NULLs.
      Assert.Equal(new object[] { 500m, 0m, 500m, 0m, 0m, 500m }, Payments("V1"));
      Assert.Equal(new object[] { 0m, 0m, 0m, 0m, 0m, 0m }, Payments("V2"));
    }

    [Fact]
    public void CashSaleOptionAusgabenIsAddedOnce()
    {
      // Running twice checks that the option row is only inserted when it is missing.
      Run();
      Run();

      Assert.Equal(new object[] { "Ausgaben" }, Db.Rows("select BAR_AUSWAHL from VORGANG_BARVERKAUF_AUSWAHL").Single());
    }
  }
}
