// Test of the tabbed MDI (J10) through the real mdiMain.
using System;
using Pelsaria.PPJ.Runtime;
using Pelsaria.ProFI.General;
using Xunit;

namespace Pelsaria.ProFI.Fibu.Tests
{
	public class OberflaecheTests : IDisposable
	{
		public OberflaecheTests() => TestDb.Neu();
		public void Dispose() => FibuLauf.Beende();

		[Fact]
		public void Tab_schliessen_meldet_dfFiUStVA_das_Fenster_und_den_Tabtext()
		{
			SalNumber nFenster = 0;
			string sText = null;
			FibuLauf.Starte();
			// Records wParam and the string behind lParam whenever dfFiUStVA receives 16687.
			FibuLauf.Ui(() => FibuLauf.Main.dfFiUStVA.WindowActions += (s, e) =>
			{
				if (e.ActionType == 16687) { nFenster = Sys.wParam; sText = SalString.FromHandle(Sys.lParam, false); }
			});
			// After this message, a wndZeitraum window is awaited.
			FibuLauf.Ui(() => FibuLauf.Main.SendMessage(16699, Sal.WindowHandleToNumber(FibuLauf.Main), 1));
			var w = FibuLauf.Finde<wndZeitraum>();
			SalNumber nErwartet = FibuLauf.Ui(() => ((SalWindowHandle)w).ToNumber());
			string sTab = FibuLauf.Ui(() =>
			{
				var m = FibuLauf.Main.UltraTabbedMdiManager1;
				var tab = m.TabFromForm(w);
				string s = tab.TextResolved;
				// Closing the tab must send dfFiUStVA both the form's handle and the tab text read
				// just before, and must also dispose the form.
				m.SchliesseTab(tab);
				return s;
			});
			Assert.Equal(nErwartet, nFenster);
			Assert.Equal(sTab, sText);
			Assert.True(w.IsDisposed);
		}
	}
}
