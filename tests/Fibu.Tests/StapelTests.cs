// Tests der Stapelverbuchung von der Befehlszeile (J5): Fibu.exe STAPEL=<n> als Prozess, Regeln von Prüfe und GetAnz.
using System;
using System.IO;
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Sql;
using Pelsaria.ProFI.General;
using Xunit;

namespace Pelsaria.ProFI.Fibu.Tests
{
	/// <summary>
	/// The command-line cases run the program as a separate process, while the last test calls
	/// fcFi_Stapel directly.
	/// </summary>
	public class StapelTests
	{
		/// <summary>
		/// Lists each remaining batch line as id:si_geprueft in insert order; lines that were
		/// booked are no longer in fibu_stapel.
		/// </summary>
		static string Zeilen(int nStapel) => Convert.ToString(TestDb.Wert("SELECT string_agg(c_urbelegid || ':' || si_geprueft, ',' ORDER BY i_refid) FROM fibu_stapel WHERE i_stapel_refid = " + nStapel));

		static void Stapel(int nStapel, int nAutomatik, string sZeilen)
		{
			// Each value tuple is (voucher, day offset from today, account, contra account,
			// amount), and the last calculation is set to three days ago.
			TestDb.Sql("INSERT INTO fibu_stapelart (i_stapel_refid, i_firm_refid, c_name, si_automatik, d_letzte_kalk) VALUES (" + nStapel + ", 1, 'Test " + nStapel + "', " + nAutomatik + ", current_date - 3)");
			TestDb.Sql("INSERT INTO fibu_stapel (i_firm_refid, i_stapel_refid, c_urbelegid, d_beleg, i_konto, i_gegenkonto, n_betrag, c_text) SELECT 1, " + nStapel + ", b, current_date + t, k, g, n, 'Test' FROM (VALUES " + sZeilen + ") v(b, t, k, g, n)");
		}

		// Startet Fibu.exe STAPEL=<n> mit eingeschalteter externer Stapelverbuchung; gibt das Stapelprotokoll zurück.
		static string Verbuche(int nStapel)
		{
			string sVerzeichnis = Convert.ToString(TestDb.Wert("SELECT c_verzeichnis FROM fibu_firma WHERE i_firm_refid = 1"));
			// Turns external batch booking on, allows postings up to a year ahead, and deletes the
			// old log, so the returned text comes from this run only.
			TestDb.Sql("INSERT INTO fibu_systemdatum VALUES ('FI-externe Stapelverbuchung', '1') ON CONFLICT (c_parameter) DO UPDATE SET c_wert = '1'");
			TestDb.Sql("UPDATE fibu_firma SET d_bebuchbar_bis = current_date + 365");
			Directory.CreateDirectory(sVerzeichnis);
			File.Delete(Path.Combine(sVerzeichnis, "fi_dstap_demo.txt"));
			Assert.Equal(0, FibuLauf.Prozess("STAPEL=" + nStapel));
			return File.ReadAllText(Path.Combine(sVerzeichnis, "fi_dstap_demo.txt"));
		}

		[Fact]
		public void Stapel_von_der_Befehlszeile_verbucht_die_guten_Zeilen()
		{
			TestDb.Neu();
			// T-1 and T-2 are valid, T-3's contra account 9999 doesn't exist, and T-4 is dated
			// five days ahead.
			Stapel(200, 0, "('T-1', 0, 10000, 4400, 100.0), ('T-2', -1, 1200, 10000, 100.0), ('T-3', 0, 10000, 9999, 50.0), ('T-4', 5, 10000, 4400, 70.0)");
			string s = Verbuche(200);
			// Only T-3 (state 2) and T-4 (state 1) stay behind, while T-1 and T-2 are booked under
			// user demo.
			Assert.Equal("T-3:2,T-4:1", Zeilen(200));
			Assert.Equal(2L, TestDb.Wert("SELECT count(*) FROM fibu_belegzeile WHERE i_stapel_refid = 200 AND c_benutzer = 'demo' AND c_belegnr IN ('T-1', 'T-2')"));
			Assert.Null(TestDb.Wert("SELECT c_gesperrt FROM fibu_stapelart WHERE i_stapel_refid = 200") as string);
			Assert.Contains("Beleg T-3", s);
			Assert.Contains("Das Gegenkonto 9999 existiert nicht.", s);
			Assert.Contains("4 Buchungen überprüft, 1 fehlerhaft.", s);
			Assert.Contains("Der Stapel 200 besitzt 1 Buchungen, die noch nicht überprüft sind.", s);
			Assert.Contains("Der Stapel 200 besitzt 1 Buchungen, deren Belegdaten in der Zukunft liegen.", s);
			Assert.Contains("2 Buchungen verbucht.", s);
			Assert.Contains("Stapel-Protokolldatei: Ende", s);
		}

		[Fact]
		public void Gesperrter_Stapel_bleibt_unberührt_und_Anbu_Stapel_setzt_die_letzte_Kalkulation()
		{
			TestDb.Neu();
			Stapel(201, 0, "('G-1', 0, 10000, 4400, 10.0)");
			// A locked batch is reported together with its lock holder and is left unchanged.
			TestDb.Sql("UPDATE fibu_stapelart SET c_gesperrt = 'anna' WHERE i_stapel_refid = 201");
			string s = Verbuche(201);
			Assert.Contains("Der Stapel Test 201 ist von anna gesperrt und wird nicht bearbeitet.", s);
			Assert.Equal("G-1:0", Zeilen(201));
			Assert.Equal("anna", TestDb.Wert("SELECT c_gesperrt FROM fibu_stapelart WHERE i_stapel_refid = 201"));

			// With si_automatik 4, both lines are booked, including yesterday's; the batch type is
			// removed, and the last calculation date of three days ago is copied into
			// an19_einstellung.
			Stapel(202, 4, "('A-1', -1, 6000, 1200, 30.0), ('A-2', 0, 6000, 1000, 20.0)");
			s = Verbuche(202);
			Assert.Contains("Automatik-Stapel der Anbu", s);
			Assert.Equal(2L, TestDb.Wert("SELECT count(*) FROM fibu_belegzeile WHERE i_stapel_refid = 202"));
			Assert.Equal(0L, TestDb.Wert("SELECT count(*) FROM fibu_stapelart WHERE i_stapel_refid = 202"));
			Assert.Equal(true, TestDb.Wert("SELECT d_letzte_kalk = current_date - 3 FROM an19_einstellung WHERE i_firmid = 1"));
		}

		[Fact]
		public void Prüfe_markiert_jede_Zeile_und_GetAnz_zählt_nach_Art()
		{
			TestDb.Neu();
			Sql.Schliessen();
			Sql.ConnectionString = TestDb.Verbindung;
			Basis.Var.Statics.gsFirmRefID = "1";
			// The same static setup as in the import test, plus the user name that Prüfe works
			// under.
			Basis.Var.Statics.gsFibuBenutzer = "demo";
			TestDb.Sql("UPDATE fibu_firma SET d_bebuchbar_bis = current_date + 30");
			// Postings are allowed only 30 days ahead, and 1000 is archived: P-2 has a bad
			// account, P-3 a bad contra account, P-4 a zero amount, P-5 lies 40 days ahead, P-6
			// five days ahead but allowed, and P-7 uses 1000, which Prüfe reports as not existing.
			TestDb.Sql("UPDATE fibu_konto SET c_archiv = 'A' WHERE i_konto = 1000");
			Stapel(400, 0, "('P-1', 0, 10000, 4400, 10.0), ('P-2', 0, 9999, 4400, 10.0), ('P-3', 0, 10000, 8888, 10.0), ('P-4', 0, 10000, 4400, 0.0),"
				+ " ('P-5', 40, 10000, 4400, 10.0), ('P-6', 5, 10000, 4400, 10.0), ('P-7', 0, 1000, 4400, 10.0)");
			string sDatei = Path.Combine(Path.GetTempPath(), "fibu_pruefe.txt");
			fcFi_TextDatei Protokoll = new fcFi_TextDatei();
			fcFi_Stapel Stapel400 = new fcFi_Stapel();
			SalSqlHandle hSql = new SalSqlHandle();
			SalNumber nGeprüft = 0, nFehler = 0;
			Protokoll.Init("Test", sDatei);
			Assert.True(Protokoll.Open());
			Assert.True(hSql.Connect() && Stapel400.Connect() && Stapel400.Connect2());

			// Prüfe returns false because faults exist; all 7 lines are checked and marked 1
			// (good) or 2 (faulty).
			Assert.False(Stapel400.Prüfe("400", Protokoll, new fcFi_Hinweis(), hSql, hSql, hSql, ref nGeprüft, ref nFehler));
			Assert.Equal(7, (int)nGeprüft);
			Assert.Equal(5, (int)nFehler);
			Assert.Equal("P-1:1,P-2:2,P-3:2,P-4:2,P-5:2,P-6:1,P-7:2", Zeilen(400));
			string s = File.ReadAllText(sDatei);
			foreach(string sFehler in new[] { "Das Konto 9999 existiert nicht.", "Das Gegenkonto 8888 existiert nicht.", "Der Betrag ist 0.", "liegt nach der bebuchbaren Periode", "Das Konto 1000 existiert nicht." })
				Assert.Contains(sFehler, s);
			// Kind 1 counts all 7 lines, kind 2 the 5 faulty ones, and kind 4 the 2 future-dated
			// ones (P-5, P-6); 2|4 gives 1, namely P-5, which is both faulty and future-dated.
			Assert.Equal(7, (int)Stapel400.GetAnz(hSql, 400, 1));
			Assert.Equal(5, (int)Stapel400.GetAnz(hSql, 400, 2));
			Assert.Equal(2, (int)Stapel400.GetAnz(hSql, 400, 4));
			Assert.Equal(1, (int)Stapel400.GetAnz(hSql, 400, 2 | 4));

			TestDb.Sql("DELETE FROM fibu_stapel WHERE c_urbelegid IN ('P-2', 'P-3', 'P-4', 'P-5', 'P-7')");
			// With only P-1 and P-6 left, Prüfe succeeds and reports no faults.
			Assert.True(Stapel400.Prüfe("400", Protokoll, new fcFi_Hinweis(), hSql, hSql, hSql, ref nGeprüft, ref nFehler));
			Assert.Equal(0, (int)nFehler);
			TestDb.Sql("UPDATE fibu_stapel SET si_geprueft = 0; UPDATE fibu_stapelart SET si_automatik = 4 WHERE i_stapel_refid = 400");
			// With all marks reset and the batch switched to si_automatik 4, kind 2 counts zero.
			Assert.Equal(0, (int)Stapel400.GetAnz(hSql, 400, 2));
			Stapel400.Disconnect();
			Stapel400.Disconnect2();
			hSql.Disconnect();
		}
	}
}
