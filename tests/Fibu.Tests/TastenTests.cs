// Tests of F10 (period windows), F12 and the jump list (J8, J11) through the real mdiMain.
using System;
using System.Linq;
using System.Windows.Forms;
using Pelsaria.PPJ.Runtime;
using Pelsaria.ProFI.Basis;
using Pelsaria.ProFI.General;
using Xunit;

namespace Pelsaria.ProFI.Fibu.Tests
{
	/// <summary>
	/// These tests send keys and jump list actions to the real main window. F10 opens the period
	/// windows for the kind it is given and passes the main window's handle as the caller, so the
	/// chosen period comes back to it as a window action. Other tests check that F12 reaches the
	/// active child window, and that a second jump list start hands its action over to the Fibu
	/// that is already running.
	/// </summary>
	public class TastenTests : IDisposable
	{
		public TastenTests() => TestDb.Neu();
		public void Dispose() => FibuLauf.Beende();

		static void F10(int nArt) => FibuLauf.Ui(() => FibuLauf.Main.SendMessage(16699, Sal.WindowHandleToNumber(FibuLauf.Main), nArt));

		[Fact]
		public void F10_mit_3_oeffnet_wndVariabelPer_ersetzt_das_offene_und_gibt_den_Zeitraum_dem_Aufrufer()
		{
			string sZeitraum = null;
			FibuLauf.Starte();
			// The handler keeps the period string that is sent back for kind 3, so the assertion
			// after OK can read it.
			FibuLauf.Ui(() => FibuLauf.Main.WindowActions += (s, e) => { if (e.ActionType == 16786 && Sys.wParam == 3) sZeitraum = SalString.FromHandle(Sys.lParam, false); });
			F10(3);
			var w1 = FibuLauf.Finde<wndVariabelPer>();
			FibuLauf.Ui(() => w1.Controls["pbOK"].Focus());
			F10(3);
			var w2 = FibuLauf.Finde<wndVariabelPer>();
			Assert.NotSame(w1, w2);
			// A second F10 with kind 3 destroys the window that is already open and opens a new
			// one, so only one is open at a time.
			Assert.True(w1.IsDisposed);
			Assert.Single(FibuLauf.Fenster().OfType<wndVariabelPer>());
			Assert.True((bool)General.Var.Statics.gbFi_VariabelPerZeige);
			// From 2 and 5, the caller receives the string 2~5, and the flag that was set while
			// the window was open is cleared.
			FibuLauf.Ui(() => { w2.dfVon.Text = "2"; w2.dfBis.Text = "5"; ((Button)w2.Controls["pbOK"]).PerformClick(); });
			Assert.Equal("2~5", sZeitraum);
			Assert.False((bool)General.Var.Statics.gbFi_VariabelPerZeige);
		}

		[Fact]
		public void F12_erreicht_das_aktive_Kindfenster()
		{
			bool bF12 = false;
			FibuLauf.Starte();
			F10(1);
			var w = FibuLauf.Finde<wndZeitraum>();
			// Activate makes this window the active child, which the F12 message sent to the main
			// window must reach.
			FibuLauf.Ui(() => { w.WindowActions += (s, e) => bF12 |= e.ActionType == 16701; w.Activate(); });
			FibuLauf.Ui(() => FibuLauf.Main.SendMessage(16701, 0, 0));
			Assert.True(bF12);
		}

		[Fact]
		public void Sprungliste_startet_ohne_laufende_Fibu_mit_der_Aktion_und_uebergibt_sie_einer_laufenden()
		{
			FibuLauf.Starte("JUMPLIST=422");
			FibuLauf.Warte(() => FibuLauf.Ui(() => fcGlobal_ListWindow.Window[422].IsOpen()), "Buchungssuche beim Start");
			FibuLauf.Ui(() => fcGlobal_ListWindow.Window[422].Destroy());
			// The second process with the same jump list argument returns 0 and opens the booking
			// search again in the Fibu that is running.
			Assert.Equal(0, FibuLauf.Prozess("JUMPLIST=422"));
			FibuLauf.Warte(() => FibuLauf.Ui(() => fcGlobal_ListWindow.Window[422].IsOpen()), "Buchungssuche von der Sprungliste");
		}
	}
}
