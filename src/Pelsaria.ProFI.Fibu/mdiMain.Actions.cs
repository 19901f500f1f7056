/*
 * Handles the window messages that reach the main MDI window and several of its controls, turning
 * each message into a concrete step such as opening a window, clicking a control or passing the
 * message on. Per-control WindowActions methods switch on e.ActionType and call the matching On…
 * handler. The action type numbers follow pbF12_WindowActions and similar: 8193 runs the Create
 * handler, 8198 the Click handler, 16 the Close handler and 16786 the Anzeige handler. The two
 * large handlers read an action code from Sys.wParam and a payload from Sys.lParam. They then send
 * 8198 to a control so that control's click handler does the work, send the message to the base
 * window as 16585, or open a window directly. Several cases share the sDummy, nDummy and saDummy
 * fields as scratch space, so each use overwrites the last.
 */
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Windows;
using Pelsaria.ProFI.Basis;
using Pelsaria.ProFI.General;

namespace Pelsaria.ProFI.Fibu
{
	public partial class mdiMain : clsMDIRibbonBar
	{
		/// <summary>
		/// Tells the sender whether the action code in wParam is allowed: the result of
		/// AktionIstZulässig is cast to SalNumber and returned as the message result.
		/// </summary>
		private void mdiMain_OnPM_CheckRecht(object sender, WindowActionsEventArgs e)
		{
			e.Handled = true;
			e.Return = (SalNumber)AktionIstZulässig(Sys.wParam);
		}

		/// <summary>
		/// Handles search notifications. wParam selects the kind of search, and lParam carries
		/// either a string handle or a plain number depending on the case. Codes not listed are
		/// still marked handled and so are swallowed.
		/// </summary>
		private void mdiMain_OnPM_RSNotify(object sender, WindowActionsEventArgs e)
		{
			// Only the Belegsuche case fills this array.
			SalArray<SalString> saSuche = new SalArray<SalString>();

			e.Handled = true;
			switch ((int)Sys.wParam)
			{
				case 424:  // Kontensuche
						// Without the right from gFibuListWindow.Recht the case just breaks.
						// Because e.Handled is already true, the notification is dropped with no
						// message.
						if (!General.Var.Statics.gFibuListWindow.Recht(Sys.wParam))
						{
							break;
						}
						// lParam is a handle to a string holding the account number. It is
						// converted to a number and sent to PMKonto, with this window's handle as
						// wParam so PMKonto knows where the request came from.
						sDummy = SalString.FromHandle(Sys.lParam, false);
						PMKonto.SendMessage(16702, Sal.WindowHandleToNumber(this), sDummy.ToNumber());
					break;

				case 413: case 415: case 417:  // Schlüsselsuche
					SuchfeldSuche(2, Sys.lParam);
					break;

				case 422:  // Belegsuche
						if (!General.Var.Statics.gFibuListWindow.Recht(Sys.wParam))
						{
							break;
						}
						// Splits the string on ';' into saSuche. A non-empty third token, the
						// document number, is used first and opens frmFBeleg in mode 4. Only when
						// it is empty does the first token, the booking number, open mode 5, and
						// an empty booking number brings up the cancel message instead.
						SalString.FromHandle(Sys.lParam, false).Tokenize("", ";", saSuche);
						if (saSuche[2] == "") {
							if (saSuche[0] != "") {
								frmFBeleg.CreateWindow(this, 5, saSuche[0]);
							} else {
								Pelsaria.ProFI.Basis.Int.MessageCancel(Pelsaria.ProFI.Basis.Int.NLSTranslate("Sie habe keine gültige Buchungsnummer gewählt."));
							}
						} else {
							if (saSuche[2] != "") {
								frmFBeleg.CreateWindow(this, 4, saSuche[2]);
							} else {
								Pelsaria.ProFI.Basis.Int.MessageCancel(Pelsaria.ProFI.Basis.Int.NLSTranslate("Sie habe keine gültige Belegnummer gewählt."));
							}
						}
					break;

				// Forwarded to the base window unchanged and, unlike 424, 422 and 465, without a
				// rights check.
				case 446:  // Zahlungssuche
					base.SendMessage(16585, Sys.wParam, Sys.lParam);
					break;

				case 465:  // Kontoinhaberabfrage
						if (!General.Var.Statics.gFibuListWindow.Recht(Sys.wParam))
						{
							break;
						}
						base.SendMessage(16585, Sys.wParam, Sys.lParam);
					break;

				case 457:  // UmsatzTax Prozess für AW beschleunigen
						// Only clicks Steuerart; wParam and lParam are not passed on.
						Steuerart.SendMessage(8198, 0, 0);
					break;

				case 458:  // UmsatzTax Prozess für AW beschleunigen
						// Unlike 446 and 460, lParam is a string handle here, so it is converted
						// to a number before being forwarded.
						base.SendMessage(16585, Sys.wParam, SalString.FromHandle(Sys.lParam, false).ToNumber());
					break;

				case 460:  // Auswertungen
						base.SendMessage(16585, Sys.wParam, Sys.lParam);
					break;
			}
		}

		/// <summary>
		/// Opens or triggers an action. If gFibuListWindow.IsAktion recognises the code it opens
		/// the action itself, and that code never reaches the switch below. Otherwise the switch
		/// maps the code to a control click, a window or forwarding to the base window.
		/// </summary>
		private void mdiMain_OnPMFi_Aktion(object sender, WindowActionsEventArgs e)
		{
			e.Handled = true;
			if (General.Var.Statics.gFibuListWindow.IsAktion(Sys.wParam))
			{
				General.Var.Statics.gFibuListWindow.Open(Sys.wParam, this, Sys.lParam);
			} 
			else 
			{
				switch ((int)Sys.wParam)
				{
					case 492://S.B.DTAUS - keine akt. Auswertung
					// Code 492 and the range 820 to 839 all go to the base window with wParam and
					// lParam unchanged.
					case 820: case 821: case 822: case 823: case 824: case 825: case 826: case 827: case 828: case 829: case 830: case 831: case 832: case 833: case 834: case 835: case 836: case 837: case 838: case 839:
						base.SendMessage(16585, Sys.wParam, Sys.lParam);
						break;

					case 413: case 415: case 417:  // Schlüsselsuche
						SuchfeldSuche(2, Sys.lParam);
						break;

					case 462:  // Jahresabschluß
							// Sending 8198 clicks the hidden control, and that control's click
							// handler does the actual work.
							dfRSAZR.SendMessage(8198, 0, 0);
						break;

					case 465:  // Jahresabgrenzung
							dfFiBuJo.SendMessage(8198, 0, 0);
						break;

					case 423:  // Taschenbasis aufrufen
						// lParam is a handle to a string with '~'-separated tokens: an owner
						// handle as a number, a text and a number. For example "1234~ABC~5"
						// creates tblTKtoOP with owner handle 1234, text "ABC" and number 5.
						sDummy = SalString.FromHandle(Sys.lParam, false);
						nDummy = sDummy.Tokenize("", "~", saDummy);
						tblTKtoOP.CreateWindow(saDummy[0].ToNumber().ToWindowHandle(), saDummy[1], saDummy[2].ToNumber());
						break;

					case 424:  // Kontenblatt
							// Each Kontenblatt variant passes its own code as wParam and lParam
							// unchanged, so the control's click handler can tell which variant was
							// requested.
							Kontenblatt.SendMessage(8198, 424, Sys.lParam);
						break;

					case 425:  // Kontenblatt Abschluß
							KontoBeDat.SendMessage(8198, 425, Sys.lParam);
						break;

					case 426:  // Kontenblatt Allgemein
							KontoBuDat.SendMessage(8198, 426, Sys.lParam);
						break;

					case 427:  // Kontenblatt 13.Periode
							Konto13Per.SendMessage(8198, 427, Sys.lParam);
						break;

					case 428:  // Kontenblatt
							KontoPeriode.SendMessage(8198, 428, Sys.lParam);
						break;

					case 436:  // S.B.Steutertabelle
							Steuertabelle.SendMessage(8198, 0, 0);
							// The control is clicked first, and then 16687 is sent with lParam.
							// This is the same message number that Währung and Kurse handle as
							// Ciao.
							Steuertabelle.SendMessage(16687, 0, Sys.lParam);
						break;

					case 438:  // Einmalbuchungskartei
						// The caller resolved from lParam by GetAufrufer owns the Kartei. e.Return
						// = true is set only in this case and in 437; the other cases leave the
						// return value as it was.
						Pelsaria.ProFI.General.Var.Statics.gFibuListWindow.OpenEinmalKartei(438, this, GetAufrufer(Sys.lParam), 0, 0);
						e.Return = true;
						break;

					case 437:  // Druckauftragsverwaltung
						Pelsaria.ProFI.General.Var.Statics.gFibuListWindow.OpenEinmalKartei(437, this, GetAufrufer(Sys.lParam), 0, 0);
						e.Return = true;
						break;

					case 464:  // Kontenplan Sachkonto
							dfFiKtoPlan.SendMessage(8198, 0, 0);
						break;

					case 451:  // SuSa Drillingreißer
							dfFiSuSa.SendMessage(8198, 0, 0);
						break;

					case 452:  // SuSa Meldungsabschluß
							// Same control as 451; lParam 1 instead of 0 selects the other run.
							dfFiSuSa.SendMessage(8198, 0, 1);
						break;

					case 453:  // HauptBuch HauptAbschluß
							dfFiHauptAbschluß.SendMessage(8198, 0, 0);
						break;

					case 454:  // Statistik Verkehrszahlen neu aufbauen
							dfFiVerkehr.SendMessage(8198, 0, 0);
						break;

					case 455:  // Hauptbuch Sachkontendatensätze reorganisieren
						// Reorganisation runs on its own connection, hSqlReorg. If FiConnect
						// fails, nothing else happens and no message is shown. Success commits the
						// global transaction. A failed reorganisation or a failed commit rolls the
						// global transaction back and shows the cancel message.
						Sal.WaitCursor(true);
						if (General.Int.FiConnect(ref hSqlReorg))
						{
							if (General.Int.KontenReorgSachkonten(Basis.Var.Statics.ghSqlGlobal, hSqlReorg, Basis.Var.Statics.ghSqlFind, 1))
							{
								if (Basis.Int.GlobalSqlCommit(Basis.Var.Statics.ghSqlGlobal))
								{
									Pelsaria.ProFI.Basis.Int.MessageInfo(Pelsaria.ProFI.Basis.Int.NLSTranslate("Die Reorganisation der Sachkonten und deren Aufbautabellen wurde erfolgreich durchgeführt."));
								}
								else
								{
									Pelsaria.ProFI.Basis.Int.GlobalSqlRollback(Pelsaria.ProFI.Basis.Var.Statics.ghSqlGlobal);
									Pelsaria.ProFI.Basis.Int.MessageCancel(Pelsaria.ProFI.Basis.Int.NLSTranslate("Die Reorganisation der Sachkonten und deren Aufbautabellen konnte nicht durchgeführt werden."));
								}
							}
							else
							{
								Pelsaria.ProFI.Basis.Int.GlobalSqlRollback(Pelsaria.ProFI.Basis.Var.Statics.ghSqlGlobal);
								Pelsaria.ProFI.Basis.Int.MessageCancel(Pelsaria.ProFI.Basis.Int.NLSTranslate("Die Reorganisation der Sachkonten und deren Aufbautabellen konnte nicht durchgeführt werden."));
							}
							// Only reached after a successful connect, so the handle is
							// disconnected only when it was opened.
							hSqlReorg.Disconnect();
						}
						// Reset on every path through this case, whether or not the connect
						// worked.
						Sal.WaitCursor(false);
						break;

					case 441:  // Exportdatei erzeugen
						base.SendMessage(16585, Sys.wParam, Sys.lParam);
						break;
				}
			}
		}

		private void mdiMain_OnPMFi_SetValue(object sender, WindowActionsEventArgs e)
		{
			e.Handled = true;
			// Unlike the 413, 415 and 417 cases, which always pass 2, the first argument here
			// comes from wParam.
			SuchfeldSuche(Sys.wParam, Sys.lParam);
		}

		private void mdiMain_OnWM_ENDSESSION(object sender, WindowActionsEventArgs e)
		{
			e.Handled = true;
			// The wait cursor stays on while the application shuts itself down at session end.
			Sal.WaitCursor(true);
			Pelsaria.ProFI.Basis.Int.GlobalSchließeApplikation();
			Sal.WaitCursor(false);
		}

		private void pbF12_WindowActions(object sender, WindowActionsEventArgs e)
		{
			// Only the click action is handled; other action types stay unhandled and get default
			// processing.
			if (e.ActionType == 8198)
				pbF12_OnSAM_Click(sender, e);
		}

		private void pbF12_OnSAM_Click(object sender, WindowActionsEventArgs e)
		{
			e.Handled = true;
			// F12 is forwarded to the active MDI child, if there is one.
			clsNormalizeWindow.DispatchActionToActiveMdiChild(this);
		}

		private void pbTBZeitraum_WindowActions(object sender, WindowActionsEventArgs e)
		{
			switch (e.ActionType)
			{
				case 8193:
					pbTBZeitraum_OnSAM_Create(sender, e);
					return;

				case 8198:
					pbTBZeitraum_OnSAM_Click(sender, e);
					return;
			}
		}

		private void pbTBZeitraum_OnSAM_Create(object sender, WindowActionsEventArgs e)
		{
			e.Handled = true;
			pbTBZeitraum.ImageId = Pelsaria.ProFI.Basis.Enums.PIC_ID.Edit;
			pbTBZeitraum.Init(Pelsaria.ProFI.Basis.Int.NLSTranslate("Zeitraum"), Pelsaria.ProFI.Basis.Int.NLSTranslate("Allgemeinen Zeitraum einstellen."));
			// The caption and tooltip are set before the class create runs. pbTBEsc below does it
			// the other way round and passes wParam and lParam on instead of 0.
			Sal.SendClassMessage(8193, 0, 0);
		}

		private void pbTBZeitraum_OnSAM_Click(object sender, WindowActionsEventArgs e)
		{
			e.Handled = true;
			// If the active MDI child consumes F10, this window does nothing more. Otherwise 16699
			// is sent to this window with its own handle and 1.
			if (Basis.Int.DispatchCmdKeyToActiveMdiChild(this, global::System.Windows.Forms.Keys.F10))
			{
				return;
			}
			SendMessage(16699, Sal.WindowHandleToNumber(this), 1);
		}

		private void pbTBEsc_WindowActions(object sender, WindowActionsEventArgs e)
		{
			switch (e.ActionType)
			{
				case 8193:
					pbTBEsc_OnSAM_Create(sender, e);
					return;

				case 8198:
					pbTBEsc_OnSAM_Click(sender, e);
					return;
			}
		}

		private void pbTBEsc_OnSAM_Create(object sender, WindowActionsEventArgs e)
		{
			e.Handled = true;
			Sal.SendClassMessage(8193, Sys.wParam, Sys.lParam);
			pbTBEsc.Init(Basis.Int.NLSTranslate("Programm beenden"), Basis.Int.NLSTranslate("Beendet das Programm."));
		}

		private void pbTBEsc_OnSAM_Click(object sender, WindowActionsEventArgs e)
		{
			e.Handled = true;
			if (Pelsaria.ProFI.Basis.Int.DispatchCmdKeyToActiveMdiChild(this, global::System.Windows.Forms.Keys.Escape))
			{
				return;
			}
			// Only when the active child did not consume Escape and global option 20 is set is
			// 16585 sent to the base window with 33, so with the option off the button does
			// nothing.
			if (Basis.Var.Statics.GlobalOption.GetNumber(20))
			{
				base.SendMessage(16585, 33, 0);
			}
		}

		private void dfFiGuVBilanzAufbau_WindowActions(object sender, WindowActionsEventArgs e)
		{
			switch (e.ActionType)
			{
				case 8193:
					dfFiGuVBilanzAufbau_OnSAM_Create(sender, e);
					return;

				case 8198:
					dfFiGuVBilanzAufbau_OnSAM_Click(sender, e);
					return;
			}
		}

		private void dfFiGuVBilanzAufbau_OnSAM_Create(object sender, WindowActionsEventArgs e)
		{
			e.Handled = true;
			// The same control is registered with FiFenster under indices 1, 24, 2 and 3, so each
			// of these entries leads to this one control.
			Pelsaria.ProFI.General.Var.Statics.FiFenster.Init(1, dfFiGuVBilanzAufbau);
			Pelsaria.ProFI.General.Var.Statics.FiFenster.Init(24, dfFiGuVBilanzAufbau);
			Pelsaria.ProFI.General.Var.Statics.FiFenster.Init(2, dfFiGuVBilanzAufbau);
			Pelsaria.ProFI.General.Var.Statics.FiFenster.Init(3, dfFiGuVBilanzAufbau);
		}

		private void dfFiGuVBilanzAufbau_OnSAM_Click(object sender, WindowActionsEventArgs e)
		{
			e.Handled = true;
			// The click passes wParam and lParam to GuVBilanz.Aufbau with a trailing 0.
			GuVBilanz.Aufbau(Sys.wParam, Sys.lParam, 0);
		}

		private void BuchText_WindowActions(object sender, WindowActionsEventArgs e)
		{
			if (e.ActionType == 16786)
				BuchText_OnPMFi_Anzeige(sender, e);
		}

		private void BuchText_OnPMFi_Anzeige(object sender, WindowActionsEventArgs e)
		{
			e.Handled = true;
			// Display requests (16786) open a lookup table window owned by this window and bound
			// to the control. The Steuer, Währung, Kurse and Zahlziel handlers below work the same
			// way.
			tblVBuText.CreateWindow(this, BuchText);
		}

		private void Steuerart_WindowActions(object sender, WindowActionsEventArgs e)
		{
			if (e.ActionType == 16786)
				Steuerart_OnPMFi_Anzeige(sender, e);
		}

		private void Steuerart_OnPMFi_Anzeige(object sender, WindowActionsEventArgs e)
		{
			e.Handled = true;
			tblVSteArt.CreateWindow(this, Steuerart);
		}

		private void Steuerklasse_WindowActions(object sender, WindowActionsEventArgs e)
		{
			if (e.ActionType == 16786)
				Steuerklasse_OnPMFi_Anzeige(sender, e);
		}

		private void Steuerklasse_OnPMFi_Anzeige(object sender, WindowActionsEventArgs e)
		{
			e.Handled = true;
			tblVSteKlasse.CreateWindow(this, Steuerklasse);
		}

		private void Steuertabelle_WindowActions(object sender, WindowActionsEventArgs e)
		{
			if (e.ActionType == 16786)
				Steuertabelle_OnPMFi_Anzeige(sender, e);
		}

		private void Steuertabelle_OnPMFi_Anzeige(object sender, WindowActionsEventArgs e)
		{
			e.Handled = true;
			tblVSteSatz.CreateWindow(this, Steuertabelle);
		}

		private void Währung_WindowActions(object sender, WindowActionsEventArgs e)
		{
			switch (e.ActionType)
			{
				case 16786:
					Währung_OnPMFi_Anzeige(sender, e);
					return;

				case 16687:
					Währung_OnPM_Ciao(sender, e);
					return;
			}
		}

		private void Währung_OnPMFi_Anzeige(object sender, WindowActionsEventArgs e)
		{
			e.Handled = true;
			tblVWährung.CreateWindow(this, Währung);
		}

		private void Währung_OnPM_Ciao(object sender, WindowActionsEventArgs e)
		{
			e.Handled = true;
			// Währung does not handle Ciao itself; it passes wParam and lParam on to Kurse
			// unchanged.
			Kurse.SendMessage(16687, Sys.wParam, Sys.lParam);
		}

		private void Kurse_WindowActions(object sender, WindowActionsEventArgs e)
		{
			switch (e.ActionType)
			{
				case 16786:
					Kurse_OnPMFi_Anzeige(sender, e);
					return;

				case 16687:
					Kurse_OnPM_Ciao(sender, e);
					return;
			}
		}

		private void Kurse_OnPMFi_Anzeige(object sender, WindowActionsEventArgs e)
		{
			e.Handled = true;
			// Unlike the other lookup tables, tblVKurse also receives an empty string.
			tblVKurse.CreateWindow(this, Kurse, "");
		}

		private void Kurse_OnPM_Ciao(object sender, WindowActionsEventArgs e)
		{
			e.Handled = true;
			// A non-zero wParam first clicks Kurse. The class handler is then called with wParam
			// 0, so the click is not repeated, and with the original lParam.
			if (Sys.wParam)
			{
				Kurse.SendMessage(8198, 0, 0);
			}
			Sal.SendClassMessage(16687, 0, Sys.lParam);
		}

		private void Zahlziel_WindowActions(object sender, WindowActionsEventArgs e)
		{
			if (e.ActionType == 16786)
				Zahlziel_OnPMFi_Anzeige(sender, e);
		}

		private void Zahlziel_OnPMFi_Anzeige(object sender, WindowActionsEventArgs e)
		{
			e.Handled = true;
			tblVZahlziel.CreateWindow(this, Zahlziel);
		}

		private void Kontenblatt_WindowActions(object sender, WindowActionsEventArgs e)
		{
			if (e.ActionType == 16)
				Kontenblatt_OnSAM_Close(sender, e);
		}

		private void Kontenblatt_OnSAM_Close(object sender, WindowActionsEventArgs e)
		{
			e.Handled = true;
			// Destroys the display window only when hWndAnzeige tests true, so closing without an
			// open display does nothing. PMKonto and the Kassenbuch controls close the same way.
			if ((bool)Kontenblatt.hWndAnzeige)
			{
				Kontenblatt.hWndAnzeige.DestroyWindow();
			}
		}

		private void PMKonto_WindowActions(object sender, WindowActionsEventArgs e)
		{
			switch (e.ActionType)
			{
				case 16:
					PMKonto_OnSAM_Close(sender, e);
					return;

				case 16786:
					PMKonto_OnPMFi_Anzeige(sender, e);
					return;
			}
		}

		private void PMKonto_OnSAM_Close(object sender, WindowActionsEventArgs e)
		{
			e.Handled = true;
			if ((bool)PMKonto.hWndAnzeige)
			{
				PMKonto.hWndAnzeige.DestroyWindow();
			}
		}

		private void PMKonto_OnPMFi_Anzeige(object sender, WindowActionsEventArgs e)
		{
			// Marked handled with nothing else done, so a display request on PMKonto has no
			// effect.
			e.Handled = true;
		}

		private void Kassenbuch_WindowActions(object sender, WindowActionsEventArgs e)
		{
			if (e.ActionType == 16)
				Kassenbuch_OnSAM_Close(sender, e);
		}

		private void Kassenbuch_OnSAM_Close(object sender, WindowActionsEventArgs e)
		{
			e.Handled = true;
			if ((bool)Kassenbuch.hWndAnzeige)
			{
				Kassenbuch.hWndAnzeige.DestroyWindow();
			}
		}

		private void AktKassenbuch_WindowActions(object sender, WindowActionsEventArgs e)
		{
			if (e.ActionType == 16)
				AktKassenbuch_OnSAM_Close(sender, e);
		}

		private void AktKassenbuch_OnSAM_Close(object sender, WindowActionsEventArgs e)
		{
			e.Handled = true;
			if ((bool)AktKassenbuch.hWndAnzeige)
			{
				AktKassenbuch.hWndAnzeige.DestroyWindow();
			}
		}

		private void FixKassenbuch_WindowActions(object sender, WindowActionsEventArgs e)
		{
			if (e.ActionType == 16)
				FixKassenbuch_OnSAM_Close(sender, e);
		}

		private void FixKassenbuch_OnSAM_Close(object sender, WindowActionsEventArgs e)
		{
			e.Handled = true;
			if ((bool)FixKassenbuch.hWndAnzeige)
			{
				FixKassenbuch.hWndAnzeige.DestroyWindow();
			}
		}

		private void GuVAkt_WindowActions(object sender, WindowActionsEventArgs e)
		{
			// Only the display action 16786 is routed; all other action types stay unhandled.
			if (e.ActionType == 16786)
				GuVAkt_OnPMFi_Anzeige(sender, e);
		}
	}
}
