#pragma warning disable 1591

namespace Pelsaria.ProFI.Fibu
{
	using Pelsaria.PPJ.Runtime;
	using Pelsaria.PPJ.Runtime.Windows;
	using Pelsaria.PPJ.Runtime.Sql;
	
	public partial class mdiMain : Pelsaria.ProFI.General.clsMDIRibbonBar
	{
		#region Fields

        private System.ComponentModel.IContainer components;
		public Pelsaria.ProFI.Basis.clsNormalizeWindow pbF12 = null;
		public Pelsaria.ProFI.Basis.clsGlobalPBFlat pbTBZeitraum = null;
		public Pelsaria.ProFI.Basis.clsGlobalPBFlatEsc pbTBEsc = null;
		public Pelsaria.PPJ.Runtime.Windows.SalDataField dfFiGuVBilanzAufbau = null;
		public Pelsaria.ProFI.General.clsFi_dfRSSuSa dfFiSuSa = null;
		public Pelsaria.ProFI.General.clsFi_dfRSEBilanz dfFiEBilanz = null;
		public Pelsaria.ProFI.General.clsFi_dfRSBuJo dfFiBuJo = null;
		public Pelsaria.ProFI.General.clsFi_dfRSUStVA dfFiUStVA = null;
		public Pelsaria.ProFI.General.fcFi_UstJ fcFiUstJ = null;
		public Pelsaria.ProFI.General.clsFi_dfUStIDPrüfReport dfUStIDPrüfReport = null;
		public Pelsaria.ProFI.General.clsFi_dfRSUStVAMandB dfFiMandUStVA = null;
		public Pelsaria.ProFI.General.clsFi_dfRSZM dfFiZM = null;
		public Pelsaria.ProFI.General.clsFi_dfRSKtoPlan dfFiKtoPlan = null;
		public Pelsaria.ProFI.General.clsFi_dfRSHauptAbschluß dfFiHauptAbschluß = null;
		public Pelsaria.ProFI.General.clsFi_dfRSVerkehr dfFiVerkehr = null;
		public Pelsaria.ProFI.General.clsFi_dfRSÜberweisung dfFiÜberweisung = null;
		public Pelsaria.ProFI.General.clsFi_dfRSLiquid dfFiLiquid = null;
		public Pelsaria.ProFI.General.clsFi_dfRSZahleingang dfFiZahleingang = null;
		public Pelsaria.ProFI.General.clsFi_dfRSSOP dfFiSOP = null;
		public Pelsaria.ProFI.General.clsFi_dfRSHSOP dfFiHSOP = null;
		public Pelsaria.ProFI.General.clsFi_dfRSAZR dfRSAZR = null;
		public Pelsaria.ProFI.General.clsFi_dfAnzeige BuchText = null;
		public Pelsaria.ProFI.General.clsFi_dfAnzeige StapelArt = null;
		public Pelsaria.ProFI.General.clsFi_dfAnzeige Steuerart = null;
		public Pelsaria.ProFI.General.clsFi_dfAnzeige Steuerklasse = null;
		public Pelsaria.ProFI.General.clsFi_dfAnzeige Steuertabelle = null;
		public Pelsaria.ProFI.General.clsFi_dfAnzeige Währung = null;
		public Pelsaria.ProFI.General.clsFi_dfAnzeige Kurse = null;
		public Pelsaria.ProFI.General.clsFi_dfAnzeige Zahlziel = null;
		public Pelsaria.ProFI.General.clsFi_dfZeitAnzKontoblatt KontoBeDat = null;
		public Pelsaria.ProFI.General.clsFi_dfZeitAnzKontoblatt KontoBuDat = null;
		public Pelsaria.ProFI.General.clsFi_dfZeitAnzKontoblatt Konto13Per = null;
		public Pelsaria.ProFI.General.clsFi_dfZeitAnzKontoblatt KontoPeriode = null;
		public Pelsaria.ProFI.General.clsFi_dfZeitAnzKontoblatt Kontenblatt = null;
		public Pelsaria.ProFI.General.clsFi_dfZeitAnzKontoblatt PMKonto = null;
		public Pelsaria.ProFI.General.clsFi_dfZeitAnzKontoblatt Kassenbuch = null;
		public Pelsaria.ProFI.General.clsFi_dfZeitAnzKontoblatt AktKassenbuch = null;
		public Pelsaria.ProFI.General.clsFi_dfZeitAnzKontoblatt FixKassenbuch = null;
		public Pelsaria.ProFI.General.clsFi_dfZeitAnzeige GuVAkt = null;
		public Pelsaria.ProFI.General.clsFi_dfZeitAnzeige GuVPer = null;
		public Pelsaria.ProFI.General.clsFi_dfZeitAnzeige BilanzAkt = null;
		public Pelsaria.ProFI.General.clsFi_dfZeitAnzeige BilanzPer = null;
		public Pelsaria.ProFI.General.clsFi_dfZeitAnzeige BilanzEröff = null;
		public Pelsaria.ProFI.General.clsFi_dfAnzeige Bankverbindung = null;
		private C1.Win.C1Ribbon.RibbonTab rtBearbeiten;
		public Pelsaria.ProFI.General.clsFi_dfAbgrenzungen dfFiAbgrenzungen = null;
		private C1.Win.C1Ribbon.RibbonGroup rgBuchen;
		private C1.Win.C1Ribbon.RibbonButton rbDialogbuchen;
		private C1.Win.C1Ribbon.RibbonButton rbStapelbuchen;
		private C1.Win.C1Ribbon.RibbonButton rbKassenbuchen;
		private C1.Win.C1Ribbon.RibbonSeparator rsBuchen1;
		private C1.Win.C1Ribbon.RibbonButton rbEroeffnungsbuchungen;
		private C1.Win.C1Ribbon.RibbonButton rbSachkontenOPsBearbeiten;
		private C1.Win.C1Ribbon.RibbonButton rbAbstimmungsKZBearbeiten;
		private C1.Win.C1Ribbon.RibbonGroup rgBearbeitenOrganisieren;
		private C1.Win.C1Ribbon.RibbonButton rbStapelVerwalten;
		private C1.Win.C1Ribbon.RibbonButton rbBuchungenSuchen;
		private C1.Win.C1Ribbon.RibbonButton rbBuchungsjournal;
		private C1.Win.C1Ribbon.RibbonGroup rgAbschluesse;
		private C1.Win.C1Ribbon.RibbonButton rbJahresarbeiten;
		private C1.Win.C1Ribbon.RibbonButton rbUebergabeEBilanz;
		private C1.Win.C1Ribbon.RibbonGroup rgImportExport;
		private C1.Win.C1Ribbon.RibbonButton rbFlexiblerImport;
		private C1.Win.C1Ribbon.RibbonButton rbFreieAbfragen;
		private C1.Win.C1Ribbon.RibbonTab rtKonten;
		private C1.Win.C1Ribbon.RibbonGroup rgVerwalten;
		private C1.Win.C1Ribbon.RibbonGroup rgKontenOrganisieren;
		private C1.Win.C1Ribbon.RibbonButton rbUStAJahreskennziffern;
		private C1.Win.C1Ribbon.RibbonGroup rgDrucken;
		private C1.Win.C1Ribbon.RibbonGroup rgAuswerten;
		private C1.Win.C1Ribbon.RibbonButton rbSachkonten;
		private C1.Win.C1Ribbon.RibbonButton rbDebitoren;
		private C1.Win.C1Ribbon.RibbonButton rbKreditoren;
		private C1.Win.C1Ribbon.RibbonSeparator rsKonten1;
		private C1.Win.C1Ribbon.RibbonButton rbEinmaldebitoren;
		private C1.Win.C1Ribbon.RibbonButton rbEinmalkreditoren;
		private C1.Win.C1Ribbon.RibbonButton rbVerbaende;
		private C1.Win.C1Ribbon.RibbonSeparator rsKonten3;
		private C1.Win.C1Ribbon.RibbonButton rbFremdeBankValidieren;
		private C1.Win.C1Ribbon.RibbonButton rbSammelaenderungen;
		private C1.Win.C1Ribbon.RibbonSplitButton rsbKontenLoeschen;
		private C1.Win.C1Ribbon.RibbonButton rbKontenLoeschenSachkonten;
		private C1.Win.C1Ribbon.RibbonButton rbKontenLoeschenDebitoren;
		private C1.Win.C1Ribbon.RibbonButton rbKontenLoeschenKreditoren;
		private C1.Win.C1Ribbon.RibbonButton rbReorganisationDerSachkonten;
		private C1.Win.C1Ribbon.RibbonButton rbKontenblatt;
		private C1.Win.C1Ribbon.RibbonButton rbKontenplaene;
		private C1.Win.C1Ribbon.RibbonButton rbSummenUndSaldenliste;
		private C1.Win.C1Ribbon.RibbonSeparator rsKonten2;
		private C1.Win.C1Ribbon.RibbonButton rbHauptabschlussübersicht;
		private C1.Win.C1Ribbon.RibbonButton rbVerkehrszahlen;
		private C1.Win.C1Ribbon.RibbonSplitButton rsbZeitraum;
		private C1.Win.C1Ribbon.RibbonButton rbZeitraumBelegdatum;
		private C1.Win.C1Ribbon.RibbonButton rbZeitraumBuchungsdatum;
		private C1.Win.C1Ribbon.RibbonButton rbZeitraumPeriode;
		private C1.Win.C1Ribbon.RibbonButton rb13Periode;
		private C1.Win.C1Ribbon.RibbonSplitButton rsbKassenbuch;
		private C1.Win.C1Ribbon.RibbonButton rbKassenbuchFixiert;
		private C1.Win.C1Ribbon.RibbonButton rbKassenbuchOffen;
		private C1.Win.C1Ribbon.RibbonButton rbKassenbuch;
		private C1.Win.C1Ribbon.RibbonTab rtStammdaten;
		private C1.Win.C1Ribbon.RibbonGroup rgSteuer;
		private C1.Win.C1Ribbon.RibbonTab rtAuswertungen;
		private C1.Win.C1Ribbon.RibbonGroup rgJahresabschluss;
		private C1.Win.C1Ribbon.RibbonTab rtProtokolle;
		private C1.Win.C1Ribbon.RibbonGroup rgKontenstamm;
		private C1.Win.C1Ribbon.RibbonGroup rgStammdatenVerwalten;
		private C1.Win.C1Ribbon.RibbonGroup rgBuchungskreise;
		private C1.Win.C1Ribbon.RibbonGroup rgAuswertungen;
		private C1.Win.C1Ribbon.RibbonButton rbSteuerklassen;
		private C1.Win.C1Ribbon.RibbonButton rbSteuerarten;
		private C1.Win.C1Ribbon.RibbonButton rbSteuersaetze;
		private C1.Win.C1Ribbon.RibbonButton rbNummernkreise;
		private C1.Win.C1Ribbon.RibbonButton rbAnzahlungsvorfaelle;
		private C1.Win.C1Ribbon.RibbonButton rbBelegzusaetze;
		private C1.Win.C1Ribbon.RibbonButton rbKassenbuchungsschablonen;
		private C1.Win.C1Ribbon.RibbonButton rbBuchungstexte;
		private C1.Win.C1Ribbon.RibbonButton rbKategorien;
		private C1.Win.C1Ribbon.RibbonButton rbKontogruppen;
		private C1.Win.C1Ribbon.RibbonButton rbSprachen;
		private C1.Win.C1Ribbon.RibbonButton rbZessionstexte;
		private C1.Win.C1Ribbon.RibbonButton rbBankverbindungen;
		private C1.Win.C1Ribbon.RibbonButton rbZahlungsziele;
		private C1.Win.C1Ribbon.RibbonButton rbWaehrungen;
		private C1.Win.C1Ribbon.RibbonButton rbKurse;
		private C1.Win.C1Ribbon.RibbonButton rbStammdatenAbstimmungsKZ;
		private C1.Win.C1Ribbon.RibbonSplitButton rsbWarenkreditversicherung;
		private C1.Win.C1Ribbon.RibbonButton rbWarenkreditversicherungBereiche;
		private C1.Win.C1Ribbon.RibbonButton rbWarenkreditversicherungStammdaten;
		private C1.Win.C1Ribbon.RibbonSplitButton rsbBuchungskreiseEinrichten;
		private C1.Win.C1Ribbon.RibbonButton rbBuchungskreise;
		private C1.Win.C1Ribbon.RibbonButton rbBuchungskreiseAuswertungskreise;
		private C1.Win.C1Ribbon.RibbonButton rbBuchungskreiseZuordnung;
		private C1.Win.C1Ribbon.RibbonSplitButton rsbAuswertungenEinrichten;
		private C1.Win.C1Ribbon.RibbonButton rbAuswertungenEigeneAuswertungen;
		private C1.Win.C1Ribbon.RibbonButton rbAuswertungenSammelauswertungen;
		private C1.Win.C1Ribbon.RibbonSeparator rsStammdaten1;
		private C1.Win.C1Ribbon.RibbonButton rbAuswertungenAufbauGuV;
		private C1.Win.C1Ribbon.RibbonButton rbAuswertungenAufbauAnlagengitter;
		private C1.Win.C1Ribbon.RibbonButton rbAuswertungenAufbauAktiva;
		private C1.Win.C1Ribbon.RibbonButton rbAuswertungenAufbauPassiva;
		private C1.Win.C1Ribbon.RibbonGroup rgKonten;
		private C1.Win.C1Ribbon.RibbonGroup rgBuchungen;
		private C1.Win.C1Ribbon.RibbonGroup rgAuswertungenSteuer;
		private C1.Win.C1Ribbon.RibbonGroup rgSonstiges;
		private C1.Win.C1Ribbon.RibbonButton rbAktuelleGuV;
		private C1.Win.C1Ribbon.RibbonButton rbPeriodenGuV;
		private C1.Win.C1Ribbon.RibbonSeparator rsAuswertungen1;
		private C1.Win.C1Ribbon.RibbonButton rbAktuelleBilanz;
		private C1.Win.C1Ribbon.RibbonButton rbPeriodenBilanz;
		private C1.Win.C1Ribbon.RibbonButton rbEroeffnungsBilanz;
		private C1.Win.C1Ribbon.RibbonButton rbKontenplan;
		private C1.Win.C1Ribbon.RibbonButton rbAuswertungenSummenUndSaldenliste;
		private C1.Win.C1Ribbon.RibbonButton rbBuisnessCockpit;
		private C1.Win.C1Ribbon.RibbonSplitButton rsbAuswertungenArubaBI;
		private C1.Win.C1Ribbon.RibbonButton rbAuswertungenArubaDashboard;
		private C1.Win.C1Ribbon.RibbonButton rbAuswertungenArubaPortal;
		private C1.Win.C1Ribbon.RibbonSplitButton rsbUebersicht;
		private C1.Win.C1Ribbon.RibbonButton rbHauptabschlussuebersicht;
		private C1.Win.C1Ribbon.RibbonButton rbLiquiditaetsuebersicht;
		private C1.Win.C1Ribbon.RibbonButton rbAuswertungenBuchungsjournal;
		private C1.Win.C1Ribbon.RibbonButton rbAuswertungenKontenblatt;
		private C1.Win.C1Ribbon.RibbonButton rbAuswertungenZahlungseingangsjournal;
		private C1.Win.C1Ribbon.RibbonButton rbUStIDPrüfungsListe;
		private C1.Win.C1Ribbon.RibbonSeparator ribbonSeparator1;
		private C1.Win.C1Ribbon.RibbonButton rbListeZahlungsverkehr;
		private C1.Win.C1Ribbon.RibbonButton rbAnzahlungsrechnungen;
		private C1.Win.C1Ribbon.RibbonButton rbAbstimmungsKZ;
		private C1.Win.C1Ribbon.RibbonSeparator ribbonSeparator2;
		private C1.Win.C1Ribbon.RibbonSplitButton rsbSachkontenOPs;
		private C1.Win.C1Ribbon.RibbonButton rbAktuelleSachkontenOPs;
		private C1.Win.C1Ribbon.RibbonButton rbStichtagsSachkontenOPs;
		private C1.Win.C1Ribbon.RibbonSplitButton rsbUmsatzsteuer;
		private C1.Win.C1Ribbon.RibbonButton rbUStJahreserklaerung;
		private C1.Win.C1Ribbon.RibbonButton rbUStVoranmeldung;
		private C1.Win.C1Ribbon.RibbonButton rbUStVerprobung;
		private C1.Win.C1Ribbon.RibbonButton rbUStDauerfristverlaengerung;
		private C1.Win.C1Ribbon.RibbonButton rbMiniOneStopShop;
		private C1.Win.C1Ribbon.RibbonSplitButton rsbZusammenfassendeMeldung;
		private C1.Win.C1Ribbon.RibbonButton rbZusammenfassendeMeldung;
		private C1.Win.C1Ribbon.RibbonButton rbZusammenfassendeMeldungVerprobung;
		private C1.Win.C1Ribbon.RibbonButton rbKammerumlage;
		private C1.Win.C1Ribbon.RibbonGroup rgBankverbindungen;
		private C1.Win.C1Ribbon.RibbonGroup rgProtokolleBuchungen;
		private C1.Win.C1Ribbon.RibbonGroup rgAufbauten;
		private C1.Win.C1Ribbon.RibbonGroup rgBenutzer;
		private C1.Win.C1Ribbon.RibbonButton rbKontenstammSachkonten;
		private C1.Win.C1Ribbon.RibbonButton rbKontenstammKunden;
		private C1.Win.C1Ribbon.RibbonButton rbKontenstammLieferanten;
		private C1.Win.C1Ribbon.RibbonButton rbKontenstammPersonenkonten;
		private C1.Win.C1Ribbon.RibbonButton rbBankverbindungenEigene;
		private C1.Win.C1Ribbon.RibbonButton rbBankverbindungenKunden;
		private C1.Win.C1Ribbon.RibbonButton rbBankverbindungenLieferanten;
		private C1.Win.C1Ribbon.RibbonButton rbBankverbindungenAlle;
		private C1.Win.C1Ribbon.RibbonButton rbBuchungenFibuBuchungstext;
		private C1.Win.C1Ribbon.RibbonButton rbBuchungenKoreBuchungstext;
		private C1.Win.C1Ribbon.RibbonButton rbBuchungenFibuStapel;
		private C1.Win.C1Ribbon.RibbonSplitButton rsbAufbautenFibu;
		private C1.Win.C1Ribbon.RibbonButton rbAufbautenFibuBilanzAktiv;
		private C1.Win.C1Ribbon.RibbonButton rbAufbautenFibuBilanzPassiv;
		private C1.Win.C1Ribbon.RibbonButton rbAufbautenFibuGuV;
		private C1.Win.C1Ribbon.RibbonSplitButton rsbAufbautenChefinfo;
		private C1.Win.C1Ribbon.RibbonButton rbAufbautenChefinfoBenennung;
		private C1.Win.C1Ribbon.RibbonButton rbAufbautenChefinfoAufbau;
		private C1.Win.C1Ribbon.RibbonSplitButton rsbAufbautenKore;
		private C1.Win.C1Ribbon.RibbonButton rbAufbautenKoreBenennung;
		private C1.Win.C1Ribbon.RibbonButton rbAufbautenKoreAufbau;
		private C1.Win.C1Ribbon.RibbonButton rbBenutzerRechte;
		private C1.Win.C1Ribbon.RibbonButton rbBenutzerAnmeldungen;
		private C1.Win.C1Ribbon.RibbonSplitButton rsbMonatsabschluss;
		private C1.Win.C1Ribbon.RibbonButton rbMonatsabschlussDurchfuehren;
		private C1.Win.C1Ribbon.RibbonButton rbMonatsabschlussZuruecksetzten;
		private C1.Win.C1Ribbon.RibbonButton rbStandardkonten;
		private C1.Win.C1Ribbon.RibbonButton rbWinScpSettings;
		private C1.Win.C1Ribbon.RibbonButton rbMiniDmsBelegprüfer;
		private C1.Win.C1Ribbon.RibbonButton rbDialogKonfigurator;
		private C1.Win.C1Ribbon.RibbonButton rbAbgrenzungen;


		public Pelsaria.PPJ.Runtime.Sql.SalSqlHandle hSqlReorg = Pelsaria.PPJ.Runtime.Sql.SalSqlHandle.Null;

		public Pelsaria.PPJ.Runtime.SalArray<SalString> saDummy = new Pelsaria.PPJ.Runtime.SalArray<SalString>() ;

		public Pelsaria.PPJ.Runtime.SalNumber nDummy = 0 ;

		public Pelsaria.PPJ.Runtime.SalString sDummy = "" ;

		public Pelsaria.PPJ.Runtime.SalWindowHandle hWndAuswertung = Pelsaria.PPJ.Runtime.SalWindowHandle.Null;

		public Pelsaria.ProFI.General.fcFi_GuVBilanz GuVBilanz = new Pelsaria.ProFI.General.fcFi_GuVBilanz();

		public Pelsaria.ProFI.General.fcFi_tBenDefReport tBenDefReport = new Pelsaria.ProFI.General.fcFi_tBenDefReport();
		
		public Pelsaria.PPJ.Runtime.SalArray<SalString> saTokens = new Pelsaria.PPJ.Runtime.SalArray<SalString>();
		
		public Pelsaria.PPJ.Runtime.SalNumber nTokens = 0;
		
		public Pelsaria.PPJ.Runtime.SalNumber nAuswertbareProtokolltabellen = 0;
		#endregion

		#region Constructors

		public mdiMain() : base()
		{
			App.Statics.mdiMain = this;
			
			//This call is required by the SAL.NET designer.
			InitializeComponent();
																		
			base.MenuShortcuts = new Pelsaria.ProFI.General.Shortcuts.FibuShortcuts();
			
			this.ShowRibbonTab(rtBearbeiten);
			Pelsaria.ProFI.General.BasicSettings.WriteRegistrySettings();
			Pelsaria.ProFI.Basis.ActiveUserTask.Instance.StartRefreshingFibuBenutzer();
		}
		
	    protected override void OnMdiCreateAutomaticForms()
		{
			//Do not automatically create MDI-child-forms.
		}
				
		#endregion

	
		public static mdiMain CreateWindow (System.Windows.Forms.Control owner)
		{
            mdiMain newWindow = new mdiMain();
            newWindow.Show(owner);
			return newWindow;
		}
				
		[System.Diagnostics.DebuggerStepThrough()]
		public static new mdiMain FromHandle(SalWindowHandle handle)
		{
			return (mdiMain)SalWindow.FromHandle(handle, typeof(mdiMain));
		}
		
        public override void SetKeyTips()
        {
            this.rtBearbeiten.KeyTip = "B";
            this.rtKonten.KeyTip = "K";
            this.rtAuswertungen.KeyTip = "U";
            this.rtStammdaten.KeyTip = "S";
            this.rtProtokolle.KeyTip = "P";
            base.SetKeyTips();
        }
    }
}

#pragma warning restore 1591
