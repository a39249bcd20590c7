/*
 * Runs a batch of database updates from the form's activate handler and closes the form when they
 * are done. ADOQuery1 walks one source table per pass, while ADOQuery2 and ADOQuery3 run the
 * lookups and updates row by row. Each statement's SQL text is replaced before its parameters are
 * set. The passes run in this order: the birth dates in KUNDE, KUNDE_AP and VERWALTUNG_MITARBEITER
 * are split into day, month and year columns; each customer's KUNDE_UMSATZ is set to the sum of
 * its payments and cash sales; KUNDE_AP rows whose NAME1 lies between '0000' and '9999' get names
 * from KUNDE; and empty VORGANG.USER_ID_FK values are set to '1'.
 */
namespace GesamtDBUpdate
{
	using System;
	using Borland.Delphi;
	using Borland.Vcl;
	using Borland.Vcl.Units;
	
	[Borland.Delphi.TUnitNameAttribute("GesamtDBUpdate")]
	public partial class TFGesamtupdate : TForm 
	{
		/// <summary>
		/// Sender is not read. Every pass closes ADOQuery1 and replaces its select before reopening
		/// it, so the field indices read in each loop follow that pass's own select list.
		/// </summary>
		public void FormActivate(System.Object Sender)
		{
			// The caption of FGesamtupdate shows which phase is running and is changed again
			// before the later phases.
			GesamtDBUpdate.Units.GesamtDBUpdate.FGesamtupdate.Caption = "Update Marketing!";
			((TCustomADODataSet) ADOQuery1).Active = false;
			ADOQuery1.SQL.Clear();
			// GEB_DATUM is field 0 and LF_NR is field 1; the loop below reads them by these
			// indices.
			ADOQuery1.SQL.Add("Select "+"\""+"GEB_DATUM"+"\""+","+"\""+"LF_NR"+"\""+" from "+"\""+"KUNDE"+"\"");
			((TCustomADODataSet) ADOQuery1).Active = true;
			// T, M and J hold the day, month and year written for the current row, and K6 holds
			// the digit count of the parsed year.
			System.Int32 T, M, J, K6;
			System.String PK_WERT, text, textber, name1, name2, x, KD_vergleich;
			System.String[] Teile;
			TDateTime ppDate;
			TADOQuery HH;
			TStrings y;

			
			// On an empty table the loop is skipped and nothing is updated.
			if (((TDataSet) ADOQuery1).RecordCount != 0)
			{
				while (!((TDataSet) ADOQuery1).Eof)
				{
					// The key is read before the date is checked, so the row is still updated,
					// with zeros, when its date is empty or cannot be read.
					PK_WERT = (((TDataSet) ADOQuery1).Fields.get_Fields(1).Text.Trim());
					// An empty date writes 0 for day, month and year.
					if (((TDataSet) ADOQuery1).Fields.get_Fields(0).Text.Trim() != "")
					{
						try
						{
							// ppDate is not used afterwards; StrToDate only checks the text, and a
							// text that is not a valid date raises EConvertError, which leads to
							// zeros.
							ppDate = SysUtils.StrToDate(((TDataSet) ADOQuery1).Fields.get_Fields(0).Text.Trim());
							// The text is split at the date separator that StrToDate accepted, so
							// "1.2.1961" gives day 1 and month 2 as "01.02.1961" does. The year is
							// the third part.
							Teile = ((TDataSet) ADOQuery1).Fields.get_Fields(0).Text.Trim().Split(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator);
							// The first part is the day, the second the month and the third the
							// year.
							T = SysUtils.StrToInt(Teile[0]);
							M = SysUtils.StrToInt(Teile[1]);
							J = SysUtils.StrToInt(Teile[2]);
							// The count is taken from the parsed number, so a year written "06"
							// counts as one digit (6), not two.
							K6 = SysUtils.IntToStr(J).Length;
							// Years of three or more digits are written as they are, e.g. 1961
							// stays 1961.
							if (K6<=2)
							{
								if (K6 == 1)
								{
									// A one-digit year from 7 to 9 becomes 1907 to 1909, and 0 to
									// 6 becomes 2000 to 2006, e.g. "05" gives 5 and then 2005.
									if (J >= 7)
									{
										J = SysUtils.StrToInt("190" + SysUtils.IntToStr(J));
									}
									else
									{
										J = SysUtils.StrToInt("200" + SysUtils.IntToStr(J));
									}
								}
								else if(K6 == 2)
								{
									// A two-digit year from 10 to 99 gets "19" in front, e.g. 61
									// becomes 1961.
									if (J >= 7)
									{
										J = SysUtils.StrToInt("19" + SysUtils.IntToStr(J));
									}
									else
									{
										J = SysUtils.StrToInt("20" + SysUtils.IntToStr(J));
									}
								}
							}
						}
						catch (EConvertError)
						{
							// Any conversion failure in the block above sets all three parts to 0,
							// so a part-read date is never written.
							T = 0;
							M = 0;
							J = 0;
						}
					}
					else
					{
						T = 0;
						M = 0;
						J = 0;
					}
					// ADOQuery2 runs the update for this row, and its SQL text is cleared and
					// rebuilt on each iteration.
					HH = ADOQuery2;
					y = HH.SQL;
					y.Clear();
					// Day, month and year go into the text as quoted literals and only the key is
					// a parameter; 01.02.1961 gives KUNDE_TAG='1', KUNDE_MONAT='2',
					// KUNDE_JAHR='1961'.
					text = "Update " + "\"" + "KUNDE" + "\"" + " SET " + "\"" + "KUNDE_TAG" + "\"" + "=" + "'" + SysUtils.IntToStr(
						T) + "'" + ", " + "\"" + "KUNDE_MONAT" + "\"" + "=" + "'" + SysUtils.IntToStr(M) + "'" + ", " + "\"" +
						"KUNDE_JAHR" + "\"" + "=" + "'" + SysUtils.IntToStr(J) + "'" + " where " + "\"" + "LF_NR" + "\"" + "=" +
						":LF_NR";
					y.Add(text);
					// The parameter is set after the text is added, because the LF_NR parameter
					// exists only once the text naming it is in place.
					HH.Parameters.ParamByName("LF_NR").Value = PK_WERT;
					// One update runs per source row before ADOQuery1 moves on.
					HH.ExecSQL();
					((TDataSet) ADOQuery1).Next();

				}
			}
			//Befehl
			((TCustomADODataSet) ADOQuery1).Active = false;
			ADOQuery1.SQL.Clear();
			// The same date split is repeated for KUNDE_AP, writing the KUNDE_AP_TAG,
			// KUNDE_AP_MONAT and KUNDE_AP_JAHR columns.
			ADOQuery1.SQL.Add("Select "+"\""+"GEB_DATUM"+"\""+","+"\""+"LF_NR"+"\""+" from "+"\""+"KUNDE_AP"+"\"");
			((TCustomADODataSet) ADOQuery1).Active = true;
			TStrings Ybbb;
			
			if (((TDataSet) ADOQuery1).RecordCount != 0)
			{
				while (!((TDataSet) ADOQuery1).Eof)
				{
					PK_WERT = (((TDataSet) ADOQuery1).Fields.get_Fields(1).Text.Trim());
					if (((TDataSet) ADOQuery1).Fields.get_Fields(0).Text.Trim() != "")
					{
						try
						{
							ppDate = SysUtils.StrToDate(((TDataSet) ADOQuery1).Fields.get_Fields(0).Text.Trim());
							Teile = ((TDataSet) ADOQuery1).Fields.get_Fields(0).Text.Trim().Split(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator);
							T = SysUtils.StrToInt(Teile[0]);
							M = SysUtils.StrToInt(Teile[1]);
							J = SysUtils.StrToInt(Teile[2]);
							K6 = SysUtils.IntToStr(J).Length;
							if (K6<=2)
							{
								if (K6 == 1)
								{
									if (J >= 7)
									{
										J = SysUtils.StrToInt("190" + SysUtils.IntToStr(J));
									}
									else
									{
										J = SysUtils.StrToInt("200" + SysUtils.IntToStr(J));
									}
								}
								else if(K6 == 2)
								{
									if (J >= 7)
									{
										J = SysUtils.StrToInt("19" + SysUtils.IntToStr(J));
									}
									else
									{
										J = SysUtils.StrToInt("20" + SysUtils.IntToStr(J));
									}
								}
							}
						}
						catch (EConvertError)
						{
							T = 0;
							M = 0;
							J = 0;
						}
					}
					else
					{
						T = 0;
						M = 0;
						J = 0;
					}
					// The SQL is cleared before the alias is taken; both names refer to the same
					// list.
					ADOQuery2.SQL.Clear();
					Ybbb = ADOQuery2.SQL;
					text = "Update " + "\"" + "KUNDE_AP" + "\"" + " SET " + "\"" + "KUNDE_AP_TAG" + "\"" + "=" + "'" + 
						SysUtils.IntToStr(T) + "'" + ", " + "\"" + "KUNDE_AP_MONAT" + "\"" + "=" + "'" + SysUtils.IntToStr(M) + 
						"'" + ", " + "\"" + "KUNDE_AP_JAHR" + "\"" + "=" + "'" + SysUtils.IntToStr(J) + "'" + " where " + "\"" +
						"LF_NR" + "\"" + "=" + ":LF_NR";
					Ybbb.Add(text);
					ADOQuery2.Parameters.ParamByName("LF_NR").Value = PK_WERT;
					ADOQuery2.ExecSQL();
					((TDataSet) ADOQuery1).Next();

				}
			}
			//Befehl
			((TCustomADODataSet) ADOQuery1).Active = false;

			ADOQuery1.SQL.Clear();
			// Here the key is MITARBEITER_ID_PK, and it is read as field 1 as LF_NR was.
			ADOQuery1.SQL.Add("Select "+"\""+"GEB_DATUM"+"\""+","+"\""+"MITARBEITER_ID_PK"+"\""+" from "+"\""+
				"VERWALTUNG_MITARBEITER"+"\"");
			((TCustomADODataSet) ADOQuery1).Active = true;
			TADOQuery R;
			TStrings YY;
			
			if (((TDataSet) ADOQuery1).RecordCount != 0)
			{
				while (!((TDataSet) ADOQuery1).Eof)
				{
					PK_WERT = (((TDataSet) ADOQuery1).Fields.get_Fields(1).Text.Trim());
					if (((TDataSet) ADOQuery1).Fields.get_Fields(0).Text.Trim() != "")
					{
						try
						{
							ppDate = SysUtils.StrToDate(((TDataSet) ADOQuery1).Fields.get_Fields(0).Text.Trim());
							Teile = ((TDataSet) ADOQuery1).Fields.get_Fields(0).Text.Trim().Split(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator);
							T = SysUtils.StrToInt(Teile[0]);
							M = SysUtils.StrToInt(Teile[1]);
							J = SysUtils.StrToInt(Teile[2]);
							K6 = SysUtils.IntToStr(J).Length;
							if (K6<=2)
							{
								if (K6 == 1)
								{
									if (J >= 7)
									{
										J = SysUtils.StrToInt("190" + SysUtils.IntToStr(J));
									}
									else
									{
										J = SysUtils.StrToInt("200" + SysUtils.IntToStr(J));
									}
								}
								else
								{
									// In this pass a plain else takes every year whose text is two
									// characters long.
									if (J >= 7)
									{
										J = SysUtils.StrToInt("19" + SysUtils.IntToStr(J));
									}
									else
									{
										J = SysUtils.StrToInt("20" + SysUtils.IntToStr(J));
									}
								}
							}
						}
						catch (EConvertError)
						{
							T = 0;
							M = 0;
							J = 0;
						}
					}
					else
					{
						T = 0;
						M = 0;
						J = 0;
					}
					R = ADOQuery2;
					YY = R.SQL;
					YY.Clear();
					text = "Update " + "\"" + "VERWALTUNG_MITARBEITER" + "\"" + " SET " + "\"" + "MITARBEITER_TAG" + "\"" + "="	+ 
						"'" + SysUtils.IntToStr(T) + "'" + ", " + "\"" + "MITARBEITER_MONAT" + "\"" + "=" + "'" + SysUtils.IntToStr
						(M) + "'" + ", " + "\"" + "MITARBEITER_JAHR" + "\"" + "=" + "'" + SysUtils.IntToStr(J) + "'" + " where "
						+ "\"" + "MITARBEITER_ID_PK" + "\"" + "=" + ":MITARBEITER_ID_PK";
					YY.Add(text);
					R.Parameters.ParamByName("MITARBEITER_ID_PK").Value = PK_WERT;
					R.ExecSQL();
					((TDataSet) ADOQuery1).Next();
				}
			}
			// The second phase sets each customer's turnover from two sums.
			GesamtDBUpdate.Units.GesamtDBUpdate.FGesamtupdate.Caption = "Update Kundenumsatz!";

			PK_WERT = "";
			((TCustomADODataSet) ADOQuery1).Active = false;
			ADOQuery1.SQL.Clear();
			// KD_ID_PK is the only field selected, so it is read as field 0.
			ADOQuery1.SQL.Add("Select "+"\""+"KD_ID_PK"+"\""+" from "+"\""+"KUNDE"+"\"");
			((TCustomADODataSet) ADOQuery1).Active = true;

			//KUNDE_UMSATZ
			TADOQuery LM;
			TStrings KK;
			TADOQuery PP;
			TStrings SS;
			
			if (((TDataSet) ADOQuery1).RecordCount != 0)
			{
				while (!((TDataSet) ADOQuery1).Eof)
				{
					PK_WERT = (((TDataSet) ADOQuery1).Fields.get_Fields(0).Text.Trim());
					((TCustomADODataSet) ADOQuery3).Active = false;
					ADOQuery3.SQL.Clear();
					// The customer's payments are summed through VORGANG, which links each payment
					// to the customer; when no rows match, the sum comes back empty.
					ADOQuery3.SQL.Add("Select Sum("+"\""+"PREIS"+"\""+") from "+"\""+"VORGANG_ZAHLUNGEN"+"\""+","+"\""+
								"VORGANG"+"\""+" where ("+"\""+"VORGANG_ZAHLUNGEN"+"\""+"."+"\""+"VORGANG_ID_FK"+"\""+"="+" "+"\""+
								"VORGANG"+"\""+"."+"\""+"VORGANG_ID_PK"+"\""+")and ("+"\""+"VORGANG"+"\""+"."+"\""+"KD_ID_FK"+"\""+
								"="+":KD_ID_FK"+")");
					ADOQuery3.Parameters.ParamByName("KD_ID_FK").Value = PK_WERT;
					((TCustomADODataSet) ADOQuery3).Active = true;
					// A non-empty sum is formatted with two decimals and padded to width 10, e.g.
					// 120.5 gives "    120.50". An empty sum gives "0.00".
					if (((TDataSet) ADOQuery3).Fields.get_Fields(0).Text.Trim() != "")
					{
						x = (SysUtils.Format("%10.2f", new System.Object[] {
							SysUtils.StrToFloat(((TDataSet) ADOQuery3).Fields.get_Fields(0).Text.Trim())
						}));
					}
					else
					{
						x = SysUtils.Trim(SysUtils.Format("%10.2f", new System.Object[] {
							0.0
						}));
					}
					((TCustomADODataSet) ADOQuery3).Active = false;
					// x already holds the first sum, so ADOQuery3 can be closed and reused for the
					// cash sales.
					ADOQuery3.SQL.Clear();
					// Cash sales carry the customer key directly, so no join is needed.
					ADOQuery3.SQL.Add("Select Sum("+"\""+"PREIS"+"\""+") from "+"\""+"VORGANG_BARVERKAUF"+"\""+" where "+
						"\""+"VORGANG_BARVERKAUF"+"\""+"."+"\""+"KD_ID_FK"+"\""+"="+
						":KD_ID_FK");
					ADOQuery3.Parameters.ParamByName("KD_ID_FK").Value = PK_WERT;
					((TCustomADODataSet) ADOQuery3).Active = true;
					if (((TDataSet) ADOQuery3).Fields.get_Fields(0).Text.Trim() != "")
					{
						textber = (SysUtils.Format("%10.2f", new System.Object[] {
							SysUtils.StrToFloat(((TDataSet) ADOQuery3).Fields.get_Fields(0).Text.Trim())
						}));
					}
					else
					{
						textber = SysUtils.Trim(SysUtils.Format("%10.2f", new System.Object[] {
							0.0
						}));
					}
					// Both parts are parsed and added, e.g. 120.50 and 30.00 give 150.5.
					// FloatToStr uses the current decimal separator, which may be a comma.
					x = (SysUtils.FloatToStr(SysUtils.StrToFloat(x) + SysUtils.StrToFloat(textber)));
					LM = ADOQuery2;
					KK = LM.SQL;
					KK.Clear();
					// The comma is replaced so the quoted literal uses a dot, e.g. '150,5' becomes
					// '150.5'.
					text = "Update " + "\"" + "KUNDE" + "\"" + " SET " + "\"" + "KUNDE_UMSATZ" + "\"" + "=" + "'" + x.Replace(
						',', '.') + "'" + " where " + "\"" + "KD_ID_PK" +
						"\"" + "=" + ":KD_ID_PK";
					KK.Add(text);
					LM.Parameters.ParamByName("KD_ID_PK").Value = PK_WERT;
					LM.ExecSQL();
					// Both values are reset before the next customer.
					PK_WERT = "";
					x = "0";
					((TDataSet) ADOQuery1).Next();

				}
			}
			// The third phase copies the customer names into the matching KUNDE_AP rows.
			GesamtDBUpdate.Units.GesamtDBUpdate.FGesamtupdate.Caption = "Update Kunde_AP!";

			((TCustomADODataSet) ADOQuery1).Active = false;
			ADOQuery1.SQL.Clear();
			// NAME1 is compared with '0000' and '9999' as text, not as a number. Field 0 is LF_NR,
			// field 1 is KD_ID_FK and field 2 is NAME1.
			ADOQuery1.SQL.Add("Select "+"\""+"LF_NR"+"\""+","+"\""+"KD_ID_FK"+"\""+","+"\""+"NAME1"+"\""+
				" from "+"\""+
				"KUNDE_AP"+"\""+" where "+"\""+"NAME1"+"\""+" >= "+"'"+"0000"+"'"+" and "+"\""+"NAME1"+"\""+
				" <= "+"'"+
				"9999"+"'");
			((TCustomADODataSet) ADOQuery1).Active = true;
			// There is no RecordCount check here; on an empty result Eof is already true.
			while (!((TDataSet) ADOQuery1).Eof)
			{
				// A filled KD_ID_FK takes the names straight from that customer; an empty one
				// takes the VORGANG lookup below.
				if (((TDataSet) ADOQuery1).Fields.get_Fields(1).Text.Trim() != "")
				{
					((TCustomADODataSet) ADOQuery2).Active = false;
					ADOQuery2.SQL.Clear();
					ADOQuery2.SQL.Add("Select "+"\""+"NAME1"+"\""+","+"\""+"NAME2"+"\""+" from "+"\""+"KUNDE"+"\""+" where "+
						"\""+"KD_ID_PK"+"\""+"= "+":KD_ID_PK");
					// The customer is looked up by the row's own KD_ID_FK.
					ADOQuery2.Parameters.ParamByName("KD_ID_PK").Value = (((TDataSet) ADOQuery1).Fields.get_Fields(1).Text.Trim());
					((TCustomADODataSet) ADOQuery2).Active = true;
					name1 = (((TDataSet) ADOQuery2).Fields.get_Fields(0).Text.Trim());
					name2 = (((TDataSet) ADOQuery2).Fields.get_Fields(1).Text.Trim());
					// ADOQuery3 runs the updates in this phase because ADOQuery2 is still open
					// with the lookup result.
					LM = ADOQuery3;
					KK = LM.SQL;
					KK.Clear();
					text = "Update " + "\"" + "KUNDE_AP" + "\"" + " Set " + "\"" + "NAME1" + "\"" + "=" + ":NAME1" + ","+"\""+
						"NAME2"+"\""+"="+":NAME2"+" Where "+"\""+"LF_NR"+"\""+"="+":LF_NR";
					KK.Add(text);
					LM.Parameters.ParamByName("NAME1").Value = name1;
					LM.Parameters.ParamByName("NAME2").Value = name2;
					// LF_NR (field 0) picks the KUNDE_AP row to change.
					LM.Parameters.ParamByName("LF_NR").Value = (((TDataSet) ADOQuery1).Fields.get_Fields(0).Text.Trim());
					LM.ExecSQL();
				}
				else
				{
					((TCustomADODataSet) ADOQuery2).Active = false;
					ADOQuery2.SQL.Clear();
					// Without a customer key, NAME1 (field 2) is used as a VORGANG LF_NR to find
					// the customer. When one is found, the names and the customer key are written
					// back; otherwise the record is left as it is.
					ADOQuery2.SQL.Add("Select "+"\""+"KUNDE"+"\""+"."+"\""+"NAME1"+"\""+","+"\""+"KUNDE"+"\""+"."+"\""+"NAME2"+
						"\""+","+"\""+"KUNDE"+"\""+"."+"\""+"KD_ID_PK"+"\""+" from "+"\""+"VORGANG"+"\""+","+"\""+"KUNDE"+"\""+
						" where ("+"\""+"VORGANG"+"\""+"."+"\""+"KD_ID_FK"+"\""+"= "+"\""+"KUNDE"+"\""+"."+"\""+"KD_ID_PK"+"\""+") and ("
						+"\""+"VORGANG"+"\""+"."+"\""+"LF_NR"+"\""+"= "+":LF_NR"+")");
					// Field 2 of the outer select is NAME1, which is passed as the VORGANG LF_NR.
					ADOQuery2.Parameters.ParamByName("LF_NR").Value = (((TDataSet) ADOQuery1).Fields.get_Fields(2).Text.Trim());
					((TCustomADODataSet) ADOQuery2).Active = true;
					name1 = (((TDataSet) ADOQuery2).Fields.get_Fields(0).Text.Trim());
					name2 = (((TDataSet) ADOQuery2).Fields.get_Fields(1).Text.Trim());
					// Field 2 of the lookup is the customer's KD_ID_PK, written back as KD_ID_FK.
					KD_vergleich = (((TDataSet) ADOQuery2).Fields.get_Fields(2).Text.Trim());
					PP = ADOQuery3;
					SS = PP.SQL;
					SS.Clear();
					text = "Update " + "\"" + "KUNDE_AP" + "\"" + " Set " + "\"" + "NAME1" + "\"" + "=" + ":NAME1" + 
						","+"\""+"NAME2"+"\""+"="+":NAME2"+",\"KD_ID_FK\"="+":KD_ID_FK"+" Where "+"\""+"LF_NR"+"\""+"="+
						":LF_NR";
					SS.Add(text);
					PP.Parameters.ParamByName("NAME1").Value = name1;
					PP.Parameters.ParamByName("NAME2").Value = name2;
					PP.Parameters.ParamByName("KD_ID_FK").Value = KD_vergleich;
					PP.Parameters.ParamByName("LF_NR").Value = (((TDataSet) ADOQuery1).Fields.get_Fields(0).Text.Trim());
					if (((TDataSet) ADOQuery2).RecordCount != 0)
					{
						PP.ExecSQL();
					}
				}
				// The names and key are cleared so that nothing carries over to the next row.
				name1 = "";
				name2 = "";
				KD_vergleich = "";
				((TDataSet) ADOQuery1).Next();
			}
			GesamtDBUpdate.Units.GesamtDBUpdate.FGesamtupdate.Caption = "Update Vorgang User!";
			((TCustomADODataSet) ADOQuery1).Active = false;
			ADOQuery1.SQL.Clear();
			// The select only finds rows whose USER_ID_FK is an empty string.
			ADOQuery1.SQL.Add("Select "+"\""+"VORGANG_ID_PK"+"\""+","+"\""+"USER_ID_FK"+"\""+" from "+"\""+"VORGANG"+"\""+
				" where "+"\""+"USER_ID_FK"+"\""+" = "+"''");
			((TCustomADODataSet) ADOQuery1).Active = true;
			// The select only decides whether the update runs; a single statement then sets every
			// such row to '1'.
			if (((TDataSet) ADOQuery1).RecordCount != 0)
			{
				LM = ADOQuery3;
				KK = LM.SQL;
				KK.Clear();
				KK.Add("Update "+"\""+"VORGANG"+"\""+" Set "+"\""+"USER_ID_FK"+"\""+"="+"'"+"1"+"'"+"Where "+"\""+
					"USER_ID_FK"+"\""+"="+"''");
				LM.ExecSQL();
			}
			// Once every pass has run, the form closes itself.
			GesamtDBUpdate.Units.GesamtDBUpdate.FGesamtupdate.Close();
		}
		

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="AOwner"></param>
		public TFGesamtupdate(System.ComponentModel.Component AOwner) : base(AOwner)
		{
		}

		/// <summary>
		/// Both extra parameters are handed unchanged to the base form constructor, and the body
		/// adds nothing.
		/// </summary>
		[Borland.Delphi.TIdentifier("CreateNew")]
		public TFGesamtupdate(System.ComponentModel.Component AOwner, [System.Runtime.InteropServices.DefaultParameterValue(default(System.Int32))]System.Int32 Dummy, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.DefaultParameterValue(default(Borland.Vcl.CreateFlags))]Borland.Vcl.CreateFlags Flags) : base(AOwner, Dummy, Flags)
		{
		}
	}
}
