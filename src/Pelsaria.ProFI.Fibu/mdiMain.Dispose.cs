/*
 * Disposes the main MDI window: designer components are released, the global main-window reference
 * is cleared when it still points here, then base disposal runs; a nested class holds field
 * initial values for a search routine.
 */
using System.Windows.Forms;
using Pelsaria.PPJ.Runtime;
using Pelsaria.ProFI.General;

namespace Pelsaria.ProFI.Fibu
{
	public partial class mdiMain : clsMDIRibbonBar
	{
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// Clears the reference only when it is this instance, so another registered window
			// stays reachable.
			if (App.Statics.mdiMain == this)
			{
				App.Statics.mdiMain = null;
			}
			base.Dispose(disposing);
		}

		#region Designer generated code

		#endregion

		private class SqlLocals
		{
			public SqlLocals() {}

			/// <summary>
			/// Each instance starts with empty strings, zeros and new objects.
			/// </summary>
			public class SuchfeldSucheLocals
			{
				public SuchfeldSucheLocals() {}
				public SalString sDummy="";
				public SalNumber lWert=0;
				public fcFi_Konto Konto=new fcFi_Konto();
				public SalNumber nAnzahl=0;
				public SalNumber bKonto=0;
				public SalString sWhere="";
				public SalNumber nKontoNummer=0;
				public SalString psSuche="";
				public SalArray<SalNumber> naX=new SalArray<SalNumber>();
				public SalNumber pnSuche=0;
				public SalNumber pnlParam=0;

			}  // class SuchfeldSucheLocals
		}  // class SqlLocals


	}  // class mdiMain
}
