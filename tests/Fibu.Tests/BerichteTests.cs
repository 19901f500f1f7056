// Tests of the report and display fields (J3) through the running mdiMain: report tables and their drill-down, account sheet, GuV with its dialog.
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Pelsaria.PPJ.Runtime;
using Pelsaria.ProFI.General;
using Xunit;

namespace Pelsaria.ProFI.Fibu.Tests
{
	/// <summary>
	/// A fresh database for each test, and the in-process program closed in Dispose, keep report
	/// windows and dialogs from reaching the next test.
	/// </summary>
	public class BerichteTests : IDisposable
	{
		public BerichteTests()
		{
			TestDb.Neu();
		}

		public void Dispose()
		{
			FibuLauf.Beende();
		}

		/// <summary>
		/// Waits for a form of type T whose caption starts with sTitel; the default empty title
		/// matches any caption, so the first open form of that type is taken.
		/// </summary>
		static T Fenster<T>(string sTitel = "") where T : Form
		{
			T f = null;
			FibuLauf.Warte(() => (f = FibuLauf.Ui(() => Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Text.StartsWith(sTitel)))) != null, typeof(T).Name + " " + sTitel);
			return f;
		}

		static object[][] Zeilen(clsFi_Tabelle t)
		{
			object[][] z = null;
			// The new-row placeholder at the end of the grid is left out, so lengths count data
			// rows only.
			FibuLauf.Ui(() => z = t.Grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
				.Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray()).ToArray());
			return z;
		}

		/// <summary>
		/// Convert.ToDecimal takes the bigint of COUNT as well as numeric sums.
		/// </summary>
		static decimal Wert(string sSql) => Convert.ToDecimal(TestDb.Wert(sSql));

		static void Sende(int nAktion, Func<SalNumber> lParam = null)
		{
			// Posts 16585 with the action id asynchronously, so a modal dialog opened by the
			// action doesn't block the test; the optional lParam is computed on the UI thread.
			FibuLauf.UiAsync(() => FibuLauf.Main.SendMessage(16585, nAktion, lParam == null ? (SalNumber)0 : lParam()));
		}

		[Fact]
		public void SuSaZeigtSollUndHabenJeKontoAusDenBuchungen()
		{
			FibuLauf.Starte();
			Sende(451);
			object[][] z = Zeilen(Fenster<clsFi_Tabelle>("Summen- und Saldenliste"));
			// The list must have one row for each account of firm 1 that appears on either side of
			// a posted line.
			Assert.Equal(Wert("SELECT COUNT(*) FROM fibu_konto k WHERE i_firm_refid = 1 AND EXISTS (SELECT 1 FROM fibu_belegzeile z "
				+ "WHERE z.i_firm_refid = 1 AND k.i_konto IN (z.i_konto, z.i_gegenkonto))"), z.Length);
			Assert.NotEmpty(z);
			foreach (object[] r in z)
			{
				// Column 2 must equal the sum over the lines booked on the account, and column 3
				// the sum over the lines where it is the contra account.
				Assert.Equal(Wert("SELECT COALESCE(SUM(n_betrag), 0) FROM fibu_belegzeile WHERE i_firm_refid = 1 AND i_konto = " + r[0]), Convert.ToDecimal(r[2]));
				Assert.Equal(Wert("SELECT COALESCE(SUM(n_betrag), 0) FROM fibu_belegzeile WHERE i_firm_refid = 1 AND i_gegenkonto = " + r[0]), Convert.ToDecimal(r[3]));
			}
			Sende(452);
			z = Zeilen(Fenster<clsFi_Tabelle>("Summen- und Saldenliste nach Kontenklassen"));
			// In the list by account classes, column 3 must add up to zero across all rows.
			Assert.Equal(0m, z.Sum(r => Convert.ToDecimal(r[3])));
		}

		static void Doppelklick(clsFi_Tabelle t, Func<object[], bool> zeile) => FibuLauf.UiAsync(() =>
		{
			int n = t.Grid.Rows.Cast<DataGridViewRow>().First(r => zeile(r.Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray())).Index;
			// Calls the grid's protected OnCellDoubleClick on column 0 of the first matching row,
			// which raises the same event a user's double-click would; it runs asynchronously
			// because the handler opens a window.
			typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(t.Grid, new object[] { new DataGridViewCellEventArgs(0, n) });
		});

		[Fact]
		public void DoppelklickInEinerAuswertungOeffnetKontoblattOderBuchung()
		{
			FibuLauf.Starte();
			Sende(451);
			// Double-clicking account 1000 must open an account sheet where every row has 1000 in
			// column 3.
			Doppelklick(Fenster<clsFi_Tabelle>("Summen- und Saldenliste"), r => Convert.ToInt32(r[0]) == 1000);
			object[][] z = Zeilen(Fenster<clsFi_Tabelle>("Kontenblatt"));
			Assert.NotEmpty(z);
			Assert.All(z, r => Assert.Equal(1000, Convert.ToInt32(r[3])));
			Sende(465);
			// In the journal, column 6 holds the posting text; double-clicking that row must open
			// the voucher form with exactly one line, whose number matches the database.
			Doppelklick(Fenster<clsFi_Tabelle>("Buchungsjournal"), r => (string)r[6] == "Zahlung Müller");
			z = Zeilen(Fenster<frmFBeleg>());
			Assert.Equal(TestDb.Wert("SELECT c_belegnr FROM fibu_belegzeile WHERE c_text = 'Zahlung Müller'"), Assert.Single(z)[1]);
		}

		[Fact]
		public void KontenblattFragtDenZeitraumUndZeigtDieBuchungenDesKontos()
		{
			TestDb.Sql("INSERT INTO fibu_belegzeile (i_firm_refid, c_belegnr, d_beleg, i_konto, i_gegenkonto, n_betrag, c_text) VALUES (1, 'T1', current_date, 1000, 4400, 250, 'Test')");
			FibuLauf.Starte();
			// The account number goes in as a string handle in lParam, and the period dialog must
			// show it prefilled.
			Sende(424, () => ((SalString)"1000").ToHandle());
			dlgFiAZeitraum dlg = FibuLauf.Finde<dlgFiAZeitraum>();
			FibuLauf.Ui(() => Assert.Equal("1000", dlg.dfKonto.Text));
			FibuLauf.Antworte("pbOK");
			object[][] z = Zeilen(Fenster<clsFi_Tabelle>("Kontenblatt"));
			// Accepting the dialog's defaults lists the lines of account 1000 dated in the current
			// year, including the line inserted above.
			Assert.Equal(Wert("SELECT COUNT(*) FROM fibu_belegzeile WHERE i_firm_refid = 1 AND 1000 IN (i_konto, i_gegenkonto) "
				+ "AND date_part('year', d_beleg) = date_part('year', current_date)"), z.Length);
			Assert.All(z, r => Assert.Equal(1000, Convert.ToInt32(r[3])));
			Assert.Contains(z, r => (string)r[1] == "T1" && Convert.ToDecimal(r[6]) == 250m);
		}

		[Fact]
		public void GuVFragtDenZeitraumUndSummiertJeKontenklasse()
		{
			// Only three lines remain: 100 on 6000 (class 3), 250 against 4400 (class 4), and 999
			// dated 400 days ago, which must fall outside the chosen period.
			TestDb.Sql("DELETE FROM fibu_belegfreiwert; DELETE FROM fibu_belegzeile; UPDATE fibu_konto SET si_klasse = 3 WHERE i_konto = 6000; "
				+ "UPDATE fibu_konto SET si_klasse = 4 WHERE i_konto = 4400; INSERT INTO fibu_belegzeile (i_firm_refid, c_belegnr, d_beleg, i_konto, i_gegenkonto, n_betrag) "
				+ "VALUES (1, 'A', current_date, 6000, 1000, 100), (1, 'B', current_date, 1000, 4400, 250), (1, 'C', current_date - 400, 1000, 4400, 999)");
			FibuLauf.Starte();
			Sende(404);
			dlgFiAGuVBilanz dlg = FibuLauf.Finde<dlgFiAGuVBilanz>();
			// Output index 1 is chosen, and the result is then read from the tblFiTGuVBilanz
			// window.
			FibuLauf.Ui(() => dlg.cmbAusgabeArt.SelectedIndex = 1);
			FibuLauf.Antworte("pbOK");
			object[][] z = Zeilen(Fenster<tblFiTGuVBilanz>());
			decimal Betrag(string sGruppe, string sText) => Convert.ToDecimal(z.Single(r => (string)r[0] == sGruppe && (string)r[2] == sText)[3]);
			Assert.Equal(100m, Betrag("Aufwand", "Summe"));
			Assert.Equal(250m, Betrag("Ertrag", "Summe"));
			// 250 - 100 = 150.
			Assert.Equal(150m, Betrag("Ergebnis", "Gewinn/Verlust"));
		}

		[Fact]
		public void GuVMitFremdemAuswertungskreisZeigtNichts()
		{
			FibuLauf.Starte();
			Sende(405);
			dlgFiAGuVBilanz dlg = FibuLauf.Finde<dlgFiAGuVBilanz>();
			// Evaluation circle 7 leads to a second box, also closed with pbOK, and no GuV form or
			// table may remain open.
			FibuLauf.Ui(() => dlg.dfAuswertungskreis.Text = "7");
			FibuLauf.Antworte("pbOK");
			FibuLauf.Antworte("pbOK");
			FibuLauf.Ui(() => Assert.Empty(Application.OpenForms.OfType<Form>().Where(f => f is frmFiFGuVBilanz || f is tblFiTGuVBilanz)));
		}

		[Fact]
		public void UStVAVergisstDieAnmeldungIhresGeschlossenenTabs()
		{
			FibuLauf.Starte();
			Sende(459);
			clsFi_Tabelle t = Fenster<clsFi_Tabelle>("Umsatzsteuer-Voranmeldung");
			FibuLauf.Ui(() =>
			{
				// Sending 16687 with the tab's window handle and a text makes the UStVA field stop
				// treating its display as open.
				clsFi_dfRSUStVA df = FibuLauf.Main.dfFiUStVA;
				Assert.True(clsFi_dfBericht.Offen(df.hWndAnzeige));
				df.SendMessage(16687, ((SalWindowHandle)t).ToNumber(), ((SalString)"Tab").ToHandle());
				Assert.False(clsFi_dfBericht.Offen(df.hWndAnzeige));
			});
		}
	}
}
