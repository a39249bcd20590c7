/*
 * Runs the November update form against a fresh test database and checks four things: the defaults
 * it writes into NULL columns, the widening of VERANSTALTER.AGENTUR_NR, each cash sale's deposit
 * and rest taken from its policy's bank entries, and the split of text birth dates into day, month
 * and year columns. Run creates the form and raises OnActivate through Db.Activate, so each call
 * runs the whole update. Sale and CustomerDate read the results back by id or by LF_NR.
 */
using System;
using System.Linq;
using UpdateNovember;
using Xunit;
using static Borland.Vcl.Units.Forms;

namespace UpdatePrograms.Tests
{
  public sealed class UpdateNovemberTests : IDisposable
  {
    private readonly TestDatabase Db = new TestDatabase();

    public void Dispose() => Db.Dispose();

    private void Run()
    {
      UpdateNovember.Units.UpdateNovember.FUpdateNovember = new TFUpdateNovember(Application);
      var form = UpdateNovember.Units.UpdateNovember.FUpdateNovember;
      Db.Activate(form, form.ADOConnection1);
    }

    private object[] Sale(string Id) => Db.Rows($"select ANZAHLUNG, RESTZAHLUNG from VORGANG_BARVERKAUF where BARVERKAUF_ID_PK = '{Id}'").Single();

    private object[] CustomerDate(string LfNr) =>
      Db.Rows($"select KUNDE_TAG, KUNDE_MONAT, KUNDE_JAHR from KUNDE where LF_NR = '{LfNr}'").Single();

    [Fact]
    public void NullsGetDefaultsAndAgencyNumbersWiden()
    {
      Db.Insert("VORGANG_BARVERKAUF", new { BARVERKAUF_ID_PK = "1", PREIS = 10m, RESTZAHLUNG = 10m });
      Db.Insert("VORGANG", new { VORGANG_ID_PK = "1" });
      Db.Insert("KUNDE", new { KD_ID_PK = "1" });

      // The second run has to complete and leave the same values, so the defaults and the column
      // change can be applied again.
      Run();
      Run();

      // KD_NAME1 and KD_NAME2 default to a single space, while the flag columns default to an
      // empty string.
      Assert.Equal(new object[] { 0m, 0m, "", " ", " " }, Db.Rows("select ANZAHLUNG, ZAHLUNG, BARVERKAUF_ABGESCHLOSSEN, KD_NAME1, KD_NAME2 from VORGANG_BARVERKAUF").Single());
      Assert.Equal("", Db.Value("select VORGANG_ABGESCHLOSSEN from VORGANG"));
      Assert.Equal(new object[] { 0, 0, 0, "", "", "", 0m }, Db.Rows("select KUNDE_TAG, KUNDE_MONAT, KUNDE_JAHR, NOTIZ, WERBER_ID, SPERREN, KUNDE_UMSATZ from KUNDE").Single());
      // The width is read from Firebird's system tables RDB$RELATION_FIELDS and RDB$FIELDS, where
      // RDB$CHARACTER_LENGTH comes back as a short.
      Assert.Equal((short)30, Db.Value("select f.RDB$CHARACTER_LENGTH from RDB$RELATION_FIELDS r join RDB$FIELDS f on f.RDB$FIELD_NAME = r.RDB$FIELD_SOURCE where r.RDB$RELATION_NAME = 'VERANSTALTER' and r.RDB$FIELD_NAME = 'AGENTUR_NR'"));
    }

    [Fact]
    public void CashSalesArePaidDownByTheBankEntriesOfTheirPolicy()
    {
      Db.Insert("VERWALTUNG_PARAMETER", new { PARAMETER_ID_PK = "1", ABZIEH_VORST_VOLL_KONTO_ID_FK = "1571", ABZIEH_VORST_HALB_KONTO_ID_FK = "1576", UST_VOLL = "1775", UST_HALB = "1771" });
      Db.Insert("VORGANG_BARVERKAUF", new { BARVERKAUF_ID_PK = "1", POLICE = "P1", PREIS = 1000m });
      Db.Insert("BANK_AUSZUG", new { AUSZUG_ID_PK = 1, POLICE = "P1", KONTENRAHMEN_ID_FK = "1200", EINNAHME = 300m, AUSGABE = 0m });
      Db.Insert("BANK_AUSZUG", new { AUSZUG_ID_PK = 2, POLICE = "P1", KONTENRAHMEN_ID_FK = "1200", EINNAHME = 0m, AUSGABE = 50m });
      Db.Insert("BANK_AUSZUG", new { AUSZUG_ID_PK = 3, POLICE = "P1", KONTENRAHMEN_ID_FK = "1775", EINNAHME = 500m, AUSGABE = 0m });

      Run();

      // The 1200 entries count, 300 in less 50 out, giving a deposit of 250. The 500 on 1775,
      // which is UST_VOLL here, is left out. The rest is 1000 - 250 = 750.
      Assert.Equal(new object[] { 250m, 750m }, Sale("1"));
    }

    [Fact]
    public void SalesWithoutBankEntriesOrPolicyKeepTheirPrice()
    {
      Db.Insert("VORGANG_BARVERKAUF", new { BARVERKAUF_ID_PK = "1", POLICE = "P2", PREIS = 400m, RESTZAHLUNG = 1m });
      Db.Insert("VORGANG_BARVERKAUF", new { BARVERKAUF_ID_PK = "2", PREIS = 99.50m });
      Db.Insert("VORGANG_BARVERKAUF", new { BARVERKAUF_ID_PK = "3" });

      Run();

      // With no matching bank entries the deposit is 0 and the rest is set to the price, replacing
      // the old 1. A sale with no price gets 0 for both.
      Assert.Equal(new object[] { 0m, 400m }, Sale("1"));
      Assert.Equal(new object[] { 0m, 99.50m }, Sale("2"));
      Assert.Equal(new object[] { 0m, 0m }, Sale("3"));
    }

    [Fact]
    public void BirthDatesAreSplitAtTheDots()
    {
      Db.Insert("KUNDE", new { KD_ID_PK = "1", LF_NR = "1", GEB_DATUM = "07.03.1985" });
      Db.Insert("KUNDE", new { KD_ID_PK = "2", LF_NR = "2", GEB_DATUM = "7.3.1985" });

      Run();

      // Day and month may be written with or without a leading zero.
      Assert.Equal(new object[] { 7, 3, 1985 }, CustomerDate("1"));
      Assert.Equal(new object[] { 7, 3, 1985 }, CustomerDate("2"));
    }

    [Fact]
    public void BirthDatesOfAnotherFormGiveZeros()
    {
      Db.Insert("KUNDE", new { KD_ID_PK = "1", LF_NR = "1", GEB_DATUM = "7.3.85", KUNDE_TAG = 9 });
      Db.Insert("KUNDE", new { KD_ID_PK = "2", LF_NR = "2", GEB_DATUM = "1", KUNDE_TAG = 9 });

      Run();

      // A two-digit year, or a value with no dots, gives 0 in every part and replaces the earlier
      // KUNDE_TAG of 9.
      Assert.Equal(new object[] { 0, 0, 0 }, CustomerDate("1"));
      Assert.Equal(new object[] { 0, 0, 0 }, CustomerDate("2"));
    }
  }
}
