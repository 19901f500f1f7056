// Account dialogs: master data of a general ledger, debtor or creditor account (plainest form) and the account picker by name.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Windows;

namespace Pelsaria.ProFI.General
{
	/// <summary>
	/// A read-only sheet of one account: each pair in saFelder gives a label and a text box, filled
	/// from the first matching row of fibu_konto.
	/// </summary>
	public class dlgFiKonto : SalFormWindow
	{
		/// <summary>
		/// These are pairs. Even indexes are SQL columns; odd indexes are captions and, prefixed
		/// with "df", text box names. So "c_name", "Name" gives dfName, which the title reads.
		/// </summary>
		private static readonly string[] saFelder = { "i_konto", "Konto", "c_kuerzel", "Kürzel", "c_name", "Name", "c_kontoart", "Kontoart", "si_klasse", "Klasse", "c_archiv", "Archiv" };
		public SalNumber nKonto = 0;
		public SalNumber nModus = 0;

		protected static T Erzeuge<T>(T dlg, Control owner, SalNumber pnKonto, SalNumber pnModus, SalString sArt) where T : dlgFiKonto
		{
			SalString sSpalten = "";
			int y = 10;
			dlg.nKonto = pnKonto;
			dlg.nModus = pnModus;
			// Joins every even entry, giving "i_konto, c_kuerzel, c_name, c_kontoart, si_klasse,
			// c_archiv".
			for (int i = 0; i < saFelder.Length; i += 2)
			{
				sSpalten = sSpalten + (i > 0 ? ", " : "") + saFelder[i];
			}
			DataTable t = Basis.Var.Statics.ghSqlGlobal.SelectTable("SELECT " + sSpalten + " FROM fibu_konto WHERE " + fcFi_Konto.FirmenBedingung()
				+ " AND i_konto = " + Basis.Int.SqlFormatNumber(pnKonto));
			// Column i/2 of the row belongs to pair i because sSpalten was built in the same
			// order. With no row found, every box stays empty. Six pairs move y from 10 by 26
			// each, so y ends at 166.
			for (int i = 0; i < saFelder.Length; i += 2, y += 26)
			{
				dlg.Controls.Add(new Label { Text = Basis.Int.NLSTranslate(saFelder[i + 1]), Location = new Point(10, y + 3), AutoSize = true });
				dlg.Controls.Add(new TextBox { Name = "df" + saFelder[i + 1], ReadOnly = true, Location = new Point(110, y), Width = 260,
					Text = t.Rows.Count > 0 ? Convert.ToString(t.Rows[0][i / 2]) : "" });
			}
			// With y at 166 the OK button sits at 170 and the client height is 204.
			Button pbOK = new Button { Name = "pbOK", Text = Basis.Int.NLSTranslate("OK"), Location = new Point(295, y + 4) };
			pbOK.Click += (s, e) => dlg.DestroyWindow();
			dlg.Controls.Add(pbOK);
			dlg.AcceptButton = pbOK;
			dlg.ClientSize = new Size(380, y + 38);
			// The title is the kind, the number and the name from dfName, which is empty when no
			// row was found. The lookup relies on the "Name" label in saFelder.
			dlg.Text = sArt + " " + pnKonto.ToString() + " " + dlg.Controls["dfName"].Text;
			return Zeige(dlg, owner);
		}
	}

	public class dlgSachkonto : dlgFiKonto
	{
		public static dlgSachkonto CreateWindow(Control owner, SalNumber nKonto, SalNumber nModus)
		{
			// The three subclasses differ only in the kind word passed for the title.
			return Erzeuge(new dlgSachkonto(), owner, nKonto, nModus, Basis.Int.NLSTranslate("Sachkonto"));
		}
	}

	public class dlgFiKont_Debitor : dlgFiKonto
	{
		public static dlgFiKont_Debitor CreateWindow(Control owner, SalNumber nKonto, SalNumber nModus)
		{
			return Erzeuge(new dlgFiKont_Debitor(), owner, nKonto, nModus, Basis.Int.NLSTranslate("Debitor"));
		}
	}

	public class dlgFiKont_Kreditor : dlgFiKonto
	{
		public static dlgFiKont_Kreditor CreateWindow(Control owner, SalNumber nKonto, SalNumber nModus)
		{
			return Erzeuge(new dlgFiKont_Kreditor(), owner, nKonto, nModus, Basis.Int.NLSTranslate("Kreditor"));
		}
	}

	public class dlgFKontenSuche : clsFi_Tabelle
	{
		// The active accounts whose name starts with psSuche; the chosen one's number goes to pnKonto (Cancel: false)
		public static bool ModalDialog(Control owner, SalNumber nFlags, SalString psSuche, ref SalNumber pnKonto)
		{
			dlgFKontenSuche dlg = new dlgFKontenSuche { Text = Basis.Int.NLSTranslate("Kontensuche") };
			FlowLayoutPanel p = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
			Button pbOK = new Button { Name = "pbOK", Text = Basis.Int.NLSTranslate("OK"), DialogResult = DialogResult.OK };
			Button pbCancel = new Button { Name = "pbCancel", Text = Basis.Int.NLSTranslate("Abbrechen"), DialogResult = DialogResult.Cancel };
			p.Controls.AddRange(new Control[] { pbCancel, pbOK });
			dlg.Controls.Add(p);
			// Archived accounts are left out. The search text goes through SqlText with a trailing
			// %, so its quotes are doubled. Hits are sorted by name, then by number.
			dlg.Fuellen(Basis.Var.Statics.ghSqlFind, "SELECT i_konto AS \"Konto\", c_kuerzel AS \"Kürzel\", c_name AS \"Name\", c_kontoart AS \"Art\" FROM fibu_konto WHERE "
				+ fcFi_Konto.FirmenBedingung() + " AND c_archiv IS NULL AND c_name LIKE " + clsFi_Tabelle.SqlText(psSuche + "%") + " ORDER BY c_name, i_konto");
			// This is true only when Modal returns true and the grid has a current row. Cell 0 is
			// the Konto column of the query.
			bool bOk = Modal(dlg, owner) && dlg.Grid.CurrentRow != null;
			if (bOk)
			{
				pnKonto = Convert.ToDecimal(dlg.Grid.CurrentRow.Cells[0].Value);
			}
			// The dialog is disposed on both paths, after the row has been read.
			dlg.Dispose();
			return bOk;
		}
	}
}
