// Action numbers of the ribbon items: an action with a case in mdiMain_OnPM_Populate has that case's number,
// the others (600..) are actions of the registry gFibuListWindow, the split-button heads (900..) give captions only.
namespace Pelsaria.ProFI.General
{
	/// <summary>
	/// Action numbers travel as wParam of the main window's messages and as ClickEventData.Aktion;
	/// several of them also pick the periods and titles of the period displays.
	/// </summary>
	public static class ProFIConstants
	{
		/// <summary>
		/// Same value as the message SprunglisteOeffnen sends to the main window with the action as
		/// wParam; it is a message number, not an action.
		/// </summary>
		public const int AQ_GRPID_DIALOGBUCHEN = 16585;
		/// <summary>
		/// Application number 0, for ribbon items that pass no application number.
		/// </summary>
		public const int NO__APPLNR = 0;

		public const int AQ_APPID_DLGCONFIG = 45;
		public const int AQ_APPID_AUFBAUGUV = 401;
		public const int AQ_APPID_AUFBAUAKTIV = 402;
		public const int AQ_APPID_AUFBAUPASSIV = 403;
		/// <summary>
		/// 404 to 408 choose default periods in fcFi_ZeitAus.Vorgabe: 404 and 406 year to date, 405
		/// and 407 the current month, 408 only 1 January.
		/// </summary>
		public const int AQ_APPID_GUV_PERIODE = 404;
		public const int AQ_APPID_PERIODEN_GUV = 405;
		public const int AQ_APPID_BILANZ_PERIODE = 406;
		public const int AQ_APPID_PERIODEN_BILANZ = 407;
		public const int AQ_APPID_EB = 408;
		public const int AQ_APPID_ZUSAMM_MELDUNG = 418;
		public const int AQ_APPID_UST_DAUERFRIST = 421;
		/// <summary>
		/// 424 to 428 are account sheets. 424 is the fallback when 16702 arrives before any action,
		/// 426 switches the filter to capture date, and 427 puts both ends on the year's last day.
		/// </summary>
		public const int AQ_APPID_KONTENBLATT = 424;
		public const int AQ_APPID_ZEITRAUM_BELEG = 425;
		public const int AQ_APPID_ZEITRAUM_BUCHUNG = 426;
		public const int AQ_APPID_ZEITRAUM_PERIODE13 = 427;
		public const int AQ_APPID_ZEITRAUM_PERIODE = 428;
		public const int AQ_APPID_UST_JAHREKLAERUNG = 431;
		public const int AQ_APPID_SACHKONTO = 441;
		public const int AQ_APPID_ZUSAMM_MELD_VERPR = 442;
		public const int AQ_APPID_FIBUSUMSALDOLISTE = 451;
		/// <summary>
		/// 453 carries two names, as does 465 below. A switch can use only one name of each pair as
		/// a case label, and both names reach the same case.
		/// </summary>
		public const int AQ_APPID_HABUE = 453;
		public const int AQ_APPID_XFIBU_HABUE = 453;
		public const int AQ_APPID_FIBUSUMSALLISTE = 454;
		public const int AQ_APPID_REUMPRUEFUNG = 455;
		public const int AQ_APPID_STKLASSEN = 456;
		public const int AQ_APPID_STARTEN = 457;
		public const int AQ_APPID_STSAETZE = 458;
		public const int AQ_APPID_UST_VORANMELDUNG = 459;
		public const int AQ_APPID_UST_VERPROBUNG = 460;
		public const int AQ_APPID_ANZAHLUNGSABSTIMMUNG = 462;
		public const int AQ_APPID_KONTENPLAN = 464;
		public const int AQ_APPID_BUCHUNGSJOURNAL = 465;
		public const int AQ_APPID_BUCHEN_BUCHUNGSJOURNAL = 465;
		public const int AQ_APPID_AKTSACHOPS = 470;
		public const int AQ_APPID_STSACHOPS = 471;
		public const int AQ_APPID_SACHKONTENOP_BEARB = 472;
		public const int AQ_APPID_LIQU_UEBERSICHT = 473;
		public const int AQ_APPID_ZAHLUNGSEINGANGSJOURNAL = 474;
		public const int AQ_APPID_LISTEZAHLUNGSVERKEHR = 475;
		public const int AQ_APPID_TEXT = 480;
		public const int AQ_APPID_EIGENE_BANKVERBINDUNGEN = 481;
		public const int AQ_APPID_ZAHLUNGSZIEL = 482;
		public const int AQ_APPID_WAEHRUNGEN = 483;
		/// <summary>
		/// 490, 496 and 497 are the cash books: without an account they show only accounts named
		/// Kasse. 496 covers 1 January to the end of last month, and 497 the current month.
		/// </summary>
		public const int AQ_APPID_KASSENBUCHKASSE = 490;
		public const int AQ_APPID_RECINPORT = 491;
		public const int AQ_APPID_KASSENBUCH_FIXIERT = 496;
		public const int AQ_APPID_KASSENBUCH_OFFEN = 497;
		public const int AQ_APPID_KREDITOR = 499;
		public const int AQ_APPID_XBRL_GENERATOR = 804;
		public const int AQ_APPID_USTIDLISTE = 847;
		public const int AQ_APPID_ABGRENZUNG = 848;

		// registry actions; 324, 329 and 466 are the numbers the code opens itself (option 45, Window[329], StapelArt)
		public const int AQ_APPID_DIALOG_BUCHEN = 324;
		/// <summary>
		/// 329 and 466 lie below 600 though they are registry actions, so a number's range alone
		/// does not tell whether it is a populate case.
		/// </summary>
		public const int AQ_APPID_ARBAHOMEPORTAL = 329;
		public const int AQ_APPID_STAPELVERWALTUNG = 466;
		/// <summary>
		/// 601 to 639 run without gaps, one per registry action.
		/// </summary>
		public const int AQ_APPID_STAPEL_BUCHEN = 601;
		public const int AQ_APPID_STAPEL_KASSENBUCHEN = 602;
		public const int AQ_APPID_EROEFFNUNGSBUCHUNGEN = 603;
		public const int AQ_APPID_ABSTIMMUNGSKZ_BEARB = 604;
		public const int AQ_APPID_MONATSABSCHLUSS_BUCHEN = 605;
		public const int AQ_APPID_MONATSABSCHLUSS_ZURUECK = 606;
		public const int AQ_APPID_JAHRESARBEITEN = 607;
		public const int AQ_APPID_UKA_GENERATOR = 608;
		public const int AQ_APPID_DEBITOR = 609;
		public const int AQ_APPID_VERBAND = 610;
		public const int AQ_APPID_FREMDEBANK_VALIDIEREN = 611;
		public const int AQ_APPID_STAMMDATEN_EDITMASSEN = 612;
		public const int AQ_APPID_LOESCN_SACHKONTEN = 613;
		public const int AQ_APPID_LOESCN_DEBITOREN = 614;
		public const int AQ_APPID_LOESCN_KREDITOREN = 615;
		public const int AQ_APPID_UST_JAHRESKENNZIFFERN = 616;
		public const int AQ_APPID_SACHKONTENSTAMM_NR = 617;
		public const int AQ_APPID_VORFALLANZAHLUNG = 618;
		public const int AQ_APPID_ZATZ = 619;
		public const int AQ_APPID_KASSENBUCHUNGSSCHABLONEN = 620;
		public const int AQ_APPID_KATEGORIE = 621;
		public const int AQ_APPID_KONTOGRUPPEN = 622;
		public const int AQ_APPID_SPRACHEN = 623;
		public const int AQ_APPID_ZESSIONSTEXT = 624;
		public const int AQ_APPID_ABSTIMMUNGSKZ_STAMM = 625;
		public const int AQ_APPID_BUCHUNGSKREISE = 626;
		public const int AQ_APPID_AUSWERTUNGSKREISE = 627;
		public const int AQ_APPID_JOINING_BKREIS_AKREIS = 628;
		public const int AQ_APPID_MYREPORTS = 629;
		public const int AQ_APPID_SAMMELAUSWERTUNGEN = 630;
		public const int AQ_APPID_GITTERSETUP = 631;
		public const int AQ_APPID_ABSTIMMUNGSKZ_AUSWERTUNG = 632;
		public const int AQ_APPID_MINI_ONE_STOP_SHOP = 633;
		public const int AQ_APPID_KAMMERUMLAGE = 634;
		public const int AQ_APPID_CUBE = 635;
		public const int AQ_APPID_ARBABI = 636;
		public const int AQ_APPID_STANDARDKONTO = 637;
		public const int AQ_APPID_WINSCPSETTINGS = 638;
		public const int AQ_APPID_MINI_DMS_BELEGCHECK = 639;

		// split-button heads (group 0): captions only
		public const int AQ_APPID_MONATSABSCHLUSS = 901;
		/// <summary>
		/// 901 to 915 run without gaps and stay clear of the 400s and 600s blocks, so a head's
		/// number never equals an action's.
		/// </summary>
		public const int AQ_LOESCHENSTAMMDATEN = 902;
		public const int AQ_ZEITRAUM = 903;
		public const int AQ_KASSENBUCH = 904;
		public const int AQ_WARENKREDITVERSICHERUNG = 905;
		public const int AQ_BUCHUNGSKREISEEINRICHTEN = 906;
		public const int AQ_AUSWERTUNGENEINRICHTEN = 907;
		public const int AQ_UEBERSICHT = 908;
		public const int AQ_SACHKONTENMITOPS = 909;
		public const int AQ_UMSATZSTEUER = 910;
		public const int AQ_ZUSAMMENFASSENDE_MELDUNG = 911;
		public const int AQ_AUSWERTUNGENARUBABI = 912;
		public const int AQ_AUFBAUTEN_FIBU = 913;
		public const int AQ_AUFBAUTEN_CHEFINFO = 914;
		public const int AQ_AUFBAUTEN_KORE = 915;
	}
}
