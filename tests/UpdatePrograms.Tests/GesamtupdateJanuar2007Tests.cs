/*
 * Runs the January 2007 update form against a fresh test database and checks four things: the
 * counters it writes into VERWALTUNG_PARAMETER, the voucher and internal numbers it gives to 2007
 * bank entries, the VAT and net amounts it fills in, and the ID module's number increment. Each
 * test fills tables through Db, calls Run, and reads the rows back. Run builds the form and lets
 * Db.Activate raise OnActivate, so one call runs the whole update. The constructor inserts the
 * single parameter row that every test needs; its account ids name the tax accounts, such as 1775
 * for UST_VOLL.
 */
using System;
using System.Linq;
using Borland.Vcl;
using GesamtupdateJanuar_2007;
using ID_Berechnung;
using Xunit;
using static Borland.Vcl.Units.Forms;

namespace UpdatePrograms.Tests
{
  public sealed class GesamtupdateJanuar2007Tests : IDisposable
  {
    private readonly TestDatabase Db = new TestDatabase();

    public GesamtupdateJanuar2007Tests()
    {
      // Account 1775 is UST_VOLL here, and entry 3 of the voucher test books on it.
      Db.Insert("VERWALTUNG_PARAMETER", new
      {
        PARAMETER_ID_PK = "1", ABZIEH_VORST_VOLL_KONTO_ID_FK = "1571", ABZIEH_VORST_HALB_KONTO_ID_FK = "1576", UST_VOLL = "1775",
        UST_HALB = "1771", UST_16 = "1575", VST_16 = "1777",
      });
    }

    public void Dispose() => Db.Dispose();

    private void Run()
    {
      // The global ID module is assigned before the form is created and activated, so it is in
      // place when the update runs.
      ID_Berechnung.Units.ID_Berechnung.IdBerechnung = new TIDBerechnung(Application);
      GesamtupdateJanuar_2007.Units.GesamtupdateJanuar_2007.FGesamtupdateJanuar2007 = new TFGesamtupdateJanuar2007(Application);
      var form = GesamtupdateJanuar_2007.Units.GesamtupdateJanuar_2007.FGesamtupdateJanuar2007;
      Db.Activate(form, form.ADOConnection1);
    }

    private void Entry(int Id, DateTime Date, string Booking, string Account, string Voucher = null) =>
      Db.Insert("BANK_AUSZUG", new { AUSZUG_ID_PK = Id, DATUM = Date, VORGANG_ID_FK = Booking, KONTENRAHMEN_ID_FK = Account, BELEG_NR = Voucher });

    private object[] Numbers(int Id) => Db.Rows($"select BELEG_NR, INTERN_NR from BANK_AUSZUG where AUSZUG_ID_PK = {Id}").Single();

    [Fact]
    public void CountersTakeTheHighestNumbers()
    {
      Db.Insert("VORGANG", new { VORGANG_ID_PK = "000001", RECHNUNGS_NR = "R0007" });
      Db.Insert("VORGANG", new { VORGANG_ID_PK = "000002", RECHNUNGS_NR = "R0005" });
      Db.Insert("KUNDE", new { KD_ID_PK = "000010" });
      Db.Insert("KUNDE", new { KD_ID_PK = "000042" });

      Run();

      // The expected values are the highest booking id 000002 and the highest invoice number R0007
      // (not the last one inserted). The customer key is 000042 from the larger customer id.
      // Counters with no source rows get 000001, and the internal counter is 1 because there are
      // no bank entries.
      Assert.Equal(new object[] { "000002", "R0007", "000001", "000001", "000001", "000042", "000001", "1" },
        Db.Rows("select VORGANG_ID_FK, VORGANG_RECHNUNG_NR, VORGANG_GUTSCHRIFT_NR, VORGANG_ANGEBOT_NR, VORGANG_STORNO_NR, KD_SCHLUESSEL, BELEG_NR_KREIS, INTERN_NR_KREIS from VERWALTUNG_PARAMETER").Single());
    }

    [Fact]
    public void VouchersAreNumberedFrom2007()
    {
      Entry(1, new DateTime(2007, 1, 2), "V1", "1200");
      Entry(2, new DateTime(2007, 1, 2), "V1", "1200");
      Entry(3, new DateTime(2007, 1, 5), "V2", "1775");
      Entry(4, new DateTime(2006, 12, 30), "V3", "1200");

      Run();

      // Entries 1 and 2 share booking V1 and the same date, so they share voucher 000001 but get
      // internal numbers 1 and 2. Entry 3, on tax account 1775, gets voucher 000002 yet keeps
      // internal number 2. The 2006 entry stays NULL.
      Assert.Equal(new object[] { "000001", "1" }, Numbers(1));
      Assert.Equal(new object[] { "000001", "2" }, Numbers(2));
      Assert.Equal(new object[] { "000002", "2" }, Numbers(3));
      Assert.Equal(new object[] { DBNull.Value, DBNull.Value }, Numbers(4));
      // Both counters end at the last voucher and internal number that were handed out.
      Assert.Equal(new object[] { "000002", "2" }, Db.Rows("select BELEG_NR_KREIS, INTERN_NR_KREIS from VERWALTUNG_PARAMETER").Single());
    }

    [Fact]
    public void VouchersAreNotRenumberedOnceOneHasANumber()
    {
      Entry(1, new DateTime(2007, 1, 2), "V1", "1200", "000005");
      Entry(2, new DateTime(2007, 1, 3), "V2", "1200");

      Run();

      // Because entry 1 already carries 000005, no numbering happens at all: neither entry gets an
      // internal number, and entry 2 stays without a voucher.
      Assert.Equal(new object[] { "000005", DBNull.Value }, Numbers(1));
      Assert.Equal(new object[] { DBNull.Value, DBNull.Value }, Numbers(2));
    }

    [Fact]
    public void VatAndNetAreFilledFromTheAmount()
    {
      Db.Insert("BANK_AUSZUG", new { AUSZUG_ID_PK = 1, BETRAG = 119m, MWST_PRO = 19, MWST_EUR = 0m });
      Db.Insert("BANK_AUSZUG", new { AUSZUG_ID_PK = 2, BETRAG = 214m, MWST_PRO = 7, MWST_EUR = 14m, BETRAG_NETTO = 0m });
      Db.Insert("BANK_AUSZUG", new { AUSZUG_ID_PK = 3, BETRAG = 50m, MWST_PRO = 0, MWST_EUR = 3m });

      Run();

      // Row 1: 119 at 19% gives 19 VAT and 100 net. Row 2 keeps its VAT of 14, so net is 214 - 14
      // = 200. Row 3 is at 0%, so its VAT of 3 is cleared and both values become 0.
      Assert.Equal(new object[] { 19m, 100m }, Db.Rows("select MWST_EUR, BETRAG_NETTO from BANK_AUSZUG where AUSZUG_ID_PK = 1").Single());
      Assert.Equal(new object[] { 14m, 200m }, Db.Rows("select MWST_EUR, BETRAG_NETTO from BANK_AUSZUG where AUSZUG_ID_PK = 2").Single());
      Assert.Equal(new object[] { 0m, 0m }, Db.Rows("select MWST_EUR, BETRAG_NETTO from BANK_AUSZUG where AUSZUG_ID_PK = 3").Single());
    }

    [Fact]
    public void IdBerechnenGivesTheNextNumberAtTheSameWidth()
    {
      var module = new TIDBerechnung(Application);
      string Next(string Last, string First = "1") => module.IdBerechnen(ref Last, ref First);

      // Next adds one and pads back to the input width, so 000099 gives 000100, while the unpadded
      // 99 grows to 100. With First "0" the last number comes back unchanged, and a leading space
      // is dropped.
      Assert.Equal("000002", Next("000001"));
      Assert.Equal("000100", Next("000099"));
      Assert.Equal("00000100", Next("00000099"));
      Assert.Equal("100", Next("99"));
      Assert.Equal("12", Next("11"));
      Assert.Equal("000099", Next("000099", "0"));
      Assert.Equal("000001", Next("000000"));
      Assert.Equal("00000002", Next("00000001"));
      Assert.Equal("000002", Next(" 000001"));
    }
  }
}
