// General.Int (automatic mode): Syrodor export of the debtors' open items and the collective reports an INI file lists.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Sql;

namespace Pelsaria.ProFI.General
{
	public static partial class Int
	{
		/// <summary>
		/// Both fields are filled by FiSammelauswertungenEinlesen and read by
		/// FiSammelauswertungenErstellen, so Einlesen must run first; otherwise Erstellen finds a
		/// count of 0 and does nothing.
		/// </summary>
		private static SalArray<SalString> saSammelauswertung = new SalArray<SalString>();
		private static SalNumber nSammelauswertungen = 0;

		// [Syrodor] Datei=<file>: per debtor and document number the open amount (debit minus credit) of the booking lines.
		public static void OpSyrodorExport()
		{
			// Without a Datei entry the export and its protocol line are skipped.
			SalString sDatei = Basis.Int.PrivateProfileGetString("Syrodor", "Datei", "", Basis.Var.Statics.gsParameterIniDatei);
			if(sDatei == "")
				return;
			// A line counts positive when the debtor is its account and negative when the debtor
			// is its counter account; documents that net to zero are left out.
			SalNumber nAnzahl = Export("SELECT k.i_konto AS konto, k.c_name AS name, b.c_belegnr AS beleg, to_char(min(b.d_beleg), 'DD.MM.YYYY') AS datum,"
				+ "\r\n" + "	sum(CASE WHEN b.i_konto = k.i_konto THEN b.n_betrag ELSE -b.n_betrag END) AS offen"
				+ "\r\n" + "FROM fibu_konto k JOIN fibu_belegzeile b ON b.i_firm_refid = k.i_firm_refid AND k.i_konto IN (b.i_konto, b.i_gegenkonto)"
				+ "\r\n" + "WHERE k.c_kontoart = 'DE' AND k.i_firm_refid = " + Basis.Var.Statics.gsFirmRefID
				+ "\r\n" + "GROUP BY k.i_konto, k.c_name, b.c_belegnr"
				+ "\r\n" + "HAVING sum(CASE WHEN b.i_konto = k.i_konto THEN b.n_betrag ELSE -b.n_betrag END) <> 0 ORDER BY 1, 3", sDatei);
			Var.Statics.gProtokoll.WriteLine("");
			// Values joined by '~' fill ##1 and ##2 in order, here the row count and the file.
			Var.Statics.gProtokoll.WriteLine(Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate("Syrodor-Export: ##1 offene Posten nach ##2"), nAnzahl.ToString() + "~" + sDatei));
		}

		// [Sammelauswertung<n>] Aktion=<action> or -<user-defined report>, Datei=<output file>
		public static void FiSammelauswertungenEinlesen(fcFi_TextDatei Protokoll)
		{
			nSammelauswertungen = Basis.Int.PrivateProfileEnumSectionNames("Sammelauswertung", saSammelauswertung, Basis.Var.Statics.gsParameterIniDatei);
			for(int i = 0; i < nSammelauswertungen; i++)
				Protokoll.WriteLine(Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate("##1 vorgemerkt"), saSammelauswertung[i]));
			// The automatic collective flag is set only when at least one section was found.
			if(nSammelauswertungen > 0)
				Basis.Var.Statics.gbModulAutomatikSammel = 1;
		}

		public static void FiSammelauswertungenErstellen(fcFi_TextDatei Protokoll)
		{
			SalString sIni = Basis.Var.Statics.gsParameterIniDatei;
			for(int i = 0; i < nSammelauswertungen; i++)
			{
				// A missing Aktion reads as 0, which no entry of SammelSql matches.
				SalNumber nAktion = Basis.Int.PrivateProfileGetString(saSammelauswertung[i], "Aktion", "0", sIni).ToNumber();
				SalString sDatei = Basis.Int.PrivateProfileGetString(saSammelauswertung[i], "Datei", "", sIni);
				// A negative action names a user-defined report: Aktion=-7 looks up report 7 and
				// uses its i_aktion, or 0 when there is no such report.
				if(nAktion < 0)
					nAktion = Convert.ToInt32(Basis.Var.Statics.ghSqlGlobal.SelectTable("SELECT coalesce(max(i_aktion), 0) FROM fibu_bendefreport WHERE i_firm_refid = "
						+ Basis.Var.Statics.gsFirmRefID + " AND i_report_refid = " + Basis.Int.SqlFormatNumber(-nAktion)).Rows[0][0]);
				Protokoll.WriteLine("");
				// Only actions with an entry in SammelSql and a non-empty output file are
				// exported; every other section gets a protocol line saying it cannot be created.
				if(!SammelSql.ContainsKey(nAktion) || sDatei == "")
					Protokoll.WriteLine(Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate("##1: die Auswertung ##2 kann nicht automatisch erstellt werden."), saSammelauswertung[i] + "~" + nAktion.ToString()));
				else
					Protokoll.WriteLine(Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate("##1: ##2 Zeilen nach ##3"),
						saSammelauswertung[i] + "~" + Export(string.Format(SammelSql[nAktion], (string)Basis.Var.Statics.gsFirmRefID), sDatei).ToString() + "~" + sDatei));
			}
		}

		// The reports that can be created without a user ({0}: the firm): 451 Summen- und Saldenliste, 464 Kontenplan.
		private static readonly Dictionary<int, string> SammelSql = new Dictionary<int, string>
		{
			{ 451, "SELECT k.i_konto AS konto, k.c_name AS name, sum(CASE WHEN b.i_konto = k.i_konto THEN b.n_betrag ELSE 0.00 END) AS soll,"
				+ " sum(CASE WHEN b.i_gegenkonto = k.i_konto THEN b.n_betrag ELSE 0.00 END) AS haben, sum(CASE WHEN b.i_konto = k.i_konto THEN b.n_betrag ELSE -b.n_betrag END) AS saldo"
				+ " FROM fibu_konto k JOIN fibu_belegzeile b ON b.i_firm_refid = k.i_firm_refid AND k.i_konto IN (b.i_konto, b.i_gegenkonto)"
				+ " WHERE k.i_firm_refid = {0} GROUP BY k.i_konto, k.c_name ORDER BY 1" },
			{ 464, "SELECT i_konto AS konto, c_kuerzel AS kuerzel, c_name AS name, c_kontoart AS kontoart FROM fibu_konto WHERE c_archiv IS NULL AND i_firm_refid = {0} ORDER BY 1" }
		};

		// Writes the rows of the SELECT with a head line of column names, separated by ';', into the file; returns the row count.
		private static SalNumber Export(SalString sSql, SalString sDatei)
		{
			DataTable t = Basis.Var.Statics.ghSqlGlobal.SelectTable(sSql);
			// Values are formatted in German, so 1234.5 is written as 1234,5 and dates use the
			// German order.
			CultureInfo de = CultureInfo.GetCultureInfo("de-DE");
			List<string> saZeilen = new List<string> { string.Join(";", t.Columns.Cast<DataColumn>().Select(c => c.ColumnName)) };
			foreach(DataRow r in t.Rows)
				saZeilen.Add(string.Join(";", r.ItemArray.Select(o => Convert.ToString(o, de))));
			// Missing folders of the target path are created first, and WriteAllLines then
			// replaces any existing file.
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(sDatei)));
			File.WriteAllLines(sDatei, saZeilen);
			// The count excludes the header line.
			return t.Rows.Count;
		}
	}
}
