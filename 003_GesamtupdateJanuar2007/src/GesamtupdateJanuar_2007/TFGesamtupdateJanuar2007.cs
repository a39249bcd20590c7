/*
 * When the form is activated, its handler runs a single database maintenance pass and then closes
 * the form. It first copies the highest VORGANG and KUNDE keys into the parameter row with
 * PARAMETER_ID_PK '1', and resets several number counters. If no bank statement row has a receipt
 * number yet, it numbers every BANK_AUSZUG row dated from 01.01.2007 in ascending id order and
 * stores the final counters back. It then zero-fills missing amounts and recomputes tax and net
 * amounts from the gross amount for two selections of rows. Within each loop ADOQuery1 holds the
 * rows being read and ADOQuery2 runs the per-row update, so the two components must not be
 * swapped.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Vcl;
using Borland.Delphi;

namespace GesamtupdateJanuar_2007
{
	[TUnitNameAttribute("GesamtupdateJanuar_2007")]
	public partial class TFGesamtupdateJanuar2007 : Borland.Vcl.TForm
	{
		/// <summary>
		/// The steps depend on their order: the counters reset at 53 are read back at 105, and the
		/// amount passes rely on the zero-fills at 217 and 222.
		/// </summary>
		public void FormActivate(System.Object Sender)
		{
            // The query is closed before its SQL text is replaced. On an empty table Max yields
            // NULL, whose field Text is empty, so vorgangnr and rgnr can be empty strings.
            ADOQuery2.Active = false;
            ADOQuery2.SQL.Clear();
            ADOQuery2.SQL.Add("Select Max(\"VORGANG_ID_PK\"),Max(\"RECHNUNGS_NR\") from \"VORGANG\"");
            ADOQuery2.Active= true;
	
			string vorgangnr = Borland.Vcl.Units.SysUtils.Trim(ADOQuery2.Fields.get_Fields(0).Text);
			string rgnr = Borland.Vcl.Units.SysUtils.Trim(ADOQuery2.Fields.get_Fields(1).Text);
	
			ADOQuery2.SQL.Clear();
			// The highest VORGANG id and invoice number are bound as parameters. The credit-note,
			// quote and cancellation counters are reset to the literal '000001'.
			ADOQuery2.SQL.Add(@"Update ""VERWALTUNG_PARAMETER"" Set ""VORGANG_ID_FK"" = :VORGANG_ID_FK"+
						",\"VORGANG_RECHNUNG_NR\" = :VORGANG_RECHNUNG_NR"+",\"VORGANG_GUTSCHRIFT_NR\" = "+"'"+"000001"+"'"+",\"VORGANG_ANGEBOT_NR\" = "+"'"+"000001"+"'"+
						",\"VORGANG_STORNO_NR\" = "+"'"+"000001"+"'"+"where \"PARAMETER_ID_PK\"="+"'"+"1"+"'");
			ADOQuery2.Parameters.ParamByName("VORGANG_ID_FK").Value = vorgangnr;
			ADOQuery2.Parameters.ParamByName("VORGANG_RECHNUNG_NR").Value = rgnr;
			ADOQuery2.ExecSQL();
	
			ADOQuery2.Active = false;
		    ADOQuery2.SQL.Clear();
			ADOQuery2.SQL.Add("Select Max(\"KD_ID_PK\") from \"KUNDE\"");
			ADOQuery2.Active= true;
	
			string kdschl = Borland.Vcl.Units.SysUtils.Trim(ADOQuery2.Fields.get_Fields(0).Text);
	
			ADOQuery2.SQL.Clear();
			// The same pattern stores the highest KD_ID_PK as KD_SCHLUESSEL in the parameter row.
			ADOQuery2.SQL.Add(@"Update ""VERWALTUNG_PARAMETER"" Set ""KD_SCHLUESSEL"" = :KD_SCHLUESSEL "
						+"where \"PARAMETER_ID_PK\"="+"'"+"1"+"'");
			ADOQuery2.Parameters.ParamByName("KD_SCHLUESSEL").Value = kdschl;
			ADOQuery2.ExecSQL();

		    //Hier darf man nicht von dem letzten Belegnr ausgehen !!
		    ADOQuery2.Active= false;
		    ADOQuery2.SQL.Clear();
		    ADOQuery2.SQL.Add("Select Max(\"BELEG_NR\") from \"BANK_AUSZUG\"");
		    ADOQuery2.Active= true;

		    // Numbering runs only when Max(BELEG_NR) comes back blank, that is, no row holds a
		    // non-blank receipt number or the table is empty. Otherwise the whole block is skipped
		    // and only the amount passes below run.
		    if ( Borland.Vcl.Units.SysUtils.CompareStr(Borland.Vcl.Units.SysUtils.Trim(ADOQuery2.Fields.get_Fields(0).Text), @"") == 0 )
		    {
		        //Parameter aktualysieren
		        ADOQuery1.SQL.Clear();
		        // Both counters are seeded here so that numbering starts at receipt '000001' and
		        // internal number '1' when they are read back at 105.
		        ADOQuery1.SQL.Add("Update \"VERWALTUNG_PARAMETER\" Set \"BELEG_NR_KREIS\" = '000001',\"INTERN_NR_KREIS\" = '1'" +
		               "where \"PARAMETER_ID_PK\"='1'");
		        ADOQuery1.ExecSQL();
			
				string vorstvoll , vorsthalb , ustvoll , usthalb , beldatmem ;


		        int anz;

		        vorstvoll = "";
		        vorsthalb = "";
		        beldatmem = "";
		        ustvoll= "";
		        usthalb = "";
		        beldatmem = "";

		        string ust16, vst16;
		        ust16 = "0";
		        vst16 = "0";

		        // anz counts the processed rows. The value 1 marks the first row, which takes the
		        // seeded counters unchanged instead of advancing them.
		        anz = 1;

		        ADOQuery1.Active = false;
		        ADOQuery1.SQL.Clear();

		        // No WHERE clause is used, so the first row returned supplies the settings. Only
		        // fields 4 to 7, 12 and 13 are read; they hold account ids that are compared with
		        // each statement row's KONTENRAHMEN_ID_FK.
		        ADOQuery1.SQL.Add("Select \"ZAHLUNG_VERANSTALTER_KT_ID_FK\", \"ZAHLUNG_KUNDE_ID_FK\",\"INKASSO_PROV_MWST_KONTO_ID_FK\",\"INKASSO_PROV_KONTO_ID_FK\",\"ABZIEH_VORST_VOLL_KONTO_ID_FK\",\"ABZIEH_VORST_HALB_KONTO_ID_FK\",");
		        ADOQuery1.SQL.Add("\"UST_VOLL\",\"UST_HALB\",\"SERVICEENTGELT_100\",\"SERVICEENTGELT_25\",\"SERVICEENTGELT_5\",\"UMBUCHUNGSKONTO\",\"UST_16\",\"VST_16\" from \"VERWALTUNG_PARAMETER\"");

		        ADOQuery1.Active= true;

		       
			
		        vorstvoll = Borland.Vcl.Units.SysUtils.Trim(ADOQuery1.Fields.get_Fields(4).Text);
		        vorsthalb = Borland.Vcl.Units.SysUtils.Trim(ADOQuery1.Fields.get_Fields(5).Text);
		        ustvoll = Borland.Vcl.Units.SysUtils.Trim(ADOQuery1.Fields.get_Fields(6).Text);
		        usthalb = Borland.Vcl.Units.SysUtils.Trim(ADOQuery1.Fields.get_Fields(7).Text);
		        ust16 = Borland.Vcl.Units.SysUtils.Trim(ADOQuery1.Fields.get_Fields(12).Text);
		        vst16 =  Borland.Vcl.Units.SysUtils.Trim(ADOQuery1.Fields.get_Fields(13).Text);

				ADOQuery1.Active = false;
		        ADOQuery1.SQL.Clear();
		       
		        // The order by id matters: each row is compared with the one before it, and
		        // consecutive rows with the same date and VORGANG share a receipt number.
		        ADOQuery1.SQL.Add("Select \"BANK_AUSZUG\".\"AUSZUG_ID_PK\",\"BANK_AUSZUG\".\"KONTENRAHMEN_ID_FK\",\"BANK_AUSZUG\".\"MWST_PRO\",\"BANK_AUSZUG\".\"VORGANG_ID_FK\",\"BANK_AUSZUG\".\"DATUM\",\"BANK_AUSZUG\".\"NOTIZ\" from \"BANK_AUSZUG\" where " +
		                          "\"BANK_AUSZUG\".\"DATUM\">='01.01.2007'");
		        ADOQuery1.SQL.Add(" order by \"AUSZUG_ID_PK\" ASC");

		        ADOQuery1.Active= true;


		        //Ermittle dei Anfangsbelegnr
		        ADOQuery2.Active = false;
		        ADOQuery2.SQL.Clear();
		        ADOQuery2.SQL.Add("Select \"BELEG_NR_KREIS\",\"INTERN_NR_KREIS\" from \"VERWALTUNG_PARAMETER\"");
		        ADOQuery2.Active= true;


		        string belegnrmem_verw, belegkrmem_verw;
		        // These two values hold the last assigned receipt and internal numbers. Each
		        // iteration replaces them with what it just wrote.
		        belegnrmem_verw = Borland.Vcl.Units.SysUtils.Trim(ADOQuery2.Fields.get_Fields(0).Text);
		        belegkrmem_verw = Borland.Vcl.Units.SysUtils.Trim(ADOQuery2.Fields.get_Fields(1).Text);

		        //Index 0 ist Auszugsid


		        string  trkonto, trprok, vorgangfk ,vorgangfkmem , datum, belegnr , belegnrkr , szid, buchtext;
		        string idmem;

				trkonto= "";
		        trkonto= ""; 
		        trprok="";
		        vorgangfk="";
		        vorgangfkmem="";
		        // Without a row to number, the counters read above are written back unchanged.
		        belegnr=belegnrmem_verw;
		        belegnrkr=belegkrmem_verw;

		        while (!ADOQuery1.Eof)
		    	{
		            //Kontonr zum aktuellen Datensatz
		            szid = Borland.Vcl.Units.SysUtils.Trim(ADOQuery1.Fields.get_Fields(0).Text);
			        trkonto = Borland.Vcl.Units.SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text);
			        trprok = Borland.Vcl.Units.SysUtils.Trim(ADOQuery1.Fields.get_Fields(2).Text);
			        vorgangfk =  Borland.Vcl.Units.SysUtils.Trim(ADOQuery1.Fields.get_Fields(3).Text);
			        datum =  Borland.Vcl.Units.SysUtils.Trim(ADOQuery1.Fields.get_Fields(4).Text);
			        buchtext = Borland.Vcl.Units.SysUtils.Trim(ADOQuery1.Fields.get_Fields(5).Text);

		            if (anz == 1)
			        {
			            belegnr = belegnrmem_verw;
				        belegnrkr = belegkrmem_verw;
			        }
			        else
			        {
			            // A row whose DATUM and VORGANG_ID_FK both equal the previous row's keeps
			            // the previous receipt number. For example, two rows for VORGANG 7 on the
			            // same date both get '000001', and a third row for VORGANG 8 starts a new
			            // one.
			            if ( (Borland.Vcl.Units.SysUtils.CompareStr(beldatmem, datum) == 0)  && (Borland.Vcl.Units.SysUtils.CompareStr(vorgangfk, vorgangfkmem) ==0))
			            {
				            belegnr = belegnrmem_verw;

				            //Hier dürfen so keine Belegkrs mehr vergeben werden!


				            if ((Borland.Vcl.Units.SysUtils.CompareStr(vorstvoll, trkonto) == 0) || (Borland.Vcl.Units.SysUtils.CompareStr(vorsthalb, trkonto ) == 0) ||
					            (Borland.Vcl.Units.SysUtils.CompareStr(ustvoll, trkonto) == 0) || (Borland.Vcl.Units.SysUtils.CompareStr(usthalb, trkonto) == 0) ||
					            (Borland.Vcl.Units.SysUtils.CompareStr(vst16, trkonto) == 0) || (Borland.Vcl.Units.SysUtils.CompareStr(ust16, trkonto) == 0) )
				            {

					            belegnrkr = belegkrmem_verw;
				            }
				            else
				            {
				                // StrToInt raises an exception if the stored counter is not
				                // numeric, which stops the loop part way through with earlier rows
				                // already updated.
				                belegnrkr = Borland.Vcl.Units.SysUtils.IntToStr(Borland.Vcl.Units.SysUtils.StrToInt(belegkrmem_verw) + 1);
				            }
		                }
		                else
			            {
			                // idmem is reset before every call because it is passed by reference.
			                idmem = "1";
				            // A new date or VORGANG gets the receipt number returned by
				            // IdBerechnen for the last one. Any change the call makes to
				            // belegnrmem_verw through ref lasts only until it is overwritten at
				            // 194.
				            belegnr = ID_Berechnung.Units.ID_Berechnung.IdBerechnung.IdBerechnen(ref belegnrmem_verw, ref idmem) ;

				            if ((Borland.Vcl.Units.SysUtils.CompareStr(vorstvoll, trkonto) == 0) || (Borland.Vcl.Units.SysUtils.CompareStr(vorsthalb, trkonto) == 0) ||
					            (Borland.Vcl.Units.SysUtils.CompareStr(ustvoll, trkonto) == 0) || (Borland.Vcl.Units.SysUtils.CompareStr(usthalb, trkonto) == 0) ||
					            (Borland.Vcl.Units.SysUtils.CompareStr(vst16, trkonto) == 0) || (Borland.Vcl.Units.SysUtils.CompareStr(ust16, trkonto) == 0) ) 
				            {
					            belegnrkr = belegkrmem_verw;

				            }
				            else
				            {
				                belegnrkr = Borland.Vcl.Units.SysUtils.IntToStr(Borland.Vcl.Units.SysUtils.StrToInt(belegkrmem_verw) + 1);
				            }
		                }
			        }

		            ADOQuery2.Active = false;
		            ADOQuery2.SQL.Clear();

			        // Each statement row is updated by its primary key with the two numbers chosen
			        // above.
			        ADOQuery2.SQL.Add(@"Update ""BANK_AUSZUG"" Set ""BELEG_NR"" = :BELEG_NR"+", "+"\"INTERN_NR\" = :INTERN_NR "+"where \"AUSZUG_ID_PK\"= :AUSZUG_ID_PK");
			        ADOQuery2.Parameters.ParamByName("BELEG_NR").Value = belegnr;
			        ADOQuery2.Parameters.ParamByName("INTERN_NR").Value = belegnrkr;
			        ADOQuery2.Parameters.ParamByName("AUSZUG_ID_PK").Value = szid;
			        ADOQuery2.ExecSQL();



			        // The numbers just written become the base for the next row, and the date and
			        // VORGANG are kept for the grouping test at 145.
			        belegnrmem_verw = belegnr;
				    belegkrmem_verw = belegnrkr;

			        vorgangfkmem = vorgangfk;
			        beldatmem = datum;

				    anz = anz+1;
			        ADOQuery1.Next();

		        } //While


		        ADOQuery2.Active = false;
		        ADOQuery2.SQL.Clear();
		        // The final numbers are stored as the new counters, so later numbering continues
		        // after the last row handled here.
		        ADOQuery2.SQL.Add(@"Update ""VERWALTUNG_PARAMETER"" Set ""BELEG_NR_KREIS"" = :BELEG_NR_KREIS"+", "+"\"INTERN_NR_KREIS\" = :INTERN_NR_KREIS "+"where \"PARAMETER_ID_PK\"="+"'"+"1"+"'");
		        ADOQuery2.Parameters.ParamByName("BELEG_NR_KREIS").Value = belegnr;
		        ADOQuery2.Parameters.ParamByName("INTERN_NR_KREIS").Value = belegnrkr;
		        ADOQuery2.ExecSQL();
		    }

		    //Nettbetrag ergänzen
		    ADOQuery2.Active = false;
		    ADOQuery2.SQL.Clear();
		    // NULL net amounts become '0' so that the second pass, which selects BETRAG_NETTO =
		    // '0', also picks these rows up.
		    ADOQuery2.SQL.Add("Update \"BANK_AUSZUG\" Set \"BETRAG_NETTO\"='0' where \"BETRAG_NETTO\" is NULL");
		    ADOQuery2.ExecSQL();

		    ADOQuery2.Active = false;
		    ADOQuery2.SQL.Clear();
		    // Rows with a zero tax rate get a zero tax amount. Both passes below skip them through
		    // MWST_PRO <> '0'.
		    ADOQuery2.SQL.Add("Update \"BANK_AUSZUG\" Set \"MWST_EUR\"='0' where \"MWST_PRO\"='0'");
		    ADOQuery2.ExecSQL();


		    //1.  MwSt. und Nettobetrag nachträglich ausrechnen (Nachträglich !!!)
		    ADOQuery1.Active = false;
		    ADOQuery1.SQL.Clear();

            // The selected rows are those with a non-zero rate whose tax amount equals their net
            // amount, for example both still 0. The parameter table is listed without a join
            // condition, so each matching row appears once per parameter row and receives the same
            // update.
            ADOQuery1.SQL.Add("Select \"BANK_AUSZUG\".\"AUSZUG_ID_PK\",\"BANK_AUSZUG\".\"BETRAG\",\"BANK_AUSZUG\".\"MWST_PRO\",\"BANK_AUSZUG\".\"MWST_EUR\",\"BANK_AUSZUG\".\"BETRAG_NETTO\" from \"BANK_AUSZUG\",\"VERWALTUNG_PARAMETER\" where ");
            ADOQuery1.SQL.Add("(\"BANK_AUSZUG\".\"MWST_EUR\" = \"BANK_AUSZUG\".\"BETRAG_NETTO\") and (\"BANK_AUSZUG\".\"MWST_PRO\" <> '0')");
		    ADOQuery1.Active= true;

		    string anzw, anzw1, auszid, mwstw, nettow;
		    while (!ADOQuery1.Eof)
		    {
		        anzw = "0";
		        anzw1= "0";
		        auszid = "0";
		        auszid =Borland.Vcl.Units.SysUtils.Trim(ADOQuery1.Fields.get_Fields(0).Text);
		        anzw1  =Borland.Vcl.Units.SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text);
		        anzw= Borland.Vcl.Units.SysUtils.Trim(ADOQuery1.Fields.get_Fields(2).Text);

			    // The tax contained in a gross amount is BETRAG * rate / (100 + rate). For
			    // example, 119 at 19 gives 119 * 19 / 119 = 19, which is formatted to two decimals
			    // in a width of 10.
			    mwstw = Borland.Vcl.Units.SysUtils.FloatToStr(Borland.Vcl.Units.SysUtils.StrToFloat(anzw1) * (Borland.Vcl.Units.SysUtils.StrToFloat(anzw)) / (100 + Borland.Vcl.Units.SysUtils.StrToFloat(anzw)));
			    mwstw = Borland.Vcl.Units.SysUtils.Format("%10.2f", new object[] {Borland.Vcl.Units.SysUtils.StrToFloat(mwstw)});

			    // The net amount is taken from the already rounded tax, so tax plus net equals the
			    // gross amount to the cent. For example, 119 - 19.00 = 100.00.
			    nettow = Borland.Vcl.Units.SysUtils.FloatToStr(Borland.Vcl.Units.SysUtils.StrToFloat(anzw1) - Borland.Vcl.Units.SysUtils.StrToFloat(mwstw));
			    nettow = Borland.Vcl.Units.SysUtils.Format("%10.2f", new object[] {Borland.Vcl.Units.SysUtils.StrToFloat(nettow)});

			    ADOQuery2.Active = false;
			    ADOQuery2.SQL.Clear();
				// Format writes the locale's decimal separator. Replacing a comma with a point
				// makes the parameter strings use a point as the decimal mark.
				string _nottow = nettow.Replace( ',','.');
				string _mwstw = mwstw.Replace( ',','.');
			    
			    ADOQuery2.SQL.Add(@"Update ""BANK_AUSZUG"" Set ""MWST_EUR""= :MWST_EUR"+",\"BETRAG_NETTO\"= :BETRAG_NETTO"+" where \"AUSZUG_ID_PK\"= :AUSZUG_ID_PK");
			    ADOQuery2.Parameters.ParamByName("MWST_EUR").Value = _mwstw;
			    ADOQuery2.Parameters.ParamByName("BETRAG_NETTO").Value = _nottow;
			    ADOQuery2.Parameters.ParamByName("AUSZUG_ID_PK").Value = auszid;
			    ADOQuery2.ExecSQL();
			    ADOQuery1.Next();
			}


		    //2. MwSt, und Nettobetrag nachträglich ausrechnen
		    ADOQuery1.Active = false;
		    ADOQuery1.SQL.Clear();

		    // The second pass covers rows that have a rate and a tax amount but a zero net amount,
		    // including those zero-filled at 217. Their tax amount is recomputed as well,
		    // overwriting the stored MWST_EUR.
		    ADOQuery1.SQL.Add("Select \"BANK_AUSZUG\".\"AUSZUG_ID_PK\",\"BANK_AUSZUG\".\"BETRAG\",\"BANK_AUSZUG\".\"MWST_PRO\",\"BANK_AUSZUG\".\"MWST_EUR\",\"BANK_AUSZUG\".\"BETRAG_NETTO\" from \"BANK_AUSZUG\" where ");
		    ADOQuery1.SQL.Add("(\"BANK_AUSZUG\".\"MWST_PRO\" <> '0' and \"BANK_AUSZUG\".\"MWST_EUR\" <> '0' and \"BANK_AUSZUG\".\"BETRAG_NETTO\" = '0')");

		    ADOQuery1.Active = true;
		    while (!ADOQuery1.Eof)
		    {
			    anzw = "0";
			    anzw1= "0";
			    auszid = "0";
			    auszid = Borland.Vcl.Units.SysUtils.Trim(ADOQuery1.Fields.get_Fields(0).Text);
			    anzw1 = Borland.Vcl.Units.SysUtils.Trim(ADOQuery1.Fields.get_Fields(1).Text);
			    anzw = Borland.Vcl.Units.SysUtils.Trim(ADOQuery1.Fields.get_Fields(2).Text);

			    mwstw = Borland.Vcl.Units.SysUtils.FloatToStr(Borland.Vcl.Units.SysUtils.StrToFloat(anzw1) * (Borland.Vcl.Units.SysUtils.StrToFloat(anzw)) / (100 + Borland.Vcl.Units.SysUtils.StrToFloat(anzw)));
			    mwstw = Borland.Vcl.Units.SysUtils.Format("%10.2f", new object[] {Borland.Vcl.Units.SysUtils.StrToFloat(mwstw)});

			    nettow = Borland.Vcl.Units.SysUtils.FloatToStr(Borland.Vcl.Units.SysUtils.StrToFloat(anzw1) - Borland.Vcl.Units.SysUtils.StrToFloat(mwstw));
			    nettow = Borland.Vcl.Units.SysUtils.Format("%10.2f", new object[] {Borland.Vcl.Units.SysUtils.StrToFloat(nettow)});

			    ADOQuery2.Active = false;
			    ADOQuery2.SQL.Clear();
				string _nottow = nettow.Replace( ',','.');
				string _mwstw = mwstw.Replace( ',','.');
			    ADOQuery2.SQL.Add(@"Update ""BANK_AUSZUG"" Set ""MWST_EUR""= :MWST_EUR"+",\"BETRAG_NETTO\"= :BETRAG_NETTO"+" where \"AUSZUG_ID_PK\"= :AUSZUG_ID_PK");
			    ADOQuery2.Parameters.ParamByName("MWST_EUR").Value = _mwstw;
			    ADOQuery2.Parameters.ParamByName("BETRAG_NETTO").Value = _nottow;
			    ADOQuery2.Parameters.ParamByName("AUSZUG_ID_PK").Value = auszid;
			    ADOQuery2.ExecSQL();

			    ADOQuery1.Next();
		    }

		    // The form closes itself through the unit's global instance once all passes have run.
		    GesamtupdateJanuar_2007.Units.GesamtupdateJanuar_2007.FGesamtupdateJanuar2007.Close();
		}

		public TFGesamtupdateJanuar2007(System.ComponentModel.Component AOwner) : base(AOwner)
		{
		}

		/// <summary>
		/// This overload forwards the owner, Dummy and Flags to the base form's CreateNew
		/// constructor.
		/// </summary>
		[TIdentifierAttribute("CreateNew")]
		public TFGesamtupdateJanuar2007(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] int Dummy, [DefaultParameterValue((CreateFlags)0), In] CreateFlags Flags) : base(AOwner, Dummy, Flags)
		{
		}
	}
}
