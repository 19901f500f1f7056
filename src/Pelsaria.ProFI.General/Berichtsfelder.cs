// Report fields of the Fibu main window (clsFi_dfRS*): SAM_Click shows the report, a table window (clsFi_Tabelle) over the firm's accounts and booking lines.
using System.Windows.Forms;
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Windows;

namespace Pelsaria.ProFI.General
{
	/// <summary>
	/// A data field that opens a report on action 8198. The subclass supplies the title and SQL
	/// from wParam and lParam, and a clsFi_Tabelle window shows the result. Most subclasses build
	/// on KontenBuchungen, which doubles each booking line into a debit and a credit side.
	/// </summary>
	public abstract class clsFi_dfBericht : SalDataField
	{
		/// <summary>
		/// The report window this field opened last; may already be closed.
		/// </summary>
		public SalWindowHandle hWndAnzeige = SalWindowHandle.Null;

		protected abstract string Titel(SalNumber nParam, SalNumber nModus);
		protected abstract string Abfrage(SalNumber nParam, SalNumber nModus);

		protected override void OnWindowActions(WindowActionsEventArgs e)
		{
			if (e.ActionType == 8198)
			{
				e.Handled = true;
				if (Offen(hWndAnzeige))
				{
					// An open earlier report is destroyed first, so each field shows at most one
					// report.
					hWndAnzeige.DestroyWindow();
				}
				hWndAnzeige = clsFi_Tabelle.Oeffne(new clsFi_Tabelle(), FindForm(), this, Basis.Int.NLSTranslate(Titel(Sys.wParam, Sys.lParam)), Abfrage(Sys.wParam, Sys.lParam));
				// True only when the new report window is open.
				e.Return = Offen(hWndAnzeige);
				return;
			}
			base.OnWindowActions(e);
		}

		public static bool Offen(SalWindowHandle hWnd)
		{
			Control c = hWnd;
			return c != null && !c.IsDisposed;
		}

		// a caller passes an account as a string handle (SalString.ToHandle)
		protected static SalNumber KontoAus(SalNumber nHandle)
		{
			// 0 means no account; otherwise the handle's string is read as an account number.
			return nHandle != 0 ? SalString.FromHandle(nHandle, false).ToNumber() : (SalNumber)0;
		}

		/// <summary>
		/// Firm id as text, put into SQL unquoted.
		/// </summary>
		public static string Firma => "" + Basis.Var.Statics.gsFirmRefID;

		public static string Literal(string s) => clsFi_Tabelle.SqlText(Basis.Int.NLSTranslate(s));

		/// <summary>
		/// Classes 1 to 4 get their names; any other value, NULL included, reads as Ergebnis.
		/// </summary>
		public static string Klasse(string sSpalte) => "CASE " + sSpalte + " WHEN 1 THEN " + Literal("Aktiva") + " WHEN 2 THEN " + Literal("Passiva") +
			" WHEN 3 THEN " + Literal("Aufwand") + " WHEN 4 THEN " + Literal("Ertrag") + " ELSE " + Literal("Ergebnis") + " END";

		// booking lines once per side: i_kto the account, i_gkto the counter account, n_soll/n_haben the amount on its side
		public static string Seiten(string sWo)
		{
			string s = "SELECT z.i_firm_refid, z.i_buchungsnr, z.c_belegnr, z.d_beleg, z.d_erfasst, z.c_text, ";
			string sVon = " FROM fibu_belegzeile z WHERE " + sWo;
			return "(" + s + "z.i_konto AS i_kto, z.i_gegenkonto AS i_gkto, z.n_betrag AS n_soll, 0 AS n_haben" + sVon +
				" UNION ALL " + s + "z.i_gegenkonto, z.i_konto, 0, z.n_betrag" + sVon + ") b";
		}

		public static string KontenBuchungen(bool bAlleFirmen = false)
		{
			// Returns the FROM and WHERE part only; callers append " AND ..." conditions and their
			// GROUP BY. With bAlleFirmen both firm filters become TRUE and the join still matches
			// firm and account.
			return " FROM fibu_konto k JOIN " + Seiten(bAlleFirmen ? "TRUE" : "z.i_firm_refid = " + Firma) +
				" ON b.i_firm_refid = k.i_firm_refid AND b.i_kto = k.i_konto WHERE " + (bAlleFirmen ? "TRUE" : "k.i_firm_refid = " + Firma);
		}

		protected static string Journal(string sWo)
		{
			// Single-sided lines of this firm. sWo must begin with " AND" or be empty.
			return "SELECT i_buchungsnr AS \"Buchungsnr\", d_beleg AS \"Belegdatum\", c_belegnr AS \"Beleg\", i_konto AS \"Konto\", i_gegenkonto AS \"Gegenkonto\", " +
				"n_betrag AS \"Betrag\", c_text AS \"Text\", c_benutzer AS \"Benutzer\", d_erfasst AS \"Erfasst\" FROM fibu_belegzeile WHERE i_firm_refid = " + Firma +
				sWo + " ORDER BY d_beleg, i_buchungsnr";
		}

		protected static string Umsätze(string sFormat, string sGruppe, bool bAlleFirmen)
		{
			// Revenue (class 4) is credit minus debit and expense (class 3) debit minus credit,
			// per to_char period. sGruppe is an extra leading column ending in ", ", and callers
			// add GROUP BY.
			return "SELECT " + sGruppe + "to_char(b.d_beleg, '" + sFormat + "') AS \"Zeitraum\", SUM(CASE WHEN k.si_klasse = 4 THEN b.n_haben - b.n_soll ELSE 0 END) AS \"Umsätze\", " +
				"SUM(CASE WHEN k.si_klasse = 3 THEN b.n_soll - b.n_haben ELSE 0 END) AS \"Aufwendungen\"" + KontenBuchungen(bAlleFirmen);
		}
	}

	public class clsFi_dfRSSuSa : clsFi_dfBericht
	{
		protected override string Titel(SalNumber w, SalNumber l) => l == 1 ? "Summen- und Saldenliste nach Kontenklassen" : "Summen- und Saldenliste";

		protected override string Abfrage(SalNumber w, SalNumber l)
		{
			// The account filter comes from wParam here; in the journal and chart of accounts it
			// comes from lParam.
			SalNumber nKonto = KontoAus(w);
			if (l == 1)
			{
				// Mode 1 totals per account class; other modes give per-account totals.
				return "SELECT " + Klasse("k.si_klasse") + " AS \"Klasse\", SUM(b.n_soll) AS \"Soll\", SUM(b.n_haben) AS \"Haben\", SUM(b.n_soll - b.n_haben) AS \"Saldo\"" +
					KontenBuchungen() + " GROUP BY k.si_klasse ORDER BY k.si_klasse";
			}
			return "SELECT k.i_konto AS \"Konto\", k.c_name AS \"Bezeichnung\", SUM(b.n_soll) AS \"Soll\", SUM(b.n_haben) AS \"Haben\", SUM(b.n_soll - b.n_haben) AS \"Saldo\"" +
				KontenBuchungen() + (nKonto != 0 ? " AND k.i_konto = " + nKonto.ToString() : "") + " GROUP BY k.i_konto, k.c_name ORDER BY k.i_konto";
		}
	}

	public class clsFi_dfRSEBilanz : clsFi_dfBericht
	{
		protected override string Titel(SalNumber w, SalNumber l) => "E-Bilanz";

		protected override string Abfrage(SalNumber w, SalNumber l)
		{
			// Classes 1 and 3 keep debit minus credit; other classes flip the sign. A revenue
			// account with 500 credit gives -500 × -1 = 500.
			return "SELECT " + Klasse("k.si_klasse") + " AS \"Position\", k.i_konto AS \"Konto\", k.c_name AS \"Bezeichnung\", " +
				"SUM(b.n_soll - b.n_haben) * CASE WHEN k.si_klasse IN (1, 3) THEN 1 ELSE -1 END AS \"Betrag\"" + KontenBuchungen() +
				" GROUP BY k.si_klasse, k.i_konto, k.c_name ORDER BY k.si_klasse, k.i_konto";
		}
	}

	public class clsFi_dfRSBuJo : clsFi_dfBericht
	{
		protected override string Titel(SalNumber w, SalNumber l) => "Buchungsjournal";

		protected override string Abfrage(SalNumber w, SalNumber l)
		{
			SalNumber nKonto = KontoAus(l);
			// Matches the account on either side of the line.
			return Journal(nKonto != 0 ? " AND " + nKonto.ToString() + " IN (i_konto, i_gegenkonto)" : "");
		}
	}

	public class clsFi_dfRSUStVA : clsFi_dfBericht
	{
		// modes: 0 return per month, 20 check per revenue account, 21 per year (permanent extension)
		protected override string Titel(SalNumber w, SalNumber l) => l == 20 ? "Umsatzsteuer-Verprobung" : l == 21 ? "Umsatzsteuer Dauerfristverlängerung" : "Umsatzsteuer-Voranmeldung";

		protected override string Abfrage(SalNumber w, SalNumber l)
		{
			if (l == 20)
			{
				return "SELECT to_char(b.d_beleg, 'YYYY-MM') AS \"Zeitraum\", k.i_konto AS \"Konto\", k.c_name AS \"Bezeichnung\", SUM(b.n_haben - b.n_soll) AS \"Umsätze\"" +
					KontenBuchungen() + " AND k.si_klasse = 4 GROUP BY 1, 2, 3 ORDER BY 1, 2";
			}
			// Mode 21 groups by year, any other mode but 20 by month.
			return Umsätze(l == 21 ? "YYYY" : "YYYY-MM", "", false) + " GROUP BY 1 ORDER BY 1";
		}

		protected override void OnWindowActions(WindowActionsEventArgs e)
		{
			if (e.ActionType == 16687)
			{
				// a tab closes (wParam its window, lParam its text): the return shown in that window is closed
				e.Handled = true;
				SalString.FromHandle(Sys.lParam, true);
				// Cleared when the closing tab is this field's report or the report is already
				// gone; the event always returns true.
				if (!Offen(hWndAnzeige) || Sys.wParam.ToWindowHandle() == hWndAnzeige)
				{
					hWndAnzeige = SalWindowHandle.Null;
				}
				e.Return = true;
				return;
			}
			base.OnWindowActions(e);
		}
	}

	public class clsFi_dfRSUStVAMandB : clsFi_dfBericht
	{
		protected override string Titel(SalNumber w, SalNumber l) => "Umsatzsteuer-Voranmeldung aller Mandanten";

		protected override string Abfrage(SalNumber w, SalNumber l)
		{
			// All firms, the firm name from a subquery. Grouped by firm id and period, sorted by
			// name then period.
			return Umsätze("YYYY-MM", "(SELECT c_name FROM fibu_firma f WHERE f.i_firm_refid = k.i_firm_refid) AS \"Mandant\", ", true) + " GROUP BY k.i_firm_refid, 2 ORDER BY 1, 2";
		}
	}

	public class clsFi_dfRSZM : clsFi_dfBericht
	{
		protected override string Titel(SalNumber w, SalNumber l) => l == 442 ? "Zusammenfassende Meldung Verprobung" : "Zusammenfassende Meldung";

		protected override string Abfrage(SalNumber w, SalNumber l)
		{
			// Mode 442 compares debtor debits with revenues per quarter.
			if (l == 442)
			{
				return "SELECT to_char(b.d_beleg, 'YYYY/Q') AS \"Quartal\", SUM(CASE WHEN k.c_kontoart = 'DE' THEN b.n_soll ELSE 0 END) AS \"Debitoren\", " +
					"SUM(CASE WHEN k.si_klasse = 4 THEN b.n_haben - b.n_soll ELSE 0 END) AS \"Erlöse\"" + KontenBuchungen() + " GROUP BY 1 ORDER BY 1";
			}
			// Per quarter and debtor, keeping only debtors with a non-zero debit total.
			return "SELECT to_char(b.d_beleg, 'YYYY/Q') AS \"Quartal\", k.i_konto AS \"Debitor\", k.c_name AS \"Name\", SUM(b.n_soll) AS \"Umsatz\"" +
				KontenBuchungen() + " AND k.c_kontoart = 'DE' GROUP BY 1, 2, 3 HAVING SUM(b.n_soll) <> 0 ORDER BY 1, 2";
		}
	}

	public class clsFi_dfRSKtoPlan : clsFi_dfBericht
	{
		protected override string Titel(SalNumber w, SalNumber l) => "Kontenplan";

		protected override string Abfrage(SalNumber w, SalNumber l)
		{
			SalNumber nKonto = KontoAus(l);
			// Only accounts of kind KO that are not archived.
			return "SELECT i_konto AS \"Konto\", c_kuerzel AS \"Kürzel\", c_name AS \"Bezeichnung\", " + Klasse("si_klasse") + " AS \"Klasse\" FROM fibu_konto WHERE i_firm_refid = " +
				Firma + " AND c_kontoart = 'KO' AND c_archiv IS NULL" + (nKonto != 0 ? " AND i_konto = " + nKonto.ToString() : "") + " ORDER BY i_konto";
		}
	}

	public class clsFi_dfRSHauptAbschluß : clsFi_dfBericht
	{
		protected override string Titel(SalNumber w, SalNumber l) => "Hauptabschlussübersicht";

		protected override string Abfrage(SalNumber w, SalNumber l)
		{
			// Classes 1 and 2 fill Bilanz, 3 and 4 GuV; other classes leave both NULL.
			return "SELECT k.i_konto AS \"Konto\", k.c_name AS \"Bezeichnung\", SUM(b.n_soll) AS \"Soll\", SUM(b.n_haben) AS \"Haben\", " +
				"CASE WHEN k.si_klasse IN (1, 2) THEN SUM(b.n_soll - b.n_haben) END AS \"Bilanz\", CASE WHEN k.si_klasse IN (3, 4) THEN SUM(b.n_soll - b.n_haben) END AS \"GuV\"" +
				KontenBuchungen() + " GROUP BY k.si_klasse, k.i_konto, k.c_name ORDER BY k.i_konto";
		}
	}

	public class clsFi_dfRSVerkehr : clsFi_dfBericht
	{
		protected override string Titel(SalNumber w, SalNumber l) => "Verkehrszahlen";

		protected override string Abfrage(SalNumber w, SalNumber l)
		{
			// COUNT counts lines with the account on either side, each side once.
			return "SELECT k.i_konto AS \"Konto\", k.c_name AS \"Bezeichnung\", to_char(b.d_beleg, 'YYYY-MM') AS \"Monat\", SUM(b.n_soll) AS \"Soll\", SUM(b.n_haben) AS \"Haben\", " +
				"COUNT(*) AS \"Buchungen\"" + KontenBuchungen() + " GROUP BY 1, 2, 3 ORDER BY 1, 3";
		}
	}

	public class clsFi_dfRSÜberweisung : clsFi_dfBericht
	{
		protected override string Titel(SalNumber w, SalNumber l) => "Zahlungsverkehr";

		protected override string Abfrage(SalNumber w, SalNumber l) => Zahlungen("KE", "n_soll");

		// payments: creditor debited (outgoing) or debtor credited (incoming)
		protected static string Zahlungen(string sArt, string sSeite)
		{
			// sSeite is a column name put directly into the SQL. Creditor debits read as outgoing
			// payments, debtor credits as incoming ones, and only non-zero amounts are listed.
			return "SELECT b.d_beleg AS \"Datum\", b.c_belegnr AS \"Beleg\", k.i_konto AS \"Konto\", k.c_name AS \"Name\", b." + sSeite + " AS \"Betrag\", b.i_gkto AS \"Gegenkonto\", " +
				"b.c_text AS \"Text\"" + KontenBuchungen() + " AND k.c_kontoart = '" + sArt + "' AND b." + sSeite + " <> 0 ORDER BY b.d_beleg, b.i_buchungsnr";
		}
	}

	public class clsFi_dfRSZahleingang : clsFi_dfRSÜberweisung
	{
		protected override string Titel(SalNumber w, SalNumber l) => "Zahlungseingangsjournal";

		protected override string Abfrage(SalNumber w, SalNumber l) => Zahlungen("DE", "n_haben");
	}

	public class clsFi_dfRSLiquid : clsFi_dfBericht
	{
		protected override string Titel(SalNumber w, SalNumber l) => "Liquiditätsübersicht";

		protected override string Abfrage(SalNumber w, SalNumber l)
		{
			// Debtors, creditors and class 1 G/L accounts, each with its balance.
			return "SELECT CASE k.c_kontoart WHEN 'DE' THEN " + Literal("Forderungen") + " WHEN 'KE' THEN " + Literal("Verbindlichkeiten") + " ELSE " + Literal("Geldkonten") +
				" END AS \"Gruppe\", k.i_konto AS \"Konto\", k.c_name AS \"Bezeichnung\", SUM(b.n_soll - b.n_haben) AS \"Saldo\"" + KontenBuchungen() +
				" AND (k.c_kontoart <> 'KO' OR k.si_klasse = 1) GROUP BY 1, 2, 3 ORDER BY 1, 2";
		}
	}

	public class clsFi_dfRSSOP : clsFi_dfBericht
	{
		/// <summary>
		/// Switches the HAVING test from open (&lt;&gt; 0) to balanced (= 0) items.
		/// </summary>
		protected virtual bool bAusgeglichen => false;

		protected override string Titel(SalNumber w, SalNumber l) => "Offene Posten der Sachkonten";

		// items of the G/L accounts by document number: open (saldo <> 0) or balanced
		protected override string Abfrage(SalNumber w, SalNumber l)
		{
			return "SELECT k.i_konto AS \"Konto\", k.c_name AS \"Bezeichnung\", b.c_belegnr AS \"Beleg\", MIN(b.d_beleg) AS \"Datum\", SUM(b.n_soll) AS \"Soll\", " +
				"SUM(b.n_haben) AS \"Haben\", SUM(b.n_soll - b.n_haben) AS \"Saldo\"" + KontenBuchungen() + " AND k.c_kontoart = 'KO' GROUP BY 1, 2, 3 HAVING SUM(b.n_soll - b.n_haben) " +
				(bAusgeglichen ? "=" : "<>") + " 0 ORDER BY 1, 3";
		}
	}

	public class clsFi_dfRSHSOP : clsFi_dfRSSOP
	{
		protected override bool bAusgeglichen => true;

		protected override string Titel(SalNumber w, SalNumber l) => "Ausgeglichene Posten der Sachkonten";
	}

	public class clsFi_dfRSAZR : clsFi_dfBericht
	{
		protected override string Titel(SalNumber w, SalNumber l) => "Jahresabschluss";

		protected override string Abfrage(SalNumber w, SalNumber l)
		{
			// The window SUM runs over the yearly sums per account, so Vortrag includes the
			// current year. Years with 100 and -30 give 100, then 70.
			return "SELECT to_char(b.d_beleg, 'YYYY') AS \"Jahr\", k.i_konto AS \"Konto\", k.c_name AS \"Bezeichnung\", SUM(b.n_soll - b.n_haben) AS \"Saldo Jahr\", " +
				"SUM(SUM(b.n_soll - b.n_haben)) OVER (PARTITION BY k.i_konto ORDER BY to_char(b.d_beleg, 'YYYY')) AS \"Vortrag\"" + KontenBuchungen() +
				" AND k.si_klasse IN (1, 2) GROUP BY 1, 2, 3 ORDER BY 1, 2";
		}
	}

	public class clsFi_dfAbgrenzungen : clsFi_dfBericht
	{
		protected override string Titel(SalNumber w, SalNumber l) => "Abgrenzungen";

		// bookings entered in another year than they belong to
		protected override string Abfrage(SalNumber w, SalNumber l) => Journal(" AND date_part('year', d_beleg) <> date_part('year', d_erfasst)");
	}

	public class clsFi_dfUStIDPrüfReport : clsFi_dfBericht
	{
		protected override string Titel(SalNumber w, SalNumber l) => "USt-ID-Liste";

		protected override string Abfrage(SalNumber w, SalNumber l)
		{
			// Debtors show as Debitor; every other account kept by the filter, creditors only,
			// shows as Kreditor.
			return "SELECT CASE k.c_kontoart WHEN 'DE' THEN " + Literal("Debitor") + " ELSE " + Literal("Kreditor") + " END AS \"Art\", k.i_konto AS \"Konto\", k.c_name AS \"Name\", " +
				"SUM(b.n_soll) AS \"Soll\", SUM(b.n_haben) AS \"Haben\"" + KontenBuchungen() + " AND k.c_kontoart IN ('DE', 'KE') GROUP BY 1, 2, 3 ORDER BY 1, 2";
		}
	}
}
