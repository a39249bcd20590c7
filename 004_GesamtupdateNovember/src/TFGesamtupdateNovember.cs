/*
 * Runs a one-off recalculation and cleanup of booking data when the form is activated, then closes
 * the form. FormActivate works through its passes in a fixed order. It recalculates RESTZAHLUNG
 * for each VORGANG_ZAHLUNGEN row, picks a user id, copies customer notes into
 * KUNDE_NOTIZ_RELATION, zeroes null BETRAG_NETTO values, recomputes the payment columns per
 * VORGANG from fees, item prices and bank statement sums, and adds an 'Ausgaben' choice if it is
 * missing. Amounts stay as strings and are converted with StrToFloat, FloatToStr and Format, and
 * commas become dots before they go into SQL. The few query components are shared between passes,
 * and the dataset that drives a loop is never reused inside that loop.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using Borland.Delphi.Units;
namespace Gesamtupdate_November
{
	[TUnitNameAttribute("Gesamtupdate_November")]
	public partial class TFGesamtupdateNovember : TForm
	{
		/// <summary>
		/// Ordinal comparison that treats null as an empty string. It returns 0 only on an exact
		/// match, so the equality tests below are case-sensitive and a null variable counts as
		/// empty.
		/// </summary>
		private static int StrCompare(string S1, string S2)
		{
			return string.CompareOrdinal(S1 ?? "", S2 ?? "");
		}

		/// <summary>
		/// Does all of the update work inside the activation handler, one pass after another, and
		/// closes the form at the end. Sender is not read.
		/// </summary>
		public void FormActivate(System.Object Sender)
		{
			TStringList errorLog = null;
			// Every amount is held as text and parsed again at each step, so StrToFloat,
			// FloatToStr and Format depend on the locale's decimal separator. income and expense
			// are not reset for each process, but the way the sums are built below gives the same
			// totals.
			string price = default(string), collection = default(string), deposit = default(string), restPayment = default(string), balance = default(string), processId = default(string), customerId = default(string), note = default(string), subject = default(string), name1 = default(string), name2 = default(string), name3 = default(string), categoryId = default(string), userId = default(string), collectionFees = default(string), serviceFee = default(string), serviceFeeSum = default(string), fee = default(string), quantity = default(string), incomeSum = default(string), expenseSum = default(string), lastStatementId = default(string), accountId = default(string), income = default(string), expense = default(string), payment = default(string), downPayment = default(string), paymentTypeId = default(string), itemFee = default(string), itemFeeSum = default(string), itemFeeAmount = default(string), itemFeeQuantity = default(string), organizerPayment = default(string), organizerRest = default(string), organizerRestFormatted = default(string);
			TDateTime today;
			int minusPos;
			// A single list collects errors from every pass. Each SaveToFile writes the whole list
			// so far, so a later log file also repeats messages from earlier passes.
			errorLog = new TStringList();
			ADOQuery1.Active = false;
			ADOQuery1.SQL.Clear();
			ADOQuery1.SQL.Add("Select \"VORGANG_ID_FK\" from \"VORGANG_ZAHLUNGEN\"");
			ADOQuery1.Active = true;
			// Each process row has its own try block, and Next is called after the catch, so a
			// failing row is logged and the loop goes on.
			while (!(ADOQuery1.Eof))
			{
				try
				{
					processId = SysUtils.Trim(ADOQuery1.Fields.get_Fields(0).Text);
					ADOQAllgemain.Active = false;
					ADOQAllgemain.SQL.Clear();
					// Only the current, first record of this result is read. If several rows share
					// the VORGANG_ID_FK, the first row's values are used, but the update below
					// writes to all of them.
					ADOQAllgemain.SQL.Add("Select \"PREIS\",\"ANZAHLUNG\", \"INKASSO\" from \"VORGANG_ZAHLUNGEN\" where \"VORGANG_ID_FK\"='" + SysUtils.Trim(processId) + "'");
					ADOQAllgemain.Active = true;
					price = "0";
					deposit = "0";
					collection = "0";
					restPayment = "0";
					price = SysUtils.Trim(ADOQAllgemain.Fields.get_Fields(0).Text);
					deposit = SysUtils.Trim(ADOQAllgemain.Fields.get_Fields(1).Text);
					collection = SysUtils.Trim(ADOQAllgemain.Fields.get_Fields(2).Text);
					// An empty or non-numeric field makes StrToFloat raise. The row then goes to
					// the log and gets no update.
					balance = SysUtils.FloatToStr(SysUtils.StrToFloat(price) - SysUtils.StrToFloat(collection));
					// Rounding through "%10.2f" and then trimming gives a non-empty string, so the
					// first-character test below is safe.
					balance = SysUtils.Trim(SysUtils.Format("%10.2f", new object[] { SysUtils.StrToFloat(SysUtils.Trim(balance)) }));
					// The deposit is added when the balance is negative and subtracted when it is
					// not. For example, price 100, collection 30 and deposit 20 give a balance of
					// 70.00 and a rest of 50.00. Price 30 and collection 100 give -70.00 and a
					// rest of -50.00.
					if (StrCompare(SysUtils.Trim(balance).Substring(0, (1)), "-") == 0)
					{
						restPayment = SysUtils.Trim(SysUtils.Format("%10.2f", new object[] { SysUtils.StrToFloat(SysUtils.Trim(balance)) + SysUtils.StrToFloat(deposit) }));
					}
					else
					{
						restPayment = SysUtils.Trim(SysUtils.Format("%10.2f", new object[] { SysUtils.StrToFloat(SysUtils.Trim(balance)) - SysUtils.StrToFloat(deposit) }));
					}
					ADOQAllgemain.SQL.Clear();
					// Replace turns a comma decimal separator into the dot that the SQL literal
					// needs.
					ADOQAllgemain.SQL.Add("Update \"VORGANG_ZAHLUNGEN\" Set \"RESTZAHLUNG\"='" + restPayment.Replace(',','.') + "'" + "where \"VORGANG_ID_FK\"=" + "'" + processId + "'");
					ADOQAllgemain.ExecSQL();
				}
				catch (System.Exception E)
				{
					errorLog.Add("Vorgang_Zahlungen: " + processId + " - " + E.Message);
					errorLog.SaveToFile("Error_KD_Restzahlung.log");
				}
				ADOQuery1.Next();
			}
			categoryId = "1";
			today = SysUtils.Now();
			ADOQuery1.Active = false;
			ADOQuery1.SQL.Clear();
			// The user id is stored with every note inserted below. If no row matches this name,
			// the first employee row is used instead.
			ADOQuery1.SQL.Add("Select \"MITARBEITER_ID_PK\" from \"VERWALTUNG_MITARBEITER\" where \"USER_NAME\" = 'Demo-Benutzer'");
			ADOQuery1.Active = true;
			try
			{
				if (ADOQuery1.RecordCount == 0)
				{
					ADOQuery1.Active = false;
					ADOQuery1.SQL.Clear();
					ADOQuery1.SQL.Add("Select \"MITARBEITER_ID_PK\" from \"VERWALTUNG_MITARBEITER\"");
					ADOQuery1.Active = true;
					userId = SysUtils.Trim(ADOQuery1.Fields.get_Fields(0).Text);
				}
				else
				{
					userId = SysUtils.Trim(ADOQuery1.Fields.get_Fields(0).Text);
				}
			}
			catch (System.Exception E)
			{
				errorLog.Add("User: " + userId + " - " + E.Message);
				errorLog.SaveToFile("Error_User.log");
			}
			ADOQuery1.Active = false;
			ADOQuery1.SQL.Clear();
			// Only customers with a non-empty, non-null NOTIZ are read. The empty-note check below
			// repeats this filter after trimming.
			ADOQuery1.SQL.Add("Select \"KD_ID_PK\",\"NOTIZ\",\"NAME1\",\"NAME2\",\"NAME3\" from \"KUNDE\"where \"NOTIZ\" <> '' and \"NOTIZ\" is not Null");
			ADOQuery1.Active = true;
			while (!(ADOQuery1.Eof))
			{
				try
				{
					customerId = SysUtils.Trim(ADOQuery1.Fields.get_Fields(0).Text);
					note = SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text);
					name1 = SysUtils.Trim(ADOQuery1.Fields.get_Fields(2).Text);
					name2 = SysUtils.Trim(ADOQuery1.Fields.get_Fields(3).Text);
					name3 = SysUtils.Trim(ADOQuery1.Fields.get_Fields(4).Text);
					ADOQuery3.Active = false;
					ADOQuery3.SQL.Clear();
					ADOQuery3.SQL.Add("Select \"KD_ID_FK\" from \"KUNDE_NOTIZ_RELATION\" where \"KD_ID_FK\"='" + customerId + "'");
					ADOQuery3.Active = true;
					// A note is inserted only when the customer has no KUNDE_NOTIZ_RELATION row
					// yet, so running the update again adds no duplicates.
					if (ADOQuery3.RecordCount == 0 && StrCompare(note, "") != 0)
					{
						// The subject is NAME3 when NAME1 is empty. Otherwise it is "NAME1,
						// NAME2".
						if (StrCompare(name1, "") == 0)
						{
							subject = name3;
						}
						else
						{
							subject = name1 + ", " + name2;
						}
						ADOQuery2.SQL.Clear();
						// The subject and note are passed as parameters. The other values are
						// built into the text, and today's date is used for both DATUM and
						// GEAENDERT.
						ADOQuery2.SQL.Add("Insert into \"KUNDE_NOTIZ_RELATION\" (\"KD_ID_FK\",\"DATUM\",\"KATEGORIE_ID_FK\",\"BETREFF\",\"NOTIZ\",\"GEAENDERT\",\"USER_ID_FK\") values ('" + customerId + "'" + ", " + "'" + SysUtils.DateToStr(today) + "'" + ", " + "'" + categoryId + "'" + ", " + ":BETREFF" + ", " + ":NOTIZ" + ", " + "'" + SysUtils.DateToStr(today) + "'" + ", " + "'" + userId + "'" + ")");
						ADOQuery2.Parameters.ParamByName("BETREFF").Value = subject;
						ADOQuery2.Parameters.ParamByName("NOTIZ").Value = note;
						ADOQuery2.ExecSQL();
					}
				}
				catch (System.Exception E)
				{
					errorLog.Add("Kunde_Notiz: " + customerId + " - " + E.Message);
					errorLog.SaveToFile("Error_KD_Notiz.log");
				}
				ADOQuery1.Next();
			}
			ADOQuery2.SQL.Clear();
			// Fills null BETRAG_NETTO values with '0' before the payment pass that follows.
			ADOQuery2.SQL.Add("Update \"BANK_AUSZUG\" Set \"BETRAG_NETTO\" ='0'where \"BETRAG_NETTO\" is NULL");
			ADOQuery2.ExecSQL();
			ADOQuery2.Active = false;
			ADOQuery2.SQL.Clear();
			ADOQuery2.SQL.Add("Select \"VORGANG_ID_PK\" from \"VORGANG\"");
			ADOQuery2.Active = true;
			// ADOQuery2 drives this loop, so the nested queries use ADOQAllgemain, ADOQall and
			// ADOQuery1, which is free again now that the customer pass is done.
			while (!(ADOQuery2.Eof))
			{
				try
				{
					processId = SysUtils.Trim(ADOQuery2.Fields.get_Fields(0).Text);
					// These five values are cleared to empty so that the defaults after the
					// calculation can tell which of them were never computed for this process.
					price = "";
					organizerPayment = "";
					organizerRest = "";
					downPayment = "";
					payment = "";
					ADOQAllgemain.Active = false;
					ADOQAllgemain.SQL.Clear();
					ADOQAllgemain.SQL.Add("select \"VORGANG_SERVICE_RELATION\".\"ENTGELT\",\"VORGANG_SERVICE_RELATION\".\"ANZAHL\" ,\"LEISTUNG_SERVICEENTGELT\".\"MWST_SATZ\",\"LEISTUNG_SERVICEENTGELT\".\"PRO_BERUECKSICHTIGEN\"");
					ADOQAllgemain.SQL.Add("From  \"VORGANG_SERVICE_RELATION\", \"LEISTUNG_SERVICEENTGELT\",\"VORGANG\",\"VORGANG_LEISTUNGEN\" where (\"VORGANG\".\"VORGANG_ID_PK\"=\"VORGANG_LEISTUNGEN\".\"VORGANG_ID_FK\")");
					ADOQAllgemain.SQL.Add("and (\"VORGANG_LEISTUNGEN\".\"VORGANG_LEISTUNGEN_ID_PK\" = \"VORGANG_SERVICE_RELATION\".\"LEISTUNG_ID_FK\") and (\"VORGANG_SERVICE_RELATION\".\"SERVICEENTGELT_ID_FK\" = \"LEISTUNG_SERVICEENTGELT\".\"LEISTUNG_SERVICEENTGELT_ID_PK\")");
					ADOQAllgemain.SQL.Add("and(\"VORGANG\".\"VORGANG_ID_PK\"='" + processId + "'" + ")");
					ADOQAllgemain.Active = true;
					collection = "0";
					collectionFees = "0";
					serviceFee = "0";
					serviceFeeSum = "0";
					// Adds up ENTGELT × ANZAHL over every service fee of the process. An empty fee
					// counts as 0 and an empty count as 1. For example, 5 × 2 and 3 with no count
					// give serviceFeeSum 13.
					if (ADOQAllgemain.RecordCount != 0)
					{
						while (!(ADOQAllgemain.Eof))
						{
							fee = SysUtils.Trim(ADOQAllgemain.Fields.get_Fields(0).Text);
							quantity = SysUtils.Trim(ADOQAllgemain.Fields.get_Fields(1).Text);
							if (StrCompare(fee, "") == 0)
							{
								fee = "0";
							}
							if (StrCompare(quantity, "") == 0)
							{
								quantity = "1";
							}
							// Both branches give the running total. The first branch only seeds
							// the sum while it is still "0".
							if (StrCompare(serviceFeeSum, "0") == 0)
							{
								serviceFee = SysUtils.FloatToStr(SysUtils.StrToFloat(SysUtils.Trim(fee)) * SysUtils.StrToFloat(SysUtils.Trim(quantity)));
								serviceFeeSum = serviceFee;
							}
							else
							{
								serviceFee = SysUtils.FloatToStr(SysUtils.StrToFloat(SysUtils.Trim(fee)) * SysUtils.StrToFloat(SysUtils.Trim(quantity)));
								serviceFeeSum = SysUtils.FloatToStr(SysUtils.StrToFloat(serviceFee) + SysUtils.StrToFloat(serviceFeeSum));
							}
							ADOQAllgemain.Next();
						}
					}
					incomeSum = "0";
					expenseSum = "0";
					ADOQAllgemain.Active = false;
					ADOQAllgemain.SQL.Clear();
					// Sum(PREIS1) is empty when the process has no items. The whole calculation is
					// then skipped, and the defaults further down write zeros.
					ADOQAllgemain.SQL.Add("Select Sum(\"PREIS1\") Gesamtpreis from \"VORGANG_LEISTUNGEN\" where \"VORGANG_ID_FK\"='" + processId + "'");
					ADOQAllgemain.Active = true;
					if (StrCompare(SysUtils.Trim(ADOQAllgemain.Fields.get_Fields(0).Text), "") != 0)
					{
						price = SysUtils.Trim(SysUtils.Format("%10.2f", new object[] { SysUtils.StrToFloat(SysUtils.Trim(ADOQAllgemain.Fields.get_Fields(0).Text)) }));
						if (StrCompare(price, "") == 0)
						{
							price = "0";
						}
						ADOQAllgemain.Active = false;
						ADOQAllgemain.SQL.Clear();
						// The highest statement id is only used to check whether the process has
						// any bank statement rows at all.
						ADOQAllgemain.SQL.Add("Select Max(\"AUSZUG_ID_PK\") Auszug_ID from \"BANK_AUSZUG\" where \"VORGANG_ID_FK\"='" + SysUtils.Trim(processId) + "'");
						ADOQAllgemain.Active = true;
						lastStatementId = ADOQAllgemain.Fields.get_Fields(0).Text;
						if (StrCompare(lastStatementId, "") != 0)
						{
							ADOQAllgemain.Active = false;
							ADOQAllgemain.SQL.Clear();
							ADOQAllgemain.SQL.Add("Select \"ZAHLUNG_VERANSTALTER_KT_ID_FK\" from \"VERWALTUNG_PARAMETER\"");
							ADOQAllgemain.Active = true;
							accountId = SysUtils.Trim(ADOQAllgemain.Fields.get_Fields(0).Text);
							ADOQAllgemain.Active = false;
							ADOQAllgemain.SQL.Clear();
							// Totals EINNAHME and AUSGABE on the organizer account from the
							// parameter table, leaving out rows whose TEXT is 'Serviceentgelt'.
							ADOQAllgemain.SQL.Add("Select \"EINNAHME\",\"AUSGABE\" from \"BANK_AUSZUG\" where \"VORGANG_ID_FK\"='" + processId + "'" + "and \"KONTENRAHMEN_ID_FK\" =" + "'" + accountId + "'" + " and \"TEXT\" <> 'Serviceentgelt'");
							ADOQAllgemain.Active = true;
							while (!(ADOQAllgemain.Eof))
							{
								// The test is on the previous row's income, not on the row
								// position. Because incomeSum starts at "0", either branch leaves
								// the column total in incomeSum.
								if (StrCompare(income, "") == 0)
								{
									income = SysUtils.Trim(ADOQAllgemain.Fields.get_Fields(0).Text);
									if (StrCompare(income, "") == 0)
									{
										income = "0";
									}
									incomeSum = income;
								}
								else
								{
									income = SysUtils.Trim(ADOQAllgemain.Fields.get_Fields(0).Text);
									if (StrCompare(income, "") == 0)
									{
										income = "0";
									}
									incomeSum = SysUtils.FloatToStr(SysUtils.StrToFloat(incomeSum) + SysUtils.StrToFloat(income));
								}
								if (StrCompare(expense, "") == 0)
								{
									expense = SysUtils.Trim(ADOQAllgemain.Fields.get_Fields(1).Text);
									if (StrCompare(expense, "") == 0)
									{
										expense = "0";
									}
									expenseSum = expense;
								}
								else
								{
									expense = SysUtils.Trim(ADOQAllgemain.Fields.get_Fields(1).Text);
									if (StrCompare(expense, "") == 0)
									{
										expense = "0";
									}
									expenseSum = SysUtils.FloatToStr(SysUtils.StrToFloat(expenseSum) + SysUtils.StrToFloat(expense));
								}
								ADOQAllgemain.Next();
							}
							// incomeSum and expenseSum hold "0" or a number at this point, so
							// these fallbacks only apply if that changes.
							if (StrCompare(incomeSum, "") == 0)
							{
								incomeSum = "0,00";
							}
							if (StrCompare(expenseSum, "") == 0)
							{
								expenseSum = "0,00";
							}
							payment = SysUtils.FloatToStr(SysUtils.StrToFloat(incomeSum) - SysUtils.StrToFloat(expenseSum));
							// If the difference contains a minus sign, only the text after it is
							// formatted, so payment holds the absolute value. For example, income
							// 50 and expense 80 give -30, which is stored as 30.00.
							minusPos = SysUtils.Trim(payment).IndexOf('-');
							if (StrCompare(SysUtils.IntToStr(minusPos), "-1") == 0)
							{
								payment = SysUtils.Trim(SysUtils.Format("%10.2f", new object[] { SysUtils.StrToFloat(SysUtils.Trim(payment)) }));
							}
							else
							{
								payment = SysUtils.Trim(SysUtils.Format("%10.2f", new object[] { SysUtils.StrToFloat(SysUtils.Trim(payment.Substring((minusPos) + 1))) }));
							}
							// The sums are reset so that the customer-account pass below starts
							// from zero. The income and expense texts from the previous pass only
							// decide which branch runs.
							incomeSum = "0";
							expenseSum = "0";
							ADOQAllgemain.Active = false;
							ADOQAllgemain.SQL.Clear();
							ADOQAllgemain.SQL.Add("Select \"ZAHLUNG_KUNDE_ID_FK\" from \"VERWALTUNG_PARAMETER\"");
							ADOQAllgemain.Active = true;
							accountId = SysUtils.Trim(ADOQAllgemain.Fields.get_Fields(0).Text);
							ADOQAllgemain.Active = false;
							ADOQAllgemain.SQL.Clear();
							// Same totals as above, but on the customer payment account and with
							// no TEXT filter. The result becomes downPayment.
							ADOQAllgemain.SQL.Add("Select \"EINNAHME\",\"AUSGABE\" from \"BANK_AUSZUG\" where \"VORGANG_ID_FK\"='" + processId + "'" + "and \"KONTENRAHMEN_ID_FK\" =" + "'" + accountId + "'");
							ADOQAllgemain.Active = true;
							while (!(ADOQAllgemain.Eof))
							{
								if (StrCompare(income, "") == 0)
								{
									income = SysUtils.Trim(ADOQAllgemain.Fields.get_Fields(0).Text);
									if (StrCompare(income, "") == 0)
									{
										income = "0";
									}
									incomeSum = income;
								}
								else
								{
									income = SysUtils.Trim(ADOQAllgemain.Fields.get_Fields(0).Text);
									if (StrCompare(income, "") == 0)
									{
										income = "0";
									}
									incomeSum = SysUtils.FloatToStr(SysUtils.StrToFloat(incomeSum) + SysUtils.StrToFloat(income));
								}
								if (StrCompare(expense, "") == 0)
								{
									expense = SysUtils.Trim(ADOQAllgemain.Fields.get_Fields(1).Text);
									if (StrCompare(expense, "") == 0)
									{
										expense = "0";
									}
									expenseSum = expense;
								}
								else
								{
									expense = SysUtils.Trim(ADOQAllgemain.Fields.get_Fields(1).Text);
									if (StrCompare(expense, "") == 0)
									{
										expense = "0";
									}
									expenseSum = SysUtils.FloatToStr(SysUtils.StrToFloat(expenseSum) + SysUtils.StrToFloat(expense));
								}
								ADOQAllgemain.Next();
							}
							if (StrCompare(incomeSum, "") == 0)
							{
								incomeSum = "0,00";
							}
							if (StrCompare(expenseSum, "") == 0)
							{
								expenseSum = "0,00";
							}
							downPayment = SysUtils.FloatToStr(SysUtils.StrToFloat(incomeSum) - SysUtils.StrToFloat(expenseSum));
							// Same absolute-value step as for payment. For example, -120 becomes
							// 120.00.
							minusPos = SysUtils.Trim(downPayment).IndexOf('-');
							if (StrCompare(SysUtils.IntToStr(minusPos), "-1") == 0)
							{
								downPayment = SysUtils.Trim(SysUtils.Format("%10.2f", new object[] { SysUtils.StrToFloat(SysUtils.Trim(downPayment)) }));
							}
							else
							{
								downPayment = SysUtils.Trim(SysUtils.Format("%10.2f", new object[] { SysUtils.StrToFloat(SysUtils.Trim(downPayment.Substring((minusPos) + 1))) }));
							}
							ADOQAllgemain.Active = false;
							ADOQAllgemain.SQL.Clear();
							ADOQAllgemain.SQL.Add("Select \"PREIS1\", \"ZAHLUNGSART_ID_FK\",\"VORGANG_LEISTUNGEN_ID_PK\" from \"VORGANG_LEISTUNGEN\" where \"VORGANG_ID_FK\"='" + SysUtils.Trim(processId) + "'");
							ADOQAllgemain.Active = true;
							// For each item of the process, the payment type is looked up. Only
							// items whose ABKZ is exactly "Inkasso" count toward collection and
							// collectionFees.
							while (!(ADOQAllgemain.Eof))
							{
								paymentTypeId = ADOQAllgemain.Fields.get_Fields(1).Text;
								ADOQall.Active = false;
								ADOQall.SQL.Clear();
								ADOQall.SQL.Add("Select \"ABKZ\" from \"ZAHLUNGSART\" where \"ZAHLUNGSART_ID_PK\"='" + SysUtils.Trim(paymentTypeId) + "'");
								ADOQall.Active = true;
								if (StrCompare(SysUtils.Trim(ADOQall.Fields.get_Fields(0).Text), "Inkasso") == 0)
								{
									ADOQuery1.Active = false;
									ADOQuery1.SQL.Clear();
									// Gets the service fees attached to this one item, using its
									// VORGANG_LEISTUNGEN_ID_PK. The item totals feed
									// collectionFees across all "Inkasso" items.
									ADOQuery1.SQL.Add("select \"VORGANG_SERVICE_RELATION\".\"ENTGELT\",\"VORGANG_SERVICE_RELATION\".\"ANZAHL\" ,\"LEISTUNG_SERVICEENTGELT\".\"MWST_SATZ\",\"LEISTUNG_SERVICEENTGELT\".\"PRO_BERUECKSICHTIGEN\"");
									ADOQuery1.SQL.Add("From  \"VORGANG_SERVICE_RELATION\", \"LEISTUNG_SERVICEENTGELT\",\"VORGANG_LEISTUNGEN\" where(\"VORGANG_LEISTUNGEN\".\"VORGANG_LEISTUNGEN_ID_PK\" = \"VORGANG_SERVICE_RELATION\".\"LEISTUNG_ID_FK\")");
									ADOQuery1.SQL.Add("and (\"VORGANG_SERVICE_RELATION\".\"SERVICEENTGELT_ID_FK\" = \"LEISTUNG_SERVICEENTGELT\".\"LEISTUNG_SERVICEENTGELT_ID_PK\")");
									ADOQuery1.SQL.Add("and(\"VORGANG_LEISTUNGEN\".\"VORGANG_LEISTUNGEN_ID_PK\"='" + SysUtils.Trim(ADOQAllgemain.Fields.get_Fields(2).Text) + "'" + ")");
									ADOQuery1.Active = true;
									itemFee = "0";
									itemFeeSum = "0";
									if (ADOQuery1.RecordCount != 0)
									{
										while (!(ADOQuery1.Eof))
										{
											itemFeeAmount = SysUtils.Trim(ADOQuery1.Fields.get_Fields(0).Text);
											itemFeeQuantity = SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text);
											if (StrCompare(itemFeeAmount, "") == 0)
											{
												itemFeeAmount = "0";
											}
											if (StrCompare(itemFeeQuantity, "") == 0)
											{
												itemFeeQuantity = "1";
											}
											if (StrCompare(itemFeeSum, "0") == 0)
											{
												itemFee = SysUtils.FloatToStr(SysUtils.StrToFloat(SysUtils.Trim(itemFeeAmount)) * SysUtils.StrToFloat(SysUtils.Trim(itemFeeQuantity)));
												itemFeeSum = itemFee;
											}
											else
											{
												itemFee = SysUtils.FloatToStr(SysUtils.StrToFloat(SysUtils.Trim(itemFeeAmount)) * SysUtils.StrToFloat(SysUtils.Trim(itemFeeQuantity)));
												itemFeeSum = SysUtils.FloatToStr(SysUtils.StrToFloat(itemFee) + SysUtils.StrToFloat(itemFeeSum));
											}
											// collectionFees adds up each fee line, so it equals
											// the sum of every "Inkasso" item's fees.
											collectionFees = SysUtils.FloatToStr(SysUtils.StrToFloat(collectionFees) + SysUtils.StrToFloat(itemFee));
											ADOQuery1.Next();
										}
									}
									// An empty PREIS1 on an "Inkasso" item makes StrToFloat raise.
									// That sends the whole process to the log without an update.
									collection = SysUtils.FloatToStr(SysUtils.StrToFloat(collection) + SysUtils.StrToFloat(ADOQAllgemain.Fields.get_Fields(0).Text));
								}
								ADOQAllgemain.Next();
							}
							// This text test works because collection only changes through
							// FloatToStr, which writes zero as "0".
							if (StrCompare(collection, "0") != 0)
							{
								collection = SysUtils.FloatToStr(SysUtils.StrToFloat(collection) - SysUtils.StrToFloat(collectionFees));
								// The organizer amount is the price minus the net collection and
								// the service fees. For example, price 1000, an "Inkasso" item of
								// 300 with fees of 20, and serviceFeeSum 50 give collection 280
								// and an organizer payment of 670.
								organizerPayment = SysUtils.FloatToStr(SysUtils.StrToFloat(price) - SysUtils.StrToFloat(collection) - SysUtils.StrToFloat(serviceFeeSum));
							}
							else
							{
								organizerPayment = SysUtils.FloatToStr(SysUtils.StrToFloat(price) - SysUtils.StrToFloat(serviceFeeSum));
							}
							// The payment is added to a negative organizer amount and subtracted
							// from a positive one. For example, 670 with payment 600 leaves 70.00.
							if (StrCompare(SysUtils.Trim(organizerPayment).Substring(0, (1)), "-") == 0)
							{
								organizerRestFormatted = SysUtils.Trim(SysUtils.Format("%10.2f", new object[] { SysUtils.StrToFloat(SysUtils.Trim(organizerPayment)) + SysUtils.StrToFloat(payment) }));
							}
							else
							{
								organizerRestFormatted = SysUtils.Trim(SysUtils.Format("%10.2f", new object[] { SysUtils.StrToFloat(SysUtils.Trim(organizerPayment)) - SysUtils.StrToFloat(payment) }));
							}
							// Parsing the formatted text again stores the rest rounded to two
							// decimals but without padding.
							organizerRest = SysUtils.FloatToStr(SysUtils.StrToFloat(SysUtils.Trim(organizerRestFormatted)));
						}
						else
						{
							payment = "0";
							downPayment = "0";
							ADOQAllgemain.Active = false;
							ADOQAllgemain.SQL.Clear();
							ADOQAllgemain.SQL.Add("Select \"PREIS1\", \"ZAHLUNGSART_ID_FK\",\"VORGANG_LEISTUNGEN_ID_PK\" from \"VORGANG_LEISTUNGEN\" where \"VORGANG_ID_FK\"='" + SysUtils.Trim(processId) + "'");
							ADOQAllgemain.Active = true;
							while (!(ADOQAllgemain.Eof))
							{
								paymentTypeId = ADOQAllgemain.Fields.get_Fields(1).Text;
								ADOQall.Active = false;
								ADOQall.SQL.Clear();
								ADOQall.SQL.Add("Select \"ABKZ\" from \"ZAHLUNGSART\" where \"ZAHLUNGSART_ID_PK\"='" + SysUtils.Trim(paymentTypeId) + "'");
								ADOQall.Active = true;
								if (StrCompare(SysUtils.Trim(ADOQall.Fields.get_Fields(0).Text), "Inkasso") == 0)
								{
									ADOQuery1.Active = false;
									ADOQuery1.SQL.Clear();
									ADOQuery1.SQL.Add("select \"VORGANG_SERVICE_RELATION\".\"ENTGELT\",\"VORGANG_SERVICE_RELATION\".\"ANZAHL\" ,\"LEISTUNG_SERVICEENTGELT\".\"MWST_SATZ\",\"LEISTUNG_SERVICEENTGELT\".\"PRO_BERUECKSICHTIGEN\"");
									ADOQuery1.SQL.Add("From  \"VORGANG_SERVICE_RELATION\", \"LEISTUNG_SERVICEENTGELT\",\"VORGANG_LEISTUNGEN\" where(\"VORGANG_LEISTUNGEN\".\"VORGANG_LEISTUNGEN_ID_PK\" = \"VORGANG_SERVICE_RELATION\".\"LEISTUNG_ID_FK\")");
									ADOQuery1.SQL.Add("and (\"VORGANG_SERVICE_RELATION\".\"SERVICEENTGELT_ID_FK\" = \"LEISTUNG_SERVICEENTGELT\".\"LEISTUNG_SERVICEENTGELT_ID_PK\")");
									ADOQuery1.SQL.Add("and(\"VORGANG_LEISTUNGEN\".\"VORGANG_LEISTUNGEN_ID_PK\"='" + SysUtils.Trim(ADOQAllgemain.Fields.get_Fields(2).Text) + "'" + ")");
									ADOQuery1.Active = true;
									itemFee = "0";
									itemFeeSum = "0";
									if (ADOQuery1.RecordCount != 0)
									{
										while (!(ADOQuery1.Eof))
										{
											itemFeeAmount = SysUtils.Trim(ADOQuery1.Fields.get_Fields(0).Text);
											itemFeeQuantity = SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text);
											if (StrCompare(itemFeeAmount, "") == 0)
											{
												itemFeeAmount = "0";
											}
											if (StrCompare(itemFeeQuantity, "") == 0)
											{
												itemFeeQuantity = "1";
											}
											if (StrCompare(itemFeeSum, "0") == 0)
											{
												itemFee = SysUtils.FloatToStr(SysUtils.StrToFloat(SysUtils.Trim(itemFeeAmount)) * SysUtils.StrToFloat(SysUtils.Trim(itemFeeQuantity)));
												itemFeeSum = itemFee;
											}
											else
											{
												itemFee = SysUtils.FloatToStr(SysUtils.StrToFloat(SysUtils.Trim(itemFeeAmount)) * SysUtils.StrToFloat(SysUtils.Trim(itemFeeQuantity)));
												itemFeeSum = SysUtils.FloatToStr(SysUtils.StrToFloat(itemFee) + SysUtils.StrToFloat(itemFeeSum));
											}
											collectionFees = SysUtils.FloatToStr(SysUtils.StrToFloat(collectionFees) + SysUtils.StrToFloat(itemFee));
											ADOQuery1.Next();
										}
									}
									collection = SysUtils.FloatToStr(SysUtils.StrToFloat(collection) + SysUtils.StrToFloat(ADOQAllgemain.Fields.get_Fields(0).Text));
								}
								ADOQAllgemain.Next();
							}
							if (StrCompare(collection, "0") != 0)
							{
								collection = SysUtils.FloatToStr(SysUtils.StrToFloat(collection) - SysUtils.StrToFloat(collectionFees));
								organizerPayment = SysUtils.FloatToStr(SysUtils.StrToFloat(price) - SysUtils.StrToFloat(collection) - SysUtils.StrToFloat(serviceFeeSum));
								organizerRestFormatted = SysUtils.Trim(SysUtils.Format("%10.2f", new object[] { SysUtils.StrToFloat(SysUtils.Trim(organizerPayment)) }));
								organizerRest = SysUtils.FloatToStr(SysUtils.StrToFloat(SysUtils.Trim(organizerPayment)));
							}
							else
							{
								organizerPayment = SysUtils.FloatToStr(SysUtils.StrToFloat(price) - SysUtils.StrToFloat(serviceFeeSum));
								organizerRestFormatted = SysUtils.Trim(SysUtils.Format("%10.2f", new object[] { SysUtils.StrToFloat(SysUtils.Trim(organizerPayment)) }));
								organizerRest = SysUtils.FloatToStr(SysUtils.StrToFloat(SysUtils.Trim(organizerPayment)));
							}
						}
					}
					// These defaults stop empty strings from reaching the update. That happens
					// when the item price sum was empty and the calculation was skipped.
					if (StrCompare(organizerPayment, "") == 0)
					{
						organizerPayment = "0";
					}
					if (StrCompare(organizerRest, "") == 0)
					{
						organizerRest = "0";
					}
					if (StrCompare(downPayment, "") == 0)
					{
						downPayment = "0";
					}
					if (StrCompare(payment, "") == 0)
					{
						payment = "0";
					}
					if (StrCompare(collection, "") == 0)
					{
						collection = "0";
					}
					if (StrCompare(price, "") == 0)
					{
						price = "0";
					}
					ADOQAllgemain.SQL.Clear();
					// Writes all six payment columns for this process in one statement, with
					// commas turned into dots. collection here is already net of the collection
					// fees.
					ADOQAllgemain.SQL.Add("Update \"VORGANG_ZAHLUNGEN\" Set \"VERANSTALTER_ZAHLUNG\"='" + organizerPayment.Replace(',','.') + "'" + ", \"VERANSTALTER_RESTZAHLUNG\"=" + "'" + organizerRest.Replace(',','.') + "'" + ", \"ANZAHLUNG\"=" + "'" + downPayment.Replace(',','.') + "'" + ", \"PREIS\"=" + "'" + price.Replace(',','.') + "'" + ", \"INKASSO\"=" + "'" + collection.Replace(',','.') + "'" + ", \"ZAHLUNG\"=" + "'" + payment.Replace(',','.') + "'" + "where \"VORGANG_ID_FK\"=" + "'" + processId + "'");
					ADOQAllgemain.ExecSQL();
				}
				catch (System.Exception E)
				{
					errorLog.Add("Vorgang_Zahlungen: " + processId + " - " + E.Message);
					errorLog.SaveToFile("Error_Vorgang_Zahlungen.log");
				}
				// Next is called outside the try block, so a failing process is logged and the
				// loop moves on to the next one.
				ADOQuery2.Next();
			}
			ADOQAllgemain.Active = false;
			ADOQAllgemain.SQL.Clear();
			// Checks both spellings so that an existing 'AUSGABEN' entry also stops the insert.
			ADOQAllgemain.SQL.Add("Select \"BAR_AUSWAHL\" from \"VORGANG_BARVERKAUF_AUSWAHL\" where \"BAR_AUSWAHL\"='AUSGABEN' or \"BAR_AUSWAHL\"='Ausgaben'");
			ADOQAllgemain.Active = true;
			try
			{
				if (ADOQAllgemain.RecordCount == 0)
				{
					ADOQAllgemain.SQL.Clear();
					ADOQAllgemain.SQL.Add("Insert into \"VORGANG_BARVERKAUF_AUSWAHL\" (\"BAR_AUSWAHL\") values ('Ausgaben')");
					ADOQAllgemain.ExecSQL();
				}
			}
			catch (System.Exception E)
			{
				errorLog.Add("Bar_Auswahl:  - " + E.Message);
				errorLog.SaveToFile("Error_Bar_Auswahl.log");
			}
			// Closes the form through the FGesamtupdateNovember reference once every pass is done,
			// so each activation runs the update once and then ends it.
			Gesamtupdate_November.Units.Gesamtupdate_November.FGesamtupdateNovember.Close();
			return;
		}

		public TFGesamtupdateNovember(System.ComponentModel.Component AOwner) : base(AOwner)
		{
		}
	}
}
