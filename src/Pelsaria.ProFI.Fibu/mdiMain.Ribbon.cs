/*
 * Gives each item of the mdiMain ribbon its click data, held in the item's Tag as a
 * ClickEventData. Each ClickEventData takes three values. The first is 0,
 * ProFIConstants.AQ_GRPID_DIALOGBUCHEN or the literal 16795. The second is a ProFIConstants member
 * or an integer literal. The third is always ProFIConstants.NO__APPLNR. InitRibbonBar first sets
 * every Tag, then calls SetKeyTips, and ends with the base class's InitRibbonBar, so both later
 * calls run with every Tag already in place. Nothing in the method reads a Tag back, so the values
 * take effect only where other code reads the Tag of a clicked item.
 */
using System.Windows.Forms;

using Pelsaria.PPJ.Runtime;
using Pelsaria.ProFI.Basis;
using Pelsaria.ProFI.General;

// -----------------------------------------------------------------------------
namespace Pelsaria.ProFI.Fibu 
{
// -----------------------------------------------------------------------------
	/// <summary>
	/// Hauptfenster für das Fibu-Packet
	/// </summary>
	// -------------------------------------------------------------------------
	public partial class mdiMain : Pelsaria.ProFI.General.clsMDIRibbonBar
	// -------------------------------------------------------------------------
	{
		/// <summary>
		/// Overrides the ribbon bar's initialisation and assigns each Tag once, in a fixed order,
		/// with no branches. The code follows a pattern for every item. Each rsb item gets 0 as its
		/// first value. Each rb item gets either ProFIConstants.AQ_GRPID_DIALOGBUCHEN or the
		/// literal 16795. The header comments nest rb items below an rsb item with "-&gt;", for
		/// example Zeitraum eingeben followed by Belegdatum, Buchungsdatum, Periode and Periode 13.
		/// Some items carry equal triples, such as rbKontenblatt and rbAuswertungenKontenblatt,
		/// which both use AQ_APPID_KONTENBLATT. Code that reads only the Tag treats such a pair
		/// alike. To add an item, create a new ClickEventData for it in this method, before
		/// SetKeyTips.
		/// </summary>
		protected override void InitRibbonBar() 
		{
			// --------------------
			// Anlage->Buchen
			// --------------------
			rbDialogbuchen.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_DIALOG_BUCHEN, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Stapel->Buchen
			// --------------------
			rbStapelbuchen.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_STAPEL_BUCHEN, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Stapel->Kassenbuchungen
			// --------------------
			rbKassenbuchen.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_STAPEL_KASSENBUCHEN, 
					ProFIConstants.NO__APPLNR
			);
			// --------------------
			// Anlage->Eröffnungsbuchungen
			// --------------------
			rbEroeffnungsbuchungen.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_EROEFFNUNGSBUCHUNGEN, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Anlage->Sachkonten/OPs bearbeiten
			// --------------------
			rbSachkontenOPsBearbeiten.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_SACHKONTENOP_BEARB, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Anlage->Abstimmungs_KZ bearbeiten
			// --------------------
			rbAbstimmungsKZBearbeiten.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_ABSTIMMUNGSKZ_BEARB, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Stapel->Stapel verwalten
			// --------------------
			rbStapelVerwalten.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_STAPELVERWALTUNG, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Fibu->Buchung suchen
			// --------------------
			rbBuchungenSuchen.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					422, 
					ProFIConstants.NO__APPLNR
				);

			// --------------------
			// Fibu->Buchungsjournal
			// --------------------
			rbBuchungsjournal.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN,
					ProFIConstants.AQ_APPID_BUCHEN_BUCHUNGSJOURNAL,
					ProFIConstants.NO__APPLNR
				);

			// --------------------
			// Fibu->Monatsabschluss
			// --------------------
			rsbMonatsabschluss.Tag = 
				new ClickEventData(
				0,
				ProFIConstants.AQ_APPID_MONATSABSCHLUSS,
				ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Fibu->Monatsabschluss->Monatsabschluss durchführen
			// --------------------
			rbMonatsabschlussDurchfuehren.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_MONATSABSCHLUSS_BUCHEN, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Fibu->Monatsabschluss->Monatsabschluss zurücksetzen
			// --------------------
			rbMonatsabschlussZuruecksetzten.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_MONATSABSCHLUSS_ZURUECK, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Fibu->Jahresarbeiten
			// --------------------
			rbJahresarbeiten.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_JAHRESARBEITEN, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Fibu->Übergabe e-Bilanz
			// --------------------
			rbUebergabeEBilanz.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_XBRL_GENERATOR, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Fibu->Flexibler Import
			// --------------------
			rbFlexiblerImport.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_RECINPORT, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Fibu->freie Abfragen
			// --------------------
			rbFreieAbfragen.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_UKA_GENERATOR, 
					ProFIConstants.NO__APPLNR
				);

			// --------------------
			// Fibu->Stammdaten->Debitoren
			// --------------------
			rbDebitoren.Tag = 
				new ClickEventData(
				ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
				ProFIConstants.AQ_APPID_DEBITOR, 
				ProFIConstants.NO__APPLNR
				);
			
			// --------------------
			// Fibu->Stammdaten->Kreditoren
			// --------------------
			rbKreditoren.Tag = 
				new ClickEventData(
				ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
				ProFIConstants.AQ_APPID_KREDITOR, 
				ProFIConstants.NO__APPLNR
				);

			// --------------------
			// Fibu->Stammdaten->Sachkonten
			// --------------------
			rbSachkonten.Tag = 
				new ClickEventData(
				ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
				ProFIConstants.AQ_APPID_SACHKONTO, 
				ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Fibu->Stammdaten->Einmaldebitoren
			// --------------------
			rbEinmaldebitoren.Tag = 
				new ClickEventData(
				ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
				438, 
				ProFIConstants.NO__APPLNR
				);

			// --------------------
			// Fibu->Stammdaten->Einmalkreditoren
			// --------------------
			rbEinmalkreditoren.Tag = 
				new ClickEventData(
				ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
				437, 
				ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Fibu->Stammdaten->Verbände
			// --------------------
			rbVerbaende.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_VERBAND, 
					ProFIConstants.NO__APPLNR
				);
			
			// --------------------
			// Fibu->Stammdaten->Fremde Bank validieren
			// --------------------
			rbFremdeBankValidieren.Tag = 
				new ClickEventData(
				ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
				ProFIConstants.AQ_APPID_FREMDEBANK_VALIDIEREN, 
				ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Fibu->Stammdaten->Sammeländerungen
			// --------------------
			rbSammelaenderungen.Tag = 
				new ClickEventData(
				ProFIConstants.AQ_GRPID_DIALOGBUCHEN,
				ProFIConstants.AQ_APPID_STAMMDATEN_EDITMASSEN,
				ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Fibu->Stammdaten->Konten löschen
			// --------------------
			rsbKontenLoeschen.Tag = 
				new ClickEventData(0, ProFIConstants.AQ_LOESCHENSTAMMDATEN, ProFIConstants.NO__APPLNR);
			// --------------------
			// Fibu->Stammdaten->Konten löschen->Sachkonten löschen
			// --------------------
			rbKontenLoeschenSachkonten.Tag = 
				new ClickEventData(
				ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
				ProFIConstants.AQ_APPID_LOESCN_SACHKONTEN, 
				ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Fibu->Stammdaten->Konten löschen->Debitoren löschen
			// --------------------
			rbKontenLoeschenDebitoren.Tag = 
				new ClickEventData(
				ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
				ProFIConstants.AQ_APPID_LOESCN_DEBITOREN, 
				ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Fibu->Stammdaten->Konten löschen->Kreditoren löschen
			// --------------------
			rbKontenLoeschenKreditoren.Tag = 
				new ClickEventData(
				ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
				ProFIConstants.AQ_APPID_LOESCN_KREDITOREN, 
				ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Fibu->Stammdaten->Reorganisation der Sachkonten
			// --------------------
			rbReorganisationDerSachkonten.Tag = 
				new ClickEventData(
				ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
				ProFIConstants.AQ_APPID_REUMPRUEFUNG, 
				ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Fibu->Stammdaten->UStA-Jahreskennziffern
			// --------------------
			rbUStAJahreskennziffern.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_UST_JAHRESKENNZIFFERN, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Fibu->Stammdaten->Kontenblatt
			// --------------------
			rbKontenblatt.Tag = 
				new ClickEventData(
				ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
				ProFIConstants.AQ_APPID_KONTENBLATT, 
				ProFIConstants.NO__APPLNR
				);

			// --------------------
			// Fibu->Stammdaten->Kontenplan
			// --------------------
			rbKontenplaene.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_KONTENPLAN, 
					ProFIConstants.NO__APPLNR
				);

			// --------------------
			// Fibu->Stammdaten->Summen- und Saldenliste
			// --------------------
			rbSummenUndSaldenliste.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_FIBUSUMSALDOLISTE, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Fibu->Stammdaten->Hauptabschlussübersicht
			// --------------------
			rbHauptabschlussübersicht.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_HABUE, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Fibu->Stammdaten->Verkehrszahlen
			// --------------------
			rbVerkehrszahlen.Tag = 
				new ClickEventData(
				ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
				ProFIConstants.AQ_APPID_FIBUSUMSALLISTE, 
				ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Fibu->Stammdaten->Zeitraum eingeben
			// --------------------
			rsbZeitraum.Tag = 
				new ClickEventData(0, ProFIConstants.AQ_ZEITRAUM, ProFIConstants.NO__APPLNR);
			// --------------------
			// Fibu->Stammdaten->Zeitraum eingeben->Belegdatum
			// --------------------
			rbZeitraumBelegdatum.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_ZEITRAUM_BELEG, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Fibu->Stammdaten->Zeitraum eingeben->Buchungsdatum
			// --------------------
			rbZeitraumBuchungsdatum.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_ZEITRAUM_BUCHUNG, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Fibu->Stammdaten->Zeitraum eingeben->Periode
			// --------------------
			rbZeitraumPeriode.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_ZEITRAUM_PERIODE, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Fibu->Stammdaten->Zeitraum eingeben->Periode 13
			// --------------------
			rb13Periode.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_ZEITRAUM_PERIODE13,  
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Allgemeine Einstellungen->Kassenbuch Barkasse->Kassenbuch
			// --------------------
			rsbKassenbuch.Tag = 
				new ClickEventData(
				0,
				ProFIConstants.AQ_KASSENBUCH,
				ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Allgemeine Einstellungen->Barkasse->fixierte Kassenbücher
			// --------------------
			rbKassenbuchFixiert.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_KASSENBUCH_FIXIERT, 
					ProFIConstants.NO__APPLNR
				);
			
			// --------------------
			// Allgemeine Einstellungen->Barkasse->Kassenbücher zum manuellen
			// 													 Fortschreiben
			// --------------------
			rbKassenbuchOffen.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_KASSENBUCH_OFFEN, 
					ProFIConstants.NO__APPLNR
				);
			
			// --------------------
			// Allgemeine Einstellungen->Barkasse->Bar-Kassenbuch
			// --------------------
			rbKassenbuch.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_KASSENBUCHKASSE,  
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Allgemeine Einstellungen->Steuerklassen
			// --------------------
			rbSteuerklassen.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_STKLASSEN, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Allgemeine Einstellungen->Steuerarten
			// --------------------
			rbSteuerarten.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_STARTEN, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Allgemeine Einstellungen->Steuersätze
			// --------------------
			rbSteuersaetze.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_STSAETZE, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Allgemeine Einstellungen->Nummernkreise
			// --------------------
			rbNummernkreise.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_SACHKONTENSTAMM_NR, 
					ProFIConstants.NO__APPLNR);
			// --------------------
			// Allgemeine Einstellungen->Anzahlungsvorfälle
			// --------------------
			rbAnzahlungsvorfaelle.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_VORFALLANZAHLUNG, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Allgemeine Einstellungen->Belegzusätze
			// --------------------
			rbBelegzusaetze.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_ZATZ, 
					ProFIConstants.NO__APPLNR
				);
			
			// --------------------
			// Allgemeine Einstellungen->Kassenbuchungsschablonen
			// --------------------
			rbKassenbuchungsschablonen.Tag = 
				new ClickEventData(
				ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
				ProFIConstants.AQ_APPID_KASSENBUCHUNGSSCHABLONEN, 
				ProFIConstants.NO__APPLNR
				);

			// --------------------
			// Allgemeine Einstellungen->Buchungstexte
			// --------------------
			rbBuchungstexte.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_TEXT, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Allgemeine Einstellungen->Kategorien
			// --------------------
			rbKategorien.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_KATEGORIE, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Allgemeine Einstellungen->Kontogruppen
			// --------------------
			rbKontogruppen.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_KONTOGRUPPEN, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Allgemeine Einstellungen->Sprachen
			// --------------------
			rbSprachen.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_SPRACHEN, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Allgemeine Einstellungen->Zessionstexte
			// --------------------
			rbZessionstexte.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_ZESSIONSTEXT, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Bank-Service->Bankverbindungen
			// --------------------
			rbBankverbindungen.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN,
					ProFIConstants.AQ_APPID_EIGENE_BANKVERBINDUNGEN,
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Bank-Service->Zahlungsziele
			// --------------------
			rbZahlungsziele.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN,
					ProFIConstants.AQ_APPID_ZAHLUNGSZIEL,
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Bank-Service->Währungen
			// --------------------
			rbWaehrungen.Tag =
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN,
					ProFIConstants.AQ_APPID_WAEHRUNGEN,
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Bank-Service->Kurse
			// --------------------
			rbKurse.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					484, 
					ProFIConstants.NO__APPLNR
				);

			// --------------------
			// Allgemeine Einstellungen->Abstimmungs_KZ
			// --------------------
			rbStammdatenAbstimmungsKZ.Tag = 
				new ClickEventData(
				ProFIConstants.AQ_GRPID_DIALOGBUCHEN,
				ProFIConstants.AQ_APPID_ABSTIMMUNGSKZ_STAMM,
				ProFIConstants.NO__APPLNR
				);

			// --------------------
			// Warenkreditversicherung
			// --------------------
			rsbWarenkreditversicherung.Tag = 
				new ClickEventData(0, ProFIConstants.AQ_WARENKREDITVERSICHERUNG, ProFIConstants.NO__APPLNR);
			// --------------------
			// Warenkreditversicherung->alle Bereiche
			// --------------------
			rbWarenkreditversicherungBereiche.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					488, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Warenkreditversicherung->Stammdaten der Gruppen
			// --------------------
			rbWarenkreditversicherungStammdaten.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					489, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Buchungskreise einrichten
			// --------------------
			rsbBuchungskreiseEinrichten.Tag = 
				new ClickEventData(0, ProFIConstants.AQ_BUCHUNGSKREISEEINRICHTEN, ProFIConstants.NO__APPLNR);
			// --------------------
			// Buchungskreise einrichten->Buchungskreise
			// --------------------
			rbBuchungskreise.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_BUCHUNGSKREISE, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Buchungskreise einrichten->Auswertungskreise
			// --------------------
			rbBuchungskreiseAuswertungskreise.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_AUSWERTUNGSKREISE, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Buchungskreise einrichten->Buchungskreise->Auswertungskreise zuordnen
			// --------------------
			rbBuchungskreiseZuordnung.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_JOINING_BKREIS_AKREIS, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Auswertungen Einrichten
			// --------------------
			rsbAuswertungenEinrichten.Tag = 
				new ClickEventData(0, ProFIConstants.AQ_AUSWERTUNGENEINRICHTEN, ProFIConstants.NO__APPLNR);
			// --------------------
			// Auswertungen Einrichten->Eigene Auswertungen
			// --------------------
			rbAuswertungenEigeneAuswertungen.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_MYREPORTS, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Auswertungen Einrichten->Sammelauswertungen
			// --------------------
			rbAuswertungenSammelauswertungen.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_SAMMELAUSWERTUNGEN, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Auswertungen Einrichten->Aufbau GuV
			// --------------------
			rbAuswertungenAufbauGuV.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_AUFBAUGUV, 
					ProFIConstants.NO__APPLNR
				);

			// --------------------
			// Auswertungen Einrichten->Aufbau Anlagengitter
			// --------------------
			rbAuswertungenAufbauAnlagengitter.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_GITTERSETUP, 
					ProFIConstants.NO__APPLNR
				);

			// --------------------
			// Auswertungen Einrichten->Aufbau Aktiva
			// --------------------
			rbAuswertungenAufbauAktiva.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_AUFBAUAKTIV, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Auswertungen Einrichten->Aufbau Passiva
			// --------------------
			rbAuswertungenAufbauPassiva.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_AUFBAUPASSIV, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Auswertungen Einrichten->Aktuelle GuV
			// --------------------
			rbAktuelleGuV.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_GUV_PERIODE, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Auswertungen Einrichten->Perioden GuV
			// --------------------
			rbPeriodenGuV.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_PERIODEN_GUV, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Auswertungen Einrichten->Aktuelle Bilanz
			// --------------------
			rbAktuelleBilanz.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_BILANZ_PERIODE, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Auswertungen Einrichten->Perioden Bilanz
			// --------------------
			rbPeriodenBilanz.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_PERIODEN_BILANZ, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Auswertungen Einrichten->Eröffnungsbilanz
			// --------------------
			rbEroeffnungsBilanz.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_EB, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Auswertungen Einrichten->Kontenplan
			// --------------------
			rbKontenplan.Tag = 
				new ClickEventData(
				ProFIConstants.AQ_GRPID_DIALOGBUCHEN,
				ProFIConstants.AQ_APPID_KONTENPLAN,
				ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Auswertungen Einrichten->Summen und Saldenliste
			// --------------------
			rbAuswertungenSummenUndSaldenliste.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_FIBUSUMSALDOLISTE, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Auswertungen Einrichten->Übersicht
			// --------------------
			rsbUebersicht.Tag = 
				new ClickEventData(0, ProFIConstants.AQ_UEBERSICHT, ProFIConstants.NO__APPLNR);
			// --------------------
			// Auswertungen Einrichten->Übersicht->Hauptabschlussübersicht
			// --------------------
			rbHauptabschlussuebersicht.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_XFIBU_HABUE, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Auswertungen Einrichten->Übersicht->Liquiditätsübersicht
			// --------------------
			rbLiquiditaetsuebersicht.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_LIQU_UEBERSICHT, 
					ProFIConstants.NO__APPLNR
				);

			// --------------------
			// Auswertungen Einrichten->Buchungsjournal
			// --------------------
			rbAuswertungenBuchungsjournal.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_BUCHUNGSJOURNAL, 
					ProFIConstants.NO__APPLNR
				);

			// --------------------
			// Auswertungen Einrichten->Kontenblatt 
			// --------------------
			rbAuswertungenKontenblatt.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_KONTENBLATT, 
					ProFIConstants.NO__APPLNR
				);

			// --------------------
			// Auswertungen Einrichten->Zahlungseingangsjournal
			// --------------------
			rbAuswertungenZahlungseingangsjournal.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_ZAHLUNGSEINGANGSJOURNAL, 
					ProFIConstants.NO__APPLNR
				);

			// --------------------
			// Auswertungen Einrichten->USt-ID Prüfungsliste
			// --------------------
			rbUStIDPrüfungsListe.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_USTIDLISTE, 
					ProFIConstants.NO__APPLNR
				);

			// --------------------
			// Auswertungen Einrichten->Liste Zahlungsverkehr
			// --------------------
			rbListeZahlungsverkehr.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_LISTEZAHLUNGSVERKEHR, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Auswertungen Einrichten->Anzahlungsrechnungen
			// --------------------
			rbAnzahlungsrechnungen.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_ANZAHLUNGSABSTIMMUNG,
					ProFIConstants.NO__APPLNR
				);

			// --------------------
			// Auswertungen Einrichten->Abstimmungs-KZ
			// --------------------
			rbAbstimmungsKZ.Tag = 
				new ClickEventData(
				ProFIConstants.AQ_GRPID_DIALOGBUCHEN,
				ProFIConstants.AQ_APPID_ABSTIMMUNGSKZ_AUSWERTUNG,
				ProFIConstants.NO__APPLNR
				);

			// --------------------
			// Auswertungen Einrichten->Sachkonten/OPs
			// --------------------
			rsbSachkontenOPs.Tag = 
				new ClickEventData(0, ProFIConstants.AQ_SACHKONTENMITOPS, ProFIConstants.NO__APPLNR);
			// --------------------
			// Auswertungen Einrichten->Sachkonten/OPs->aktulle Sachkonten/OPs
			// --------------------
			rbAktuelleSachkontenOPs.Tag = 
				new ClickEventData(
				ProFIConstants.AQ_GRPID_DIALOGBUCHEN,
				ProFIConstants.AQ_APPID_AKTSACHOPS,
				ProFIConstants.NO__APPLNR
				);

			// --------------------
			// Auswertungen Einrichten->Sachkonten/OPs->Stichtags Sachkonten/OPs
			// --------------------
			rbStichtagsSachkontenOPs.Tag = 
				new ClickEventData(
				ProFIConstants.AQ_GRPID_DIALOGBUCHEN,
				ProFIConstants.AQ_APPID_STSACHOPS,
				ProFIConstants.NO__APPLNR
				);

			// --------------------
			// Umsatzsteuer
			// --------------------
			rsbUmsatzsteuer.Tag = 
				new ClickEventData(0, ProFIConstants.AQ_UMSATZSTEUER, ProFIConstants.NO__APPLNR);
			// --------------------
			// Umsatzsteuer->USt-Jahreserklärung
			// --------------------
			rbUStJahreserklaerung.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_UST_JAHREKLAERUNG, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Umsatzsteuer->USt-Voranmeldung
			// --------------------
			rbUStVoranmeldung.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_UST_VORANMELDUNG, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Umsatzsteuer->USt-Verprobung für Steuerberater
			// --------------------
			rbUStVerprobung.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_UST_VERPROBUNG, 
					ProFIConstants.NO__APPLNR
				);
			// --------------------
			// Umsatzsteuer->USt-Dauerfristverlängerung
			// --------------------
			rbUStDauerfristverlaengerung.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_UST_DAUERFRIST, 
					ProFIConstants.NO__APPLNR
				);

			// --------------------
			// Umsatzsteuer->MiniOne Stop-Shop
			// --------------------
			rbMiniOneStopShop.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_MINI_ONE_STOP_SHOP, 
					ProFIConstants.NO__APPLNR
				);

			// --------------------------
			// Zusammenfassende Meldung
			// --------------------------
			rsbZusammenfassendeMeldung.Tag = 
				new ClickEventData(0, ProFIConstants.AQ_ZUSAMMENFASSENDE_MELDUNG, ProFIConstants.NO__APPLNR);
			// ----------------------------------------------------------
			// Zusammenfassende Meldung->Zusammenfassende Meldung
			// ----------------------------------------------------------
			rbZusammenfassendeMeldung.Tag = 
				new ClickEventData( 
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_ZUSAMM_MELDUNG, 
					ProFIConstants.NO__APPLNR
				);
			// ----------------------------------------------------------------------
			// Zusammenfassende Meldung->Zusammenfassende Meldung->Verprobung
			// ----------------------------------------------------------------------
			rbZusammenfassendeMeldungVerprobung.Tag = 
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
					ProFIConstants.AQ_APPID_ZUSAMM_MELD_VERPR, 
					ProFIConstants.NO__APPLNR
				);

			// --------------------------
			// Kammerumlage
			// --------------------------
			rbKammerumlage.Tag =
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN,
					ProFIConstants.AQ_APPID_KAMMERUMLAGE,
					ProFIConstants.NO__APPLNR
				);

			// --------------------
			// BI-Service->Business-Cockpit
			// --------------------
			rbBuisnessCockpit.Tag = 
				new ClickEventData(
				ProFIConstants.AQ_GRPID_DIALOGBUCHEN,
				ProFIConstants.AQ_APPID_CUBE,
				ProFIConstants.NO__APPLNR
				);

			// --------------------------
			// BI-Service->Auswertungen-Aruba BI
			// --------------------------
			rsbAuswertungenArubaBI.Tag = 
				new ClickEventData(
				0, 
				ProFIConstants.AQ_AUSWERTUNGENARUBABI, 
				ProFIConstants.NO__APPLNR
				);
			// --------------------------
			// BI-Service->Auswertungen-Aruba BI->Aruba-BI Dashboard
			// --------------------------
			rbAuswertungenArubaDashboard.Tag = 
				new ClickEventData(
				ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
				ProFIConstants.AQ_APPID_ARBAHOMEPORTAL, 
				ProFIConstants.NO__APPLNR
				);
			// --------------------------
			// BI-Service->Auswertungen-Aruba BI->Aruba BI-Portal
			// --------------------------
			rbAuswertungenArubaPortal.Tag = 
				new ClickEventData(
				ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 
				ProFIConstants.AQ_APPID_ARBABI, 
				ProFIConstants.NO__APPLNR
				);

			// --------------------------
			// Textjournal prüfen
			// --------------------------
			rbKontenstammSachkonten.Tag =
				new ClickEventData(
					16795,
					820,
					ProFIConstants.NO__APPLNR);
			// Like rbKontenstammSachkonten just above, this item passes the literal 16795 as its
			// first value instead of ProFIConstants.AQ_GRPID_DIALOGBUCHEN. A change to that
			// constant therefore does not reach any of the 16795 items. Its second value, 821, is
			// one more than the 820 of the item above. The four Kontenstamm items take 820, 821,
			// 822 and 823 in order.
			rbKontenstammKunden.Tag =
				new ClickEventData(
					16795,
					821,
					ProFIConstants.NO__APPLNR);
			// Third of the four Kontenstamm items, with second value 822. Across this method the
			// literals 820 through 839 each appear exactly once, all paired with 16795. That makes
			// twenty such items, and no two of them share a triple. If one of these numbers were
			// reused, two buttons would carry equal Tags and could not be told apart by their
			// click data.
			rbKontenstammLieferanten.Tag =
				new ClickEventData(
					16795,
					822,
					ProFIConstants.NO__APPLNR);
			// Last of the Kontenstamm items, at 823. The next group starts directly at 824, with
			// no gap left in the sequence. An item added here would have to take a number not yet
			// used from 820 to 839. Otherwise it would need a number outside that range, because
			// renumbering the neighbours would change the values their Tags carry.
			rbKontenstammPersonenkonten.Tag =
				new ClickEventData(
					16795,
					823,
					ProFIConstants.NO__APPLNR);

			// Opens the Bankverbindungen items under the same Textjournal prüfen heading. It keeps
			// 16795 as first value and continues the count at 824. It is a separate field from
			// rbBankverbindungen further up, which uses ProFIConstants.AQ_GRPID_DIALOGBUCHEN with
			// AQ_APPID_EIGENE_BANKVERBINDUNGEN. The two items therefore have different Tags even
			// though their names are close.
			rbBankverbindungenEigene.Tag =
				new ClickEventData(
					16795,
					824,
					ProFIConstants.NO__APPLNR);
			// Second Bankverbindungen item, with second value 825. Its first and third values are
			// the same as its neighbours', so only that number separates its Tag from theirs.
			rbBankverbindungenKunden.Tag =
				new ClickEventData(
					16795,
					825,
					ProFIConstants.NO__APPLNR);
			// Third Bankverbindungen item, at 826. The group runs 824, 825, 826 and 827 in the
			// same order as the fields are assigned: Eigene, Kunden, Lieferanten, Alle.
			rbBankverbindungenLieferanten.Tag =
				new ClickEventData(
					16795,
					826,
					ProFIConstants.NO__APPLNR);
			// Closes the Bankverbindungen group with 827. Nothing in the method checks or enforces
			// the numbering. The sequence holds only because each literal is written out by hand,
			// so an edit to one number can create a duplicate without any error.
			rbBankverbindungenAlle.Tag =
				new ClickEventData(
					16795,
					827,
					ProFIConstants.NO__APPLNR);

			// Opens the Buchungen items at 828. It still uses 16795 and NO__APPLNR like every item
			// since rbKontenstammSachkonten. The whole block from 820 to 830 sits under the single
			// Textjournal prüfen header, with no header comment of its own per item.
			rbBuchungenFibuBuchungstext.Tag =
				new ClickEventData(
					16795,
					828,
					ProFIConstants.NO__APPLNR);
			// Second Buchungen item, at 829. It differs from rbBuchungenFibuBuchungstext above
			// only in this second value.
			rbBuchungenKoreBuchungstext.Tag =
				new ClickEventData(
					16795,
					829,
					ProFIConstants.NO__APPLNR);
			// Last item of the Textjournal prüfen block, at 830. The count carries on at 831 with
			// rbAufbautenFibuBilanzAktiv. In between, rsbAufbautenFibu uses 0 with
			// ProFIConstants.AQ_AUFBAUTEN_FIBU and takes no number from the 820–839 range. The
			// same pattern repeats for the Chefinfo and KORE groups: 0 for the rsb item, then
			// 834–835 and 836–837 for the rb items. The user rights items rbBenutzerRechte and
			// rbBenutzerAnmeldungen take 838 and 839.
			rbBuchungenFibuStapel.Tag =
				new ClickEventData(
					16795,
					830,
					ProFIConstants.NO__APPLNR);

			// --------------------------
			// Statistische Berichterstellung
			// --------------------------

			// --------------------------
			// ->Aufbauten Fibu
			// --------------------------
			rsbAufbautenFibu.Tag =
				new ClickEventData(
					0,
					ProFIConstants.AQ_AUFBAUTEN_FIBU,
					ProFIConstants.NO__APPLNR
				);

			// --------------------------
			// ->Aufbauten Fibu->Bilanz Aktivseite
			// --------------------------
			rbAufbautenFibuBilanzAktiv.Tag =
				new ClickEventData(
					16795,
					831,
					ProFIConstants.NO__APPLNR
				);

			// --------------------------
			// ->Aufbauten Fibu->Bilanz Passivseite
			// --------------------------
			rbAufbautenFibuBilanzPassiv.Tag =
				new ClickEventData(
					16795,
					832,
					ProFIConstants.NO__APPLNR
				);

			// --------------------------
			// ->Aufbauten Fibu->Gewinn- und Verlustrechnung
			// --------------------------
			rbAufbautenFibuGuV.Tag =
				new ClickEventData(
					16795,
					833,
					ProFIConstants.NO__APPLNR
				);


			// --------------------------
			// ->Aufbauten Chefinfo
			// --------------------------
			rsbAufbautenChefinfo.Tag =
				new ClickEventData(
					0,
					ProFIConstants.AQ_AUFBAUTEN_CHEFINFO,
					ProFIConstants.NO__APPLNR
				);

			// --------------------------
			// ->Aufbauten Chefinfo->Berichtsbenennung
			// --------------------------
			rbAufbautenChefinfoBenennung.Tag =
				new ClickEventData(
					16795,
					834,
					ProFIConstants.NO__APPLNR
				);

			// --------------------------
			// ->Aufbauten Chefinfo->Aufbau
			// --------------------------
			rbAufbautenChefinfoAufbau.Tag =
				new ClickEventData(
					16795,
					835,
					ProFIConstants.NO__APPLNR
				);


			// --------------------------
			// ->Aufbauten KORE
			// --------------------------
			rsbAufbautenKore.Tag =
				new ClickEventData(
					0,
					ProFIConstants.AQ_AUFBAUTEN_KORE,
					ProFIConstants.NO__APPLNR
				);

			// --------------------------
			// ->Aufbauten KORE->Berichtsbenennung
			// --------------------------
			rbAufbautenKoreBenennung.Tag =
				new ClickEventData(
					16795,
					836,
					ProFIConstants.NO__APPLNR
				);

			// --------------------------
			// ->Aufbauten KORE->Zuordnung Kostenarten
			// --------------------------
			rbAufbautenKoreAufbau.Tag =
				new ClickEventData(
					16795,
					837,
					ProFIConstants.NO__APPLNR
				);


			// --------------------------
			// -> BenutzerRechte
			// --------------------------
			rbBenutzerRechte.Tag =
				new ClickEventData(
					16795,
					838,
					ProFIConstants.NO__APPLNR);

			// --------------------------
			// -> Benutzer angemeldet an FibuBlockKonten
			// --------------------------
			rbBenutzerAnmeldungen.Tag =
				new ClickEventData(
					16795,
					839,
					ProFIConstants.NO__APPLNR);


			// --------------------
			// Spezial Punkt Menü
			// --------------------

			// --------------------------
			// Dialog Konfigurator
			// -> Laden der Dialogvarianten für eine Maske/Maskenpunkt
			// --------------------------
			rbDialogKonfigurator.Tag =
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN,
					ProFIConstants.AQ_APPID_DLGCONFIG,
					ProFIConstants.NO__APPLNR);

			// --------------------------
			// Standardkonten->Standardkontenplan
			// --------------------------
			rbStandardkonten.Tag =
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN,
					ProFIConstants.AQ_APPID_STANDARDKONTO,
					ProFIConstants.NO__APPLNR);

			// --------------------------
			// Sicher-FTP->ssh-Verbindungen (WinScp Settings)
			// --------------------------
			rbWinScpSettings.Tag =
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN,
					ProFIConstants.AQ_APPID_WINSCPSETTINGS,
					ProFIConstants.NO__APPLNR);

			// --------------------------
			// MiniDMS->Belegprüfer
			// --------------------------
			rbMiniDmsBelegprüfer.Tag =
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN,
					ProFIConstants.AQ_APPID_MINI_DMS_BELEGCHECK,
					ProFIConstants.NO__APPLNR);

			// --------------------------
			// Anlage->Abgrenzungen
			// --------------------------
			rbAbgrenzungen.Tag =
				new ClickEventData(
					ProFIConstants.AQ_GRPID_DIALOGBUCHEN,
					ProFIConstants.AQ_APPID_ABGRENZUNG,
					ProFIConstants.NO__APPLNR);

			// Called only after the last Tag assignment (rbAbgrenzungen), so whatever SetKeyTips
			// does runs with every ribbon item already carrying its ClickEventData. A new item
			// added after this call would have its Tag set only after SetKeyTips has run.
			SetKeyTips();

			// Called last, so the base class's InitRibbonBar runs on a ribbon whose Tags are all
			// set and after SetKeyTips. Without this call, whatever the base class does in
			// InitRibbonBar would not run for this window.
			base.InitRibbonBar();
		}
	}
}
