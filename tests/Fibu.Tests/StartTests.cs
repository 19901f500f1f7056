// Tests of J1 (start), J2 (close, also through action 33 and from within a message), J9 (help, also by F1) and the start-time question of option 38 through App's own start.
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using Pelsaria.ProFI.Basis;
using Pelsaria.ProFI.General;
using Xunit;

namespace Pelsaria.ProFI.Fibu.Tests
{
	/// <summary>
	/// These xUnit tests start the real Fibu main window against a freshly built test database and
	/// check it from the test thread: the ribbon and the rights after start, closing with and
	/// without confirmation, a main window destroyed while a message box is open, help pages by
	/// message and by F1, and the start-time question about due batch postings. xUnit creates a new
	/// instance for each test, so every test gets a fresh database from the constructor, and
	/// Dispose ends whatever Fibu run is still going.
	/// </summary>
	public class StartTests : IDisposable
	{
		public StartTests() => TestDb.Neu();
		public void Dispose() => FibuLauf.Beende();

		static fcGlobal_ListWindow Rechte => General.Var.Statics.gFibuListWindow;

		[Fact]
		public void Start_zeigt_fuenf_Ribbon_Tabs_mit_beschrifteten_Knoepfen_und_loescht_die_Rechte_fehlender_Protokolltabellen()
		{
			FibuLauf.Starte();
			var tabs = FibuLauf.Ui(() => FibuLauf.Main.RibbonBar.Tabs.ToArray());
			Assert.Equal(new[] { "bearbeiten", "Konten", "Stammdaten", "Auswertungen", "Protokolle" }, tabs.Select(t => t.Text));
			// A split button is counted itself and with each of its drop-down items, so the text
			// check below covers both the button head and the entries in its list.
			var knoepfe = FibuLauf.Ui(() => tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items)
				.SelectMany(i => i is RibbonSplitButton s ? s.Items.Prepend(s) : new[] { i }).OfType<RibbonButton>().ToArray());
			// The count is passed as the message, so a failure shows how many buttons were
			// actually found.
			Assert.True(knoepfe.Length > 100, knoepfe.Length.ToString());
			// The button's Name is the failure message, which identifies a button whose Text is
			// empty.
			Assert.All(knoepfe, k => Assert.False(string.IsNullOrEmpty(k.Text), k.Name));
			Assert.Contains("Demo GmbH", FibuLauf.Ui(() => FibuLauf.Main.Text));
			// fibu_pt_belegzeile, _stapel, _benutzer und _konto gibt es, fibu_pt_bank und _menu_erteilt nicht
			Assert.Equal(new[] { true, true, true, true, false, false, false, false },
				FibuLauf.Ui(() => new[] { 828, 830, 839, 820, 824, 827, 838, 831 }.Select(n => Rechte.Recht(n)).ToArray()));
			// Starting sets the demo user active; the close test below expects the same column to
			// be back at 0 once Fibu has ended.
			Assert.Equal(1, Convert.ToInt32(TestDb.Wert("SELECT si_aktiv FROM fibu_benutzer WHERE c_benutzer = 'demo'")));
		}

		[Fact]
		public void Schliessen_und_Aktion_33_fragen_mit_Option_10_und_speichern_das_Aussehen_fuer_den_naechsten_Start()
		{
			FibuLauf.Starte();
			// UiAsync is used because the confirmation question stays open until Antworte presses
			// one of its buttons from the test thread.
			FibuLauf.UiAsync(() => FibuLauf.Main.SendMessage(16585, 33, 0));
			Assert.Contains("Wollen Sie FIBU wirklich beenden?", FibuLauf.Antworte("pbNo"));
			// Answering no must leave the main window open, so the second attempt below starts
			// from a running Fibu.
			Assert.True(FibuLauf.Ui(() => FibuLauf.Main.Visible));
			var rcNeu = new Rectangle(31, 42, 811, 633);
			// New bounds are set before the confirmed close, so the restart at the end can only
			// show them if closing stored them.
			FibuLauf.Ui(() => FibuLauf.Main.Bounds = rcNeu);
			FibuLauf.UiAsync(() => FibuLauf.Main.SendMessage(16585, 33, 0));
			FibuLauf.Antworte("pbYes");
			FibuLauf.Warte(() => FibuLauf.Main == null, "Hauptfenster zu");
			// After the confirmed close, Beende is expected to return 0, and the restart below
			// must start a new run.
			Assert.Equal(0, FibuLauf.Beende());
			Assert.Equal(0, Convert.ToInt32(TestDb.Wert("SELECT si_aktiv FROM fibu_benutzer WHERE c_benutzer = 'demo'")));
			FibuLauf.Starte();
			Assert.Equal(rcNeu, FibuLauf.Ui(() => FibuLauf.Main.Bounds));
		}

		// das Hauptfenster wird zerstört, während eine Meldung noch läuft: Fibu endet, sobald ihre Schleife zurückkehrt
		[Fact]
		public void Hauptfenster_zerstoert_in_einer_Meldung_beendet_Fibu_nach_ihr()
		{
			FibuLauf.Starte();
			FibuLauf.UiAsync(() => Basis.Int.MessageInfo("Meldung"));
			FibuLauf.Warte(() => FibuLauf.Fenster().Any(f => f.Name == "SalMessageBox"), "Meldung");
			// The message box is still waiting for OK when the main window goes away, so Fibu may
			// only end after that box's loop has returned.
			FibuLauf.UiAsync(() => FibuLauf.Main.DestroyWindow());
			FibuLauf.Warte(() => FibuLauf.Main == null, "Hauptfenster zerstört");
			FibuLauf.Antworte("pbOK");
			Assert.Equal(0, FibuLauf.Beende());
		}

		[Fact]
		public void Hilfe_des_Hauptfensters_oeffnet_die_Seite_von_Modul_21_und_Thema()
		{
			// Ausführbare Skripte an der Stelle der Hilfeseiten zeigen, dass genau diese Adressen geöffnet werden.
			string sWurzel = Path.Combine(Path.GetTempPath(), "fibu_hilfe_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(sWurzel, "21"));
			foreach (string sThema in new[] { "1", "2" })
			{
				// Each help page is a shell script that creates its own marker file, so the marker
				// proves that the page at exactly that path was run.
				File.WriteAllText(Path.Combine(sWurzel, "21", sThema), "#!/bin/sh\ntouch '" + Path.Combine(sWurzel, "geoeffnet" + sThema) + "'\n");
				// The scripts need the execute bit, and the wait for chmod keeps the page from
				// being opened before the bit is set.
				Process.Start("chmod", "+x " + Path.Combine(sWurzel, "21", sThema)).WaitForExit();
			}
			// The trailing slash is kept, so LetzteAdresse is compared with the root, the module
			// folder 21 and the topic number put together.
			Basis.Int.Einstellungen["HilfeUrl"] = sWurzel + "/";
			try
			{
				FibuLauf.Starte();
				FibuLauf.Ui(() => FibuLauf.Main.SendMessage(8220, 1, 1));
				Assert.Equal(Path.Combine(sWurzel, "21", "1"), (string)fcGlobal_NetHelp.LetzteAdresse);
				F1();
				FibuLauf.Warte(() => fcGlobal_NetHelp.LetzteAdresse == Path.Combine(sWurzel, "21", "2"), "Hilfe durch F1");
				// Both markers are awaited together, because the pages are opened outside the test
				// process and may finish in any order.
				FibuLauf.Warte(() => File.Exists(Path.Combine(sWurzel, "geoeffnet1")) && File.Exists(Path.Combine(sWurzel, "geoeffnet2")), "Hilfeseiten geöffnet", 20);
				Basis.Int.Einstellungen["HilfeUrl"] = "";
				// With an empty help address, F1 shows a message instead of opening a page.
				F1();
				Assert.Contains("Es ist keine Hilfe-Adresse eingerichtet.", FibuLauf.Antworte("pbOK"));
			}
			finally
			{
				// The setting is removed and the temporary folder deleted even when an assertion
				// fails, so no later test sees this help address.
				Basis.Int.Einstellungen.Remove("HilfeUrl");
				Directory.Delete(sWurzel, true);
			}
		}

		// F1 im Suchfeld des Ribbons, wie Windows Forms die Taste vorverarbeitet
		static void F1()
		{
			FibuLauf.UiAsync(() =>
			{
				var df = FibuLauf.Main.rdSuchFeld.dfSuche;
				// The field gets focus first, so the key reaches Fibu the same way a key pressed
				// in that field would.
				df.Focus();
				// 0x100 is the Win32 WM_KEYDOWN message, here carrying the F1 key code.
				var m = Message.Create(df.Handle, 0x100, (IntPtr)Keys.F1, IntPtr.Zero);
				df.PreProcessMessage(ref m);
			});
		}

		[Fact]
		public void Option_38_fragt_nach_faelligen_Stapelbuchungen_und_zeigt_sie()
		{
			// The upsert switches option 38 on for the demo user, whether or not the test data
			// already has a row for it.
			TestDb.Sql("INSERT INTO fibu_option VALUES ('demo', 38, 1) ON CONFLICT (c_benutzer, i_option) DO UPDATE SET n_wert = 1");
			// Moving the oldest batch posting to today's date makes at least one posting due,
			// which is what triggers the question at start.
			TestDb.Sql("UPDATE fibu_stapel SET d_beleg = current_date WHERE i_refid = (SELECT min(i_refid) FROM fibu_stapel)");
			FibuLauf.Starte();
			Assert.Contains("Es sind fällige Stapelbuchungen vorhanden.", FibuLauf.Antworte("pbYes"));
			FibuLauf.Warte(() => FibuLauf.Fenster().Any(f => FibuLauf.Ui(() => f.Text) == "Fällige Stapelbuchungen"), "Fällige Stapelbuchungen");
			// The list window 495 opened here must have no calling window.
			Assert.False(FibuLauf.Ui(() => (bool)fcGlobal_ListWindow.Window[495].hWndAufrufer), "Aufrufer aus SetStapelsuchePara: keiner");
		}
	}
}
