// Tests of J1 (start), J2 (close), J9 (help) and the start-time question of option 38 through App's own start.
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using C1.Win.C1Ribbon;
using Pelsaria.ProFI.Basis;
using Pelsaria.ProFI.General;
using Xunit;

namespace Pelsaria.ProFI.Fibu.Tests
{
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
			var knoepfe = FibuLauf.Ui(() => tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items)
				.SelectMany(i => i is RibbonSplitButton s ? s.Items.Prepend(s) : new[] { i }).OfType<RibbonButton>().ToArray());
			Assert.True(knoepfe.Length > 100, knoepfe.Length.ToString());
			Assert.All(knoepfe, k => Assert.False(string.IsNullOrEmpty(k.Text), k.Name));
			Assert.Contains("Demo GmbH", FibuLauf.Ui(() => FibuLauf.Main.Text));
			// fibu_pt_belegzeile, _stapel, _benutzer und _konto gibt es, fibu_pt_bank und _menu_erteilt nicht
			Assert.Equal(new[] { true, true, true, true, false, false, false, false },
				FibuLauf.Ui(() => new[] { 828, 830, 839, 820, 824, 827, 838, 831 }.Select(n => Rechte.Recht(n)).ToArray()));
			Assert.Equal(1, Convert.ToInt32(TestDb.Wert("SELECT si_aktiv FROM fibu_benutzer WHERE c_benutzer = 'demo'")));
		}

		[Fact]
		public void Schliessen_fragt_mit_Option_10_und_speichert_das_Aussehen_fuer_den_naechsten_Start()
		{
			FibuLauf.Starte();
			var rcNeu = new Rectangle(31, 42, 811, 633);
			FibuLauf.Ui(() => FibuLauf.Main.Bounds = rcNeu);
			FibuLauf.UiAsync(() => FibuLauf.Main.Close());
			Assert.Contains("Wollen Sie FIBU wirklich beenden?", FibuLauf.Antworte("pbNo"));
			Assert.True(FibuLauf.Ui(() => FibuLauf.Main.Visible));
			FibuLauf.UiAsync(() => FibuLauf.Main.Close());
			FibuLauf.Antworte("pbYes");
			Assert.Equal(0, FibuLauf.Beende());
			Assert.Equal(0, Convert.ToInt32(TestDb.Wert("SELECT si_aktiv FROM fibu_benutzer WHERE c_benutzer = 'demo'")));
			FibuLauf.Starte();
			Assert.Equal(rcNeu, FibuLauf.Ui(() => FibuLauf.Main.Bounds));
		}

		[Fact]
		public void Hilfe_des_Hauptfensters_oeffnet_die_Seite_von_Modul_21_und_Thema()
		{
			// Ausführbare Skripte an der Stelle der Hilfeseiten zeigen, dass genau diese Adressen geöffnet werden.
			string sWurzel = Path.Combine(Path.GetTempPath(), "fibu_hilfe_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(sWurzel, "21"));
			foreach (string sThema in new[] { "1", "2" })
			{
				File.WriteAllText(Path.Combine(sWurzel, "21", sThema), "#!/bin/sh\ntouch '" + Path.Combine(sWurzel, "geoeffnet" + sThema) + "'\n");
				Process.Start("chmod", "+x " + Path.Combine(sWurzel, "21", sThema)).WaitForExit();
			}
			Basis.Int.Einstellungen["HilfeUrl"] = sWurzel + "/";
			try
			{
				FibuLauf.Starte();
				FibuLauf.Ui(() => FibuLauf.Main.SendMessage(8220, 1, 1));
				Assert.Equal(Path.Combine(sWurzel, "21", "1"), (string)fcGlobal_NetHelp.LetzteAdresse);
				FibuLauf.Ui(() => FibuLauf.Main.SendMessage(8220, 0, 0));
				Assert.Equal(Path.Combine(sWurzel, "21", "2"), (string)fcGlobal_NetHelp.LetzteAdresse);
				FibuLauf.Warte(() => File.Exists(Path.Combine(sWurzel, "geoeffnet1")) && File.Exists(Path.Combine(sWurzel, "geoeffnet2")), "Hilfeseiten geöffnet", 20);
			}
			finally
			{
				Basis.Int.Einstellungen.Remove("HilfeUrl");
				Directory.Delete(sWurzel, true);
			}
		}

		[Fact]
		public void Option_38_fragt_nach_faelligen_Stapelbuchungen_und_zeigt_sie()
		{
			TestDb.Sql("INSERT INTO fibu_option VALUES ('demo', 38, 1) ON CONFLICT (c_benutzer, i_option) DO UPDATE SET n_wert = 1");
			TestDb.Sql("UPDATE fibu_stapel SET d_beleg = current_date WHERE i_refid = (SELECT min(i_refid) FROM fibu_stapel)");
			FibuLauf.Starte();
			Assert.Contains("Es sind fällige Stapelbuchungen vorhanden.", FibuLauf.Antworte("pbYes"));
			FibuLauf.Warte(() => FibuLauf.Fenster().Any(f => FibuLauf.Ui(() => f.Text) == "Fällige Stapelbuchungen"), "Fällige Stapelbuchungen");
		}
	}
}
