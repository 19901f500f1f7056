/*
 * Routes a populate request to the window, dialog or routine it names, using the form's current
 * wParam as the action id and lParam as extra data such as a caller handle, a string handle or a
 * mode value. A negative wParam is first resolved through the fibu_bendefreport table into a
 * stored action, which is then sent on as a new message. Ids known to the global Fibu list window
 * open list windows. All other ids go through one large switch, and any id it does not know is
 * passed on as a class message. Some cases share form fields: the global SQL handle, the global
 * SQL string, the sDummy/nDummy/saDummy buffers and the hSqlReorg connection.
 */
using C1.Win.C1Ribbon;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabbedMdi;
using System.Runtime.InteropServices;
using Pelsaria.PPJ.Runtime;
using static Pelsaria.PPJ.Runtime.Sys;
using Pelsaria.PPJ.Runtime.Windows;
using Pelsaria.ProFI.Basis;
using Pelsaria.ProFI.Basis.Var;
using Pelsaria.ProFI.General;
using Pelsaria.ProFI.General.Enums;
using Pelsaria.ProFI.General.Var;
using System.Windows.Forms;

namespace Pelsaria.ProFI.Fibu
{
    public partial class mdiMain : clsMDIRibbonBar
    {
        #region Ereignisse

        /// <summary>
        /// Reads wParam and lParam from the enclosing window, not from e, so it depends on the
        /// message that is currently being processed. Every path returns without a value, and only
        /// the two single-card cases (437 and 438) change e.Return.
        /// </summary>
        private void mdiMain_OnPM_Populate(object sender, WindowActionsEventArgs e)
        {
            // Set before any branching, so every early return below still counts as handled,
            // including ids that in the end do nothing.
            e.Handled = true;

            // A negative id stands for a user-defined report whose id is its absolute value. For
            // example, wParam -57 gives i_report_refid = 57 through SqlFormatInteger(-wParam).
            if (wParam < 0)
            {
                // The table object has to be bound to the global connection before Prepare,
                // because Prepare, Execute and Fetch all run on that handle.
                tBenDefReport.hSql = Basis.Var.Statics.ghSqlGlobal;
                // The statement is built in the shared global gsSqlString, so it overwrites
                // whatever another routine last stored there. The firm id is concatenated as
                // stored, and only the report id goes through integer formatting.
                Basis.Var.Statics.gsSqlString = "FROM fibu_bendefreport WHERE i_firm_refid = " + Basis.Var.Statics.gsFirmRefID + " AND i_report_refid = " + Basis.Int.SqlFormatInteger(-wParam);

                // The && chain stops at the first failure, so Execute runs only after Prepare
                // succeeds and Fetch only after Execute succeeds. If no row matches, nothing is
                // sent.
                if (tBenDefReport.Prepare(Basis.Var.Statics.gsSqlString) && tBenDefReport.Execute() && tBenDefReport.Fetch())
                {
                    // Passes the fetched nAktion on as the new wParam and keeps the original
                    // negative report id as lParam, so the receiver can still tell which report
                    // triggered the action.
                    SendMessage(16585, tBenDefReport.nAktion, wParam);
                }

                // Returns whether or not a row was fetched, so a negative id can never reach the
                // positive-id branches or the default forward.
                return;
            }
            else if (General.Var.Statics.gFibuListWindow.IsAktion(wParam))
            {
                // Batch management is checked before the access test below, so it opens without
                // needing the three access rights.
                if (wParam == ProFIConstants.AQ_APPID_STAPELVERWALTUNG)
                {
                    // The incoming lParam is ignored here. The numeric handle of the StapelArt
                    // window is passed as the caller instead.
                    General.Var.Statics.gFibuListWindow.Open(wParam, this, Sal.WindowHandleToNumber(StapelArt));
                    return;
                }
                else if (Basis.Var.Statics.GlobalMandant.Zugang_Nebenbücher()
                    && Basis.Var.Statics.GlobalMandant.Zugang_CIF()
                    && Basis.Var.Statics.GlobalMandant.Zugang_ANBU())
                {
                    // Reached only when the client has access to all three areas (Nebenbücher, CIF
                    // and ANBU). Without them the list-window action does nothing and is not
                    // forwarded to the default handler.
                    General.Var.Statics.gFibuListWindow.Open(wParam, this, lParam);
                }
            }
            else
            {
                // Most cases send message 8198 to one dedicated field or window object. The
                // wParam/lParam pair varies by case: some forward the caller's lParam and some
                // pass fixed mode numbers.
                switch (wParam)
                {
                    case ProFIConstants.AQ_APPID_KONTENPLAN:
                        dfFiKtoPlan.SendMessage(8198, 0, lParam);
                        return;
                    case 33:
                        SendMessage(16, 0, 0);
                        return;
                    case 12:
                        SendMessage(8220, 3, 0);
                        return;
                    case 13:
                        SendMessage(8220, 4, 0);
                        return;
                    case 14:
                        // The wait cursor brackets the release-info load. Its result is discarded,
                        // so a failed load still resets the cursor and returns.
                        Sal.WaitCursor(true);
                        _ = Basis.Int.LoadReleaseInfo(Basis.Var.Statics.PRODUKT_Modul);
                        Sal.WaitCursor(false);
                        return;
                    case 31:
                        General.Int.FiModulAufruf(-1);
                        return;
                    case 26:
                        General.Int.FiModulAufruf(1021);
                        return;
                    case 30:
                        General.Int.FiModulAufruf(1035);
                        return;
                    case 39:
                        General.Int.FiModulAufruf(380);
                        return;
                    case ProFIConstants.AQ_APPID_BUCHUNGSJOURNAL:
                        dfFiBuJo.SendMessage(8198, 0, lParam);
                        return;
                    case ProFIConstants.AQ_APPID_ANZAHLUNGSABSTIMMUNG:
                        dfRSAZR.SendMessage(8198, 0, 0);
                        return;
                    case ProFIConstants.AQ_APPID_ABGRENZUNG:
                        dfFiAbgrenzungen.SendMessage(8198, 0, 0);
                        return;
                    case 423:
                        // lParam carries a string handle here. The string is converted without
                        // taking ownership (the false argument) and kept in the shared sDummy
                        // field.
                        sDummy = SalString.FromHandle(lParam, false);
                        // Splits on "~" into saDummy, and the code expects at least three tokens.
                        // For example, "123~Text~5" gives the owner window handle 123, the string
                        // "Text" and the number 5 for CreateWindow.
                        nDummy = sDummy.Tokenize("", "~", saDummy);
                        tblTKtoOP.CreateWindow(saDummy[0].ToNumber().ToWindowHandle(), saDummy[1], saDummy[2].ToNumber());
                        return;
                    case ProFIConstants.AQ_APPID_KONTENBLATT:
                        Kontenblatt.SendMessage(8198, 424, lParam);
                        return;
                    case ProFIConstants.AQ_APPID_ZEITRAUM_BELEG:
                        KontoBeDat.SendMessage(8198, 425, lParam);
                        return;
                    case ProFIConstants.AQ_APPID_ZEITRAUM_BUCHUNG:
                        KontoBuDat.SendMessage(8198, 426, lParam);
                        return;
                    case ProFIConstants.AQ_APPID_ZEITRAUM_PERIODE13:
                        Konto13Per.SendMessage(8198, 427, lParam);
                        return;
                    case ProFIConstants.AQ_APPID_ZEITRAUM_PERIODE:
                        KontoPeriode.SendMessage(8198, 428, lParam);
                        return;
                    case ProFIConstants.AQ_APPID_KASSENBUCHKASSE:
                        Kassenbuch.SendMessage(8198, 490, lParam);
                        return;
                    case ProFIConstants.AQ_APPID_KASSENBUCH_OFFEN:
                        AktKassenbuch.SendMessage(8198, 497, lParam);
                        return;
                    case ProFIConstants.AQ_APPID_KASSENBUCH_FIXIERT:
                        FixKassenbuch.SendMessage(8198, 496, lParam);
                        return;
                    case 436:
                        // The tax table receives two messages in this order: 8198 with zeros
                        // first, then 16687 carrying the caller's lParam.
                        Steuertabelle.SendMessage(8198, 0, 0);
                        Steuertabelle.SendMessage(16687, 0, lParam);
                        return;
                    case 438:
                        // The focused window gets the first chance to handle 438 through message
                        // 16795. Only if it returns false does the single-instance card open here.
                        SalWindowHandle wHandle = Sal.GetFocus();

                        if (!wHandle.SendMessage(16795, 438))
                        {
                            // GetAufrufer turns lParam into the caller that is registered with the
                            // card. e.Return is set to true only on this path, and stays unchanged
                            // when the focused window handled the request.
                            General.Var.Statics.gFibuListWindow.OpenEinmalKartei(438, this, GetAufrufer(lParam));
                            e.Return = true;
                            return;
                        }
                        return;
                    case 437:
                        // Reuses the wHandle variable declared in case 438, since all switch
                        // sections share one scope. It is assigned fresh before use, so no value
                        // carries over.
                        wHandle = Sal.GetFocus();

                        if (!wHandle.SendMessage(16795, 437))
                        {
                            General.Var.Statics.gFibuListWindow.OpenEinmalKartei(437, this, GetAufrufer(lParam));
                            e.Return = true;
                            return;
                        }
                        return;
                    case ProFIConstants.AQ_APPID_FIBUSUMSALDOLISTE:
                        // Unlike the other 8198 calls, lParam is passed as the first argument.
                        // Case 452 below reaches the same object with 0 and 1 instead.
                        dfFiSuSa.SendMessage(8198, lParam, 0);
                        return;
                    case 452:
                        dfFiSuSa.SendMessage(8198, 0, 1);
                        return;
                    case ProFIConstants.AQ_APPID_HABUE: // GuV, Bil
                        dfFiHauptAbschluß.SendMessage(8198, 0, 0);
                        return;
                    case ProFIConstants.AQ_APPID_XBRL_GENERATOR: // EBilanz-neu
                        dfFiEBilanz.SendMessage(8198, 0, 0);
                        return;
                    case ProFIConstants.AQ_APPID_FIBUSUMSALLISTE:
                        dfFiVerkehr.SendMessage(8198, 0, 0);
                        return;
                    case ProFIConstants.AQ_APPID_REUMPRUEFUNG:
                        // The wait cursor is reset at the end of this case on every path,
                        // including when the reorganisation connection cannot be opened.
                        Sal.WaitCursor(true);

                        // Opens a separate connection for the reorganisation. If it fails, the
                        // case ends silently without a message and without touching the global
                        // transaction.
                        if (General.Int.FiConnect(ref hSqlReorg))
                        {
                            // Works across the global, reorganisation and find handles with mode
                            // 1. Its changes are committed or rolled back on the global handle
                            // only.
                            if (General.Int.KontenReorgSachkonten(Basis.Var.Statics.ghSqlGlobal, hSqlReorg, Basis.Var.Statics.ghSqlFind, 1))
                            {
                                // A failed commit is treated like a failed reorganisation: the
                                // global handle is rolled back and the same failure text is shown.
                                if (Basis.Int.GlobalSqlCommit(Basis.Var.Statics.ghSqlGlobal))
                                {
                                    _ = Basis.Int.MessageInfo(Basis.Int.NLSTranslate("Die Reorganisation der Sachkonten und deren Aufbautabellen wurde erfolgreich durchgeführt."));
                                }
                                else
                                {
                                    _ = Basis.Int.GlobalSqlRollback(Basis.Var.Statics.ghSqlGlobal);
                                    General.Int.FiBeep(Basis.Int.NLSTranslate("Die Reorganisation der Sachkonten und deren Aufbautabellen konnte nicht durchgeführt werden."));
                                }
                            }
                            else
                            {
                                _ = Basis.Int.GlobalSqlRollback(Basis.Var.Statics.ghSqlGlobal);
                                General.Int.FiBeep(Basis.Int.NLSTranslate("Die Reorganisation der Sachkonten und deren Aufbautabellen konnte nicht durchgeführt werden."));
                            }

                            // Disconnected inside the success branch of FiConnect, so the extra
                            // connection is closed only when it was actually opened, whatever the
                            // outcome of the reorganisation.
                            _ = hSqlReorg.Disconnect();
                        }

                        Sal.WaitCursor(false);
                        return;
                    case ProFIConstants.AQ_APPID_SACHKONTO:
                        // When window slot 441 can be opened, it is reused: the caller is set
                        // first, then Show gets the original wParam and lParam. Otherwise a new
                        // account window is created directly.
                        if (General.Var.Statics.FiFenster.Open(441))
                        {
                            General.Var.Statics.FiFenster.SetzeAufrufer(441, GetAufrufer(lParam));
                            _ = General.Var.Statics.FiFenster.Show(441, wParam, lParam);
                        }
                        else
                        {
                            tblVSachkonto.CreateWindow(this, GetAufrufer(lParam));
                        }
                        return;
                    case 412:
                        SendMessage(16696, 0, 0);
                        return;
                    case ProFIConstants.AQ_APPID_STKLASSEN:
                        Steuerklasse.SendMessage(8198, 0, 0);
                        return;
                    case ProFIConstants.AQ_APPID_STARTEN:
                        Steuerart.SendMessage(8198, 0, 0);
                        return;
                    case ProFIConstants.AQ_APPID_STSAETZE:
                        Steuertabelle.SendMessage(8198, 0, lParam);
                        return;
                    case ProFIConstants.AQ_APPID_UST_VORANMELDUNG:
                        // Bit 128 of gbFi_Beta chooses the client-level VAT return object. Without
                        // that bit the standard dfFiUStVA object handles the request.
                        if (General.Var.Statics.gbFi_Beta & 128)
                        {
                            dfFiMandUStVA.SendMessage(8198, 0, 0);
                            return;
                        }
                        dfFiUStVA.SendMessage(8198, 0, 0);
                        return;
                    case ProFIConstants.AQ_APPID_UST_JAHREKLAERUNG:
                        fcFiUstJ.ShowDialog();
                        return;
                    case ProFIConstants.AQ_APPID_UST_VERPROBUNG:
                        // The reconciliation mode (20) runs only when AktionIstZulässig allows
                        // this id, otherwise the case returns without feedback. The long-term
                        // extension mode (21) below has no such check.
                        if (AktionIstZulässig(wParam))
                        {
                            dfFiUStVA.SendMessage(8198, 0, 20);
                        }
                        return;
                    case ProFIConstants.AQ_APPID_UST_DAUERFRIST:
                        dfFiUStVA.SendMessage(8198, 0, 21);
                        return;
                    case ProFIConstants.AQ_APPID_ZUSAMM_MELDUNG:
                        dfFiZM.SendMessage(8198, 0, 0);
                        return;
                    case ProFIConstants.AQ_APPID_ZUSAMM_MELD_VERPR:
                        dfFiZM.SendMessage(8198, 0, 442);
                        return;
                    case 808: // Wirtschaftsstatistik
                        tblVSteWWS.CreateWindow(this, this);
                        return;
                    case ProFIConstants.AQ_APPID_DLGCONFIG:
                        // The customizer gets the MDI client as its second argument, and the wait
                        // cursor is switched off once the window has been created.
                        tblCustomizer.CreateWindow(this, hWndMDI);
                        Sal.WaitCursor(false);
                        return;
                    case ProFIConstants.AQ_APPID_GUV_PERIODE:
                        GuVAkt.SendMessage(8198, 4, lParam);
                        return;
                    case ProFIConstants.AQ_APPID_PERIODEN_GUV:
                        GuVPer.SendMessage(8198, 5, lParam);
                        return;
                    case ProFIConstants.AQ_APPID_AUFBAUGUV:
                        dfFiGuVBilanzAufbau.SendMessage(8198, 1, lParam);
                        return;
                    case ProFIConstants.AQ_APPID_BILANZ_PERIODE:
                        BilanzAkt.SendMessage(8198, 6, lParam);
                        return;
                    case ProFIConstants.AQ_APPID_PERIODEN_BILANZ:
                        BilanzPer.SendMessage(8198, 7, lParam);
                        return;
                    case ProFIConstants.AQ_APPID_EB:
                        BilanzEröff.SendMessage(8198, 8, lParam);
                        return;
                    case ProFIConstants.AQ_APPID_AUFBAUAKTIV:
                        dfFiGuVBilanzAufbau.SendMessage(8198, 2, lParam);
                        return;
                    case ProFIConstants.AQ_APPID_AUFBAUPASSIV:
                        dfFiGuVBilanzAufbau.SendMessage(8198, 3, lParam);
                        return;
                    case ProFIConstants.AQ_APPID_AKTSACHOPS:
                        dfFiSOP.SendMessage(8198, 0, 0);
                        return;
                    case ProFIConstants.AQ_APPID_STSACHOPS:
                        dfFiHSOP.SendMessage(8198, 0, 0);
                        return;
                    case ProFIConstants.AQ_APPID_SACHKONTENOP_BEARB:
                        General.Var.Statics.FiBuchBeleg.SOPListe.SOP[1].Clear(); // Damit im Bildschirm die letzte SOP nicht erscheint. 
                        // The dialog receives the same SOP[1] object that was just cleared, so it
                        // starts empty and any edits it makes stay in the global booking record.
                        dlgFSOP.ModalDialog(this, General.Var.Statics.FiBuchBeleg.SOPListe.SOP[1], 0, 0);
                        return;
                    case ProFIConstants.AQ_APPID_LIQU_UEBERSICHT:
                        dfFiLiquid.SendMessage(8198, 0, 0);
                        return;
                    case ProFIConstants.AQ_APPID_ZAHLUNGSEINGANGSJOURNAL:
                        dfFiZahleingang.SendMessage(8198, 0, 0);
                        return;
                    case ProFIConstants.AQ_APPID_USTIDLISTE:
                        dfUStIDPrüfReport.SendMessage(8198, 0, 0);
                        return;
                    case ProFIConstants.AQ_APPID_LISTEZAHLUNGSVERKEHR:
                        dfFiÜberweisung.SendMessage(8198, 0, 0);
                        return;
                    case 16696:
                        // Tries three receivers in turn for message 16696: the focused window,
                        // then its parent, and finally the MDI client when both return false.
                        wHandle = Sal.GetFocus();

                        if (!wHandle.SendMessage(16696))
                        {
                            // The focus is read again rather than reusing the value from before,
                            // so the parent is taken from the current focus.
                            wHandle = Sal.GetFocus();
                            wHandle = wHandle.GetParent();

                            if (!wHandle.SendMessage(16696))
                            {
                                hWndMDI.SendMessage(16696);
                            }
                        }

                        return;
                    case 16698:
                        wHandle = Sal.GetFocus();

                        // If the focused window does not handle 16698, the MDI client receives
                        // message 16585 with 416 instead. Case 16697 below does the same with 414.
                        if (!wHandle.SendMessage(16698))
                        {
                            hWndMDI.SendMessage(16585, 416);
                        }
                        return;
                    case 16697:
                        wHandle = Sal.GetFocus();

                        if (!wHandle.SendMessage(16697))
                        {
                            hWndMDI.SendMessage(16585, 414);
                        }
                        return;
                    case ProFIConstants.AQ_APPID_TEXT:
                        BuchText.SendMessage(8198, 0, 0);
                        return;
                    case ProFIConstants.AQ_APPID_EIGENE_BANKVERBINDUNGEN:
                        Bankverbindung.SendMessage(8198, 0, 0);
                        return;
                    case ProFIConstants.AQ_APPID_ZAHLUNGSZIEL:
                        Zahlziel.SendMessage(8198, 0, 0);
                        return;
                    case ProFIConstants.AQ_APPID_WAEHRUNGEN:
                        Währung.SendMessage(8198, 0, 0);
                        return;
                    case 484:
                        Kurse.SendMessage(8198, 0, 0);
                        return;
                    // The three ids share one search routine in mode 2 and pass lParam through, so
                    // they differ only in which message id arrived.
                    case 413:
                    case 415:
                    case 417:
                        SuchfeldSuche(2, lParam);
                        return;
                    case 434: // Bank (IS)
                        // Opens the bank search with no owner handle, mode 1, the client's own
                        // country ISO code and an empty search text.
                        General.Var.Statics.gFibuListWindow.OpenBankSuche(this, SalWindowHandle.Null, 1, Basis.Var.Statics.GlobalLand.GetEigenesIsoKürzelX(), "");
                        return;
                    case 435: // PLZ (IS)
                        // The postcode search differs from the bank search only in its owner: it
                        // uses hWndForm as owner and this window as caller.
                        General.Var.Statics.gFibuListWindow.OpenPLZSuche(hWndForm, this, 1, Basis.Var.Statics.GlobalLand.GetEigenesIsoKürzelX(), "");
                        return;

                    #region Änderungsprotokolle

                    // Ids 820 to 839 each open the change log for exactly one AENDERUNGSPROTOKOLLE
                    // member, with no check of lParam.
                    case 820: // Steuertabelle
                        General.Int.ÄnderungsprotokollAufrufen(AENDERUNGSPROTOKOLLE.STEUERTABELLE);
                        return;
                    case 821: // Steuerklasse
                        General.Int.ÄnderungsprotokollAufrufen(AENDERUNGSPROTOKOLLE.STEUERKLASSEN);
                        return;
                    case 822: // Steuerart
                        General.Int.ÄnderungsprotokollAufrufen(AENDERUNGSPROTOKOLLE.STEUERARTEN);
                        return;
                    case 823: // Steuerabrechnungsart
                        General.Int.ÄnderungsprotokollAufrufen(AENDERUNGSPROTOKOLLE.STEUERABRECHNUNGSARTEN);
                        return;
                    case 824: // Steuerregelungsart
                        General.Int.ÄnderungsprotokollAufrufen(AENDERUNGSPROTOKOLLE.STEUERREGELN);
                        return;
                    case 825: // Steuerregelungen
                        General.Int.ÄnderungsprotokollAufrufen(AENDERUNGSPROTOKOLLE.STEUERREGLUNGEN);
                        return;
                    case 826: // Steuerakbeziehung
                        General.Int.ÄnderungsprotokollAufrufen(AENDERUNGSPROTOKOLLE.STEUERAKBEZIEHUNG);
                        return;
                    case 827: // Steuerreportformat
                        General.Int.ÄnderungsprotokollAufrufen(AENDERUNGSPROTOKOLLE.STEUERREPORTFORMAT);
                        return;
                    case 828:
                        General.Int.ÄnderungsprotokollAufrufen(AENDERUNGSPROTOKOLLE.KONTEN);
                        return;
                    case 829: // Kontenplan
                        General.Int.ÄnderungsprotokollAufrufen(AENDERUNGSPROTOKOLLE.KONTENPLAN);
                        return;
                    case 830: // Zusatzkontenzuordnung
                        General.Int.ÄnderungsprotokollAufrufen(AENDERUNGSPROTOKOLLE.KONTENZUORDNUNGEN);
                        return;
                    case 831:
                        General.Int.ÄnderungsprotokollAufrufen(AENDERUNGSPROTOKOLLE.LIQUIDITAETSBUCH);
                        return;
                    case 832:
                        General.Int.ÄnderungsprotokollAufrufen(AENDERUNGSPROTOKOLLE.EINGABEMITTEL);
                        return;
                    case 833: // Kostenleistungsart
                        General.Int.ÄnderungsprotokollAufrufen(AENDERUNGSPROTOKOLLE.KOSTENLEISTUNGSARTEN);
                        return;
                    case 834: // Kostenart
                        General.Int.ÄnderungsprotokollAufrufen(AENDERUNGSPROTOKOLLE.KOSTENARTEN);
                        return;
                    case 835: // Kostenträger
                        General.Int.ÄnderungsprotokollAufrufen(AENDERUNGSPROTOKOLLE.KOSTENTRAEGER);
                        return;
                    case 836: // Kostenträgergruppe
                        General.Int.ÄnderungsprotokollAufrufen(AENDERUNGSPROTOKOLLE.KOSTENTRAEGERGRUPPE);
                        return;
                    case 837: // Crossreferential
                        General.Int.ÄnderungsprotokollAufrufen(AENDERUNGSPROTOKOLLE.CROSSREFERENTIAL);
                        return;
                    case 838: // Kostenverteilung
                        General.Int.ÄnderungsprotokollAufrufen(AENDERUNGSPROTOKOLLE.KOSTENVERTEILUNGEN);
                        return;
                    case 839: // Kostenunterverteilung
                        General.Int.ÄnderungsprotokollAufrufen(AENDERUNGSPROTOKOLLE.KOSTENUNTERVERTEILUNGEN);
                        return;
                    #endregion

                    case ProFIConstants.AQ_APPID_KREDITOR:
                        // An already open creditor list is destroyed first, so each request builds
                        // a new window instead of bringing the old one forward.
                        if (fcGlobal_ListWindow.Window[ProFIConstants.AQ_APPID_KREDITOR].IsOpen())
                        {
                            fcGlobal_ListWindow.Window[ProFIConstants.AQ_APPID_KREDITOR].Destroy();
                        }

                        // Owner and caller have to be set on the shared list-window entry before
                        // CreateWindow, because frmKonten receives that entry together with the
                        // "KE" type.
                        fcGlobal_ListWindow.Window[ProFIConstants.AQ_APPID_KREDITOR].hWndOwner = this;
                        fcGlobal_ListWindow.Window[ProFIConstants.AQ_APPID_KREDITOR].hWndAufrufer = this;

                        frmKonten.CreateWindow(this, fcGlobal_ListWindow.Window[ProFIConstants.AQ_APPID_KREDITOR], "KE");
                        return;

                    case ProFIConstants.AQ_APPID_RECINPORT:
                        dlgFFlexiblerImport.ModalDialog(this);
                        return;

                    default:
                        // Any id not matched above, including unknown positive ids, is passed to
                        // the class handler as message 16585 with the original wParam and lParam
                        // unchanged.
                        Sal.SendClassMessage(16585, wParam, lParam);
                        return;
                }
            }
        }
        #endregion

    }
}
