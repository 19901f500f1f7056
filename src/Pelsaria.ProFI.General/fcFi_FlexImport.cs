// fcFi_FlexImport: imports a text file (one booking per row) into a booking batch as an INI section describes it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Sql;

namespace Pelsaria.ProFI.General
{
	/// <summary>
	/// The counters and file name are reset at the start of each Direkt call, so Info describes
	/// only the last run.
	/// </summary>
	public class fcFi_FlexImport
	{
		private SalString sDatei = "";
		private SalNumber nStapel = 0;
		private SalNumber nGelesen = 0;
		private SalNumber nImportiert = 0;
		private SalNumber nÜbersprungen = 0;

		/// <summary>
		/// Uses Global/Protokoll of the INI, or else the INI's own path with extension .log; e.g.
		/// import.ini gives import.log.
		/// </summary>
		public SalString ProtokollDatei(SalString sIni)
		{
			return Basis.Int.PrivateProfileGetString("Global", "Protokoll", Path.ChangeExtension(sIni, ".log"), sIni);
		}

		// Section keys: Datei (the text file), Trenner (default ;), Spalten (column order, default
		// Beleg;Datum;Konto;Gegenkonto;Betrag;Text), Stapel (batch number), StapelName (name of a batch created here).
		public bool Direkt(SalString sSektion, ref SalString sInfo)
		{
			SalString sIni = Basis.Var.Statics.gsParameterIniDatei;
			SalString sStapel = Basis.Int.PrivateProfileGetString(sSektion, "Stapel", "", sIni);
			string sTrenner = Basis.Int.PrivateProfileGetString(sSektion, "Trenner", ";", sIni);
			// Spalten is upper-cased so its names match the dictionary keys below however they are
			// spelled in the INI.
			string[] saSpalten = ((string)Basis.Int.PrivateProfileGetString(sSektion, "Spalten", "Beleg;Datum;Konto;Gegenkonto;Betrag;Text", sIni)).ToUpperInvariant().Split(';');
			fcFi_SqlHandle Sql = new fcFi_SqlHandle();
			int nZeile = 0;
			sDatei = Basis.Int.PrivateProfileGetString(sSektion, "Datei", "", sIni);
			nGelesen = 0;
			nImportiert = 0;
			nÜbersprungen = 0;
			sInfo = "";
			// Checked before connecting: a non-numeric Stapel or a missing file returns false with
			// both values in sInfo, joined by ~ for ##1 and ##2.
			if(!sStapel.IsValidNumber() || !File.Exists(sDatei))
			{
				sInfo = Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate("Der Import ist nicht möglich: Stapel »##1«, Datei »##2«."), sStapel + "~" + sDatei);
				return false;
			}
			nStapel = sStapel.ToNumber();
			Sql.Connect();
			try
			{
				// Creates the batch type only if that number is not there yet, so rerunning an
				// import adds rows to the existing batch. StapelName defaults to the section name.
				Sql.sSql = "INSERT INTO fibu_stapelart (i_stapel_refid, i_firm_refid, c_name, si_automatik, si_wiederkehrend)"
					+ "\r\n" + "SELECT " + Basis.Int.SqlFormatNumber(nStapel) + ", " + Basis.Var.Statics.gsFirmRefID + ", " + Basis.Int.SqlFormatNullString(Basis.Int.PrivateProfileGetString(sSektion, "StapelName", sSektion, sIni)) + ", 0, 0"
					+ "\r\n" + "WHERE NOT EXISTS (SELECT 1 FROM fibu_stapelart WHERE i_stapel_refid = " + Basis.Int.SqlFormatNumber(nStapel) + ")";
				// A failure here makes the loop break on its first pass, before any row.
				bool bOk = Sql.hSql.PrepareAndExecute(Sql.sSql, (SalSqlHandle h) => Sql.Error());
				foreach(string s in File.ReadAllLines(sDatei))
				{
					// A fresh dictionary per line, so columns a short line lacks stay empty.
					Dictionary<string, string> Wert = new Dictionary<string, string> { { "BELEG", "" }, { "DATUM", "" }, { "KONTO", "" }, { "GEGENKONTO", "" }, { "BETRAG", "" }, { "TEXT", "" } };
					string[] saWert = s.Split(new string[] { sTrenner }, StringSplitOptions.None);
					string sFehler = "";
					DateTime dtBeleg = DateTime.MinValue;
					int nKonto = 0, nGegenkonto = 0;
					decimal nBetrag = 0;
					// nZeile counts every line, blanks included, so messages cite the file's line
					// number; nGelesen counts only non-blank lines.
					nZeile = nZeile + 1;
					if(!bOk)
						break;
					if(s.Trim() == "")
						continue;
					nGelesen = nGelesen + 1;
					// Values beyond the configured columns are ignored; unknown column names only
					// add entries that no check reads.
					for(int i = 0; i < saSpalten.Length && i < saWert.Length; i++)
						Wert[saSpalten[i].Trim()] = saWert[i].Trim();
					// A comma marks the German format: 1.234,56 becomes 1234.56.
					if(Wert["BETRAG"].Contains(","))
						Wert["BETRAG"] = Wert["BETRAG"].Replace(".", "").Replace(",", ".");
					// The first failing check gives the reason; such a line is skipped without
					// changing bOk.
					if(saWert.Length < saSpalten.Length)
						sFehler = Basis.Int.NLSTranslate("zu wenige Spalten");
					else if(!DateTime.TryParseExact(Wert["DATUM"], new string[] { "dd.MM.yyyy", "d.M.yyyy", "yyyy-MM-dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out dtBeleg))
						sFehler = Basis.Int.NLSTranslate("Datum ungültig");
					else if(!int.TryParse(Wert["KONTO"], out nKonto) || !int.TryParse(Wert["GEGENKONTO"], out nGegenkonto))
						sFehler = Basis.Int.NLSTranslate("Konto ungültig");
					else if(!decimal.TryParse(Wert["BETRAG"], NumberStyles.Number, CultureInfo.InvariantCulture, out nBetrag))
						sFehler = Basis.Int.NLSTranslate("Betrag ungültig");
					if(sFehler != "")
					{
						nÜbersprungen = nÜbersprungen + 1;
						// Each skipped line adds its number, reason and raw text to sInfo.
						sInfo = sInfo + Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate("Zeile ##1 übersprungen (##2): ##3"), nZeile.ToString() + "~" + sFehler + "~" + s) + "\r\n";
						continue;
					}
					// The date goes in as ISO text and the amount in invariant format, so the SQL
					// does not depend on the culture.
					Sql.sSql = "INSERT INTO fibu_stapel (i_firm_refid, i_stapel_refid, c_urbelegid, d_beleg, i_konto, i_gegenkonto, n_betrag, c_text, si_geprueft)"
						+ "\r\n" + "VALUES (" + Basis.Var.Statics.gsFirmRefID + ", " + Basis.Int.SqlFormatNumber(nStapel) + ", " + Basis.Int.SqlFormatNullString(Wert["BELEG"])
						+ ", '" + dtBeleg.ToString("yyyy-MM-dd") + "', " + nKonto.ToString() + ", " + nGegenkonto.ToString() + ", " + nBetrag.ToString(CultureInfo.InvariantCulture)
						+ ", " + Basis.Int.SqlFormatNullString(Wert["TEXT"]) + ", 0)";
					// A failed insert stops the loop at the next line's bOk check; nImportiert
					// counts only successful inserts.
					bOk = Sql.hSql.PrepareAndExecute(Sql.sSql, (SalSqlHandle h) => Sql.Error());
					if(bOk)
						nImportiert = nImportiert + 1;
				}
				// All or nothing: after any database error everything done on this connection is
				// rolled back and nImportiert goes back to 0.
				if(bOk)
					Sql.hSql.Commit();
				else
				{
					Sql.hSql.Rollback();
					nImportiert = 0;
					sInfo = sInfo + Basis.Int.NLSTranslate("Der Import wurde wegen eines Datenbankfehlers zurückgenommen.");
				}
				Sql.Disconnect();
				return bOk;
			}
			catch
			{
				// On an exception the work is rolled back and the connection closed before the
				// exception is rethrown.
				Sql.hSql.Rollback();
				Sql.Disconnect();
				throw;
			}
		}

		/// <summary>
		/// Reports the counts of the last Direkt call, joined by ~ for ##1 to ##5.
		/// </summary>
		public SalString Info()
		{
			return Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate("Datei ##1: ##2 Zeilen gelesen, ##3 in den Stapel ##4 importiert, ##5 übersprungen."),
				sDatei + "~" + nGelesen.ToString() + "~" + nImportiert.ToString() + "~" + nStapel.ToString() + "~" + nÜbersprungen.ToString());
		}
	}
}
