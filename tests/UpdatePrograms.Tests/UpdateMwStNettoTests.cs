/*
 * Runs the VAT/net update form against a fresh test database and checks how it splits each bank
 * entry's gross amount into MWST_EUR and BETRAG_NETTO. The constructor's parameter row names the
 * tax accounts and the two payment accounts, 1600 and 1400, that the cases depend on. Entry
 * inserts a bank entry with any of its amounts left NULL, and VatNetRate reads back VAT, net and
 * rate. Entries on ordinary accounts are split, entries on tax accounts stay unsplit unless they
 * are tied to a booking or policy, and payment-account entries are zeroed.
 */
using System;
using System.Linq;
using UpdateMwStNetto;
using Xunit;
using static Borland.Vcl.Units.Forms;

namespace UpdatePrograms.Tests
{
  public sealed class UpdateMwStNettoTests : IDisposable
  {
    private readonly TestDatabase Db = new TestDatabase();

    public UpdateMwStNettoTests()
    {
      Db.Insert("VERWALTUNG_PARAMETER", new
      {
        PARAMETER_ID_PK = "1", ABZIEH_VORST_VOLL_KONTO_ID_FK = "1571", ABZIEH_VORST_HALB_KONTO_ID_FK = "1576", UST_VOLL = "1775",
        UST_HALB = "1771", UST_16 = "1575", VST_16 = "1777", ZAHLUNG_VERANSTALTER_KT_ID_FK = "1600", ZAHLUNG_KUNDE_ID_FK = "1400",
      });
    }

    public void Dispose() => Db.Dispose();

    private void Run()
    {
      // The form is created through its factory and cast, then activated so that the update runs.
      UpdateMwStNetto.Units.UpdateMwStNetto.FUpdatMwStNetto = (TFUpdatMwStNetto)TFUpdatMwStNetto.UpdateMwStNettoFactory.Instance.CreateInstance(Application);
      var form = UpdateMwStNetto.Units.UpdateMwStNetto.FUpdatMwStNetto;
      Db.Activate(form, form.ADOConnection1);
    }

    private void Entry(int Id, string Account, int Rate, decimal? Income, decimal? Expense, decimal? Vat = null, decimal? Net = null, string Booking = null, string Police = null) =>
      Db.Insert("BANK_AUSZUG", new
      {
        AUSZUG_ID_PK = Id, KONTENRAHMEN_ID_FK = Account, MWST_PRO = Rate, EINNAHME = Income, AUSGABE = Expense,
        MWST_EUR = Vat, BETRAG_NETTO = Net, VORGANG_ID_FK = Booking, POLICE = Police,
      });

    private object[] VatNetRate(int Id) => Db.Rows($"select MWST_EUR, BETRAG_NETTO, MWST_PRO from BANK_AUSZUG where AUSZUG_ID_PK = {Id}").Single();

    [Fact]
    public void GrossIsSplitIntoVatAndNet()
    {
      Entry(1, "1200", 19, 100m, 0m);
      Entry(2, "1200", 19, 0m, 0m, Vat: 0m);

      Run();

      // 100 gross at 19% gives 100 * 19 / 119 = 15.97 VAT, leaving 84.03 net; a zero amount gives
      // zeros.
      Assert.Equal(new object[] { 15.97m, 84.03m, 19 }, VatNetRate(1));
      Assert.Equal(new object[] { 0m, 0m, 19 }, VatNetRate(2));
    }

    [Fact]
    public void IncomeIsTheGrossBeforeExpense()
    {
      Entry(1, "1200", 19, 119m, 50m);
      Entry(2, "1200", 7, 0m, 107m);
      Entry(3, "1200", 7, null, 107m);
      Entry(4, "1200", 7, null, null);

      Run();

      // Nonzero income is taken as the gross: 119 at 19% gives 19 and 100, and the 50 expense is
      // ignored. With zero or NULL income, the 107 expense at 7% gives 7 and 100. When both are
      // NULL, the result is zeros.
      Assert.Equal(new object[] { 19m, 100m, 19 }, VatNetRate(1));
      Assert.Equal(new object[] { 7m, 100m, 7 }, VatNetRate(2));
      Assert.Equal(new object[] { 7m, 100m, 7 }, VatNetRate(3));
      Assert.Equal(new object[] { 0m, 0m, 7 }, VatNetRate(4));
    }

    [Fact]
    public void EntryOnATaxAccountIsNotSplit()
    {
      Entry(1, "1775", 19, 119m, 0m);

      Run();

      // 1775 is UST_VOLL, so the entry is left unsplit, with NULL VAT and net.
      Assert.Equal(new object[] { DBNull.Value, DBNull.Value, 19 }, VatNetRate(1));
    }

    [Fact]
    public void TaxAccountEntriesOfABookingOrPolicyAreZeroed()
    {
      Entry(1, "1771", 0, 0m, 55m, Vat: 5m, Net: 50m, Booking: "V1");
      Entry(2, "1575", 0, 0m, 55m, Vat: 5m, Net: 50m, Police: "P1");
      Entry(3, "1777", 0, 0m, 55m, Vat: 5m, Net: 50m, Booking: "");

      Run();

      // A booking id or a policy zeroes VAT, net and rate. An empty booking id counts as none, so
      // entry 3 keeps 5 and 50.
      Assert.Equal(new object[] { 0m, 0m, 0 }, VatNetRate(1));
      Assert.Equal(new object[] { 0m, 0m, 0 }, VatNetRate(2));
      Assert.Equal(new object[] { 5m, 50m, 0 }, VatNetRate(3));
    }

    [Fact]
    public void PaymentAccountEntriesLoseTheirVat()
    {
      Entry(1, "1600", 19, 0m, 119m, Vat: 19m, Net: 100m);
      Entry(2, "1400", 19, 119m, 0m, Vat: 19m, Net: 100m);

      Run();

      // Entries on 1600 and 1400 lose their VAT, net and rate whatever their amounts.
      Assert.Equal(new object[] { 0m, 0m, 0 }, VatNetRate(1));
      Assert.Equal(new object[] { 0m, 0m, 0 }, VatNetRate(2));
    }
  }
}
