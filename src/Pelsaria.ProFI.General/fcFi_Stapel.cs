// fcFi_Stapel: the lines of a booking batch (fibu_stapel): check, count and post them into the booking lines.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Sql;

namespace Pelsaria.ProFI.General
{
	/// <summary>
	/// Works on the lines of one booking batch. Prüfe marks each line good or faulty and logs the
	/// faults, GetAnz counts lines by filter, and Verbuche copies eligible lines into
	/// fibu_belegzeile and deletes them from the batch. Connect must run before Prüfe, whose
	/// account and period lookups use Sql1, and Connect2 before Verbuche, which draws booking
	/// numbers on Sql2. Both loops stop when the progress window's abort flag is set and report
	/// through the protocol; SQL failures are logged via Sql1.Error.
	/// </summary>
	public class fcFi_Stapel
	{
		private fcFi_SqlHandle Sql1 = new fcFi_SqlHandle();
		private fcFi_SqlHandle Sql2 = new fcFi_SqlHandle();

		public bool Connect()
		{
			return Sql1.Connect();
		}

		public bool Connect2()
		{
			return Sql2.Connect();
		}

		public bool Disconnect()
		{
			return Sql1.Disconnect();
		}

		public bool Disconnect2()
		{
			return Sql2.Disconnect();
		}

		// Each line: both accounts exist (not archived) in the firm, amount not 0, document date not after the
		// bookable period (fibu_firma.d_bebuchbar_bis). si_geprueft: 1 good, 2 faulty. nGeprüft/nFehler: lines checked/faulty.
		public bool Prüfe(SalString sStapel, fcFi_TextDatei Protokoll, fcFi_Hinweis Hinweis, SalSqlHandle hSql1, SalSqlHandle hSql2, SalSqlHandle hSql3, ref SalNumber nGeprüft, ref SalNumber nFehler)
		{
			// Account numbers are loaded once into a set, so each line is checked by lookup
			// instead of one query per line.
			HashSet<int> Konten = new HashSet<int>();
			SalString sFirma = Basis.Var.Statics.gsFirmRefID;
			nGeprüft = 0;
			nFehler = 0;
			foreach(DataRow r in Sql1.hSql.SelectTable("SELECT i_konto FROM fibu_konto WHERE c_archiv IS NULL AND i_firm_refid = " + sFirma).Rows)
				Konten.Add(Convert.ToInt32(r[0]));
			// The value is DBNull when the firm has no limit, and then the date check below is
			// skipped.
			object dtBis = Sql1.hSql.SelectTable("SELECT d_bebuchbar_bis FROM fibu_firma WHERE i_firm_refid = " + sFirma).Rows[0][0];
			foreach(DataRow r in hSql1.SelectTable("SELECT i_refid, c_urbelegid, d_beleg, i_konto, i_gegenkonto, n_betrag FROM fibu_stapel"
				+ "\r\n" + "WHERE i_firm_refid = " + sFirma + " AND i_stapel_refid = " + sStapel + " ORDER BY i_refid").Rows)
			{
				// On abort, the lines already marked keep their marks: the commit after the loop
				// still runs, and the result is false.
				if(Var.Statics.gbFi_HinweisAbbruch)
				{
					Protokoll.WriteLine(Basis.Int.NLSTranslate(" Die Überprüfung wurde abgebrochen."));
					break;
				}
				// Faults accumulate, so one line can report several; both accounts missing plus
				// amount 0 gives three sentences.
				SalString sFehler = "";
				Hinweis.Text(Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate("Beleg ##1"), r["c_urbelegid"].ToString()));
				if(!Konten.Contains(Convert.ToInt32(r["i_konto"])))
					sFehler = sFehler + Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate(" Das Konto ##1 existiert nicht."), r["i_konto"].ToString());
				if(!Konten.Contains(Convert.ToInt32(r["i_gegenkonto"])))
					sFehler = sFehler + Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate(" Das Gegenkonto ##1 existiert nicht."), r["i_gegenkonto"].ToString());
				if(Convert.ToDecimal(r["n_betrag"]) == 0)
					sFehler = sFehler + Basis.Int.NLSTranslate(" Der Betrag ist 0.");
				if(dtBis != DBNull.Value && (DateTime)r["d_beleg"] > (DateTime)dtBis)
					sFehler = sFehler + Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate(" Das Belegdatum liegt nach der bebuchbaren Periode (bis ##1)."), ((DateTime)dtBis).ToString("dd.MM.yyyy"));
				// Every line examined counts, faulty or not.
				nGeprüft = nGeprüft + 1;
				if(sFehler != "")
				{
					nFehler = nFehler + 1;
					Protokoll.WriteLine(Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate(" Beleg ##1 (Nr. ##2):"), r["c_urbelegid"] + "~" + r["i_refid"]) + sFehler);
				}
				// If the update fails, Prüfe returns false before the commit, leaving the earlier
				// updates on hSql2 uncommitted.
				if(!hSql2.PrepareAndExecute("UPDATE fibu_stapel SET si_geprueft = " + (sFehler == "" ? "1" : "2") + " WHERE i_refid = " + r["i_refid"], (SalSqlHandle h) => Sql1.Error()))
					return false;
			}
			hSql2.Commit();
			Protokoll.WriteLine(Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate(" ##1 Buchungen überprüft, ##2 fehlerhaft."), nGeprüft.ToString() + "~" + nFehler.ToString()));
			// True only with no faulty line and no abort; 10 checked with 0 faulty but aborted
			// gives false.
			return nFehler == 0 && !Var.Statics.gbFi_HinweisAbbruch;
		}

		// nArt bits: 1 all lines, 2 lines not checked good (the lines of an Anbu automatic batch count as checked), 4 lines dated after today.
		public SalNumber GetAnz(SalSqlHandle hSql, SalNumber nStapel, SalNumber nArt)
		{
			SalString sSql = "SELECT count(*) FROM fibu_stapel s WHERE i_firm_refid = " + Basis.Var.Statics.gsFirmRefID + " AND i_stapel_refid = " + Basis.Int.SqlFormatNumber(nStapel);
			// Bits combine: nArt 6 counts lines that are not checked good and are dated after
			// today. IS DISTINCT FROM 1 also counts lines whose si_geprueft is NULL.
			if(nArt & 2)
				sSql = sSql + " AND si_geprueft IS DISTINCT FROM 1 AND NOT EXISTS (SELECT 1 FROM fibu_stapelart a WHERE a.i_stapel_refid = s.i_stapel_refid AND a.si_automatik IN (2, 4, 8))";
			if(nArt & 4)
				sSql = sSql + " AND d_beleg > current_date";
			return Convert.ToInt32(hSql.SelectTable(sSql).Rows[0][0]);
		}

		// Posts the checked lines (all lines of an Anbu automatic batch) that are not dated after today, each with a new
		// booking number, and removes them from the batch; one transaction.
		public bool Verbuche(SalSqlHandle hSql1, SalSqlHandle hSql2, SalSqlHandle hSql3, SalSqlHandle hSql4, SalString sStapel, SalNumber nVon, SalNumber nBis, fcFi_Hinweis Hinweis, fcFi_TextDatei Protokoll, fcFi_tStapelArt StapArt)
		{
			SalNumber nAnzahl = 0;
			SalString sSql = "SELECT i_refid, c_urbelegid, d_beleg, i_konto, i_gegenkonto, n_betrag FROM fibu_stapel"
				+ "\r\n" + "WHERE i_firm_refid = " + Basis.Var.Statics.gsFirmRefID + " AND i_stapel_refid = " + sStapel + " AND d_beleg <= current_date";
			// StapArt must already hold the batch header (as Sperre loads it); with bAutomatik
			// still 0, only lines checked good are posted.
			if(!StapArt.IsAnbuAutomatik())
				sSql = sSql + " AND si_geprueft = 1";
			foreach(DataRow r in hSql1.SelectTable(sSql + " ORDER BY i_refid").Rows)
			{
				// The number comes from the column's sequence before the insert; a PostgreSQL
				// sequence value is not returned on rollback, so an abort leaves a gap.
				object nBuchungsNr = Sql2.hSql.SelectTable("SELECT nextval(pg_get_serial_sequence('fibu_belegzeile', 'i_buchungsnr'))").Rows[0][0];
				Hinweis.Text(Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate("Beleg ##1"), r["c_urbelegid"].ToString()));
				// Short-circuit order: the abort flag is tested first, then the insert, then the
				// delete; any failure skips the rest and takes the rollback branch.
				if(Var.Statics.gbFi_HinweisAbbruch != 0 || !hSql2.PrepareAndExecute("INSERT INTO fibu_belegzeile (i_buchungsnr, i_firm_refid, c_belegnr, d_beleg, i_konto, i_gegenkonto, n_betrag, c_text, i_stapel_refid, c_benutzer)"
					+ "\r\n" + "SELECT " + nBuchungsNr + ", i_firm_refid, c_urbelegid, d_beleg, i_konto, i_gegenkonto, n_betrag, c_text, i_stapel_refid, " + Basis.Int.SqlFormatNullString(Basis.Var.Statics.gsFibuBenutzer)
					+ "\r\n" + "FROM fibu_stapel WHERE i_refid = " + r["i_refid"].ToString(), (SalSqlHandle h) => Sql1.Error())
					|| !hSql3.PrepareAndExecute("DELETE FROM fibu_stapel WHERE i_refid = " + r["i_refid"], (SalSqlHandle h) => Sql1.Error()))
				{
					hSql1.Rollback();
					Protokoll.WriteLine(Basis.Int.NLSTranslate(" Die Verbuchung wurde abgebrochen, es wurde nichts verbucht."));
					return false;
				}
				nAnzahl = nAnzahl + 1;
				// The amount uses German grouping: 1234.5 is written as 1.234,50.
				Protokoll.WriteLine(Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate(" Buchung ##1: Beleg ##2 vom ##3, Konto ##4 an ##5, Betrag ##6"), nBuchungsNr + "~" + r["c_urbelegid"] + "~"
					+ ((DateTime)r["d_beleg"]).ToString("dd.MM.yyyy") + "~" + r["i_konto"] + "~" + r["i_gegenkonto"] + "~" + Convert.ToDecimal(r["n_betrag"]).ToString("N2", CultureInfo.GetCultureInfo("de-DE"))));
			}
			// One commit at the end, on hSql1, after all lines are done.
			hSql1.Commit();
			Protokoll.WriteLine(Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate(" ##1 Buchungen verbucht."), nAnzahl.ToString()));
			return true;
		}
	}
}
