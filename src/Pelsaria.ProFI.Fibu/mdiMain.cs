using C1.Win.C1Ribbon;
using Infragistics.Win.UltraWinTabbedMdi;
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Sql;
using Pelsaria.PPJ.Runtime.Windows;
using Pelsaria.ProFI.Basis;
using Pelsaria.ProFI.General;
using System;
using System.Windows.Forms;

namespace Pelsaria.ProFI.Fibu {
	public partial class mdiMain : clsMDIRibbonBar {

		#region Shared content
		public SalNumber SuchfeldSuche(SalNumber pnSuche, SalNumber pnlParam) {
			SqlLocals.SuchfeldSucheLocals SQL = new SqlLocals.SuchfeldSucheLocals();
			SalContext ctx = new SalContext(this, SQL);
			try {
			SQL.pnSuche = pnSuche;
			SQL.pnlParam = pnlParam;
			
			if (IsEnabled()) {
				SQL.psSuche = SalString.FromHandle(SQL.pnlParam, false);
				switch ((int)SQL.pnSuche) {
					case 1:
						SQL.Konto.nKonto = 0;
						SQL.Konto.sBezeichnung = SQL.psSuche;
						if (SQL.Konto.BestimmeKonto(0)) {
							if (SQL.Konto.sKontoArt == "KO") {
								dlgSachkonto.CreateWindow(this, SQL.Konto.nKonto, 8);
							}
							else if (SQL.Konto.sKontoArt == "DE") {
								dlgFiKont_Debitor.CreateWindow(this, SQL.Konto.nKonto, 8);
							}
							else if (SQL.Konto.sKontoArt == "KE") {
								dlgFiKont_Kreditor.CreateWindow(this, SQL.Konto.nKonto, 8);
							}
						}
						else {
							General.Int.FiBeep(Basis.Int.NLSTranslate("Das angegebene Konto existiert nicht."));
						}
						break;
					case 3:
						SQL.bKonto = 0;
						if (Basis.Var.Statics.gsFirmRefID != Basis.Var.Statics.gsFirmPersonenRefID) {
							SQL.sWhere = " WHERE ( i_firm_refid = " + Basis.Var.Statics.gsFirmRefID
									   + " Or i_firm_refid = " + Basis.Var.Statics.gsFirmPersonenRefID + " ) ";
						}
						else {
							SQL.sWhere = " WHERE i_firm_refid = " + Basis.Var.Statics.gsFirmRefID;
						}
						SQL.sWhere = SQL.sWhere
							+ " \r\n" +
							"	AND c_archiv IS NULL \r\n" +
							"	AND c_name LIKE '" + (((string)SQL.psSuche) ?? "").Replace("'", "''") + "%'";

						Basis.Var.Statics.gsSqlString =
							"SELECT COUNT(*) FROM fibu_konto " + SQL.sWhere + " INTO :nAnzahl ";

						if (Basis.Var.Statics.ghSqlGlobal.PrepareAndExecute(Basis.Var.Statics.gsSqlString, WhenSqlError.CALLER)
						&& Basis.Var.Statics.ghSqlGlobal.FetchNext(ref Basis.Var.Statics.gnSqlFetch, WhenSqlError.CALLER)) {
							if (SQL.nAnzahl == 0) {
								SQL.bKonto = 0;
							}
							else if (SQL.nAnzahl == 1) {
								SQL.Konto.Connect();
								SQL.Konto.Prepare("FROM fibu_konto " + SQL.sWhere);
								if (SQL.Konto.Execute(0) && SQL.Konto.Fetch()) {
									SQL.bKonto = 1;
								}
								else {
									SQL.bKonto = 0;
								}
							}
							else {
								SQL.bKonto = 0;
								if (dlgFKontenSuche.ModalDialog(Sys.hWndNULL, 0x10, SQL.psSuche, ref SQL.nKontoNummer)) {
									SQL.Konto.nKonto = SQL.nKontoNummer;
									SQL.Konto.sBezeichnung = "";
									if (SQL.Konto.BestimmeKonto(0)) {
										SQL.bKonto = 1;
									}
								}
							}
						}
						if (SQL.bKonto) {
							if (SQL.Konto.sKontoArt == "KO") {
								dlgSachkonto.CreateWindow(this, SQL.Konto.nKonto, 16);
							}
							else if (SQL.Konto.sKontoArt == "DE") {
								dlgFiKont_Debitor.CreateWindow(this, SQL.Konto.nKonto, 16);
							}
							else if (SQL.Konto.sKontoArt == "KE") {
								dlgFiKont_Kreditor.CreateWindow(this, SQL.Konto.nKonto, 16);
							}
						}
						else {
							General.Int.FiBeep(Basis.Int.NLSTranslate("Das angegebene Konto existiert nicht."));
						}
						break;
					case 2:
						if (SQL.psSuche.IsValidNumber()) {
							SQL.Konto.nKonto = SQL.psSuche.ToNumber();
							SQL.Konto.sBezeichnung = SQL.psSuche;
							if (SQL.Konto.BestimmeKonto(1)) {
								if (SQL.Konto.sKontoArt == "KO") {
									dlgSachkonto.CreateWindow(this, SQL.Konto.nKonto, 4);
								}
								else if (SQL.Konto.sKontoArt == "DE") {
									dlgFiKont_Debitor.CreateWindow(this, SQL.Konto.nKonto, 4);
								}
								else if (SQL.Konto.sKontoArt == "KE") {
									dlgFiKont_Kreditor.CreateWindow(this, SQL.Konto.nKonto, 4);
								}
							}
							else {
								General.Int.FiBeep(Basis.Int.NLSTranslate("Das angegebene Konto existiert nicht."));
							}
						}
						break;
					case 4:
						SQL.sDummy = Basis.Int.SqlFormatNumber(Sal.WindowHandleToNumber(this), 0) + "~"
								   + Basis.Int.SqlFormatNumber(4, 0) + "~" + SQL.psSuche;
						SQL.lWert = SQL.sDummy.ToHandle();
						SendMessage(16795, 422, SQL.lWert);
						break;
					case 5:
						SQL.sDummy = Basis.Int.SqlFormatNumber(Sal.WindowHandleToNumber(this), 0) + "~"
								   + Basis.Int.SqlFormatNumber(5, 0) + "~" + SQL.psSuche;
						SQL.lWert = SQL.sDummy.ToHandle();
						SendMessage(16795, 422, SQL.lWert);
						break;
					case 16:
					case 32:
					case 48:
					case 64:
					case 80:
					case 96:
					case 112:
					case 128:
					case 144:
					case 160:
					case 176:
					case 192:
					case 208:
					case 224:
					case 240:
						SQL.nAnzahl = fcFi_GlobalerBeleg.Statics.FreieWerte.SucheVerweis(Basis.Var.Statics.ghSqlFind, 1, pnSuche / 16, SQL.psSuche, SQL.naX);
						if (SQL.nAnzahl > 0) {
							if (SQL.nAnzahl == 1) {
								SQL.sDummy = Basis.Int.SqlFormatNumber(Sal.WindowHandleToNumber(this), 0) + "~"
											+ Basis.Int.SqlFormatNumber(5, 0) + "~"
											+ Basis.Int.SqlFormatNumber(SQL.naX[0], 0);
								SQL.lWert = SQL.sDummy.ToHandle();
								SendMessage(16795, 422, SQL.lWert);
							}
							else {
								SQL.sDummy = Basis.Int.SqlFormatNumber(Sal.WindowHandleToNumber(this), 0) + "~"
											+ Basis.Int.SqlFormatNumber(SQL.pnSuche, 0) + "~" + SQL.psSuche;
								SQL.lWert = SQL.sDummy.ToHandle();
								SendMessage(16795, 422, SQL.lWert);
							}
						}
						else {
							General.Int.FiBeep(Basis.Int.NLSTranslate("Der freie Parameter existiert nicht."));
						}
						break;
				}
				
			}
			
			return 0;
			}
			finally {
				if (ctx != null) ctx.Dispose();
			}
		}
		#endregion Shared content

		public bool AktionIstZulässig(SalNumber aktion) {
			using (new SalContext(this)) {
				return General.Var.Statics.gFibuListWindow.Recht(aktion);
			}
		}
		public SalWindowHandle GetAufrufer(SalNumber nPar_LParam) {
			using (new SalContext(this)) {
				return nPar_LParam ? nPar_LParam.ToWindowHandle() : SalWindowHandle.Null;
			}
		}
		public void InitCH() {
			using (new SalContext(this)) {
				Basis.Var.Statics.SAKO_Klasse_GuV_Str = Basis.Int.NLSTranslate("Erfolgsrechnung");
			}
		}
		protected override void UltraTabbedMdiManager1_TabClosing(object sender,
		                                                          CancelableMdiTabEventArgs e) {
			base.UltraTabbedMdiManager1_TabClosing(sender, e);
			if (e.Tab != null && e.Tab.Form != null) {
				dfFiUStVA.SendMessage(16687, ((SalWindowHandle)e.Tab.Form).ToNumber(),
				                      ((SalString)e.Tab.TextResolved).ToHandle());
			}
		}
		private void mdiMain_WindowActions(object sender, WindowActionsEventArgs e) {
			switch (e.ActionType) {
				case 16393:
					mdiMain_OnUMSG_Create(sender, e);
					break;
				case 8248:
					mdiMain_OnSAM_CreateComplete(sender, e);
					break;
				case 16394:
					mdiMain_OnUMSG_Destroy(sender, e);
					break;
				case 8220:
					mdiMain_OnSAM_Help(sender, e);
					break;
				case 16:
					mdiMain_OnSAM_Close(sender, e);
					break;
				case 16697:
					mdiMain_OnPM_F8(sender, e);
					break;
				case 16698:
					mdiMain_OnPM_F9(sender, e);
					break;
				case 16699:
					mdiMain_OnPM_F10(sender, e);
					break;
				case 16701:
					mdiMain_OnPM_F12(sender, e);
					break;
				case 16702:
					mdiMain_OnPM_Konto(sender, e);
					break;
				case 16585:
					mdiMain_OnPM_Populate(sender, e);
					break;
				case 16724:
					mdiMain_OnPM_CheckRecht(sender, e);
					break;
				case 17889:
					mdiMain_OnPM_RSNotify(sender, e);
					break;
				case 16795:
					mdiMain_OnPMFi_Aktion(sender, e);
					break;
				case 16791:
					mdiMain_OnPMFi_SetValue(sender, e);
					break;
				case 22:
					mdiMain_OnWM_ENDSESSION(sender, e);
					break;
				case 16700:
					break;
			}
		}
	}
}
