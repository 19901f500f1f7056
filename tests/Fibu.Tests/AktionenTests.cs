// Tests of J3 (ribbon items and actions reach their windows; rights) and J7 (dialog start parameter) through the real mdiMain.
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using Pelsaria.ProFI.Basis;
using Pelsaria.ProFI.General;
using Xunit;

namespace Pelsaria.ProFI.Fibu.Tests
{
	/// <summary>
	/// Each test starts from a freshly built database in the constructor, and Dispose closes the
	/// in-process program again, so open windows and rights never carry over from one test to the
	/// next.
	/// </summary>
	public class AktionenTests : IDisposable
	{
		public AktionenTests() => TestDb.Neu();
		public void Dispose() => FibuLauf.Beende();

		/// <summary>
		/// Reads a private instance field of the running main window by name through reflection; a
		/// misspelled name makes GetField return null, and the call then fails.
		/// </summary>
		static RibbonButton Knopf(string sName) =>
			(RibbonButton)typeof(mdiMain).GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(FibuLauf.Main);

		static T Fenster<T>(string sTitel) where T : Form
		{
			T f = null;
			// Polls the open forms until one of type T has exactly this caption; each caption is
			// read on the UI thread, and the wait fails the test after the default timeout of
			// FibuLauf.Warte.
			FibuLauf.Warte(() => (f = FibuLauf.Fenster().OfType<T>().FirstOrDefault(x => FibuLauf.Ui(() => x.Text) == sTitel)) != null, sTitel);
			return f;
		}

		/// <summary>
		/// Turns each grid row into one string with its cells joined by '|', where a null cell
		/// becomes empty, so assertions can search rows by substring.
		/// </summary>
		static string[] Zeilen(clsFi_Tabelle f) => FibuLauf.Ui(() => f.Grid.Rows.Cast<DataGridViewRow>()
			.Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value?.ToString()))).ToArray());

		[Fact]
		public void Knopf_einer_Registeraktion_oeffnet_ihr_Fenster_mit_den_Zeilen_ihrer_Tabelle()
		{
			FibuLauf.Starte();
			// Ui runs the click synchronously, so the click handler has returned before the window
			// is searched for.
			FibuLauf.Ui(() => Knopf("rbStapelVerwalten").PerformClick());
			var f = Fenster<frmFiAktion>("Stapel verwalten");
			Assert.Contains(Zeilen(f), z => z.Contains("Monatsbuchungen"));
			// The global window list must hold, under this action's id, the very form that was
			// found by its caption.
			Assert.Same(f, FibuLauf.Ui(() => (Control)fcGlobal_ListWindow.Window[ProFIConstants.AQ_APPID_STAPELVERWALTUNG].hWndFenster));
		}

		[Fact]
		public void Modulknopf_des_Anwendungsmenues_ruft_sein_Modul_auf()
		{
			FibuLauf.Starte();
			// UiAsync is used because the module call shows a modal message box; a synchronous
			// call would block until Antworte closes it on the next line.
			FibuLauf.UiAsync(() => FibuLauf.Main.rbModulOPos.PerformClick());
			Assert.Contains("Das Modul ist nicht eingerichtet: die Einstellung Modul_-1 nennt kein Programm.", FibuLauf.Antworte("pbOK"));
		}

		[Fact]
		public void Aenderungsprotokoll_zeigt_die_Aenderungen_seiner_Tabelle()
		{
			// Both accounts are renamed, but only the change to account 1000 may appear in the
			// Sachkonten change log; the change to 10000 must stay out of it.
			TestDb.Sql("UPDATE fibu_konto SET c_name = 'Hauptkasse' WHERE i_konto = 1000");
			TestDb.Sql("UPDATE fibu_konto SET c_name = 'Kunde Müller' WHERE i_konto = 10000");
			FibuLauf.Starte();
			FibuLauf.Ui(() => Knopf("rbKontenstammSachkonten").PerformClick());
			var z = Zeilen(Fenster<clsFi_Tabelle>("Änderungsprotokoll Kontenstamm: Sachkonten"));
			Assert.Contains(z, s => s.Contains("Hauptkasse"));
			Assert.DoesNotContain(z, s => s.Contains("Kunde Müller"));
		}

		[Fact]
		public void Aktion_ohne_Recht_oeffnet_nichts_und_ihr_Knopf_ist_gesperrt()
		{
			// With the granted right removed before start, the ribbon button of the batch action
			// must come up disabled.
			TestDb.Sql("DELETE FROM fibu_menu_erteilt WHERE i_aktion = " + ProFIConstants.AQ_APPID_STAPELVERWALTUNG);
			FibuLauf.Starte();
			// no FIBU_PT_BANK: UMSG_Create deletes the right of 824
			bool bStapel = true, bBank = true;
			FibuLauf.Ui(() =>
			{
				bStapel = Knopf("rbStapelVerwalten").Enabled;
				bBank = Knopf("rbBankverbindungenEigene").Enabled;
				// Both messages go straight to the main window, bypassing the disabled buttons;
				// the check below expects that no table window opened from them.
				FibuLauf.Main.SendMessage(16585, ProFIConstants.AQ_APPID_STAPELVERWALTUNG, 0);
				FibuLauf.Main.SendMessage(16795, 824, 0);
			});
			Assert.False(bStapel);
			Assert.False(bBank);
			Assert.Empty(FibuLauf.Fenster().OfType<clsFi_Tabelle>());
		}

		[Fact]
		public void Dialogparameter_oeffnet_seine_Aktion_beim_Start()
		{
			// DIALOG=<action id> on the command line opens that action's window right after start,
			// without any click.
			FibuLauf.Starte("DIALOG=" + ProFIConstants.AQ_APPID_DEBITOR);
			Assert.Contains(Zeilen(Fenster<frmFiAktion>("Debitoren")), z => z.Contains("Müller"));
		}

		[Fact]
		public void Dialogparameter_423_oeffnet_das_T_Konto_mit_seinen_Argumenten()
		{
			// The action id is followed by '+'-separated arguments; the account 1000 from them
			// shows up in the window's title.
			FibuLauf.Starte("DIALOG=423+1000+0");
			Assert.Contains(Zeilen(Fenster<tblTKtoOP>("T-Konto 1000")), z => z.Contains("Zahlung Müller") && z.Contains("1190"));
		}
	}
}
