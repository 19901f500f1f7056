/*
 * Handles the display action for six finance menu entries on the MDI ribbon main window: five
 * profit-and-loss and balance-sheet report variants and a bank-connection view. Each WindowActions
 * handler forwards only action type 16786 to its matching OnPMFi_Anzeige method. The report
 * handlers all follow one sequence. They write an action code into the entry's ZeitAus settings,
 * take a report reference from a negative Sys.lParam, run the modal selection dialog, validate
 * with GuVBilanz.Check, then open a form or table window according to nAusgabeArt and store its
 * handle on the entry. Sys.wParam and Sys.lParam are read from shared static state, not from the
 * event arguments.
 */
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Windows;
using Pelsaria.ProFI.Basis;
using Pelsaria.ProFI.General;
using C1.Win.C1Ribbon;
using System.Windows.Forms;

namespace Pelsaria.ProFI.Fibu
{
    public partial class mdiMain : clsMDIRibbonBar
    {
        /// <summary>
        /// nAktion 404 sets this entry apart from the other report handlers, which write 405 to 408
        /// into their own ZeitAus before calling the same dialog.
        /// </summary>
        private void GuVAkt_OnPMFi_Anzeige(object sender, WindowActionsEventArgs e)
        {
            // Handled is set first, so every early return below still counts as handled. e.Return
            // false then reports a cancelled dialog or a failed check.
            e.Handled = true;
            GuVAkt.ZeitAus.nAktion = 404;
            // Only a negative lParam carries a report reference, stored as its absolute value:
            // lParam -12 gives nReportRefID 12. Zero or a positive value leaves the previous
            // nReportRefID in place.
            if (Sys.lParam < 0)
            {
                GuVAkt.ZeitAus.nReportRefID = -Sys.lParam;
            }
            // Tests the bit with value 32 in gbFi_Beta; for example a flag value of 33 sets
            // isLiquiditaet, while 16 does not.
            bool isLiquiditaet = ((int)General.Var.Statics.gbFi_Beta & 32) != 0;

            if (isLiquiditaet)
            {
                // With the bit set, the dialog receives an extra argument 1; otherwise the
                // three-argument call is used. Either way, a false dialog result resets the wait
                // cursor and stops.
                if (!(dlgFiAGuVBilanz.ModalDialog(this, GuVAkt.ZeitAus, Sys.wParam, 1)))
                {
                    Sal.WaitCursor(false);
                    e.Return = false;
                    return;
                }
            }
            else if (!(dlgFiAGuVBilanz.ModalDialog(this, GuVAkt.ZeitAus, Sys.wParam)))
            {
                Sal.WaitCursor(false);
                e.Return = false;
                return;
            }

            // GuVBilanz.Check receives wParam and the i_nAuswertungskreis and nAufbauID chosen in
            // the dialog; if it returns false, no window is opened.
            if (!(GuVBilanz.Check(Sys.wParam, GuVAkt.ZeitAus.i_nAuswertungskreis, GuVAkt.ZeitAus.nAufbauID)))
            {
                e.Return = false;
                return;
            }
            Sal.WaitCursor(false);
            // nAusgabeArt 1 opens the form window and 4 the table window. Any other value opens
            // nothing and leaves hWndAnzeige unchanged. The returned handle is kept on the entry
            // object.
            if (GuVAkt.ZeitAus.nAusgabeArt == 1)
            {
                GuVAkt.hWndAnzeige = frmFiFGuVBilanz.CreateWindow(this, GuVAkt.ZeitAus, GuVAkt);
            }
            else if (GuVAkt.ZeitAus.nAusgabeArt == 4)
            {
                GuVAkt.hWndAnzeige = tblFiTGuVBilanz.CreateWindow(this, GuVAkt.ZeitAus, GuVAkt);
            }
        }

        /// <summary>
        /// Only action type 16786 is forwarded; every other action passes through without touching
        /// the event arguments.
        /// </summary>
        private void GuVPer_WindowActions(object sender, WindowActionsEventArgs e)
        {
            if (e.ActionType == 16786)
            {
                GuVPer_OnPMFi_Anzeige(sender, e);
            }
        }

        /// <summary>
        /// Same steps as the code 404 handler, but with action code 405. The dialog is always
        /// called without the extra argument, whatever the gbFi_Beta bit holds.
        /// </summary>
        private void GuVPer_OnPMFi_Anzeige(object sender, WindowActionsEventArgs e)
        {
            e.Handled = true;
            GuVPer.ZeitAus.nAktion = 405;
            if (Sys.lParam < 0)
            {
                GuVPer.ZeitAus.nReportRefID = -Sys.lParam;
            }
            if (!(dlgFiAGuVBilanz.ModalDialog(this, GuVPer.ZeitAus, Sys.wParam)))
            {
                Sal.WaitCursor(false);
                e.Return = false;
                return;
            }

            if (!(GuVBilanz.Check(Sys.wParam, GuVPer.ZeitAus.i_nAuswertungskreis, GuVPer.ZeitAus.nAufbauID)))
            {
                e.Return = false;
                return;
            }
            Sal.WaitCursor(false);
            if (GuVPer.ZeitAus.nAusgabeArt == 1)
            {
                GuVPer.hWndAnzeige = frmFiFGuVBilanz.CreateWindow(this, GuVPer.ZeitAus, GuVPer);
            }
            else if (GuVPer.ZeitAus.nAusgabeArt == 4)
            {
                GuVPer.hWndAnzeige = tblFiTGuVBilanz.CreateWindow(this, GuVPer.ZeitAus, GuVPer);
            }
        }

        private void BilanzAkt_WindowActions(object sender, WindowActionsEventArgs e)
        {
            if (e.ActionType == 16786)
            {
                BilanzAkt_OnPMFi_Anzeige(sender, e);
            }
        }

        /// <summary>
        /// Balance-sheet counterpart with action code 406. Like the code 404 handler, it tests bit
        /// 32 of gbFi_Beta to choose the dialog call.
        /// </summary>
        private void BilanzAkt_OnPMFi_Anzeige(object sender, WindowActionsEventArgs e)
        {
            e.Handled = true;
            BilanzAkt.ZeitAus.nAktion = 406;  // BilanzAkt 
            if (Sys.lParam < 0)
            {
                BilanzAkt.ZeitAus.nReportRefID = -Sys.lParam;
            }

            bool isLiquiditaet = ((int)General.Var.Statics.gbFi_Beta & 32) != 0;

            if (isLiquiditaet)
            {
                if (!(dlgFiAGuVBilanz.ModalDialog(this, BilanzAkt.ZeitAus, Sys.wParam, 1)))
                {
                    Sal.WaitCursor(false);
                    e.Return = false;
                    return;
                }
            }
            else if (!(dlgFiAGuVBilanz.ModalDialog(this, BilanzAkt.ZeitAus, Sys.wParam)))
            {
                Sal.WaitCursor(false);
                e.Return = false;
                return;
            }

            if (!(GuVBilanz.Check(Sys.wParam, BilanzAkt.ZeitAus.i_nAuswertungskreis, BilanzAkt.ZeitAus.nAufbauID)))
            {
                e.Return = false;
                return;
            }
            Sal.WaitCursor(false);
            if (BilanzAkt.ZeitAus.nAusgabeArt == 1)
            {
                BilanzAkt.hWndAnzeige = frmFiFGuVBilanz.CreateWindow(this, BilanzAkt.ZeitAus, BilanzAkt);
            }
            else if (BilanzAkt.ZeitAus.nAusgabeArt == 4)
            {
                BilanzAkt.hWndAnzeige = tblFiTGuVBilanz.CreateWindow(this, BilanzAkt.ZeitAus, BilanzAkt);
            }
        }

        private void BilanzPer_WindowActions(object sender, WindowActionsEventArgs e)
        {
            if (e.ActionType == 16786)
            {
                BilanzPer_OnPMFi_Anzeige(sender, e);
            }
        }

        /// <summary>
        /// Action code 407; always uses the three-argument dialog call.
        /// </summary>
        private void BilanzPer_OnPMFi_Anzeige(object sender, WindowActionsEventArgs e)
        {
            e.Handled = true;
            BilanzPer.ZeitAus.nAktion = 407;  // BilanzPer 
            if (Sys.lParam < 0)
            {
                BilanzPer.ZeitAus.nReportRefID = -Sys.lParam;
            }
            if (!(dlgFiAGuVBilanz.ModalDialog(this, BilanzPer.ZeitAus, Sys.wParam)))
            {
                Sal.WaitCursor(false);
                e.Return = false;
                return;
            }

            if (!(GuVBilanz.Check(Sys.wParam, BilanzPer.ZeitAus.i_nAuswertungskreis, BilanzPer.ZeitAus.nAufbauID)))
            {
                e.Return = false;
                return;
            }
            Sal.WaitCursor(false);
            if (BilanzPer.ZeitAus.nAusgabeArt == 1)
            {
                BilanzPer.hWndAnzeige = frmFiFGuVBilanz.CreateWindow(this, BilanzPer.ZeitAus, BilanzPer);
            }
            else if (BilanzPer.ZeitAus.nAusgabeArt == 4)
            {
                BilanzPer.hWndAnzeige = tblFiTGuVBilanz.CreateWindow(this, BilanzPer.ZeitAus, BilanzPer);
            }
        }

        private void BilanzEröff_WindowActions(object sender, WindowActionsEventArgs e)
        {
            if (e.ActionType == 16786)
            {
                BilanzEröff_OnPMFi_Anzeige(sender, e);
            }
        }

        /// <summary>
        /// Action code 408; runs the same dialog, check and window-creation steps as the other
        /// report handlers.
        /// </summary>
        private void BilanzEröff_OnPMFi_Anzeige(object sender, WindowActionsEventArgs e)
        {
            e.Handled = true;
            BilanzEröff.ZeitAus.nAktion = 408;  // BilanzEröff 
            if (Sys.lParam < 0)
            {
                BilanzEröff.ZeitAus.nReportRefID = -Sys.lParam;
            }
            if (!(dlgFiAGuVBilanz.ModalDialog(this, BilanzEröff.ZeitAus, Sys.wParam)))
            {
                Sal.WaitCursor(false);
                e.Return = false;
                return;
            }

            if (!(GuVBilanz.Check(Sys.wParam, BilanzEröff.ZeitAus.i_nAuswertungskreis, BilanzEröff.ZeitAus.nAufbauID)))
            {
                e.Return = false;
                return;
            }
            Sal.WaitCursor(false);
            if (BilanzEröff.ZeitAus.nAusgabeArt == 1)
            {
                BilanzEröff.hWndAnzeige = frmFiFGuVBilanz.CreateWindow(this, BilanzEröff.ZeitAus, BilanzEröff);
            }
            else if (BilanzEröff.ZeitAus.nAusgabeArt == 4)
            {
                BilanzEröff.hWndAnzeige = tblFiTGuVBilanz.CreateWindow(this, BilanzEröff.ZeitAus, BilanzEröff);
            }
        }

        /// <summary>
        /// Routes action type 16786 to the bank-connection display; other actions are ignored.
        /// </summary>
        private void Bankverbindung_WindowActions(object sender, WindowActionsEventArgs e)
        {
            if (e.ActionType == 16786)
            {
                Bankverbindung_OnPMFi_Anzeige(sender, e);
            }
        }

        /// <summary>
        /// Reuses or creates the bank-connection table window, depending on ibAnzeige. Unlike the
        /// report handlers, it opens no dialog and sets no e.Return.
        /// </summary>
        private void Bankverbindung_OnPMFi_Anzeige(object sender, WindowActionsEventArgs e)
        {
            e.Handled = true;
            if (Bankverbindung.ibAnzeige)
            {
                // An open window is brought forward through ZeigeFenster. When lParam converts to
                // true, message 16687 with wParam and lParam is also sent to the table instance
                // held in General.App.Statics.
                Basis.Int.ZeigeFenster(Bankverbindung.ihWndAnzeige);
                if (Sys.lParam) General.App.Statics.tblVBankverbindung.SendMessage(16687, Sys.wParam, Sys.lParam);
            }
            else
            {
                // With no open window, a true lParam is converted to a window handle and passed to
                // CreateWindow; otherwise the Bankverbindung entry itself is passed. ibAnzeige is
                // not changed here.
                if (Sys.lParam) Bankverbindung.ihWndAnzeige = tblVBankverbindung.CreateWindow(this, Sys.lParam.ToWindowHandle());
                else Bankverbindung.ihWndAnzeige = tblVBankverbindung.CreateWindow(this, Bankverbindung);
            }
        }
    }
}
