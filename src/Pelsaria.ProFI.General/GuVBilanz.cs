// Profit and loss account and balance sheet: selection dialog, check, structure and the form and table output, summed per account class.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Windows;

namespace Pelsaria.ProFI.General
{
	public class dlgFiAGuVBilanz : dlgFiAZeitraum
	{
		public ComboBox cmbAufbau = new ComboBox();
		public ComboBox cmbAusgabeArt = new ComboBox();
		public TextBox dfAuswertungskreis = new TextBox();

		// nArt: the click's wParam (4..8); nVariante 1: liquidity view (only lines against money accounts)
		public static SalNumber ModalDialog(Control owner, fcFi_ZeitAus zeitAus, SalNumber nArt, SalNumber nVariante = default(SalNumber))
		{
			// Vorgabe runs first and nVariante is assigned afterwards, so the variant passed in is
			// the one the dialog and Abfrage see.
			zeitAus.Vorgabe(zeitAus.nAktion);
			zeitAus.nVariante = nVariante;
			dlgFiAGuVBilanz dlg = new dlgFiAGuVBilanz();
			// false leaves the period out of the title, since the dialog is where the period is
			// chosen.
			dlg.Aufbauen(zeitAus, fcFi_GuVBilanz.Titel(zeitAus, false), false);
			// nAufbauID 2 selects the second entry, "nach Kontenklassen"; any other value selects
			// "nach Konten".
			dlg.Auswahl(dlg.cmbAufbau, "Aufbau", zeitAus.nAufbauID == 2 ? 1 : 0, "nach Konten", "nach Kontenklassen");
			// nAusgabeArt 4 selects "Tabelle"; any other value selects "Formular".
			dlg.Auswahl(dlg.cmbAusgabeArt, "Ausgabe", zeitAus.nAusgabeArt == 4 ? 1 : 0, "Formular", "Tabelle");
			dlg.dfAuswertungskreis.Text = zeitAus.i_nAuswertungskreis.ToString();
			dlg.Zeile("Auswertungskreis (0: Mandant)", dlg.dfAuswertungskreis);
			return Ausführen(dlg, owner, zeitAus);
		}

		void Auswahl(ComboBox cmb, string sText, int nIndex, params string[] saEinträge)
		{
			cmb.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (string s in saEinträge)
			{
				cmb.Items.Add((string)Basis.Int.NLSTranslate(s));
			}
			cmb.SelectedIndex = nIndex;
			Zeile(sText, cmb);
		}

		protected override void Übernehmen(fcFi_ZeitAus zeitAus)
		{
			base.Übernehmen(zeitAus);
			// The selection index is mapped back by adding 1: index 0 gives layout 1 (accounts
			// with sums) and index 1 gives layout 2 (sums only).
			zeitAus.nAufbauID = cmbAufbau.SelectedIndex + 1;
			// "Tabelle" is stored as 4 and "Formular" as 1, the same values the dialog read when
			// it opened.
			zeitAus.nAusgabeArt = cmbAusgabeArt.SelectedIndex == 1 ? 4 : 1;
			zeitAus.i_nAuswertungskreis = ((SalString)dfAuswertungskreis.Text).ToNumber();
		}
	}

	public class fcFi_GuVBilanz
	{
		// nArt 4/5 GuV, 6..8 Bilanz; only the whole firm (Auswertungskreis 0) is set up
		public bool Check(SalNumber nArt, SalNumber nAuswertungskreis, SalNumber nAufbauID)
		{
			// Any evaluation circle other than 0 is refused before the database is touched.
			if (nAuswertungskreis != 0)
			{
				Int.FiBeep(Basis.Int.NLSTranslate("Der gewählte Auswertungskreis ist nicht eingerichtet."));
				return false;
			}
			// GuV actions 4 and 5 count accounts of classes 3 and 4; all other values count
			// classes 1 and 2.
			DataTable t = Basis.Var.Statics.ghSqlFind.SelectTable("SELECT COUNT(*) FROM fibu_konto WHERE i_firm_refid = " + clsFi_dfBericht.Firma +
				" AND si_klasse IN " + (nArt == 4 || nArt == 5 ? "(3, 4)" : "(1, 2)"));
			// A failed query returns a null table and is handled like a count of zero.
			if (t == null || Convert.ToInt32(t.Rows[0][0]) == 0)
			{
				Int.FiBeep(Basis.Int.NLSTranslate("Für diese Auswertung sind keine Konten angelegt."));
				return false;
			}
			return true;
		}

		// structure: 1 GuV, 2 Bilanz Aktiva, 3 Bilanz Passiva - the accounts by class
		public bool Aufbau(SalNumber nArt, SalNumber lParam, SalNumber n)
		{
			// Layout 1 lists classes 3 and 4, layout 2 class 1, and any other value class 2;
			// archived accounts are left out, and the result is true when Oeffne returns a window.
			return clsFi_Tabelle.Oeffne(new clsFi_Tabelle(), null, SalWindowHandle.Null, Basis.Int.NLSTranslate(nArt == 1 ? "Aufbau GuV" : nArt == 2 ? "Aufbau Bilanz Aktiva" : "Aufbau Bilanz Passiva"),
				"SELECT " + clsFi_dfBericht.Klasse("si_klasse") + " AS \"Gruppe\", i_konto AS \"Konto\", c_name AS \"Bezeichnung\" FROM fibu_konto WHERE i_firm_refid = " +
				clsFi_dfBericht.Firma + " AND c_archiv IS NULL AND si_klasse IN " + (nArt == 1 ? "(3, 4)" : nArt == 2 ? "(1)" : "(2)") + " ORDER BY si_klasse, i_konto") != null;
		}

		public static SalString Titel(fcFi_ZeitAus zeitAus, bool bZeitraum = true)
		{
			int nAkt = zeitAus.nAktion;
			// Any action other than 404 to 407 is titled Eröffnungsbilanz.
			SalString sTitel = Basis.Int.NLSTranslate(nAkt == 404 ? "Aktuelle GuV" : nAkt == 405 ? "Perioden-GuV" : nAkt == 406 ? "Aktuelle Bilanz" :
				nAkt == 407 ? "Perioden-Bilanz" : "Eröffnungsbilanz");
			// A user-defined report adds its name in brackets, for example "Aktuelle GuV
			// (Filialen)"; when no row is found, the plain title stays.
			if (zeitAus.nReportRefID != 0)
			{
				DataTable t = Basis.Var.Statics.ghSqlFind.SelectTable("SELECT c_name FROM fibu_bendefreport WHERE i_firm_refid = " + clsFi_dfBericht.Firma +
					" AND i_report_refid = " + zeitAus.nReportRefID.ToString());
				if (t != null && t.Rows.Count > 0)
				{
					sTitel = sTitel + " (" + t.Rows[0][0].ToString() + ")";
				}
			}
			return bZeitraum ? sTitel + " " + zeitAus.Zeitraum() : sTitel;
		}

		// rows Gruppe/Konto/Bezeichnung/Betrag: accounts (layout 1) and sums per class; GuV: movements of the period with the result,
		// Bilanz: balances up to the end (opening balance: before the start) with the year's result on the liabilities side
		public static SalString Abfrage(fcFi_ZeitAus zeitAus)
		{
			int nAkt = zeitAus.nAktion;
			bool bGuV = nAkt == 404 || nAkt == 405;
			string sVon = Basis.Int.SqlFormatDate(zeitAus.dtVon), sBis = Basis.Int.SqlFormatDate(zeitAus.dtBis);
			// GuV takes movements between start and end; 408 (opening balance) takes everything
			// before the start; the other Bilanz actions take everything up to the end date.
			string sWo = bGuV ? "b.d_beleg BETWEEN " + sVon + " AND " + sBis : nAkt == 408 ? "b.d_beleg < " + sVon : "b.d_beleg <= " + sBis;
			if (zeitAus.nVariante == 1)
			{
				// The liquidity variant keeps only lines whose b.i_gkto is a class 1 account of
				// kind KO.
				sWo += " AND b.i_gkto IN (SELECT i_konto FROM fibu_konto WHERE i_firm_refid = " + clsFi_dfBericht.Firma + " AND c_kontoart = 'KO' AND si_klasse = 1)";
			}
			// Classes 1 and 3 keep debit minus credit and classes 2 and 4 are negated, so each
			// shows its normal balance as positive: revenue credited 1000 becomes 1000, expenses
			// debited 600 stay 600, and e = 1000 - 600 = 400.
			return "WITH s AS (SELECT k.si_klasse, k.i_konto, k.c_name, SUM(b.n_soll - b.n_haben) * CASE WHEN k.si_klasse IN (1, 3) THEN 1 ELSE -1 END AS n_betrag" +
				clsFi_dfBericht.KontenBuchungen() + " AND " + sWo + " GROUP BY k.si_klasse, k.i_konto, k.c_name), " +
				"e AS (SELECT COALESCE(SUM(CASE si_klasse WHEN 4 THEN n_betrag WHEN 3 THEN -n_betrag END), 0) AS n_betrag FROM s), " +
				"p AS (SELECT si_klasse, i_konto, c_name, n_betrag FROM s WHERE si_klasse IN " + (bGuV ? "(3, 4))" :
				"(1, 2) UNION ALL SELECT 2, NULL, " + clsFi_dfBericht.Literal("Jahresergebnis") + ", n_betrag FROM e)") +
				" SELECT " + clsFi_dfBericht.Klasse("x.si_klasse") + " AS \"Gruppe\", x.i_konto AS \"Konto\", x.c_name AS \"Bezeichnung\", x.n_betrag AS \"Betrag\" FROM (" +
				(zeitAus.nAufbauID == 2 ? "" : "SELECT si_klasse, 0 AS n_ord, i_konto, c_name, n_betrag FROM p UNION ALL ") +
				"SELECT si_klasse, 1 AS n_ord, NULL::integer AS i_konto, " + clsFi_dfBericht.Literal("Summe") + "::text AS c_name, SUM(n_betrag) AS n_betrag FROM p GROUP BY si_klasse" +
				(bGuV ? " UNION ALL SELECT 9, 2, NULL, " + clsFi_dfBericht.Literal("Gewinn/Verlust") + ", n_betrag FROM e" : "") +
				") x ORDER BY x.si_klasse, x.n_ord, x.i_konto";
		}
	}

	public class frmFiFGuVBilanz : SalFormWindow
	{
		public TextBox mlAnzeige = new TextBox();

		public static frmFiFGuVBilanz CreateWindow(Control owner, fcFi_ZeitAus zeitAus, clsFi_dfZeitAnzeige df)
		{
			// When the query fails, no window is created and null is returned.
			DataTable t = Basis.Var.Statics.ghSqlFind.SelectTable(fcFi_GuVBilanz.Abfrage(zeitAus));
			if (t == null)
			{
				return null;
			}
			frmFiFGuVBilanz frm = new frmFiFGuVBilanz();
			frm.Text = fcFi_GuVBilanz.Titel(zeitAus);
			frm.mlAnzeige.Multiline = frm.mlAnzeige.ReadOnly = true;
			frm.mlAnzeige.ScrollBars = ScrollBars.Vertical;
			frm.mlAnzeige.Dock = DockStyle.Fill;
			frm.mlAnzeige.Font = new Font(FontFamily.GenericMonospace, 9);
			string[] saZeilen = new string[t.Rows.Count];
			for (int i = 0; i < t.Rows.Count; i++)
			{
				// ItemArray follows the SELECT order Gruppe, Konto, Bezeichnung, Betrag; the fixed
				// widths with a monospaced font line the columns up, and N2 prints amounts with
				// two decimals.
				saZeilen[i] = string.Format("{0,-12} {1,8} {2,-32} {3,16:N2}", t.Rows[i].ItemArray);
			}
			frm.mlAnzeige.Lines = saZeilen;
			frm.Controls.Add(frm.mlAnzeige);
			frm.ClientSize = new Size(640, 420);
			return Zeige(frm, owner);
		}
	}

	public class tblFiTGuVBilanz : clsFi_Tabelle
	{
		public static tblFiTGuVBilanz CreateWindow(Control owner, fcFi_ZeitAus zeitAus, clsFi_dfZeitAnzeige df)
		{
			// The display field df, not the owner, is passed as the window's caller.
			return Oeffne(new tblFiTGuVBilanz(), owner, df, fcFi_GuVBilanz.Titel(zeitAus), fcFi_GuVBilanz.Abfrage(zeitAus));
		}
	}
}
