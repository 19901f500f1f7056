// Table windows of the Fibu master data (booking texts, taxes, currencies, rates, payment terms, bank accounts, ...): one query each.
using System.Windows.Forms;
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Windows;

namespace Pelsaria.ProFI.General
{
	/// <summary>
	/// The base of the table windows. It keeps its query so it can be read again on 16687, and it
	/// forwards double-clicked rows to the main window.
	/// </summary>
	public class clsFi_Tabelle : SalTableWindow
	{
		public SalString sSql = "";
		public SalWindowHandle hWndAufrufer = SalWindowHandle.Null;

		public clsFi_Tabelle()
		{
			// A double-click on the header gives RowIndex -1, which Melde drops.
			Grid.CellDoubleClick += (s, e) => Melde(e.RowIndex);
		}

		// PM_RSNotify 17889 to the main window for the line picked: 422 "<booking no>;;<document no>" where the line has them, else 424 with its account
		private void Melde(int nZeile)
		{
			if (nZeile < 0)
				return;
			// Yields "" for a column the query lacks, so the same code serves every table.
			string Wert(string sSpalte) => Grid.Columns.Contains(sSpalte) ? System.Convert.ToString(Grid.Rows[nZeile].Cells[sSpalte].Value) : "";
			string sBuchung = Wert("Buchungsnr"), sBeleg = Wert("Beleg"), sKonto = Wert("Konto");
			// Example: a tblTKtoOP row has Beleg "R-17" and no Buchungsnr column, so 422 is sent
			// with ";;R-17".
			if (sBuchung != "" || sBeleg != "")
				Sys.hWndMDI.SendMessage(17889, 422, ((SalString)(sBuchung + ";;" + sBeleg)).ToHandle());
			else if (sKonto != "")
				Sys.hWndMDI.SendMessage(17889, 424, ((SalString)sKonto).ToHandle());
		}

		public static T Oeffne<T>(T frm, Control owner, SalWindowHandle hWndAufrufer, SalString sTitel, string sSql) where T : clsFi_Tabelle
		{
			frm.Text = sTitel;
			frm.hWndAufrufer = hWndAufrufer;
			// Every @F becomes the firm's reference ID as text. For example, "i_firm_refid = @F"
			// with ID 12 becomes "i_firm_refid = 12".
			frm.sSql = sSql.Replace("@F", Basis.Var.Statics.gsFirmRefID);
			// With an empty query, the window opens unfilled.
			if (sSql != "")
				frm.Fuellen(Basis.Var.Statics.ghSqlFind, frm.sSql);
			return Zeige(frm, owner);
		}

		// the OK and Cancel buttons at the bottom of a dialog; returns OK
		public static Button OKAbbrechen(Form dlg)
		{
			Button pbOK = new Button { Name = "pbOK", Text = Basis.Int.NLSTranslate("OK"), DialogResult = DialogResult.OK };
			FlowLayoutPanel pn = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
			// With RightToLeft flow the first control sits at the right edge, so Cancel is
			// rightmost and OK stands to its left.
			pn.Controls.AddRange(new Control[] { new Button { Name = "pbCancel", Text = Basis.Int.NLSTranslate("Abbrechen"), DialogResult = DialogResult.Cancel }, pbOK });
			dlg.Controls.Add(pn);
			return pbOK;
		}

		public static string SqlText(SalString s)
		{
			// Doubles single quotes and wraps the text in quotes. For example, O'Neil becomes
			// 'O''Neil', and null becomes ''.
			return "'" + ((string)s ?? "").Replace("'", "''") + "'";
		}

		// PM_Ciao 16687: the data changed, read the table again
		protected override void OnWindowActions(WindowActionsEventArgs e)
		{
			if (e.ActionType == 16687 && sSql != "")
			{
				// The result of the refill becomes the action's return value, and the base
				// handling is skipped.
				e.Return = Fuellen(Basis.Var.Statics.ghSqlFind, sSql);
				return;
			}
			base.OnWindowActions(e);
		}
	}

	public class tblVBuText : clsFi_Tabelle
	{
		public static tblVBuText CreateWindow(Control owner, SalWindowHandle hWndAufrufer)
		{
			// Only this firm's texts are listed, through the @F placeholder.
			return Oeffne(new tblVBuText(), owner, hWndAufrufer, Basis.Int.NLSTranslate("Buchungstexte"),
				"SELECT si_nr AS \"Nr.\", c_text AS \"Text\" FROM fibu_buchtext WHERE i_firm_refid = @F ORDER BY si_nr");
		}
	}

	public class tblVSteArt : clsFi_Tabelle
	{
		public static tblVSteArt CreateWindow(Control owner, SalWindowHandle hWndAufrufer)
		{
			return Oeffne(new tblVSteArt(), owner, hWndAufrufer, Basis.Int.NLSTranslate("Steuerarten"),
				"SELECT si_steuerart AS \"Steuerart\", c_name AS \"Bezeichnung\" FROM fibu_steuerart ORDER BY 1");
		}
	}

	public class tblVSteKlasse : clsFi_Tabelle
	{
		public static tblVSteKlasse CreateWindow(Control owner, SalWindowHandle hWndAufrufer)
		{
			return Oeffne(new tblVSteKlasse(), owner, hWndAufrufer, Basis.Int.NLSTranslate("Steuerklassen"),
				"SELECT si_klasse AS \"Steuerklasse\", c_name AS \"Bezeichnung\" FROM fibu_steuerklasse ORDER BY 1");
		}
	}

	public class tblVSteSatz : clsFi_Tabelle
	{
		public static tblVSteSatz CreateWindow(Control owner, SalWindowHandle hWndAufrufer)
		{
			return Oeffne(new tblVSteSatz(), owner, hWndAufrufer, Basis.Int.NLSTranslate("Steuersätze"),
				"SELECT s.si_schluessel AS \"Schlüssel\", s.c_name AS \"Bezeichnung\", s.n_satz AS \"Satz %\", a.c_name AS \"Steuerart\", "
				+ "k.c_name AS \"Steuerklasse\", s.d_gueltig_ab AS \"gültig ab\" FROM fibu_steuersatz s "
				+ "LEFT JOIN fibu_steuerart a ON a.si_steuerart = s.si_steuerart LEFT JOIN fibu_steuerklasse k ON k.si_klasse = s.si_klasse ORDER BY 1");
		}
	}

	public class tblVWährung : clsFi_Tabelle
	{
		public static tblVWährung CreateWindow(Control owner, SalWindowHandle hWndAufrufer)
		{
			return Oeffne(new tblVWährung(), owner, hWndAufrufer, Basis.Int.NLSTranslate("Währungen"),
				"SELECT c_waehrung AS \"Währung\", c_name AS \"Bezeichnung\", si_nachkomma AS \"Nachkommastellen\" FROM fibu_waehrung ORDER BY 1");
		}
	}

	public class tblVKurse : clsFi_Tabelle
	{
		public static tblVKurse CreateWindow(Control owner, SalWindowHandle hWndAufrufer, SalString sWährung)
		{
			// An empty sWährung lists the rates of all currencies. Rows are sorted by currency,
			// then newest date first.
			return Oeffne(new tblVKurse(), owner, hWndAufrufer, Basis.Int.NLSTranslate("Kurse"),
				"SELECT c_waehrung AS \"Währung\", d_kurs AS \"Datum\", n_kurs AS \"Kurs\" FROM fibu_kurs"
				+ (sWährung == "" ? "" : " WHERE c_waehrung = " + SqlText(sWährung)) + " ORDER BY 1, 2 DESC");
		}
	}

	public class tblVZahlziel : clsFi_Tabelle
	{
		public static tblVZahlziel CreateWindow(Control owner, SalWindowHandle hWndAufrufer)
		{
			return Oeffne(new tblVZahlziel(), owner, hWndAufrufer, Basis.Int.NLSTranslate("Zahlungsziele"),
				"SELECT si_nr AS \"Nr.\", c_name AS \"Bezeichnung\", si_skontotage AS \"Skontotage\", n_skonto AS \"Skonto %\", "
				+ "si_nettotage AS \"Nettotage\" FROM fibu_zahlziel WHERE i_firm_refid = @F ORDER BY 1");
		}
	}

	public class tblVBankverbindung : clsFi_Tabelle
	{
		public static tblVBankverbindung CreateWindow(Control owner, SalWindowHandle hWndAufrufer)
		{
			// The window opened last is kept in App.Statics.tblVBankverbindung.
			App.Statics.tblVBankverbindung = Oeffne(new tblVBankverbindung(), owner, hWndAufrufer, Basis.Int.NLSTranslate("Bankverbindungen"),
				"SELECT si_nr AS \"Nr.\", c_bank AS \"Bank\", c_iban AS \"IBAN\", c_bic AS \"BIC\", i_konto AS \"Konto\" "
				+ "FROM fibu_bankverbindung WHERE i_firm_refid = @F ORDER BY 1");
			return App.Statics.tblVBankverbindung;
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// The slot is cleared only when it still holds this window, so closing an older window
			// does not clear a newer one.
			if (App.Statics.tblVBankverbindung == this)
				App.Statics.tblVBankverbindung = null;
			base.OnFormClosed(e);
		}
	}

	public class tblVSachkonto : clsFi_Tabelle
	{
		public static tblVSachkonto CreateWindow(Control owner, SalWindowHandle hWndAufrufer)
		{
			// Only non-archived accounts of kind 'KO' appear. The LEFT JOIN keeps accounts without
			// a balance row, with Soll, Haben and Saldo left empty.
			return Oeffne(new tblVSachkonto(), owner, hWndAufrufer, Basis.Int.NLSTranslate("Sachkonten"),
				"SELECT k.i_konto AS \"Konto\", k.c_kuerzel AS \"Kürzel\", k.c_name AS \"Bezeichnung\", s.n_soll AS \"Soll\", "
				+ "s.n_haben AS \"Haben\", s.n_saldo AS \"Saldo\" FROM fibu_konto k LEFT JOIN fibu_kontosaldo s "
				+ "ON s.i_firm_refid = k.i_firm_refid AND s.i_konto = k.i_konto "
				+ "WHERE k.i_firm_refid = @F AND k.c_kontoart = 'KO' AND k.c_archiv IS NULL ORDER BY 1");
		}
	}

	// Wirtschaftsstatistik: debit and credit of the year per account class
	public class tblVSteWWS : clsFi_Tabelle
	{
		public static tblVSteWWS CreateWindow(Control owner, SalWindowHandle hWndAufrufer)
		{
			// A document line adds to Soll for the class of its account and to Haben for the class
			// of its contra account. The year is compared with current_date.
			return Oeffne(new tblVSteWWS(), owner, hWndAufrufer, Basis.Int.NLSTranslate("Wirtschaftsstatistik"),
				"SELECT k.si_klasse AS \"Kontoklasse\", sum(CASE WHEN b.i_konto = k.i_konto THEN b.n_betrag ELSE 0 END) AS \"Soll\", "
				+ "sum(CASE WHEN b.i_gegenkonto = k.i_konto THEN b.n_betrag ELSE 0 END) AS \"Haben\" FROM fibu_konto k "
				+ "JOIN fibu_belegzeile b ON b.i_firm_refid = k.i_firm_refid AND k.i_konto IN (b.i_konto, b.i_gegenkonto) "
				+ "WHERE k.i_firm_refid = @F AND extract(year FROM b.d_beleg) = extract(year FROM current_date) GROUP BY 1 ORDER BY 1");
		}
	}

	public class tblCustomizer : clsFi_Tabelle
	{
		public static tblCustomizer CreateWindow(Control owner, SalWindowHandle hWndAufrufer)
		{
			return Oeffne(new tblCustomizer(), owner, hWndAufrufer, Basis.Int.NLSTranslate("Customizer"),
				"SELECT c_schluessel AS \"Schlüssel\", c_wert AS \"Wert\", c_beschreibung AS \"Beschreibung\" FROM fibu_customizer ORDER BY 1");
		}
	}

	// T-account of account sKonto with its bookings of year nJahr (0: all years)
	public class tblTKtoOP : clsFi_Tabelle
	{
		public static tblTKtoOP CreateWindow(Control owner, SalString sKonto, SalNumber nJahr)
		{
			// The account text is turned into a number with no decimals before it goes into the
			// SQL. For example, "1200" becomes 1200.
			string sK = (string)Basis.Int.SqlFormatNumber(sKonto.ToNumber(), 0);
			// The owner also serves as the caller.
			return Oeffne(new tblTKtoOP(), owner, owner, Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate("T-Konto ##1"), sK),
				"SELECT d_beleg AS \"Datum\", c_belegnr AS \"Beleg\", c_text AS \"Text\", CASE WHEN i_konto = " + sK + " THEN n_betrag END AS \"Soll\", "
				+ "CASE WHEN i_gegenkonto = " + sK + " THEN n_betrag END AS \"Haben\" FROM fibu_belegzeile WHERE i_firm_refid = @F AND "
				+ sK + " IN (i_konto, i_gegenkonto)" + (nJahr == 0 ? "" : " AND extract(year FROM d_beleg) = " + (string)Basis.Int.SqlFormatNumber(nJahr, 0))
				+ " ORDER BY d_beleg, i_buchungsnr");
		}
	}
}
