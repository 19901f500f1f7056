/*
 * Handles the main MDI frame's close request and its function-key messages, mostly by passing them
 * on to other windows. Closing can ask the user to confirm, then notifies child windows, saves
 * search-field state and stores the window layout. F8, F9 and Konto forward their parameters under
 * fixed message numbers. F10 reopens one of several dialogs, chosen by lParam and parented to the
 * window in wParam. F12 goes to the active form, or to the F12 button when there is no separate
 * form.
 */
using System.Windows.Forms;
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Windows;

using Pelsaria.ProFI.General;
using Pelsaria.ProFI.Basis;
#pragma warning disable 109

namespace Pelsaria.ProFI.Fibu {
	public partial class mdiMain : clsMDIRibbonBar {
		private void mdiMain_OnSAM_Close(object sender, WindowActionsEventArgs e) {
			e.Handled = true;
			// When global option 10 is set and wParam is zero, the user is asked to confirm, with
			// the product name put in place of ##1. Declining sets Return to false, which cancels
			// the close before anything is saved.
			if((bool)Basis.Var.Statics.GlobalOption.GetNumber(10) && !Sys.wParam && !Basis.Int.GlobalFrage(Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate("Wollen Sie ##1 wirklich beenden?"), Basis.Var.Statics.PRODUKT_Name))) {
				e.Return = false;
				return;
			}
			// Child windows are notified first. Search-field state and window layout are saved
			// afterwards.
			SendMessageToChildren(16, 0, 0);
			SuchFeldHandler.Save();
			// The layout is not stored when the window state is 4.
			if(GetWindowState() != 4) {
				Basis.Int.ProfileSpeichereAussehen("Finanzbuchhaltung", Const.FIBU_INI_ENTRY_Main, this, GetWindowState());
			}
		}
		private void mdiMain_OnPM_F8(object sender, WindowActionsEventArgs e) {
			e.Handled = true;
			SendMessage(16585, 414, Sys.lParam );
			e.Return = true;
		}
		private void mdiMain_OnPM_F9(object sender, WindowActionsEventArgs e) {
			e.Handled = true;
			SendMessage(16585, 416, Sys.lParam );
			e.Return = true;
		}
		private void mdiMain_OnPM_F10(object sender, WindowActionsEventArgs e) {
			e.Handled = true;
			// The event is marked handled but nothing else happens when focus is on a control of
			// type 1 outside frmFBuchen, or when the focused control's real parent is frmFBuchen.
			if(!(Sal.GetFocus().GetControlType() == 1 && General.Int.GetItemNameX(Sys.hWndForm) != "frmFBuchen")) {
				if(General.Int.GetItemNameX(Basis.Int.SystemGetRealParent(Sal.GetFocus())) != "frmFBuchen") {
					// lParam picks the dialog: 0 or 1 opens wndZeitraum, 2 wndSteuer, 3
					// wndVariabelPer, 4 wndPerPeriode, 5 wndADatDatumPer, and 8 or 9 wndOSS. A
					// shown instance is destroyed first. Any other value opens nothing but still
					// returns true.
					if(Sys.lParam == 1 || !Sys.lParam) {
						if(General.Var.Statics.gbFi_ZeitraumZeige) {
							General.App.Statics.wndZeitraum.DestroyWindow();
						}
						wndZeitraum.CreateWindow(Sys.wParam.ToWindowHandle(), Sys.wParam.ToWindowHandle() );
					}
					else if(Sys.lParam == 3) {
						if(General.Var.Statics.gbFi_VariabelPerZeige) {
							General.App.Statics.wndVariabelPer.DestroyWindow();
						}
						wndVariabelPer.CreateWindow(Sys.wParam.ToWindowHandle(), Sys.wParam.ToWindowHandle() );
					}
					else if(Sys.lParam == 2) {
						if(General.Var.Statics.gbFi_SteuerZeige) {
							General.App.Statics.wndSteuer.DestroyWindow();
						}
						wndSteuer.CreateWindow(Sys.wParam.ToWindowHandle(), Sys.wParam.ToWindowHandle() );
					}
					else if(Sys.lParam == 8 || Sys.lParam == 9) {
						if(General.Var.Statics.gbFi_SteuerZeige) {
							General.App.Statics.wndOSS.DestroyWindow();
						}
						wndOSS.CreateWindow(Sys.wParam.ToWindowHandle(), Sys.wParam.ToWindowHandle() );
					}
					else if(Sys.lParam == 4) {
						if(General.Var.Statics.gbFi_PerPeriodeZeige) {
							General.App.Statics.wndPerPeriode.DestroyWindow();
						}
						wndPerPeriode.CreateWindow(Sys.wParam.ToWindowHandle(), Sys.wParam.ToWindowHandle() );
					}
					else if(Sys.lParam == 5) {
						if(General.Var.Statics.gbFi_PerDatumZeige) {
							General.App.Statics.wndADatDatumPer.DestroyWindow();
						}
						wndADatDatumPer.CreateWindow(Sys.wParam.ToWindowHandle(), Sys.wParam.ToWindowHandle() );
					}

					e.Return = true;
					return;
				}
			}
		}
		private void mdiMain_OnPM_F12(object sender, WindowActionsEventArgs e) {
			e.Handled = true;
			SalWindowHandle hWnd;
			hWnd = Basis.Int.SystemGetRealWindowHandle(Sys.hWndForm);
			// A null handle, the frame itself or hWndAuswertung leaves no form to take F12, so the
			// button handles it instead.
			if(hWnd == SalWindowHandle.Null || hWnd == (SalWindowHandle)this || hWnd == this.hWndAuswertung) {
				pbF12.SendMessage(8198, 0, 0);
				return;
			}
			hWnd.SendMessage(16701, 0, 0);
		}
		private void mdiMain_OnPM_Konto(object sender, WindowActionsEventArgs e) {
			e.Handled = true;
			PMKonto.SendMessage(16702, Sys.wParam, Sys.lParam );
			e.Return = true;
		}
    }
}
#pragma warning restore 109
