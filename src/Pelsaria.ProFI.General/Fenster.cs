// Fibu windows and dialogs the main window opens: accounts, document, open items (SOP), VAT figures, start page, Aruba dashboard,
// plus the window table FiFenster and the user-defined report record.
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Sql;
using Pelsaria.PPJ.Runtime.Windows;
using Pelsaria.ProFI.Basis;

namespace Pelsaria.ProFI.General
{
	public class frmKonten : clsFi_Tabelle
	{
		/// <summary>
		/// The statement ends with "c_kontoart = ", so the caller must append a quoted account kind
		/// before adding ORDER BY.
		/// </summary>
		public const string KONTEN = "SELECT i_konto AS \"Konto\", c_kuerzel AS \"Kürzel\", c_name AS \"Name\", c_archiv AS \"Archiv\" FROM fibu_konto WHERE i_firm_refid = @F AND c_kontoart = ";

		public static frmKonten CreateWindow(Control owner, fcGlobal_ListWindow.WindowEntry window, SalString sKontoArt)
		{
			// The kind picks the title: "KE" gives Kreditoren, "DE" gives Debitoren, and any other
			// value gives Sachkonten; the same kind, quoted by SqlText, completes the WHERE
			// clause.
			frmKonten frm = Oeffne(new frmKonten(), owner, window.hWndAufrufer,
				Basis.Int.NLSTranslate(sKontoArt == "KE" ? "Kreditoren" : sKontoArt == "DE" ? "Debitoren" : "Sachkonten"), KONTEN + SqlText(sKontoArt) + " ORDER BY 1");
			// The window is stored back into the list entry, so the list window can find the
			// window it opened.
			window.hWndFenster = frm;
			return frm;
		}
	}

	public class frmFBeleg : clsFi_Tabelle
	{
		/// <summary>
		/// This query has no ORDER BY and ends inside the WHERE clause, so callers append further "
		/// AND ..." conditions and then the ordering.
		/// </summary>
		public const string BELEGZEILEN = "SELECT i_buchungsnr AS \"Buchungsnr.\", c_belegnr AS \"Beleg\", d_beleg AS \"Datum\", i_konto AS \"Konto\", "
			+ "i_gegenkonto AS \"Gegenkonto\", n_betrag AS \"Betrag\", c_text AS \"Text\" FROM fibu_belegzeile WHERE i_firm_refid = @F";

		// nModus 4: document number, 5: booking number, 16 * n: value of free value n
		public static frmFBeleg CreateWindow(Control owner, SalNumber nModus, SalString sNummer)
		{
			// Any mode other than 4 or 5 is read as a free-value index: nModus 32 gives si_index =
			// 2, and the lines are those whose booking number has that free value equal to
			// sNummer.
			string sWo = nModus == 4 ? " AND c_belegnr = " + SqlText(sNummer)
				: nModus == 5 ? " AND i_buchungsnr = " + (string)Basis.Int.SqlFormatNumber(sNummer.ToNumber(), 0)
				: " AND i_buchungsnr IN (SELECT i_buchungsnr FROM fibu_belegfreiwert WHERE si_index = " + (string)Basis.Int.SqlFormatNumber(nModus / 16, 0)
					+ " AND c_wert = " + SqlText(sNummer) + ")";
			// The title is "Buchung <n>" only for mode 5; documents and free values both get
			// "Beleg <n>".
			return Oeffne(new frmFBeleg(), owner, owner, Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate(nModus == 5 ? "Buchung ##1" : "Beleg ##1"), sNummer),
				BELEGZEILEN + sWo + " ORDER BY 1");
		}
	}

	public class fcFi_SOP
	{
		public SalNumber nKonto = 0;
		public SalString sBelegNr = "";
		public SalNumber nSaldo = 0;

		public void Clear()
		{
			nKonto = 0;
			sBelegNr = "";
			nSaldo = 0;
		}
	}

	public class fcFi_SOPListe
	{
		public SalArray<fcFi_SOP> SOP = new SalArray<fcFi_SOP>();
	}

	// open items of a G/L account (its documents with a balance); OK takes the chosen one into the SOP
	public class dlgFSOP : clsFi_Tabelle
	{
		/// <summary>
		/// dfKonto is added before its TextChanged handler and its first text are set, so the grid
		/// is filled as soon as the initial account is written into the box.
		/// </summary>
		public TextBox dfKonto = new TextBox { Name = "dfKonto", Dock = DockStyle.Top };
		/// <summary>
		/// This is the caller's own object, not a copy: Übernehmen writes the chosen item straight
		/// into it, and the caller reads the result there after the dialog closes.
		/// </summary>
		private fcFi_SOP SOP;

		public static SalNumber ModalDialog(Control owner, fcFi_SOP sop, SalNumber nModus, SalNumber nPar)
		{
			dlgFSOP dlg = new dlgFSOP { SOP = sop, Text = Basis.Int.NLSTranslate("Sachkonten-OPs") };
			dlg.Controls.Add(dlg.dfKonto);
			// The handler is attached before the text is set, so assigning the starting account
			// below already runs the first search.
			dlg.dfKonto.TextChanged += (s, e) => dlg.Suche();
			// An account of 0 leaves the box empty rather than showing "0".
			dlg.dfKonto.Text = sop.nKonto == 0 ? "" : sop.nKonto.ToString();
			// Übernehmen runs on the Click of the control that OKAbbrechen returns.
			OKAbbrechen(dlg).Click += (s, e) => dlg.Übernehmen();
			return Modal(dlg, owner);
		}

		private void Suche()
		{
			string sK = (string)Basis.Int.SqlFormatNumber(((SalString)dfKonto.Text).ToNumber(), 0);
			// Within each document, lines where the account stands as i_konto count positive and
			// lines where it is the counter account count negative: 500 on the account and 200
			// against it give a saldo of 300.
			string sSaldo = "sum(CASE WHEN i_konto = " + sK + " THEN n_betrag ELSE -n_betrag END)";
			// Only documents whose saldo is not zero are kept, so settled documents drop out; @F
			// is replaced here with the firm's reference before Fuellen runs the query.
			sSql = ("SELECT c_belegnr AS \"Beleg\", min(d_beleg) AS \"Datum\", " + sSaldo + " AS \"Saldo\" FROM fibu_belegzeile WHERE i_firm_refid = @F AND "
				+ sK + " IN (i_konto, i_gegenkonto) GROUP BY c_belegnr HAVING " + sSaldo + " <> 0 ORDER BY 2").Replace("@F", Basis.Var.Statics.gsFirmRefID);
			Fuellen(Basis.Var.Statics.ghSqlFind, sSql);
		}

		private void Übernehmen()
		{
			// The SOP is cleared first, so with no selected row it keeps the account but an empty
			// document number and a saldo of 0.
			SOP.Clear();
			SOP.nKonto = ((SalString)dfKonto.Text).ToNumber();
			if (Grid.CurrentRow == null)
				return;
			// Cells 0 and 2 are Beleg and Saldo in the order of the SELECT in Suche; changing that
			// column order means changing these indexes.
			SOP.sBelegNr = Grid.CurrentRow.Cells[0].Value.ToString();
			SOP.nSaldo = System.Convert.ToDecimal(Grid.CurrentRow.Cells[2].Value);
		}
	}

	// flexible import: the INI file and its section that describe the import (fcFi_FlexImport); OK imports and shows the result
	public class dlgFFlexiblerImport : SalFormWindow
	{
		public TextBox dfIni = new TextBox { Name = "dfIni", Dock = DockStyle.Top };
		public TextBox dfSektion = new TextBox { Name = "dfSektion", Dock = DockStyle.Top };

		public static SalNumber ModalDialog(Control owner)
		{
			dlgFFlexiblerImport dlg = new dlgFFlexiblerImport { Text = Basis.Int.NLSTranslate("Flexibler Import"), Height = 180 };
			// Controls docked to the top are laid out in reverse order of the collection, so the
			// last added label (INI-Datei) appears uppermost and dfSektion lowest.
			dlg.Controls.AddRange(new Control[] { dlg.dfSektion, new Label { Text = Basis.Int.NLSTranslate("Abschnitt"), Dock = DockStyle.Top },
				dlg.dfIni, new Label { Text = Basis.Int.NLSTranslate("INI-Datei"), Dock = DockStyle.Top } });
			dlg.dfIni.Text = Basis.Var.Statics.gsParameterIniDatei;
			clsFi_Tabelle.OKAbbrechen(dlg).Click += (s, e) => dlg.Importiere();
			return Modal(dlg, owner);
		}

		private void Importiere()
		{
			SalString sInfo = "", sIni = Basis.Var.Statics.gsParameterIniDatei;
			fcFi_FlexImport FlexImport = new fcFi_FlexImport();
			// The global INI path is switched to the typed file only for the call to Direkt and
			// restored right after, so later code keeps reading the parameter file it had before.
			Basis.Var.Statics.gsParameterIniDatei = dfIni.Text;
			bool bOk = FlexImport.Direkt(dfSektion.Text, ref sInfo);
			Basis.Var.Statics.gsParameterIniDatei = sIni;
			// On success the import's own Info text is shown with the returned message; on failure
			// only the message goes to FiBeep.
			if (bOk)
				Basis.Int.MessageInfo(FlexImport.Info() + "\n" + sInfo);
			else
				Int.FiBeep(sInfo);
		}
	}

	// USt-Jahreserklärung: revenue and expenses of each year
	public class fcFi_UstJ
	{
		/// <summary>
		/// Umsatz counts lines whose counter account is class 4 minus those whose account is class
		/// 4; Aufwand is the mirror image for class 3, so a 100 expense booked on a class 3 account
		/// against a bank account adds 100.
		/// </summary>
		public const string JAHRESZAHLEN = "SELECT extract(year FROM b.d_beleg)::int AS \"Jahr\", sum(CASE WHEN g.si_klasse = 4 THEN b.n_betrag ELSE 0 END) "
			+ "- sum(CASE WHEN k.si_klasse = 4 THEN b.n_betrag ELSE 0 END) AS \"Umsatz\", sum(CASE WHEN k.si_klasse = 3 THEN b.n_betrag ELSE 0 END) "
			+ "- sum(CASE WHEN g.si_klasse = 3 THEN b.n_betrag ELSE 0 END) AS \"Aufwand\" FROM fibu_belegzeile b "
			+ "LEFT JOIN fibu_konto k ON k.i_firm_refid = b.i_firm_refid AND k.i_konto = b.i_konto "
			+ "LEFT JOIN fibu_konto g ON g.i_firm_refid = b.i_firm_refid AND g.i_konto = b.i_gegenkonto WHERE b.i_firm_refid = @F GROUP BY 1 ORDER BY 1";

		public void ShowDialog()
		{
			clsFi_Tabelle.Oeffne(new clsFi_Tabelle(), null, SalWindowHandle.Null, Basis.Int.NLSTranslate("USt-Jahreserklärung"), JAHRESZAHLEN);
		}
	}

	public class frmArubaDashboard : SalFormWindow
	{
		public static frmArubaDashboard CreateWindow(Control owner, SalString sUrl)
		{
			frmArubaDashboard frm = new frmArubaDashboard { Text = Basis.Int.NLSTranslate("Aruba-BI-Dashboard") };
			// An empty URL shows the setup hint in place of an address.
			frm.Controls.Add(new Label { Name = "lbUrl", Dock = DockStyle.Fill,
				Text = sUrl != "" ? (string)sUrl : (string)Basis.Int.NLSTranslate("Aruba BI ist nicht eingerichtet: die Einstellung ArubaUrl nennt keine Adresse.") });
			return Zeige(frm, owner);
		}
	}

	public class frmStartseite : SalFormWindow
	{
		public static frmStartseite CreateWindow(Control owner)
		{
			frmStartseite frm = new frmStartseite { Text = Basis.Int.NLSTranslate("Startseite") };
			frm.Controls.Add(new Label { Name = "lbStartseite", Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericSansSerif, 14),
				Text = (string)Basis.Var.Statics.gsFirmaName + "\n" + (string)Basis.Int.NLSTranslate("Benutzer") + ": "
					+ (string)Basis.Var.Statics.gsFibuBenutzer + "\n" + System.DateTime.Today.ToString("dd.MM.yyyy") });
			return Zeige(frm, owner);
		}
	}

	// the windows opened through a data field of the main window, by number
	public class fcFi_Fenster
	{
		/// <summary>
		/// Feld maps a window number to the data field registered by Init; Show sends its message
		/// through that field.
		/// </summary>
		private readonly Dictionary<int, SalWindowHandle> Feld = new Dictionary<int, SalWindowHandle>();
		private readonly Dictionary<int, SalWindowHandle> Aufrufer = new Dictionary<int, SalWindowHandle>();

		public bool Init(SalNumber nFenster, SalWindowHandle hWndFeld)
		{
			Feld[nFenster] = hWndFeld;
			return true;
		}

		public bool Open(SalNumber nFenster)
		{
			// "Open" here only says whether a field has been registered for the number, not
			// whether a window is showing.
			return Feld.ContainsKey(nFenster);
		}

		public bool SetzeAufrufer(SalNumber nFenster, SalWindowHandle hWndAufrufer)
		{
			Aufrufer[nFenster] = hWndAufrufer;
			return true;
		}

		public SalNumber Show(SalNumber nFenster, SalNumber wParam, SalNumber lParam)
		{
			// Feld's indexer throws for a number that was never passed to Init, so check with Open
			// first.
			return Feld[nFenster].SendMessage(8198, wParam, lParam);
		}
	}

	// a user-defined report of fibu_bendefreport: Prepare takes "FROM ... WHERE ..."
	public class fcFi_tBenDefReport
	{
		/// <summary>
		/// hSql has to be set before Execute, which runs the statement on it.
		/// </summary>
		public SalSqlHandle hSql;
		public SalNumber nReportRefID = 0;
		public SalString sName = "";
		public SalNumber nAktion = 0;
		private SalString sSql = "";
		private DataTable tZeilen;
		private int nZeile;

		public bool Prepare(SalString sFromWhere)
		{
			// Prepare only builds the statement; nothing is read from the database until Execute.
			sSql = "SELECT i_report_refid, c_name, i_aktion " + (string)sFromWhere;
			return true;
		}

		public bool Execute()
		{
			// Execute loads every row at once and resets the cursor, so calling it again restarts
			// Fetch from the first row.
			tZeilen = hSql.SelectTable(sSql);
			nZeile = 0;
			return tZeilen != null;
		}

		public bool Fetch()
		{
			// Fetch returns false before any Execute and after the last row, which ends a fetch
			// loop.
			if (tZeilen == null || nZeile >= tZeilen.Rows.Count)
				return false;
			// The post-increment moves the cursor, so each call fills the public fields from the
			// next row.
			DataRow r = tZeilen.Rows[nZeile++];
			nReportRefID = System.Convert.ToInt32(r[0]);
			sName = r[1].ToString();
			nAktion = System.Convert.ToInt32(r[2]);
			return true;
		}
	}
}
