// Display fields of the Fibu main window (clsFi_dfAnzeige, clsFi_dfZeitAnzeige, clsFi_dfZeitAnzKontoblatt), the period selection fcFi_ZeitAus and its dialog.
using System;
using System.Drawing;
using System.Windows.Forms;
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Windows;

namespace Pelsaria.ProFI.General
{
	/// <summary>
	/// Holds the period selection of a display. dlgFiAZeitraum and clsFi_dfZeitAnzKontoblatt read
	/// and write dtVon, dtBis and nKonto, and nAktion picks the title and date column there.
	/// </summary>
	public class fcFi_ZeitAus
	{
		public SalNumber nAktion = 0;
		public SalNumber nReportRefID = 0;
		public SalNumber i_nAuswertungskreis = 0;
		public SalNumber nAufbauID = 1;
		public SalNumber nAusgabeArt = 1;
		public SalNumber nVariante = 0;
		public SalNumber nKonto = 0;
		public SalDateTime dtVon;
		public SalDateTime dtBis;
		/// <summary>
		/// -1 matches no action number used here, so the first Vorgabe call always sets the dates.
		/// </summary>
		SalNumber nVorgabe = -1;

		// the action's default period, once; later calls keep the last selection
		public void Vorgabe(SalNumber nAkt)
		{
			// Repeating the same action keeps the dates the user last confirmed; a different
			// action resets them.
			if (nVorgabe == nAkt)
			{
				return;
			}
			nVorgabe = nAkt;
			DateTime dtHeute = DateTime.Today, dtJahr = new DateTime(dtHeute.Year, 1, 1), dtMonat = new DateTime(dtHeute.Year, dtHeute.Month, 1);
			// With today in March: 404 and 406 give 1 January to today; 405, 407, 428 and 497 give
			// 1 to 31 March; 427 puts both ends on 31 December; 408 puts both on 1 January; any
			// other action gives the whole current year.
			switch ((int)nAkt)
			{
				case 404:
				case 406:
					dtVon = dtJahr;
					dtBis = dtHeute;
					break;
				case 405:
				case 407:
				case 428:
				case 497:
					dtVon = dtMonat;
					dtBis = dtMonat.AddMonths(1).AddDays(-1);
					break;
				case 427:
					dtVon = dtBis = dtJahr.AddYears(1).AddDays(-1);
					break;
				case 496:
					// 496 ends on the last day of the previous month and starts on 1 January of
					// that month's year, so in January it covers the whole previous year.
					dtBis = dtMonat.AddDays(-1);
					dtVon = new DateTime(((DateTime)dtBis).Year, 1, 1);
					break;
				case 408:
					dtVon = dtBis = dtJahr;
					break;
				default:
					dtVon = dtJahr;
					dtBis = dtJahr.AddYears(1).AddDays(-1);
					break;
			}
		}

		/// <summary>
		/// Both ends appear as day.month.year in the display's title.
		/// </summary>
		public string Zeitraum()
		{
			return ((DateTime)dtVon).ToString("dd.MM.yyyy") + " - " + ((DateTime)dtBis).ToString("dd.MM.yyyy");
		}
	}

	/// <summary>
	/// Builds a modal Von/Bis dialog with an optional account row. nZeile counts the rows placed so
	/// far and drives where the rows and buttons go.
	/// </summary>
	public class dlgFiAZeitraum : SalFormWindow
	{
		public DateTimePicker dfVon = new DateTimePicker();
		public DateTimePicker dfBis = new DateTimePicker();
		public TextBox dfKonto = new TextBox();
		public Button pbOK = new Button();
		public Button pbCancel = new Button();
		int nZeile;

		/// <summary>
		/// Returns 1 when the user confirms, after the values are written into zeitAus, and 0 on
		/// cancel with zeitAus unchanged.
		/// </summary>
		public static SalNumber ModalDialog(Control owner, fcFi_ZeitAus zeitAus, bool bKonto, SalString sTitel)
		{
			dlgFiAZeitraum dlg = new dlgFiAZeitraum();
			dlg.Aufbauen(zeitAus, sTitel, bKonto);
			return Ausführen(dlg, owner, zeitAus);
		}

		protected void Aufbauen(fcFi_ZeitAus zeitAus, SalString sTitel, bool bKonto)
		{
			Text = sTitel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			dfVon.Format = dfBis.Format = DateTimePickerFormat.Short;
			dfVon.Value = zeitAus.dtVon;
			dfBis.Value = zeitAus.dtBis;
			Zeile("Von", dfVon);
			Zeile("Bis", dfBis);
			if (bKonto)
			{
				// Account 0 is shown as an empty field, matching the label's empty-means-all rule.
				dfKonto.Text = zeitAus.nKonto != 0 ? zeitAus.nKonto.ToString() : "";
				Zeile("Konto (leer: alle)", dfKonto);
			}
		}

		protected void Zeile(string sText, Control c)
		{
			// Row n puts its label at y 15 + 30n and the control 3 pixels higher; e.g. the third
			// row (n = 2) has the label at 75 and the control at 72. nZeile is raised only after
			// the control is placed.
			Controls.Add(new Label { Text = Basis.Int.NLSTranslate(sText), Location = new Point(12, 15 + nZeile * 30), AutoSize = true });
			c.Location = new Point(150, 12 + nZeile++ * 30);
			c.Width = 200;
			Controls.Add(c);
		}

		protected static SalNumber Ausführen(dlgFiAZeitraum dlg, Control owner, fcFi_ZeitAus zeitAus)
		{
			dlg.pbOK.Name = "pbOK";
			dlg.pbOK.Text = Basis.Int.NLSTranslate("OK");
			dlg.pbOK.DialogResult = DialogResult.OK;
			dlg.pbCancel.Name = "pbCancel";
			dlg.pbCancel.Text = Basis.Int.NLSTranslate("Abbrechen");
			dlg.pbCancel.DialogResult = DialogResult.Cancel;
			// The buttons go below the last row: with three rows they sit at y 110 and the client
			// height is 150.
			dlg.pbOK.Location = new Point(150, 20 + dlg.nZeile * 30);
			dlg.pbCancel.Location = new Point(260, 20 + dlg.nZeile * 30);
			dlg.Controls.Add(dlg.pbOK);
			dlg.Controls.Add(dlg.pbCancel);
			dlg.AcceptButton = dlg.pbOK;
			dlg.CancelButton = dlg.pbCancel;
			dlg.ClientSize = new Size(370, 60 + dlg.nZeile * 30);
			// The values are read inside the using block, before the dialog is disposed.
			using (dlg)
			{
				if (!Modal(dlg, owner))
				{
					return 0;
				}
				dlg.Übernehmen(zeitAus);
				return 1;
			}
		}

		protected virtual void Übernehmen(fcFi_ZeitAus zeitAus)
		{
			// .Date drops any time part, so only the day is kept.
			zeitAus.dtVon = dfVon.Value.Date;
			zeitAus.dtBis = dfBis.Value.Date;
			zeitAus.nKonto = ((SalString)dfKonto.Text).ToNumber();
		}
	}

	/// <summary>
	/// Display field that passes messages on to the window in ihWndAnzeige; ibAnzeige records
	/// whether that window was still open at the last check.
	/// </summary>
	public class clsFi_dfAnzeige : SalDataField
	{
		public SalBoolean ibAnzeige = false;
		public SalWindowHandle ihWndAnzeige = SalWindowHandle.Null;

		protected override void OnWindowActions(WindowActionsEventArgs e)
		{
			switch (e.ActionType)
			{
				// 8198 is answered by sending 16786 to the field itself with the same wParam and
				// lParam, so a derived class's 16786 case does the work.
				case 8198:
					e.Handled = true;
					ibAnzeige = clsFi_dfBericht.Offen(ihWndAnzeige);
					e.Return = SendMessage(16786, Sys.wParam, Sys.lParam);
					return;
				case 16687:
					// PM_Ciao: the open display gets wParam/lParam to refresh itself
					e.Handled = true;
					ibAnzeige = clsFi_dfBericht.Offen(ihWndAnzeige);
					// Returns 0 without sending when the display is closed.
					e.Return = ibAnzeige ? ihWndAnzeige.SendMessage(16687, Sys.wParam, Sys.lParam) : (SalNumber)0;
					return;
			}
			base.OnWindowActions(e);
		}
	}

	/// <summary>
	/// Each field keeps its own fcFi_ZeitAus, so the period and account carry over between calls.
	/// </summary>
	public class clsFi_dfZeitAnzeige : SalDataField
	{
		public fcFi_ZeitAus ZeitAus = new fcFi_ZeitAus();
		public SalWindowHandle hWndAnzeige = SalWindowHandle.Null;

		protected override void OnWindowActions(WindowActionsEventArgs e)
		{
			if (e.ActionType == 8198)
			{
				e.Handled = true;
				e.Return = SendMessage(16786, Sys.wParam, Sys.lParam);
				return;
			}
			base.OnWindowActions(e);
		}
	}

	// account sheets: wParam the action (424..428 sheets, 490/496/497 cash books), lParam an account as string handle; PM_Konto 16702: lParam the account
	public class clsFi_dfZeitAnzKontoblatt : clsFi_dfZeitAnzeige
	{
		protected override void OnWindowActions(WindowActionsEventArgs e)
		{
			switch (e.ActionType)
			{
				// Returns true only when the dialog is confirmed and the display then opens; on
				// cancel the && skips Zeige, so nothing opens.
				case 16786:
					e.Handled = true;
					ZeitAus.nAktion = Sys.wParam;
					ZeitAus.Vorgabe(Sys.wParam);
					if (Sys.lParam != 0)
					{
						// lParam is a string handle here; 0 leaves the previous account.
						ZeitAus.nKonto = SalString.FromHandle(Sys.lParam, false).ToNumber();
					}
					e.Return = (bool)dlgFiAZeitraum.ModalDialog(FindForm(), ZeitAus, true, Basis.Int.NLSTranslate(Titel())) && Zeige();
					return;
				case 16702:
					e.Handled = true;
					// Without an earlier action, the plain account sheet 424 is used with its
					// default period. Otherwise the last action and period stay, and no dialog is
					// shown.
					if (ZeitAus.nAktion == 0)
					{
						ZeitAus.nAktion = 424;
						ZeitAus.Vorgabe(424);
					}
					// Here lParam is the account number itself, not a string handle.
					ZeitAus.nKonto = Sys.lParam;
					e.Return = Zeige();
					return;
			}
			base.OnWindowActions(e);
		}

		bool Kasse => ZeitAus.nAktion == 490 || ZeitAus.nAktion == 496 || ZeitAus.nAktion == 497;

		/// <summary>
		/// The German titles are NLS keys; callers translate them.
		/// </summary>
		string Titel()
		{
			switch ((int)ZeitAus.nAktion)
			{
				case 425: return "Kontenblatt nach Belegdatum";
				case 426: return "Kontenblatt nach Buchungsdatum";
				case 427: return "Kontenblatt 13. Periode";
				case 428: return "Kontenblatt der Periode";
				case 490: return "Kassenbuch";
				case 496: return "Kassenbuch fixiert";
				case 497: return "Kassenbuch offen";
				default: return "Kontenblatt";
			}
		}

		bool Zeige()
		{
			// 426 filters by capture date cast to a date; every other action filters by document
			// date.
			string sDatum = ZeitAus.nAktion == 426 ? "b.d_erfasst::date" : "b.d_beleg";
			// A chosen account wins. Without one, the cash book actions limit the rows to the
			// firm's accounts whose name starts with Kasse in any case; otherwise all accounts are
			// shown.
			string sKonto = ZeitAus.nKonto != 0 ? " AND b.i_kto = " + ZeitAus.nKonto.ToString() :
				Kasse ? " AND b.i_kto IN (SELECT i_konto FROM fibu_konto WHERE i_firm_refid = " + clsFi_dfBericht.Firma + " AND c_name ILIKE 'Kasse%')" : "";
			// Closes the previous display first, so each field has at most one open.
			if (clsFi_dfBericht.Offen(hWndAnzeige))
			{
				hWndAnzeige.DestroyWindow();
			}
			// Saldo is a running sum per account in date and booking-number order, counted only
			// from dtVon; e.g. Soll 100, Haben 30, Soll 50 gives 100, 70, 120. BETWEEN includes
			// both ends.
			hWndAnzeige = clsFi_Tabelle.Oeffne(new clsFi_Tabelle(), FindForm(), this, Basis.Int.NLSTranslate(Titel()) + " " + ZeitAus.Zeitraum(),
				"SELECT b.d_beleg AS \"Datum\", b.c_belegnr AS \"Beleg\", b.i_buchungsnr AS \"Buchungsnr\", b.i_kto AS \"Konto\", b.i_gkto AS \"Gegenkonto\", " +
				"b.c_text AS \"Text\", b.n_soll AS \"Soll\", b.n_haben AS \"Haben\", SUM(b.n_soll - b.n_haben) OVER (PARTITION BY b.i_kto ORDER BY b.d_beleg, b.i_buchungsnr) AS \"Saldo\" FROM " +
				clsFi_dfBericht.Seiten("z.i_firm_refid = " + clsFi_dfBericht.Firma) + " WHERE " + sDatum + " BETWEEN " + Basis.Int.SqlFormatDate(ZeitAus.dtVon) + " AND " +
				Basis.Int.SqlFormatDate(ZeitAus.dtBis) + sKonto + " ORDER BY b.i_kto, b.d_beleg, b.i_buchungsnr");
			// False when the table window did not open.
			return clsFi_dfBericht.Offen(hWndAnzeige);
		}
	}
}
