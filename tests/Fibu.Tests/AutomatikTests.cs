// Tests des automatischen Laufs aus einer INI-Datei (J6): Fibu.exe INI=<datei> als Prozess, Regeln des flexiblen Imports.
using System;
using System.IO;
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Sql;
using Pelsaria.ProFI.General;
using Xunit;

namespace Pelsaria.ProFI.Fibu.Tests
{
	/// <summary>
	/// These tests share one fixed temp folder; the first two run the program as a separate Mono
	/// process, while the third calls the import class inside the test process.
	/// </summary>
	public class AutomatikTests
	{
		static readonly string sVerzeichnis = Path.Combine(Path.GetTempPath(), "fibu_automatik");

		/// <summary>
		/// Returns a path in the shared folder after deleting any old file there; with lines given
		/// it writes them, and with none the file stays absent, so the program must create it or
		/// its absence can be asserted.
		/// </summary>
		static string Datei(string sName, params string[] saZeilen)
		{
			string s = Path.Combine(sVerzeichnis, sName);
			Directory.CreateDirectory(sVerzeichnis);
			File.Delete(s);
			if(saZeilen.Length > 0)
				File.WriteAllLines(s, saZeilen);
			return s;
		}

		/// <summary>
		/// Gives a date as dd.MM.yyyy relative to today; for example, Heute(-1) is yesterday.
		/// </summary>
		static string Heute(int nTage) => DateTime.Today.AddDays(nTage).ToString("dd.MM.yyyy");

		[Fact]
		public void INI_mit_Import_und_Exit_endet_nach_dem_Import()
		{
			TestDb.Neu();
			string sProtokoll = Datei("import.log");
			// The CSV has three lines: the amount 1.190,50 in German format, the amount 1190.5
			// with a decimal point, and a line whose date can't be parsed and must be skipped and
			// logged.
			string sIni = Datei("import.ini", "[Global]", "Protokoll=" + sProtokoll, "Exit=1", "[Fibuimport Rechnungen]",
				"Datei=" + Datei("import.csv", "IM-1;" + Heute(0) + ";10000;4400;1.190,50;Rechnung Müller", "IM-2;" + Heute(-1) + ";1200;10000;1190.5;Zahlung", "IM-3;kein Datum;1200;10000;5;Falsch"),
				"Stapel=500", "StapelName=Import Test");
			// Exit=1 makes the process end after the import, and exit code 0 is expected.
			Assert.Equal(0, FibuLauf.Prozess("INI=" + sIni));
			Assert.Equal("Import Test", TestDb.Wert("SELECT c_name FROM fibu_stapelart WHERE i_stapel_refid = 500"));
			// Rows come in insert order; the first amount keeps the two decimal places it was
			// written with, and both rows are stored with si_geprueft 0.
			Assert.Equal("IM-1:1190.50:0,IM-2:1190.5:0", TestDb.Wert("SELECT string_agg(c_urbelegid || ':' || n_betrag || ':' || si_geprueft, ',' ORDER BY i_refid) FROM fibu_stapel WHERE i_stapel_refid = 500"));
			string s = File.ReadAllText(sProtokoll);
			Assert.Contains("Fibuimport Rechnungen", s);
			Assert.Contains("3 Zeilen gelesen, 2 in den Stapel 500 importiert, 1 übersprungen.", s);
			Assert.Contains("Zeile 3 übersprungen (Datum ungültig): IM-3;kein Datum", s);
			Assert.Contains("Protokolldatei: Ende", s);
		}

		[Fact]
		public void INI_mit_Sammelauswertungen_erstellt_sie_im_Hauptfenster()
		{
			TestDb.Neu();
			TestDb.Sql("INSERT INTO fibu_bendefreport VALUES (1, 7, 'Kontenliste', 464)");
			// No lines are given here, so these paths name files that don't exist until the
			// program writes them.
			string sProtokoll = Datei("sammel.log"), sSuSa = Datei("susa.csv"), sKonten = Datei("konten.csv"), sOp = Datei("syrodor.csv");
			string sIni = Datei("sammel.ini", "[Global]", "Protokoll=" + sProtokoll, "Exit=1", "[Syrodor]", "Datei=" + sOp,
				"[Sammelauswertung1]", "Aktion=451", "Datei=" + sSuSa, "[Sammelauswertung2]", "Aktion=-7", "Datei=" + sKonten, "[Sammelauswertung3]", "Aktion=999", "Datei=" + Datei("x.csv"));
			Assert.Equal(0, FibuLauf.Prozess("INI=" + sIni));
			string[] saSuSa = File.ReadAllLines(sSuSa);
			Assert.Equal("konto;name;soll;haben;saldo", saSuSa[0]);
			// Account 4400's row ends with haben 1190,00 and saldo -1190,00, written with a
			// decimal comma.
			Assert.Contains(saSuSa, z => z.StartsWith("4400;Erlöse;") && z.EndsWith(";1190,00;-1190,00"));
			Assert.Contains("10000;MUELLER;Müller;DE", File.ReadAllLines(sKonten));
			Assert.Contains(File.ReadAllLines(sOp), z => z.StartsWith("10000;Müller;AR-1;") && z.EndsWith(";1190,00"));
			Assert.False(File.Exists(Path.Combine(sVerzeichnis, "x.csv")));
			string s = File.ReadAllText(sProtokoll);
			Assert.Contains("Syrodor-Export: 2 offene Posten nach " + sOp, s);
			// The logged line count leaves out the header, hence Length - 1.
			Assert.Contains("Sammelauswertung1: " + (saSuSa.Length - 1) + " Zeilen nach " + sSuSa, s);
			Assert.Contains("Sammelauswertung2: 6 Zeilen nach " + sKonten, s);
			Assert.Contains("Sammelauswertung3: die Auswertung 999 kann nicht automatisch erstellt werden.", s);
		}

		[Fact]
		public void FlexImport_Regeln_der_INI_Sektion()
		{
			TestDb.Neu();
			// No program process runs here: the SQL layer is pointed at the fresh database and the
			// firm id is set by hand, because the import reads these statics.
			Sql.Schliessen();
			Sql.ConnectionString = TestDb.Verbindung;
			Basis.Var.Statics.gsFirmRefID = "1";
			fcFi_FlexImport Import = new fcFi_FlexImport();
			SalString sInfo = "";
			// The CSV uses '|' and its own column order; its rows are an ISO date with the comma
			// amount 7,5 (valid), an empty line, a bad amount, a bad account, and a row with only
			// two columns. Fibuimport2 names a file that doesn't exist.
			string sIni = Basis.Var.Statics.gsParameterIniDatei = Datei("regeln.ini", "[Global]", "Protokoll=/tmp/p.txt",
				"[Fibuimport1]", "Datei=" + Datei("regeln.csv", "2026-03-01|7,5|1200|1000|R-1", "", "1.3.2026|abc|1200|1000|R-2", "01.03.2026|5|x|1000|R-3", "01.03.2026|5"),
				"Trenner=|", "Spalten=Datum;Betrag;Konto;Gegenkonto;Beleg", "Stapel=600", "[Fibuimport2]", "Datei=" + Datei("fehlt.csv"), "Stapel=601");
			Assert.Equal("/tmp/p.txt", (string)Import.ProtokollDatei(sIni));
			// Without a Protokoll entry, the log path falls back to the INI's own name with .log,
			// in the same folder.
			Assert.Equal(Path.Combine(sVerzeichnis, "leer.log"), (string)Import.ProtokollDatei(Datei("leer.ini", "[Global]")));

			Assert.True(Import.Direkt("Fibuimport1", ref sInfo));
			Assert.Contains("4 Zeilen gelesen, 1 in den Stapel 600 importiert, 3 übersprungen.", (string)Import.Info());
			Assert.Contains("Zeile 3 übersprungen (Betrag ungültig)", (string)sInfo);
			Assert.Contains("Zeile 4 übersprungen (Konto ungültig)", (string)sInfo);
			Assert.Contains("Zeile 5 übersprungen (zu wenige Spalten)", (string)sInfo);
			Assert.Equal("Fibuimport1", TestDb.Wert("SELECT c_name FROM fibu_stapelart WHERE i_stapel_refid = 600"));
			// 7,5 is stored as 7.5, and the missing text column becomes empty through coalesce,
			// which leaves the trailing space after concat_ws.
			Assert.Equal("R-1 2026-03-01 1200 1000 7.5 ", TestDb.Wert("SELECT concat_ws(' ', c_urbelegid, d_beleg, i_konto, i_gegenkonto, n_betrag, coalesce(c_text, '')) FROM fibu_stapel WHERE i_stapel_refid = 600"));

			// A missing file makes Direkt return false with a message and creates no batch type
			// for 601.
			Assert.False(Import.Direkt("Fibuimport2", ref sInfo));
			Assert.Contains("Der Import ist nicht möglich", (string)sInfo);
			Assert.Equal(0L, TestDb.Wert("SELECT count(*) FROM fibu_stapelart WHERE i_stapel_refid = 601"));
		}
	}
}
