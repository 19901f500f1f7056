// Tests of the search field's search (J4) and the search start parameter (J7) through the real mdiMain.
using System;
using System.Linq;
using System.Windows.Forms;
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Windows;
using Pelsaria.ProFI.General;
using Xunit;

namespace Pelsaria.ProFI.Fibu.Tests
{
	/// <summary>
	/// These tests drive the account search of the main window's search field and the search start
	/// parameter, each against a fresh test database. Suche sets the search code on the field the
	/// way its menu items do, then runs the search handler on the UI thread without waiting, so the
	/// test can find the dialog or message that follows. Konto checks which account dialog opened
	/// and closes it again, and Zeilen counts the rows of a result table.
	/// </summary>
	public class SucheTests : IDisposable
	{
		public SucheTests() => TestDb.Neu();
		public void Dispose() => FibuLauf.Beende();

		// through the search field: the code as its menu items set it (16740), the text, Enter
		static void Suche(int nCode, string sText) => FibuLauf.UiAsync(() =>
		{
			var df = FibuLauf.Main.rdSuchFeld.dfSuche;
			// The wParam packs the search code together with 5, and the lParam carries a handle to
			// the string "Suche".
			df.SendMessage(16740, Sal.NumberMakeLong(nCode, 5), ((SalString)"Suche").ToHandle());
			df.Text = sText;
			// Calling the handler directly runs the search without sending an Enter key to the
			// field.
			FibuLauf.Main.SuchFeldHandler.Suche();
		});

		static string Konto<T>(int nKonto) where T : dlgFiKonto
		{
			// The dialog type T shows which kind of account the search opened, for example the
			// creditor dialog for account 70000.
			T dlg = FibuLauf.Finde<T>();
			Assert.Equal(nKonto, (int)dlg.nKonto);
			string sName = FibuLauf.Ui(() => dlg.Controls["dfName"].Text);
			// The dialog is destroyed before the next search, so a later Finde cannot pick up this
			// one.
			FibuLauf.Ui(() => dlg.DestroyWindow());
			return sName;
		}

		/// <summary>
		/// The placeholder row that DataGridView adds for new entries is left out of the count.
		/// </summary>
		static int Zeilen(SalTableWindow t) => FibuLauf.Ui(() => t.Grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));

		[Fact]
		public void Nummer_Kuerzel_und_Name_oeffnen_den_Dialog_der_Kontoart()
		{
			FibuLauf.Starte();
			// Code 2 searches by account number; the tests use 1 for the short name and 3 for a
			// part of the name.
			Suche(2, "1000");
			Assert.Equal("Kasse", Konto<dlgSachkonto>(1000));
			Suche(2, "10000");
			Assert.Equal("Müller", Konto<dlgFiKont_Debitor>(10000));
			Suche(1, "SCHULZE");
			Konto<dlgFiKont_Kreditor>(70000);
			Suche(3, "Auf");
			Konto<dlgSachkonto>(6000);
		}

		[Fact]
		public void Unbekannte_Konten_werden_gemeldet()
		{
			FibuLauf.Starte();
			foreach (var s in new[] { Tuple.Create(2, "4711"), Tuple.Create(1, "NIEMAND"), Tuple.Create(3, "Xyz") })
			{
				Suche(s.Item1, s.Item2);
				Assert.Contains("Das angegebene Konto existiert nicht.", FibuLauf.Antworte("pbOK"));
			}
			// None of the failed searches may leave an account dialog open.
			Assert.Empty(FibuLauf.Fenster().OfType<dlgFiKonto>());
		}

		[Fact]
		public void Mehrere_Namenstreffer_werden_im_Auswahldialog_gewaehlt()
		{
			// Account 1020 has J in its last column and must not be offered, so only the two other
			// accounts starting with Kas fill the selection.
			TestDb.Sql("INSERT INTO fibu_konto VALUES (1, 1010, 'KASSE2', 'Kasse Filiale', 'KO', 1, NULL), (1, 1020, 'KASSE3', 'Kasse alt', 'KO', 1, 'J')");
			FibuLauf.Starte();
			Suche(3, "Kas");
			var dlg = FibuLauf.Finde<dlgFKontenSuche>();
			FibuLauf.Warte(() => Zeilen(dlg) == 2, "Kasse und Kasse Filiale, ohne archiviertes Konto");
			// Selecting the second row and pressing OK must open account 1010, not the first
			// match.
			FibuLauf.Ui(() => dlg.Grid.CurrentCell = dlg.Grid.Rows[1].Cells[0]);
			FibuLauf.Antworte("pbOK");
			Assert.Equal("Kasse Filiale", Konto<dlgSachkonto>(1010));
			Suche(3, "Kas");
			FibuLauf.Finde<dlgFKontenSuche>();
			FibuLauf.Antworte("pbCancel");
			// Cancelling the selection gives the same message as a search that finds nothing.
			Assert.Contains("Das angegebene Konto existiert nicht.", FibuLauf.Antworte("pbOK"));
		}

		[Fact]
		public void Freie_Werte_finden_ihre_Buchungen()
		{
			FibuLauf.Starte();
			Assert.Equal("Projekt", (string)fcFi_GlobalerBeleg.Statics.FreieWerte._isaName[1]);
			Assert.Equal(0, (int)(fcFi_GlobalerBeleg.Statics.FreieWerte._inaFlags[2] & 1));
			// das Suchmenü liest die freien Werte beim Öffnen neu
			TestDb.Sql("UPDATE fibu_freiwert SET si_flags = 1 WHERE si_index = 2");
			FibuLauf.Ui(() => FibuLauf.Main.rdSuchFeld.pbMenü.PerformClick());
			FibuLauf.Warte(() => (fcFi_GlobalerBeleg.Statics.FreieWerte._inaFlags[2] & 1) != 0, "Kostenstelle im Suchmenü", 10);
			// Search code 16 looks up bookings by free value.
			Suche(16, "Nord");
			var frm = FibuLauf.Finde<frmFBeleg>();
			Assert.Equal(1, Zeilen(frm));
			FibuLauf.Ui(() => frm.DestroyWindow());
			Suche(16, "Süd");
			// Each search opens a new booking window, which holds two rows for this value.
			FibuLauf.Warte(() => Zeilen(FibuLauf.Finde<frmFBeleg>()) == 2, "zwei Buchungen mit Projekt Süd");
			Suche(16, "Ost");
			Assert.Contains("Der freie Parameter existiert nicht.", FibuLauf.Antworte("pbOK"));
		}

		[Fact]
		public void Suchparameter_sucht_beim_Start()
		{
			FibuLauf.Starte("SUCHE=2+70000");
			Assert.Equal("Schulze", Konto<dlgFiKont_Kreditor>(70000));
		}
	}
}
