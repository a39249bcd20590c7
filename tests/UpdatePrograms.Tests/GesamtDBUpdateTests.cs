/*
 * Checks the GesamtDBUpdate form against a test database in the same way. Each test seeds rows;
 * Run constructs the form with Application as owner, stores it in the unit variable and hands it
 * with its connection to Db.Activate; the tables are then read back. Each test gets a fresh
 * TestDatabase, released in Dispose.
 */
using System;
using System.Linq;
using GesamtDBUpdate;
using Xunit;
using static Borland.Vcl.Units.Forms;

namespace UpdatePrograms.Tests
{
  public sealed class GesamtDBUpdateTests : IDisposable
  {
    private readonly TestDatabase Db = new TestDatabase();

    public void Dispose() => Db.Dispose();

    private void Run()
    {
      GesamtDBUpdate.Units.GesamtDBUpdate.FGesamtupdate = new TFGesamtupdate(Application);
      var form = GesamtDBUpdate.Units.GesamtDBUpdate.FGesamtupdate;
      Db.Activate(form, form.ADOConnection1);
    }

    /// <summary>
    /// Reads the split birth date of the one customer with that LF_NR; Single fails the test unless
    /// there is exactly one.
    /// </summary>
    private object[] CustomerDate(string LfNr) =>
      Db.Rows($"select KUNDE_TAG, KUNDE_MONAT, KUNDE_JAHR from KUNDE where LF_NR = '{LfNr}'").Single();

    [Fact]
    public void BirthDatesAreSplitIntoDayMonthAndYear()
    {
      Db.Insert("KUNDE", new { KD_ID_PK = "1", LF_NR = "1", GEB_DATUM = "24.12.1961" });
      // Day and month of one digit are accepted as well as two.
      Db.Insert("KUNDE", new { KD_ID_PK = "2", LF_NR = "2", GEB_DATUM = "1.2.1961" });
      Db.Insert("KUNDE_AP", new { KD_AP_ID_PK = "1", LF_NR = "7", GEB_DATUM = "01.02.1970" });
      Db.Insert("KUNDE_AP", new { KD_AP_ID_PK = "2", LF_NR = "8", GEB_DATUM = "1.2.1970" });
      Db.Insert("VERWALTUNG_MITARBEITER", new { MITARBEITER_ID_PK = "3", GEB_DATUM = "15.08.1980" });
      Db.Insert("VERWALTUNG_MITARBEITER", new { MITARBEITER_ID_PK = "4", GEB_DATUM = "15.8.1980" });

      Run();

      Assert.Equal(new object[] { 24, 12, 1961 }, CustomerDate("1"));
      Assert.Equal(new object[] { 1, 2, 1961 }, CustomerDate("2"));
      // Contact people and staff are split into their own columns: both spellings give 1, 2, 1970
      // and 15, 8, 1980.
      Assert.All(Db.Rows("select KUNDE_AP_TAG, KUNDE_AP_MONAT, KUNDE_AP_JAHR from KUNDE_AP"), row => Assert.Equal(new object[] { 1, 2, 1970 }, row));
      Assert.All(Db.Rows("select MITARBEITER_TAG, MITARBEITER_MONAT, MITARBEITER_JAHR from VERWALTUNG_MITARBEITER"), row => Assert.Equal(new object[] { 15, 8, 1980 }, row));
    }

    [Fact]
    public void ShortYearsAreExpandedAndRefusedDatesGiveZeros()
    {
      // Two-digit years are expected to become 1995 and 2005.
      Db.Insert("KUNDE", new { KD_ID_PK = "1", LF_NR = "1", GEB_DATUM = "05.03.95" });
      Db.Insert("KUNDE", new { KD_ID_PK = "2", LF_NR = "2", GEB_DATUM = "05.03.05" });
      Db.Insert("KUNDE", new { KD_ID_PK = "3", LF_NR = "3", GEB_DATUM = "31.02.1961" });
      Db.Insert("KUNDE", new { KD_ID_PK = "4", LF_NR = "4", GEB_DATUM = "1961-12-24" });
      Db.Insert("KUNDE", new { KD_ID_PK = "5", LF_NR = "5", GEB_DATUM = "" });

      Run();

      Assert.Equal(new object[] { 5, 3, 1995 }, CustomerDate("1"));
      Assert.Equal(new object[] { 5, 3, 2005 }, CustomerDate("2"));
      // 31.02 is no real date, and the ISO order and an empty text are refused; each of them
      // leaves 0, 0, 0.
      foreach (var lfNr in new[] { "3", "4", "5" })
        Assert.Equal(new object[] { 0, 0, 0 }, CustomerDate(lfNr));
    }

    [Fact]
    public void TurnoverAddsPaymentsAndCashSales()
    {
      Db.Insert("KUNDE", new { KD_ID_PK = "000001" });
      Db.Insert("KUNDE", new { KD_ID_PK = "000002" });
      Db.Insert("VORGANG", new { VORGANG_ID_PK = "1", KD_ID_FK = "000001" });
      Db.Insert("VORGANG", new { VORGANG_ID_PK = "2", KD_ID_FK = "000001" });
      Db.Insert("VORGANG_ZAHLUNGEN", new { VORGANG_ID_FK = "1", PREIS = 1000m });
      Db.Insert("VORGANG_ZAHLUNGEN", new { VORGANG_ID_FK = "2", PREIS = 250.50m });
      Db.Insert("VORGANG_BARVERKAUF", new { BARVERKAUF_ID_PK = "1", KD_ID_FK = "000001", PREIS = 12.50m });

      Run();

      // Customer 000001 has payments of 1000 + 250.50 for its two bookings plus a cash sale of
      // 12.50, which gives 1263; customer 000002 has nothing and gets 0, not NULL.
      Assert.Equal(new object[] { 1263m, 0m }, Db.Rows("select KUNDE_UMSATZ from KUNDE order by KD_ID_PK").Select(r => r[0]));
    }

    [Fact]
    public void ContactsNamedByNumberGetTheirCustomersNames()
    {
      Db.Insert("KUNDE", new { KD_ID_PK = "K1", NAME1 = "Muster", NAME2 = "Max" });
      Db.Insert("KUNDE", new { KD_ID_PK = "K2", NAME1 = "Beispiel", NAME2 = "Eva" });
      Db.Insert("VORGANG", new { VORGANG_ID_PK = "1", LF_NR = "4711", KD_ID_FK = "K2" });
      // A contact whose NAME1 is a number and who has a customer takes that customer's names.
      Db.Insert("KUNDE_AP", new { KD_AP_ID_PK = "1", LF_NR = "1", KD_ID_FK = "K1", NAME1 = "1234" });
      // Without a customer, the number 4711 is matched to the booking with that LF_NR, whose
      // customer K2 supplies the names and the KD_ID_FK.
      Db.Insert("KUNDE_AP", new { KD_AP_ID_PK = "2", LF_NR = "2", KD_ID_FK = "", NAME1 = "4711" });
      Db.Insert("KUNDE_AP", new { KD_AP_ID_PK = "3", LF_NR = "3", KD_ID_FK = "K1", NAME1 = "Meier", NAME2 = "Jo" });
      // 0815 matches no booking, so this contact stays as it is, as does the contact with a real
      // name.
      Db.Insert("KUNDE_AP", new { KD_AP_ID_PK = "4", LF_NR = "4", KD_ID_FK = "", NAME1 = "0815", NAME2 = "Schmidt" });

      Run();

      var contacts = Db.Rows("select NAME1, NAME2, KD_ID_FK from KUNDE_AP order by LF_NR");
      Assert.Equal(new object[] { "Muster", "Max", "K1" }, contacts[0]);
      Assert.Equal(new object[] { "Beispiel", "Eva", "K2" }, contacts[1]);
      Assert.Equal(new object[] { "Meier", "Jo", "K1" }, contacts[2]);
      Assert.Equal(new object[] { "0815", "Schmidt", "" }, contacts[3]);
    }

    [Fact]
    public void BookingsWithoutUserGetTheDefaultUser()
    {
      Db.Insert("VORGANG", new { VORGANG_ID_PK = "1", USER_ID_FK = "" });
      Db.Insert("VORGANG", new { VORGANG_ID_PK = "2", USER_ID_FK = "5" });

      Run();

      // An empty user becomes 1; a user that is already set is kept.
      Assert.Equal(new object[] { "1", "5" }, Db.Rows("select USER_ID_FK from VORGANG order by VORGANG_ID_PK").Select(r => r[0]));
    }
  }
}
