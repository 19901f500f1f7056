// Period windows (F10 / toolbar Zeitraum): the user enters a period and it goes to the caller as 16786 with wParam = kind
// (1 Zeitraum, 2 Steuer, 3 variable Perioden, 4 Periode, 5 Datum, 8 OSS) and lParam = the string handle of "von~bis".
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Windows;

namespace Pelsaria.ProFI.General
{
	/// <summary>
	/// The base of the period windows. For each kind, the open window is kept in an App.Statics
	/// slot and mirrored in the gbFi_*Zeige flags.
	/// </summary>
	public class clsFi_Zeitraum : SalFormWindow
	{
		public SalWindowHandle hWndAufrufer = SalWindowHandle.Null;
		public SalNumber nArt = 0;
		public TextBox dfVon = new TextBox { Name = "dfVon", Location = new Point(150, 12) };
		public TextBox dfBis = new TextBox { Name = "dfBis", Location = new Point(150, 40) };
		/// <summary>
		/// This is true when the start value is a DateTime. It chooses both the display format and
		/// the validation.
		/// </summary>
		private bool bDatum;

		/// <summary>
		/// Both properties read the current date on every access.
		/// </summary>
		protected static int nJahr { get { return DateTime.Today.Year; } }
		protected static int nMonat { get { return DateTime.Today.Month; } }

		protected clsFi_Zeitraum(SalNumber pnArt, string sTitel, string sVon, string sBis, object oVon, object oBis)
		{
			nArt = pnArt;
			bDatum = oVon is DateTime;
			Text = Basis.Int.NLSTranslate(sTitel);
			// DateTime values are shown as dd.MM.yyyy; any other value by its ToString.
			dfVon.Text = bDatum ? ((DateTime)oVon).ToString("dd.MM.yyyy") : oVon.ToString();
			dfBis.Text = bDatum ? ((DateTime)oBis).ToString("dd.MM.yyyy") : oBis.ToString();
			Button pbOK = new Button { Name = "pbOK", Text = Basis.Int.NLSTranslate("OK"), Location = new Point(70, 74) };
			Button pbCancel = new Button { Name = "pbCancel", Text = Basis.Int.NLSTranslate("Abbrechen"), Location = new Point(155, 74) };
			pbOK.Click += (s, e) => Uebernehmen();
			pbCancel.Click += (s, e) => DestroyWindow();
			Controls.AddRange(new Control[] { new Label { Text = Basis.Int.NLSTranslate(sVon), Location = new Point(10, 15), AutoSize = true }, dfVon,
				new Label { Text = Basis.Int.NLSTranslate(sBis), Location = new Point(10, 43), AutoSize = true }, dfBis, pbOK, pbCancel });
			AcceptButton = pbOK;
			ClientSize = new Size(260, 108);
		}

		private bool Gueltig(string s)
		{
			DateTime dt;
			// Date kinds need exactly two-digit day and month and a four-digit year with dots. The
			// other kinds need a valid number.
			return bDatum ? DateTime.TryParseExact(s, "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt) : ((SalString)s).IsValidNumber();
		}

		private void Uebernehmen()
		{
			// After invalid input the window beeps and stays open.
			if (!Gueltig(dfVon.Text) || !Gueltig(dfBis.Text))
			{
				Int.FiBeep(Basis.Int.NLSTranslate("Bitte geben Sie einen gültigen Zeitraum ein."));
				return;
			}
			// Without a caller, the window closes without sending anything.
			if ((bool)hWndAufrufer)
			{
				// For example, wndSteuer with Voranmeldungszeitraum 3 sends nArt 2 with
				// "<Jahr>~3".
				hWndAufrufer.SendMessage(16786, nArt, ((SalString)(dfVon.Text + "~" + dfBis.Text)).ToHandle());
			}
			DestroyWindow();
		}

		/// <summary>
		/// Returns a reference to the slot, so assigning to the result writes App.Statics. Kind 1
		/// and any unlisted kind use wndZeitraum.
		/// </summary>
		private static ref SalWindowHandle Instanz(SalNumber pnArt)
		{
			switch ((int)pnArt)
			{
				case 2: return ref App.Statics.wndSteuer;
				case 3: return ref App.Statics.wndVariabelPer;
				case 4: return ref App.Statics.wndPerPeriode;
				case 5: return ref App.Statics.wndADatDatumPer;
				case 8: return ref App.Statics.wndOSS;
				default: return ref App.Statics.wndZeitraum;
			}
		}

		private static void Merke()
		{
			Var.Statics.gbFi_ZeitraumZeige = (bool)App.Statics.wndZeitraum;
			// The tax flag is set while either the tax window or the OSS window is open.
			Var.Statics.gbFi_SteuerZeige = (bool)App.Statics.wndSteuer || (bool)App.Statics.wndOSS;
			Var.Statics.gbFi_VariabelPerZeige = (bool)App.Statics.wndVariabelPer;
			Var.Statics.gbFi_PerPeriodeZeige = (bool)App.Statics.wndPerPeriode;
			Var.Statics.gbFi_PerDatumZeige = (bool)App.Statics.wndADatDatumPer;
		}

		protected static T Erzeuge<T>(T wnd, Control owner, SalWindowHandle phWndAufrufer) where T : clsFi_Zeitraum
		{
			wnd.hWndAufrufer = phWndAufrufer;
			// The window is shown first and then takes its slot, replacing any earlier handle of
			// the same kind.
			Zeige(wnd, owner);
			Instanz(wnd.nArt) = wnd;
			Merke();
			return wnd;
		}

		protected override void Dispose(bool disposing)
		{
			// The slot is cleared only while it still holds this window, so disposing an older
			// window of the same kind keeps the newer one registered.
			if (Instanz(nArt) == (SalWindowHandle)this)
			{
				Instanz(nArt) = SalWindowHandle.Null;
				Merke();
			}
			base.Dispose(disposing);
		}
	}

	public class wndZeitraum : clsFi_Zeitraum
	{
		/// <summary>
		/// Defaults to the first and last day of the current year.
		/// </summary>
		wndZeitraum() : base(1, "Zeitraum", "Datum von", "Datum bis", new DateTime(nJahr, 1, 1), new DateTime(nJahr, 12, 31)) {}
		public static wndZeitraum CreateWindow(Control owner, SalWindowHandle hWndAufrufer) { return Erzeuge(new wndZeitraum(), owner, hWndAufrufer); }
	}

	public class wndSteuer : clsFi_Zeitraum
	{
		wndSteuer() : base(2, "Steuerzeitraum", "Jahr", "Voranmeldungszeitraum", nJahr, nMonat) {}
		public static wndSteuer CreateWindow(Control owner, SalWindowHandle hWndAufrufer) { return Erzeuge(new wndSteuer(), owner, hWndAufrufer); }
	}

	public class wndVariabelPer : clsFi_Zeitraum
	{
		/// <summary>
		/// Defaults to period 1 up to the current month.
		/// </summary>
		wndVariabelPer() : base(3, "Variable Perioden", "Periode von", "Periode bis", 1, nMonat) {}
		public static wndVariabelPer CreateWindow(Control owner, SalWindowHandle hWndAufrufer) { return Erzeuge(new wndVariabelPer(), owner, hWndAufrufer); }
	}

	public class wndPerPeriode : clsFi_Zeitraum
	{
		wndPerPeriode() : base(4, "Periode", "Jahr", "Periode", nJahr, nMonat) {}
		public static wndPerPeriode CreateWindow(Control owner, SalWindowHandle hWndAufrufer) { return Erzeuge(new wndPerPeriode(), owner, hWndAufrufer); }
	}

	public class wndADatDatumPer : clsFi_Zeitraum
	{
		wndADatDatumPer() : base(5, "Auswertungsdatum", "Auswertungsdatum", "Buchungen per", DateTime.Today, DateTime.Today) {}
		public static wndADatDatumPer CreateWindow(Control owner, SalWindowHandle hWndAufrufer) { return Erzeuge(new wndADatDatumPer(), owner, hWndAufrufer); }
	}

	public class wndOSS : clsFi_Zeitraum
	{
		/// <summary>
		/// The quarter uses integer division. For example, month 5 gives 7 / 3 = 2, and month 12
		/// gives 14 / 3 = 4.
		/// </summary>
		wndOSS() : base(8, "OSS-Zeitraum", "Jahr", "Quartal", nJahr, (nMonat + 2) / 3) {}
		public static wndOSS CreateWindow(Control owner, SalWindowHandle hWndAufrufer) { return Erzeuge(new wndOSS(), owner, hWndAufrufer); }
	}
}
