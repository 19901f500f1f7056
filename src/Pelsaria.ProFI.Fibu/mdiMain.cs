/*
 * Handles the main window's search field and routes window actions to their handlers.
 * SuchfeldSuche reads the search text from a string handle and branches on the search kind. It
 * either finds an account by name or number and opens the dialog for its account type, or counts
 * name-prefix matches in SQL and asks the user to pick when several match. Other kinds pack the
 * text into a tilde-separated string and send it as message 16795, which mdiMain_WindowActions
 * routes to mdiMain_OnPMFi_Aktion. The remaining members check rights, convert a parameter to a
 * caller handle, set a translated label and notify dfFiUStVA when an MDI tab closes.
 */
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
		/// <summary>
		/// Returns 0 on every path and does nothing while the window is disabled. pnlParam is a
		/// string handle holding the search text. pnSuche selects the search kind; a kind with no
		/// case leaves the switch with no effect.
		/// </summary>
		public SalNumber SuchfeldSuche(SalNumber pnSuche, SalNumber pnlParam) {
			SqlLocals.SuchfeldSucheLocals locals = new SqlLocals.SuchfeldSucheLocals();
			SalContext ctx = new SalContext(this, locals);
			try {
			locals.pnSuche = pnSuche;
			locals.pnlParam = pnlParam;
			
			if (IsEnabled()) {
				locals.psSuche = SalString.FromHandle(locals.pnlParam, false);
				switch ((int)locals.pnSuche) {
					// Kind 1 clears the account number so BestimmeKonto(0) resolves by name.
					// sKontoArt "KO", "DE" or "KE" picks the dialog; any other type opens nothing.
					case 1:
						locals.Konto.nKonto = 0;
						locals.Konto.sBezeichnung = locals.psSuche;
						if (locals.Konto.BestimmeKonto(0)) {
							if (locals.Konto.sKontoArt == "KO") {
								dlgSachkonto.CreateWindow(this, locals.Konto.nKonto, 8);
							}
							else if (locals.Konto.sKontoArt == "DE") {
								dlgFiKont_Debitor.CreateWindow(this, locals.Konto.nKonto, 8);
							}
							else if (locals.Konto.sKontoArt == "KE") {
								dlgFiKont_Kreditor.CreateWindow(this, locals.Konto.nKonto, 8);
							}
						}
						else {
							General.Int.FiBeep(Basis.Int.NLSTranslate("Das angegebene Konto existiert nicht."));
						}
						break;
					// Kind 3 counts the unarchived accounts of the current firm whose name starts
					// with the text. No match leads to the beep, one match is loaded directly, and
					// several open dlgFKontenSuche to pick an account number.
					case 3:
						locals.bKonto = 0;
						// Differing firm and person firm ids include accounts of both. Equal ids
						// give only " WHERE i_firm_refid = " plus the id.
						if (Basis.Var.Statics.gsFirmRefID != Basis.Var.Statics.gsFirmPersonenRefID) {
							locals.sWhere = " WHERE ( i_firm_refid = " + Basis.Var.Statics.gsFirmRefID
									   + " Or i_firm_refid = " + Basis.Var.Statics.gsFirmPersonenRefID + " ) ";
						}
						else {
							locals.sWhere = " WHERE i_firm_refid = " + Basis.Var.Statics.gsFirmRefID;
						}
						// Single quotes are doubled, so O'Neil becomes LIKE 'O''Neil%'. A null
						// search text is treated as empty, which matches every name.
						locals.sWhere = locals.sWhere
							+ " \r\n" +
							"	AND c_archiv IS NULL \r\n" +
							"	AND c_name LIKE '" + (((string)locals.psSuche) ?? "").Replace("'", "''") + "%'";

						Basis.Var.Statics.gsSqlString =
							"SELECT COUNT(*) FROM fibu_konto " + locals.sWhere + " INTO :nAnzahl ";

						// If prepare or fetch fails, bKonto keeps the 0 set above and the
						// not-found beep follows. The count is read from locals.nAnzahl after
						// FetchNext.
						if (Basis.Var.Statics.ghSqlGlobal.PrepareAndExecute(Basis.Var.Statics.gsSqlString, WhenSqlError.CALLER)
						&& Basis.Var.Statics.ghSqlGlobal.FetchNext(ref Basis.Var.Statics.gnSqlFetch, WhenSqlError.CALLER)) {
							if (locals.nAnzahl == 0) {
								locals.bKonto = 0;
							}
							else if (locals.nAnzahl == 1) {
								locals.Konto.Connect();
								// Reuses the same WHERE, so the single counted row is fetched into
								// Konto.
								locals.Konto.Prepare("FROM fibu_konto " + locals.sWhere);
								if (locals.Konto.Execute(0) && locals.Konto.Fetch()) {
									locals.bKonto = 1;
								}
								else {
									locals.bKonto = 0;
								}
							}
							else {
								locals.bKonto = 0;
								if (dlgFKontenSuche.ModalDialog(Sys.hWndNULL, 0x10, locals.psSuche, ref locals.nKontoNummer)) {
									locals.Konto.nKonto = locals.nKontoNummer;
									locals.Konto.sBezeichnung = "";
									// The picked number is resolved with an empty name, so only
									// the number decides the match.
									if (locals.Konto.BestimmeKonto(0)) {
										locals.bKonto = 1;
									}
								}
							}
						}
						// bKonto becomes 1 only after the single row is fetched or the picked
						// number resolves.
						if (locals.bKonto) {
							if (locals.Konto.sKontoArt == "KO") {
								dlgSachkonto.CreateWindow(this, locals.Konto.nKonto, 16);
							}
							else if (locals.Konto.sKontoArt == "DE") {
								dlgFiKont_Debitor.CreateWindow(this, locals.Konto.nKonto, 16);
							}
							else if (locals.Konto.sKontoArt == "KE") {
								dlgFiKont_Kreditor.CreateWindow(this, locals.Konto.nKonto, 16);
							}
						}
						else {
							General.Int.FiBeep(Basis.Int.NLSTranslate("Das angegebene Konto existiert nicht."));
						}
						break;
					case 2:
						// Kind 2 needs numeric text; non-numeric text returns silently, without
						// the beep.
						if (locals.psSuche.IsValidNumber()) {
							locals.Konto.nKonto = locals.psSuche.ToNumber();
							locals.Konto.sBezeichnung = locals.psSuche;
							if (locals.Konto.BestimmeKonto(1)) {
								if (locals.Konto.sKontoArt == "KO") {
									dlgSachkonto.CreateWindow(this, locals.Konto.nKonto, 4);
								}
								else if (locals.Konto.sKontoArt == "DE") {
									dlgFiKont_Debitor.CreateWindow(this, locals.Konto.nKonto, 4);
								}
								else if (locals.Konto.sKontoArt == "KE") {
									dlgFiKont_Kreditor.CreateWindow(this, locals.Konto.nKonto, 4);
								}
							}
							else {
								General.Int.FiBeep(Basis.Int.NLSTranslate("Das angegebene Konto existiert nicht."));
							}
						}
						break;
					case 4:
						// Builds "windowHandle~4~text", passes it as a string handle and sends
						// message 16795 with 422.
						locals.sDummy = Basis.Int.SqlFormatNumber(Sal.WindowHandleToNumber(this), 0) + "~"
								   + Basis.Int.SqlFormatNumber(4, 0) + "~" + locals.psSuche;
						locals.lWert = locals.sDummy.ToHandle();
						SendMessage(16795, 422, locals.lWert);
						break;
					case 5:
						locals.sDummy = Basis.Int.SqlFormatNumber(Sal.WindowHandleToNumber(this), 0) + "~"
								   + Basis.Int.SqlFormatNumber(5, 0) + "~" + locals.psSuche;
						locals.lWert = locals.sDummy.ToHandle();
						SendMessage(16795, 422, locals.lWert);
						break;
					// Multiples of 16 up to 240 carry a free-parameter index in pnSuche / 16; for
					// example, 48 gives 3. SucheVerweis returns the match count and fills naX.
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
						locals.nAnzahl = fcFi_GlobalerBeleg.Statics.FreieWerte.SucheVerweis(Basis.Var.Statics.ghSqlFind, 1, pnSuche / 16, locals.psSuche, locals.naX);
						if (locals.nAnzahl > 0) {
							// Exactly one match sends kind 5 with the found value naX[0] instead
							// of the text. Several matches send the original kind and text.
							if (locals.nAnzahl == 1) {
								locals.sDummy = Basis.Int.SqlFormatNumber(Sal.WindowHandleToNumber(this), 0) + "~"
											+ Basis.Int.SqlFormatNumber(5, 0) + "~"
											+ Basis.Int.SqlFormatNumber(locals.naX[0], 0);
								locals.lWert = locals.sDummy.ToHandle();
								SendMessage(16795, 422, locals.lWert);
							}
							else {
								locals.sDummy = Basis.Int.SqlFormatNumber(Sal.WindowHandleToNumber(this), 0) + "~"
											+ Basis.Int.SqlFormatNumber(locals.pnSuche, 0) + "~" + locals.psSuche;
								locals.lWert = locals.sDummy.ToHandle();
								SendMessage(16795, 422, locals.lWert);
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
				// Disposes the context even when a lookup throws.
				if (ctx != null) ctx.Dispose();
			}
		}
		#endregion Shared content

		public bool AktionIstZulässig(SalNumber aktion) {
			using (new SalContext(this)) {
				// Rights are decided by the global list window's Recht.
				return General.Var.Statics.gFibuListWindow.Recht(aktion);
			}
		}
		public SalWindowHandle GetAufrufer(SalNumber nPar_LParam) {
			using (new SalContext(this)) {
				// A zero parameter yields the null handle; any other value is converted to a
				// window handle.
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
			// The base handler runs first. dfFiUStVA then gets the closing form's handle and
			// resolved tab text, unless the tab or its form is null.
			base.UltraTabbedMdiManager1_TabClosing(sender, e);
			if (e.Tab != null && e.Tab.Form != null) {
				dfFiUStVA.SendMessage(16687, ((SalWindowHandle)e.Tab.Form).ToNumber(),
				                      ((SalString)e.Tab.TextResolved).ToHandle());
			}
		}
		/// <summary>
		/// Action type 16700 is matched and ignored; unlisted types are ignored as well.
		/// </summary>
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
