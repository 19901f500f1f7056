// The Fibu action registry behind General.Var.Statics.gFibuListWindow: action -> caption, window kind, table.
using System.Collections.Generic;
using Pelsaria.PPJ.Runtime;
using Pelsaria.ProFI.Basis;
using K = Pelsaria.ProFI.General.ProFIConstants;

namespace Pelsaria.ProFI.General
{
	public class fcFi_ListWindow : fcGlobal_ListWindow
	{
		// nArt 0: mdiMain handles the action itself (the registry only gives its caption); 1: the registry opens its window
		private class Aktion
		{
			/// <summary>
			/// The caption as registered; GetTitel translates it through NLSTranslate before a
			/// window shows it.
			/// </summary>
			public string sTitel;
			public int nArt;
			/// <summary>
			/// The statement handed to frmFiAktion. Entries registered with H may still carry one
			/// (437, 438), which OpenEinmalKartei uses even though IsAktion says false for them.
			/// </summary>
			public string sSql;
		}

		/// <summary>
		/// Static, so every instance shares one registry. The static constructor fills it once,
		/// before the class is first used, and nothing else adds entries.
		/// </summary>
		private static readonly Dictionary<int, Aktion> Aktionen = new Dictionary<int, Aktion>();

		private const string STAPEL = "SELECT s.i_refid AS \"Nr.\", a.c_name AS \"Stapel\", s.d_beleg AS \"Datum\", s.c_urbelegid AS \"Beleg\", s.i_konto AS \"Konto\", "
			+ "s.i_gegenkonto AS \"Gegenkonto\", s.n_betrag AS \"Betrag\", s.c_text AS \"Text\" FROM fibu_stapel s "
			+ "LEFT JOIN fibu_stapelart a ON a.i_stapel_refid = s.i_stapel_refid WHERE s.i_firm_refid = @F";
		/// <summary>
		/// Ends with ORDER BY, so nothing can be appended to it.
		/// </summary>
		private const string STAPELARTEN = "SELECT i_stapel_refid AS \"Nr.\", c_name AS \"Stapel\", c_belegnr AS \"Belegnummer\", d_letzte_kalk AS \"letzte Berechnung\", "
			+ "c_gesperrt AS \"gesperrt von\" FROM fibu_stapelart WHERE i_firm_refid = @F ORDER BY 1";
		private const string FIRMA = "SELECT i_firm_refid AS \"Mandant\", c_name AS \"Name\", si_land AS \"Land\", c_kontenrahmen AS \"Kontenrahmen\", "
			+ "d_bebuchbar_bis AS \"bebuchbar bis\" FROM fibu_firma WHERE i_firm_refid = @F";
		/// <summary>
		/// A parenthesised subquery meant to follow IN, as in the payment search: bookings whose
		/// account or counter account is one of the firm's bank accounts.
		/// </summary>
		private const string BANKKONTEN = "(SELECT i_konto FROM fibu_bankverbindung WHERE i_firm_refid = @F)";
		/// <summary>
		/// Ends with "c_kontoart = ", so a quoted kind literal must follow, for example 'KE' for
		/// creditors or 'DE' for debtors.
		/// </summary>
		private const string EINMAL = "SELECT i_refid AS \"Nr.\", c_name AS \"Name\", c_strasse AS \"Straße\", c_plz AS \"PLZ\", c_ort AS \"Ort\" "
			+ "FROM fibu_einmalkonto WHERE i_firm_refid = @F AND c_kontoart = ";

		/// <summary>
		/// Registration order matters only where two calls use the same number, because F and H
		/// assign through the indexer and the later entry wins. The values of the K constants
		/// decide whether that happens.
		/// </summary>
		static fcFi_ListWindow()
		{
			// The booking lines sorted by their first column, largest first. Actions 416, 422, 441
			// (dialog booking), opening bookings and the document checker share this one
			// statement.
			string sBelege = frmFBeleg.BELEGZEILEN + " ORDER BY 1 DESC";
			F(34, "Landspezifische Einstellungen", FIRMA);
			// Balance per account: a booking line counts plus for the account named in i_konto and
			// minus for the one in i_gegenkonto. Example: 100 booked from 1000 against 1200 gives
			// 1000 +100 and 1200 −100. Because of the LEFT JOIN, an account without bookings still
			// gets a row; its balance is NULL, since the CASE yields NULL there and sum ignores
			// it.
			F(414, "Kontenauskunft", "SELECT k.i_konto AS \"Konto\", k.c_name AS \"Name\", k.c_kontoart AS \"Art\", "
				+ "sum(CASE WHEN b.i_konto = k.i_konto THEN b.n_betrag ELSE -b.n_betrag END) AS \"Saldo\" FROM fibu_konto k LEFT JOIN fibu_belegzeile b "
				+ "ON b.i_firm_refid = k.i_firm_refid AND k.i_konto IN (b.i_konto, b.i_gegenkonto) WHERE k.i_firm_refid = @F GROUP BY 1, 2, 3 ORDER BY 1");
			F(416, "Buchungsauskunft", sBelege);
			// Registered with the plain booking list. OeffneFenster replaces it with a booking
			// window when lParam carries a three-part search string.
			F(422, "Buchung suchen", sBelege);
			// Registered with H, so IsAktion is false, yet the statement is kept for
			// OpenEinmalKartei.
			H(437, "Einmalkreditoren", EINMAL + "'KE' ORDER BY 1");
			H(438, "Einmaldebitoren", EINMAL + "'DE' ORDER BY 1");
			// No statement here: OpenBankSuche builds one at call time and calls Zeige directly,
			// which does not look at nArt.
			H(434, "Banksuche");
			H(435, "Postleitzahlsuche");
			// Appends " AND ...", which relies on BELEGZEILEN ending inside its WHERE condition.
			F(446, "Zahlungssuche", frmFBeleg.BELEGZEILEN + " AND (i_konto IN " + BANKKONTEN + " OR i_gegenkonto IN " + BANKKONTEN + ") ORDER BY 1 DESC");
			F(466, "Stapelarten", STAPELARTEN);
			F(468, "Neues Geschäftsjahr eröffnen", FIRMA);
			// Deliberately without ORDER BY. OeffneFenster appends the due-date and batch filters
			// and then "ORDER BY s.d_beleg"; an ORDER BY here would put those filters after it.
			F(495, "Fällige Stapelbuchungen", STAPEL);
			// An empty statement: the window opens with caption and parameters only.
			F(488, "Warenkreditversicherung: alle Bereiche", "");
			F(489, "Warenkreditversicherung: Stammdaten der Gruppen", "");
			H(12, "Hilfe");
			H(13, "Datenstruktur");
			H(14, "Release-Informationen");
			H(26, "Anlagenbuchhaltung");
			H(30, "Kostenrechnung");
			H(31, "Offene Posten");
			H(33, "Beenden");
			H(39, "Zusatzmodul");
			H(423, "T-Konto");
			H(484, "Kurse");
			H(808, "Wirtschaftsstatistik");
			string[] saProtokolle = { "Kontenstamm: Sachkonten", "Kontenstamm: Kunden", "Kontenstamm: Lieferanten", "Kontenstamm: Personenkonten",
				"Bankverbindungen: eigene", "Bankverbindungen: Kunden", "Bankverbindungen: Lieferanten", "Bankverbindungen: alle",
				"Buchungen: Fibu-Buchungstext", "Buchungen: Kore-Buchungstext", "Buchungen: Fibu-Stapel", "Aufbauten Fibu: Bilanz Aktivseite",
				"Aufbauten Fibu: Bilanz Passivseite", "Aufbauten Fibu: Gewinn- und Verlustrechnung", "Aufbauten Chefinfo: Berichtsbenennung",
				"Aufbauten Chefinfo: Aufbau", "Aufbauten KORE: Berichtsbenennung", "Aufbauten KORE: Zuordnung Kostenarten", "Benutzerrechte",
				"Benutzeranmeldungen" };
			// The 20 protocol titles become actions 820 to 839 in array order. Inserting or
			// reordering a title shifts the numbers of all titles after it.
			for (int i = 0; i < saProtokolle.Length; i++)
				H(820 + i, saProtokolle[i]);

			F(K.AQ_APPID_DIALOG_BUCHEN, "Dialogbuchen", sBelege);
			F(K.AQ_APPID_STAPEL_BUCHEN, "Stapelbuchen", STAPEL + " ORDER BY 1");
			// Keeps only batch lines where 1000 is the account or the counter account.
			F(K.AQ_APPID_STAPEL_KASSENBUCHEN, "Kassenbuchungen", STAPEL + " AND 1000 IN (s.i_konto, s.i_gegenkonto) ORDER BY 1");
			F(K.AQ_APPID_EROEFFNUNGSBUCHUNGEN, "Eröffnungsbuchungen", sBelege);
			H(K.AQ_APPID_SACHKONTENOP_BEARB, "Sachkonten-OPs bearbeiten");
			F(K.AQ_APPID_ABSTIMMUNGSKZ_BEARB, "Abstimmungskennzeichen bearbeiten", "");
			F(K.AQ_APPID_STAPELVERWALTUNG, "Stapel verwalten", STAPELARTEN);
			H(K.AQ_APPID_BUCHEN_BUCHUNGSJOURNAL, "Buchungsjournal");
			H(K.AQ_APPID_MONATSABSCHLUSS, "Monatsabschluss");
			F(K.AQ_APPID_MONATSABSCHLUSS_BUCHEN, "Monatsabschluss durchführen", FIRMA);
			F(K.AQ_APPID_MONATSABSCHLUSS_ZURUECK, "Monatsabschluss zurücksetzen", FIRMA);
			F(K.AQ_APPID_JAHRESARBEITEN, "Jahresarbeiten", FIRMA);
			H(K.AQ_APPID_XBRL_GENERATOR, "Übergabe E-Bilanz");
			H(K.AQ_APPID_RECINPORT, "Flexibler Import");
			F(K.AQ_APPID_UKA_GENERATOR, "Freie Abfragen", "");
			// KONTEN must end in a comparison that takes a quoted kind, as EINMAL does.
			F(K.AQ_APPID_DEBITOR, "Debitoren", frmKonten.KONTEN + "'DE' ORDER BY 1");
			H(K.AQ_APPID_KREDITOR, "Kreditoren");
			H(K.AQ_APPID_SACHKONTO, "Sachkonten");
			F(K.AQ_APPID_VERBAND, "Verbände", "");
			F(K.AQ_APPID_FREMDEBANK_VALIDIEREN, "Fremde Bank validieren", "SELECT c_land AS \"Land\", c_blz AS \"Bankleitzahl\", c_bic AS \"BIC\", c_name AS \"Bank\" FROM fibu_bank ORDER BY 1, 2");
			F(K.AQ_APPID_STAMMDATEN_EDITMASSEN, "Sammeländerungen", frmKonten.KONTEN + "c_kontoart ORDER BY 1");
			H(K.AQ_LOESCHENSTAMMDATEN, "Konten löschen");
			F(K.AQ_APPID_LOESCN_SACHKONTEN, "Sachkonten löschen", frmKonten.KONTEN + "'KO' ORDER BY 1");
			F(K.AQ_APPID_LOESCN_DEBITOREN, "Debitoren löschen", frmKonten.KONTEN + "'DE' ORDER BY 1");
			F(K.AQ_APPID_LOESCN_KREDITOREN, "Kreditoren löschen", frmKonten.KONTEN + "'KE' ORDER BY 1");
			H(K.AQ_APPID_REUMPRUEFUNG, "Reorganisation der Sachkonten");
			F(K.AQ_APPID_UST_JAHRESKENNZIFFERN, "USt-Jahreskennziffern", fcFi_UstJ.JAHRESZAHLEN);
			H(K.AQ_APPID_KONTENBLATT, "Kontenblatt");
			H(K.AQ_APPID_KONTENPLAN, "Kontenplan");
			H(K.AQ_APPID_FIBUSUMSALDOLISTE, "Summen- und Saldenliste");
			H(K.AQ_APPID_HABUE, "Hauptabschlussübersicht");
			H(K.AQ_APPID_FIBUSUMSALLISTE, "Verkehrszahlen");
			H(K.AQ_ZEITRAUM, "Zeitraum eingeben");
			H(K.AQ_APPID_ZEITRAUM_BELEG, "Belegdatum");
			H(K.AQ_APPID_ZEITRAUM_BUCHUNG, "Buchungsdatum");
			H(K.AQ_APPID_ZEITRAUM_PERIODE, "Periode");
			H(K.AQ_APPID_ZEITRAUM_PERIODE13, "13. Periode");
			H(K.AQ_KASSENBUCH, "Kassenbuch");
			H(K.AQ_APPID_KASSENBUCH_FIXIERT, "Fixierte Kassenbücher");
			H(K.AQ_APPID_KASSENBUCH_OFFEN, "Kassenbücher zum manuellen Fortschreiben");
			H(K.AQ_APPID_KASSENBUCHKASSE, "Bar-Kassenbuch");
			H(K.AQ_APPID_STKLASSEN, "Steuerklassen");
			H(K.AQ_APPID_STARTEN, "Steuerarten");
			H(K.AQ_APPID_STSAETZE, "Steuersätze");
			F(K.AQ_APPID_SACHKONTENSTAMM_NR, "Nummernkreise", "");
			F(K.AQ_APPID_VORFALLANZAHLUNG, "Anzahlungsvorfälle", "");
			F(K.AQ_APPID_ZATZ, "Belegzusätze", "SELECT si_index AS \"Nr.\", c_name AS \"Zusatz\", si_flags AS \"Kennzeichen\" FROM fibu_freiwert WHERE i_firm_refid = @F ORDER BY 1");
			F(K.AQ_APPID_KASSENBUCHUNGSSCHABLONEN, "Kassenbuchungsschablonen", "");
			H(K.AQ_APPID_TEXT, "Buchungstexte");
			F(K.AQ_APPID_KATEGORIE, "Kategorien", "");
			F(K.AQ_APPID_KONTOGRUPPEN, "Kontogruppen", "");
			F(K.AQ_APPID_SPRACHEN, "Sprachen", "");
			F(K.AQ_APPID_ZESSIONSTEXT, "Zessionstexte", "");
			H(K.AQ_APPID_EIGENE_BANKVERBINDUNGEN, "Bankverbindungen");
			H(K.AQ_APPID_ZAHLUNGSZIEL, "Zahlungsziele");
			H(K.AQ_APPID_WAEHRUNGEN, "Währungen");
			F(K.AQ_APPID_ABSTIMMUNGSKZ_STAMM, "Abstimmungskennzeichen", "");
			H(K.AQ_WARENKREDITVERSICHERUNG, "Warenkreditversicherung");
			H(K.AQ_BUCHUNGSKREISEEINRICHTEN, "Buchungskreise einrichten");
			F(K.AQ_APPID_BUCHUNGSKREISE, "Buchungskreise", "");
			F(K.AQ_APPID_AUSWERTUNGSKREISE, "Auswertungskreise", "");
			F(K.AQ_APPID_JOINING_BKREIS_AKREIS, "Auswertungskreise zuordnen", "");
			H(K.AQ_AUSWERTUNGENEINRICHTEN, "Auswertungen einrichten");
			F(K.AQ_APPID_MYREPORTS, "Eigene Auswertungen", "SELECT i_report_refid AS \"Nr.\", c_name AS \"Auswertung\", i_aktion AS \"Aktion\" FROM fibu_bendefreport WHERE i_firm_refid = @F ORDER BY 1");
			F(K.AQ_APPID_SAMMELAUSWERTUNGEN, "Sammelauswertungen", "");
			H(K.AQ_APPID_AUFBAUGUV, "Aufbau GuV");
			F(K.AQ_APPID_GITTERSETUP, "Aufbau Anlagengitter", "");
			H(K.AQ_APPID_AUFBAUAKTIV, "Aufbau Aktiva");
			H(K.AQ_APPID_AUFBAUPASSIV, "Aufbau Passiva");
			H(K.AQ_APPID_GUV_PERIODE, "Aktuelle GuV");
			H(K.AQ_APPID_PERIODEN_GUV, "Perioden-GuV");
			H(K.AQ_APPID_BILANZ_PERIODE, "Aktuelle Bilanz");
			H(K.AQ_APPID_PERIODEN_BILANZ, "Perioden-Bilanz");
			H(K.AQ_APPID_EB, "Eröffnungsbilanz");
			H(K.AQ_UEBERSICHT, "Übersicht");
			H(K.AQ_APPID_XFIBU_HABUE, "Hauptabschlussübersicht");
			H(K.AQ_APPID_LIQU_UEBERSICHT, "Liquiditätsübersicht");
			H(K.AQ_APPID_BUCHUNGSJOURNAL, "Buchungsjournal");
			H(K.AQ_APPID_ZAHLUNGSEINGANGSJOURNAL, "Zahlungseingangsjournal");
			H(K.AQ_APPID_USTIDLISTE, "USt-ID-Prüfungsliste");
			H(K.AQ_APPID_LISTEZAHLUNGSVERKEHR, "Liste Zahlungsverkehr");
			H(K.AQ_APPID_ANZAHLUNGSABSTIMMUNG, "Anzahlungsrechnungen");
			F(K.AQ_APPID_ABSTIMMUNGSKZ_AUSWERTUNG, "Abstimmungskennzeichen", "");
			H(K.AQ_SACHKONTENMITOPS, "Sachkonten/OPs");
			H(K.AQ_APPID_AKTSACHOPS, "Aktuelle Sachkonten/OPs");
			H(K.AQ_APPID_STSACHOPS, "Stichtags-Sachkonten/OPs");
			H(K.AQ_UMSATZSTEUER, "Umsatzsteuer");
			H(K.AQ_APPID_UST_JAHREKLAERUNG, "USt-Jahreserklärung");
			H(K.AQ_APPID_UST_VORANMELDUNG, "USt-Voranmeldung");
			H(K.AQ_APPID_UST_VERPROBUNG, "USt-Verprobung für Steuerberater");
			H(K.AQ_APPID_UST_DAUERFRIST, "USt-Dauerfristverlängerung");
			F(K.AQ_APPID_MINI_ONE_STOP_SHOP, "Mini-One-Stop-Shop", "");
			H(K.AQ_ZUSAMMENFASSENDE_MELDUNG, "Zusammenfassende Meldung");
			H(K.AQ_APPID_ZUSAMM_MELDUNG, "Zusammenfassende Meldung");
			H(K.AQ_APPID_ZUSAMM_MELD_VERPR, "Verprobung");
			F(K.AQ_APPID_KAMMERUMLAGE, "Kammerumlage", "");
			F(K.AQ_APPID_CUBE, "Business-Cockpit", "");
			H(K.AQ_AUSWERTUNGENARUBABI, "Auswertungen Aruba BI");
			F(K.AQ_APPID_ARBAHOMEPORTAL, "Aruba-BI-Dashboard", "");
			F(K.AQ_APPID_ARBABI, "Aruba-BI-Portal", "");
			H(K.AQ_AUFBAUTEN_FIBU, "Aufbauten Fibu");
			H(K.AQ_AUFBAUTEN_CHEFINFO, "Aufbauten Chefinfo");
			H(K.AQ_AUFBAUTEN_KORE, "Aufbauten KORE");
			H(K.AQ_APPID_DLGCONFIG, "Dialog-Konfigurator");
			F(K.AQ_APPID_STANDARDKONTO, "Standardkontenplan", frmKonten.KONTEN + "'KO' ORDER BY 1");
			F(K.AQ_APPID_WINSCPSETTINGS, "SSH-Verbindungen", "");
			F(K.AQ_APPID_MINI_DMS_BELEGCHECK, "Belegprüfer", sBelege);
			H(K.AQ_APPID_ABGRENZUNG, "Abgrenzungen");
		}

		/// <summary>
		/// nArt 1: IsAktion reports the action and OeffneFenster opens its window. Assigning
		/// through the indexer replaces an earlier entry with the same number instead of throwing.
		/// </summary>
		private static void F(int n, string sTitel, string sSql)
		{
			Aktionen[n] = new Aktion { sTitel = sTitel, nArt = 1, sSql = sSql };
		}

		/// <summary>
		/// nArt 0: only the caption is used through GetTitel. The statement defaults to empty.
		/// </summary>
		private static void H(int n, string sTitel, string sSql = "")
		{
			Aktionen[n] = new Aktion { sTitel = sTitel, nArt = 0, sSql = sSql };
		}

		public override bool IsAktion(SalNumber nAktion)
		{
			// Examples: 416 (F) gives true, 33 (H) gives false, and an unregistered number gives
			// false.
			return Aktionen.TryGetValue(nAktion, out Aktion a) && a.nArt == 1;
		}

		public override SalString GetTitel(SalNumber nAktion)
		{
			// A registered action gets its translated caption. Any other number falls back to the
			// base class.
			return Aktionen.TryGetValue(nAktion, out Aktion a) ? Basis.Int.NLSTranslate(a.sTitel) : base.GetTitel(nAktion);
		}

		protected override SalWindowHandle OeffneFenster(SalNumber nAktion, SalWindowHandle hWndOwner, SalNumber lParam)
		{
			SalArray<SalString> saPara = new SalArray<SalString>();
			SalWindowHandle hWndAufrufer = hWndOwner;
			SalString sPara = Basis.Int.SqlFormatNumber(lParam, 0);
			string sSql = Aktionen[nAktion].sSql;
			// search field: "<window>~<4 document number | 5 booking number | 16 * free value>~<text>"
			if (nAktion == 422 && lParam != 0 && SalString.FromHandle(lParam, false).Tokenize("", "~", saPara) == 3)
			{
				// Taken only when the string behind lParam splits into exactly three parts;
				// otherwise 422 falls through to the plain list. Example: "5678~4~R-17" makes
				// window 5678 the caller, 4 the kind and "R-17" the text. The window opened is
				// frmFBeleg, not frmFiAktion, and it is recorded like the others.
				if (!Frei(nAktion, hWndOwner, saPara[0].ToNumber().ToWindowHandle()))
					return SalWindowHandle.Null;
				return Window[nAktion].hWndFenster = frmFBeleg.CreateWindow(hWndOwner, saPara[1].ToNumber(), saPara[2]);
			}
			// Both Aruba actions open a dashboard at the URL from the global Aruba setting, with
			// the owner also recorded as caller.
			if (nAktion == K.AQ_APPID_ARBAHOMEPORTAL || nAktion == K.AQ_APPID_ARBABI)
			{
				if (!Frei(nAktion, hWndOwner, hWndOwner))
					return SalWindowHandle.Null;
				return Window[nAktion].hWndFenster = frmArubaDashboard.CreateWindow(hWndOwner, Var.Statics.GlobalArubaEinstellung.GetUrlForModul());
			}
			// For the batch kinds the caller window arrives as lParam itself. sPara still holds
			// the same number as text.
			if (nAktion == 466)
				hWndAufrufer = lParam.ToWindowHandle();
			// Example: "5678~1~3" gives caller 5678 and STAPEL + " AND s.d_beleg <= current_date
			// AND s.i_stapel_refid = 3 ORDER BY s.d_beleg". "5678~0~0" adds only the ORDER BY. In
			// this case sPara is the raw string rather than the number.
			if (nAktion == 495)
			{
				// lParam from SetStapelsuchePara: "<window>~<1: due only>~<batch, 0: all>"
				sPara = SalString.FromHandle(lParam, false);
				sPara.Tokenize("", "~", saPara);
				hWndAufrufer = saPara[0].ToNumber().ToWindowHandle();
				sSql = sSql + (saPara[1] == "1" ? " AND s.d_beleg <= current_date" : "")
					+ (saPara[2].ToNumber() != 0 ? " AND s.i_stapel_refid = " + (string)Basis.Int.SqlFormatNumber(saPara[2].ToNumber(), 0) : "") + " ORDER BY s.d_beleg";
			}
			// sSql is the registered statement unless the 495 branch extended it.
			return Zeige(nAktion, hWndOwner, hWndAufrufer, sSql, sPara);
		}

		/// <summary>
		/// Uses the registered statement of nAktion, for example 437 or 438. The parameter text is
		/// "konto;modus" with whole numbers; the defaults give "0;0", and account 70001 in mode 2
		/// gives "70001;2".
		/// </summary>
		public bool OpenEinmalKartei(SalNumber nAktion, SalWindowHandle hWndOwner, SalWindowHandle hWndAufrufer, SalNumber nKonto = default(SalNumber), SalNumber nModus = default(SalNumber))
		{
			return (bool)Zeige(nAktion, hWndOwner, hWndAufrufer, Aktionen[nAktion].sSql, (string)Basis.Int.SqlFormatNumber(nKonto, 0) + ";" + (string)Basis.Int.SqlFormatNumber(nModus, 0));
		}

		/// <summary>
		/// 434 is registered without a statement, so this builds its own: an exact country match
		/// and the name matched case-insensitively by prefix. The "%" is placed inside the quoted
		/// text, so "Spar" finds every bank name that begins with Spar. The parameter text is
		/// "land;suche".
		/// </summary>
		public bool OpenBankSuche(SalWindowHandle hWndOwner, SalWindowHandle hWndAufrufer, SalNumber nModus, SalString sLand, SalString sSuche)
		{
			return (bool)Zeige(434, hWndOwner, hWndAufrufer, "SELECT c_blz AS \"Bankleitzahl\", c_bic AS \"BIC\", c_name AS \"Bank\", c_ort AS \"Ort\" FROM fibu_bank WHERE c_land = "
				+ clsFi_Tabelle.SqlText(sLand) + " AND c_name ILIKE " + clsFi_Tabelle.SqlText((string)sSuche + "%") + " ORDER BY 1", (string)sLand + ";" + (string)sSuche);
		}

		/// <summary>
		/// As OpenBankSuche, but the postcode prefix is compared with LIKE, which is
		/// case-sensitive.
		/// </summary>
		public bool OpenPLZSuche(SalWindowHandle hWndOwner, SalWindowHandle hWndAufrufer, SalNumber nModus, SalString sLand, SalString sSuche)
		{
			return (bool)Zeige(435, hWndOwner, hWndAufrufer, "SELECT c_plz AS \"PLZ\", c_ort AS \"Ort\" FROM fibu_plz WHERE c_land = "
				+ clsFi_Tabelle.SqlText(sLand) + " AND c_plz LIKE " + clsFi_Tabelle.SqlText((string)sSuche + "%") + " ORDER BY 1", (string)sLand + ";" + (string)sSuche);
		}

		// parameters of the batch search (action 495) as a string handle for lParam
		public SalNumber SetStapelsuchePara(SalWindowHandle hWnd, SalNumber nNurFällige, SalNumber nStapel)
		{
			// Builds "window~flag~batch" with whole numbers, for example "5678~1~0", and returns
			// it as a string handle. The 495 branch of OeffneFenster reads it back with FromHandle
			// and expects exactly this order.
			return ((SalString)((string)Basis.Int.SqlFormatNumber(Sal.WindowHandleToNumber(hWnd), 0) + "~" + (string)Basis.Int.SqlFormatNumber(nNurFällige, 0)
				+ "~" + (string)Basis.Int.SqlFormatNumber(nStapel, 0))).ToHandle();
		}

		// only with the right; an open window of the action is replaced
		private bool Frei(SalNumber nAktion, SalWindowHandle hWndOwner, SalWindowHandle hWndAufrufer)
		{
			// Recht comes from the base class. Without the right nothing is destroyed or recorded,
			// and callers return SalWindowHandle.Null.
			if (!Recht(nAktion))
				return false;
			// The old window goes first, so the owner and caller set below belong to the window
			// about to be created.
			if (Window[nAktion].IsOpen())
				Window[nAktion].Destroy();
			Window[nAktion].hWndOwner = hWndOwner;
			Window[nAktion].hWndAufrufer = hWndAufrufer;
			return true;
		}

		private SalWindowHandle Zeige(SalNumber nAktion, SalWindowHandle hWndOwner, SalWindowHandle hWndAufrufer, string sSql, SalString sParameter)
		{
			// Zeige does not look at nArt, so OpenBankSuche, OpenPLZSuche and OpenEinmalKartei can
			// open H-registered actions through it.
			if (!Frei(nAktion, hWndOwner, hWndAufrufer))
				return SalWindowHandle.Null;
			// The title is taken from GetTitel, so it is already translated. The new window is
			// stored as the action's window and returned.
			return Window[nAktion].hWndFenster = frmFiAktion.CreateWindow(hWndOwner, hWndAufrufer, nAktion, GetTitel(nAktion), sSql, sParameter);
		}
	}
}
