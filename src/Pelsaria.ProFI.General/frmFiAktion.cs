// Stand-in for the product's own windows of the Fibu action registry (booking entry, batches, master data, closings, ...):
// one plain window shows the action's caption, the parameters it was opened with and the rows of its table where the schema has one.
using System.Windows.Forms;
using Pelsaria.PPJ.Runtime;

namespace Pelsaria.ProFI.General
{
	public class frmFiAktion : clsFi_Tabelle
	{
		public SalNumber nAktion = 0;
		public SalString sParameter = "";
		public Label lbParameter = new Label { Name = "lbParameter", Dock = DockStyle.Top, Height = 24 };

		public frmFiAktion()
		{
			Controls.Add(lbParameter);
		}

		public static frmFiAktion CreateWindow(Control owner, SalWindowHandle hWndAufrufer, SalNumber nAktion, SalString sTitel, string sSql, SalString sParameter)
		{
			frmFiAktion frm = new frmFiAktion();
			frm.nAktion = nAktion;
			frm.sParameter = sParameter;
			frm.lbParameter.Text = (string)Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate("Aktion ##1, aufgerufen mit:"), nAktion.ToString()) + " " + (string)sParameter;
			return Oeffne(frm, owner, hWndAufrufer, sTitel, sSql);
		}
	}
}
