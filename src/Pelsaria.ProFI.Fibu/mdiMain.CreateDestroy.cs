/*
 * Handles the main finance window's lifecycle: creation, completion of creation, destruction and
 * help. On create it checks the company country setting and may run and end an unattended batch
 * run. It then asks the database which FIBU_PT_ log tables the current user may SELECT, records
 * each found table as a bit in nAuswertbareProtokolltabellen, and deletes the rights of
 * evaluations whose table is not readable before building the ribbon and search field. After
 * creation completes it restores the layout, opens the start page and optional dashboard, offers
 * due batch bookings and a new fiscal year, and acts on start parameters. The handlers share
 * global state in Basis.Var.Statics and General.Var.Statics, notably gsSqlString and ghSqlFind.
 */
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Windows;
using Pelsaria.ProFI.General;
using C1.Win.C1Ribbon;
using Infragistics.Win.UltraWinTabbedMdi;
namespace Pelsaria.ProFI.Fibu
{
	public partial class mdiMain : Pelsaria.ProFI.General.clsMDIRibbonBar
	{
        #region Event Handlers
        /// <summary>
        /// Runs when the main window is created; all later steps depend on the global company and
        /// database settings that are already loaded.
        /// </summary>
        private void mdiMain_OnUMSG_Create(object sender, WindowActionsEventArgs e)
        {
            e.Handled = true;
            Sal.WaitCursor(true);
            General.Int.Fi_SAM_CreateMdi("");
            Basis.Int.GlobalTitelzeile(this);
            // The country value counts as invalid when none of its bits in mask 247 are set, e.g.
            // 0 or 8 (8 & 247 = 0), while 4 passes (4 & 247 = 4). If the user holds right 34, the
            // settings dialog opens so the value can be corrected, and the globals are then
            // reloaded.
            if ((((int)Basis.Var.Statics.gnFirmaLand & 247) == 0) && General.Var.Statics.gFibuListWindow.Recht(34))
            {
                General.Int.FiBeep(Basis.Int.NLSTranslate("Die Einstellung für das landspezifisches Verhalten ist unzulässig. Bitte ändern Sie diese in dem nachfolgend erscheinenden Dialog."));
                General.Var.Statics.gFibuListWindow.Open(34, SalWindowHandle.Null, (int)General.Enums.DialogTyp.Dialog);
                General.Int.FiGlobaleWerteHolen();
            }
            // The same test runs again after the optional correction, so a value still invalid (or
            // a user without right 34) ends the module.
            if ((((int)Basis.Var.Statics.gnFirmaLand & 247) == 0))
            {
                General.Int.FiBeep(Basis.Int.NLSTranslate("Die Einstellung für das landspezifisches Verhalten ist unzulässig. Das Modul kann daher nicht gestartet werden."));
                Sal.Quit();
            }
            // Value 4 gets the additional initialisation done by InitCH.
            if ((Basis.Var.Statics.gnFirmaLand == 4))
            {
                InitCH();
            }
            // In automatic mode with the summary option, the summary evaluations are written to
            // gProtokoll and the log is finished and closed; the module quits here only if
            // gbModulAutomatikExitOnEnd is set.
            if (System.Convert.ToBoolean(Basis.Var.Statics.gbModulAutomatik) && System.Convert.ToBoolean(Basis.Var.Statics.gbModulAutomatikSammel))
            {
                General.Int.FiSammelauswertungenErstellen(General.Var.Statics.gProtokoll);
                General.Var.Statics.gProtokoll.WriteEndeProtokoll();
                General.Var.Statics.gProtokoll.Close();
                if (Basis.Var.Statics.gbModulAutomatikExitOnEnd)
                {
                    Sal.Quit();
                }
            }
            // Automatic mode is cleared so that the rest of start-up and later actions run
            // interactively.
            Basis.Var.Statics.gbModulAutomatik = 0;
            // Builds, per database brand (low byte of gnDatabaseBrand), a query that lists the
            // FIBU_PT_ tables on which the current user, PUBLIC or one of the user's roles or
            // groups holds a SELECT grant. Each branch reads that brand's own privilege catalog.
            switch((int)(Basis.Var.Statics.gnDatabaseBrand & 255))
            {
                case 28: 
                    // Reads all_tab_privs, restricted to the current schema; the backslash escapes
                    // the underscores so LIKE matches them literally instead of as wildcards.
                    Basis.Var.Statics.gsSqlString = @"SELECT table_name
FROM all_tab_privs
WHERE table_name LIKE 'FIBU\_PT\_%' ESCAPE '\'
	AND privilege='SELECT'
	AND table_schema=SYS_CONTEXT('UserEnv', 'Current_Schema')
	AND (grantee=USER OR grantee='PUBLIC' OR grantee IN (SELECT role FROM session_roles)) ";
			break;
                case 1: 
                    // Reads syssql.systabauth and needs only selectauth='Y'; DISTINCT removes
                    // duplicates when several grantees hold the grant.
                    Basis.Var.Statics.gsSqlString = @"SELECT DISTINCT ttname
FROM syssql.systabauth
WHERE (grantee=USER OR grantee='PUBLIC')
	AND selectauth='Y'
	AND ttname LIKE 'FIBU\_PT\_%' ";
			break;
                case 8: 
                    // Joins the protection, object and user catalogs; a grant counts when it
                    // belongs to the current user id or to a group or role the session is a member
                    // of. Names are uppercased so they match the comparisons below.
                    Basis.Var.Statics.gsSqlString = @"SELECT DISTINCT UPPER(CAST(o.name AS VARCHAR(100)))
FROM sysprotects p INNER JOIN sysobjects o ON p.id=o.id
INNER JOIN sysusers u ON p.uid=u.uid
WHERE o.type='U' AND o.name LIKE 'fibu\_pt\_%' ESCAPE '\'
	AND p.action=193	/* i. e. GRANT SELECT */
	AND (p.uid=user_id() OR ((u.isntgroup=1 OR u.issqlrole=1) AND IS_MEMBER(u.name)=1)	/* i. e. Grantee */ )";
			break;
                // This brand has no direct per-user role view, so the role set is gathered into a
                // temporary table first.
                case 5: 
                case 24: 
                    // gsSqlColumns is reused here as a name suffix built from the current date and
                    // time, so the temporary table name differs between runs; the same suffix is
                    // needed later by the DROP.
                    Basis.Var.Statics.gsSqlColumns = SalDateTime.Current.ToString("ddMMyyhhhhmmss");
                    Basis.Var.Statics.gsSqlString = @"CREATE TEMP TABLE myroles_" + Basis.Var.Statics.gsSqlColumns + "(c_role CHAR(32) NOT NULL UNIQUE)";
                    // The role set is filled only if the temporary table could be created.
                    if (Basis.Var.Statics.ghSqlFind.PrepareAndExecute(Basis.Var.Statics.gsSqlString))
                    {
                        Basis.Var.Statics.gsSqlString = @"INSERT INTO myroles_" + Basis.Var.Statics.gsSqlColumns + "(c_role)VALUES('public')";
                        Basis.Var.Statics.ghSqlFind.PrepareAndExecute(Basis.Var.Statics.gsSqlString);
                        // Adds the current role only when it differs from the user name (NVL maps
                        // a missing role to USER, which the condition then excludes); FIRST 1
                        // yields at most one row.
                        Basis.Var.Statics.gsSqlString =
    	@"INSERT INTO myroles_" + Basis.Var.Statics.gsSqlColumns + @" (c_role)
" + @"SELECT FIRST 1 CURRENT_ROLE
" + @"FROM informix.systables
" + @"WHERE NVL(CURRENT_ROLE, USER) != USER ";
                        Basis.Var.Statics.ghSqlFind.PrepareAndExecute(Basis.Var.Statics.gsSqlString);
                        // Adds roles granted to roles already in the table, skipping ones already
                        // present.
                        Basis.Var.Statics.gsSqlString =
    	@"INSERT INTO myroles_" + Basis.Var.Statics.gsSqlColumns + @" (  c_role )
" + @"SELECT DISTINCT rolename
" + @"FROM informix.sysroleauth
" + @"WHERE rolename NOT IN (SELECT c_role FROM myroles_" + Basis.Var.Statics.gsSqlColumns + @")
" + @"	AND grantee IN (SELECT c_role FROM myroles_" + Basis.Var.Statics.gsSqlColumns + @")";
                        // The prepared insert is run repeatedly until it modifies no rows, so
                        // nested roles are followed level by level; e.g. public -> r1 -> r2 takes
                        // three runs (adds r1, then r2, then nothing).
                        if (Basis.Var.Statics.ghSqlFind.Prepare(Basis.Var.Statics.gsSqlString))
                        {
                            do
                            {
                                Basis.Var.Statics.ghSqlFind.Execute();
                                Basis.Var.Statics.gnSqlFetch = Basis.Var.Statics.ghSqlFind.GetModifiedRows();
                            } while (Basis.Var.Statics.gnSqlFetch);
                        }
                        // The user's own name is added last, so grants made directly to the user
                        // are also matched.
                        Basis.Var.Statics.gsSqlString =
    	@"INSERT INTO myroles_" + Basis.Var.Statics.gsSqlColumns + @"(c_role)VALUES(USER)";
                        Basis.Var.Statics.ghSqlFind.PrepareAndExecute(Basis.Var.Statics.gsSqlString);
                    }
                    // Keeps a table when the first character of its tabauth string is 's' or 'S'
                    // for one of the collected grantees; trailing blanks are trimmed and the name
                    // uppercased for the comparisons below.
                    Basis.Var.Statics.gsSqlString = @"SELECT DISTINCT UPPER( TRIM( TRAILING FROM tabname ) )
FROM informix.systables t INNER JOIN informix.systabauth a
	ON a.tabid=t.tabid
INNER JOIN myroles_" + Basis.Var.Statics.gsSqlColumns + @" mr
" + @"	ON a.grantee=mr.c_role
" + @"WHERE a.tabauth[1] IN ('s','S')
" + @"	AND t.tabname LIKE 'fibu\_pt\_%' ESCAPE '\' ";
			break;
                default: 
                    Basis.Var.Statics.gsSqlString = SalString.Null;
			break;
            }
            // The INTO clause binds each fetched row to gsSqlString, so inside the loop
            // gsSqlString holds one table name at a time.
            if (Basis.Var.Statics.ghSqlFind.PrepareAndExecute(Basis.Var.Statics.gsSqlString + @"
INTO :gsSqlString"))
            {
                // The mask is rebuilt from zero; every matching table name sets exactly one
                // PROTOKOLLTABELLE bit, and names not listed are ignored.
                nAuswertbareProtokolltabellen = 0;
                while (Basis.Var.Statics.ghSqlFind.FetchNext(ref Basis.Var.Statics.gnSqlFetch))
                {
                    if (Basis.Var.Statics.gsSqlString == "FIBU_PT_KONTO")
                    {
                        nAuswertbareProtokolltabellen = nAuswertbareProtokolltabellen | (int)General.PROTOKOLLTABELLE.Konto;
                    } else if (Basis.Var.Statics.gsSqlString == "FIBU_PT_BANK")
                    {
                        nAuswertbareProtokolltabellen = nAuswertbareProtokolltabellen | (int)General.PROTOKOLLTABELLE.Bank;
                    } else if (Basis.Var.Statics.gsSqlString == "FIBU_PT_BILZAUFBAU")
                    {
                        nAuswertbareProtokolltabellen = nAuswertbareProtokolltabellen | (int)General.PROTOKOLLTABELLE.Bilanz;
                    } else if (Basis.Var.Statics.gsSqlString == "FIBU_PT_KREPAUFBAU")
                    {
                        nAuswertbareProtokolltabellen = nAuswertbareProtokolltabellen | (int)General.PROTOKOLLTABELLE.Kreditoren;
                    } else if (Basis.Var.Statics.gsSqlString == "FIBU_PT_CIFWERTUNG")
                    {
                        nAuswertbareProtokolltabellen = nAuswertbareProtokolltabellen | (int)General.PROTOKOLLTABELLE.CiF;
                    } else if (Basis.Var.Statics.gsSqlString == "FIBU_PT_AUFBAU")
                    {
                        nAuswertbareProtokolltabellen = nAuswertbareProtokolltabellen | (int)General.PROTOKOLLTABELLE.BAB;
                    } else if (Basis.Var.Statics.gsSqlString == "FIBU_PT_BELEGZEILE")
                    {
                        nAuswertbareProtokolltabellen = nAuswertbareProtokolltabellen | (int)General.PROTOKOLLTABELLE.Beleg;
                    } else if ((Basis.Var.Statics.gsSqlString == "FIBU_PT_KRBELEG") && System.Convert.ToBoolean(General.Var.Statics.gbKore_MitText))
                    {
                        nAuswertbareProtokolltabellen = nAuswertbareProtokolltabellen | (int)General.PROTOKOLLTABELLE.BelegText;
                    } else if (Basis.Var.Statics.gsSqlString == "FIBU_PT_STAPEL")
                    {
                        nAuswertbareProtokolltabellen = nAuswertbareProtokolltabellen | (int)General.PROTOKOLLTABELLE.Stapel;
                    } else if (Basis.Var.Statics.gsSqlString == "FIBU_PT_MENU_ERTEILT")
                    {
                        nAuswertbareProtokolltabellen = nAuswertbareProtokolltabellen | (int)General.PROTOKOLLTABELLE.Rechte;
                    } else if (Basis.Var.Statics.gsSqlString == "FIBU_PT_BENUTZER")
                    {
                        nAuswertbareProtokolltabellen = nAuswertbareProtokolltabellen | (int)General.PROTOKOLLTABELLE.Benutzer;
                    }
                }
                // The temporary role table exists only for the brands 5 and 24 and is dropped with
                // the same suffix used when it was created.
                switch((int)(Basis.Var.Statics.gnDatabaseBrand & 255))
                {
                    case 5: 
                    case 24: 
                        Basis.Var.Statics.gsSqlString = @"DROP TABLE myroles_" + Basis.Var.Statics.gsSqlColumns;
                        Basis.Var.Statics.ghSqlFind.PrepareAndExecute(Basis.Var.Statics.gsSqlString);
				break;
                }
                Basis.Int.GlobalSqlCommit(Basis.Var.Statics.ghSqlFind);
            }
            // Each PROTOKOLLTABELLE bit that is still clear removes the rights of the evaluations
            // that read that table, e.g. a missing FIBU_PT_KONTO removes rights 820 to 823.
            if ((nAuswertbareProtokolltabellen & (int)General.PROTOKOLLTABELLE.Konto) == 0)
            {
                General.Var.Statics.gFibuListWindow.DeleteRecht(820);
                General.Var.Statics.gFibuListWindow.DeleteRecht(821);
                General.Var.Statics.gFibuListWindow.DeleteRecht(822);
                General.Var.Statics.gFibuListWindow.DeleteRecht(823);
            }
            if ((nAuswertbareProtokolltabellen & (int)General.PROTOKOLLTABELLE.Bank) == 0)
            {
                General.Var.Statics.gFibuListWindow.DeleteRecht(824);
                General.Var.Statics.gFibuListWindow.DeleteRecht(825);
                General.Var.Statics.gFibuListWindow.DeleteRecht(826);
                General.Var.Statics.gFibuListWindow.DeleteRecht(827);
            }
            if ((nAuswertbareProtokolltabellen & (int)General.PROTOKOLLTABELLE.Bilanz) == 0)
            {
                General.Var.Statics.gFibuListWindow.DeleteRecht(831);
                General.Var.Statics.gFibuListWindow.DeleteRecht(832);
                General.Var.Statics.gFibuListWindow.DeleteRecht(833);
            }
            if ((nAuswertbareProtokolltabellen & (int)General.PROTOKOLLTABELLE.CiF) == 0)
            {
                General.Var.Statics.gFibuListWindow.DeleteRecht(834);
            }
            if ((nAuswertbareProtokolltabellen & (int)General.PROTOKOLLTABELLE.Kreditoren) == 0)
            {
                General.Var.Statics.gFibuListWindow.DeleteRecht(836);
            }
            if ((nAuswertbareProtokolltabellen & (int)General.PROTOKOLLTABELLE.BAB) == 0)
            {
                General.Var.Statics.gFibuListWindow.DeleteRecht(835);
                General.Var.Statics.gFibuListWindow.DeleteRecht(837);
            }
            if ((nAuswertbareProtokolltabellen & (int)General.PROTOKOLLTABELLE.Beleg) == 0)
            {
                General.Var.Statics.gFibuListWindow.DeleteRecht(828);
            }
            if ((nAuswertbareProtokolltabellen & (int)General.PROTOKOLLTABELLE.BelegText) == 0)
            {
                General.Var.Statics.gFibuListWindow.DeleteRecht(829);
            }
            if ((nAuswertbareProtokolltabellen & (int)General.PROTOKOLLTABELLE.Stapel) == 0)
            {
                General.Var.Statics.gFibuListWindow.DeleteRecht(830);
            }
            if ((nAuswertbareProtokolltabellen & (int)General.PROTOKOLLTABELLE.Rechte) == 0)
            {
                General.Var.Statics.gFibuListWindow.DeleteRecht(838);
            }
            if ((nAuswertbareProtokolltabellen & (int)General.PROTOKOLLTABELLE.Benutzer) == 0)
            {
                General.Var.Statics.gFibuListWindow.DeleteRecht(839);
            }
            // Ribbon and search field are set up last, after all rights adjustments above.
            InitRibbonBar();
            SuchFeldHandler.InitSuchFeld(rdSuchFeld, "menuFiSuchfeld", 16791);
        }

        /// <summary>
        /// Runs once the window and its children exist, so it can open child windows and post
        /// messages to itself.
        /// </summary>
        private void mdiMain_OnSAM_CreateComplete(object sender, WindowActionsEventArgs e)
        {
            e.Handled = true;
            Basis.Int.ProfileRekonstruiereAussehenRS("Finanzbuchhaltung", Const.FIBU_INI_ENTRY_Main, this);
            if (General.Var.Statics.gbFi_Beta)
            {
                // With beta flag 32 set, the global mandant uses its own firm id as master and the
                // chart of accounts "skr03".
                if (General.Var.Statics.gbFi_Beta & 32)
                {
                    Basis.Var.Statics.GlobalMandant.nMaster = Basis.Var.Statics.gnFirmRefID;
                    Basis.Var.Statics.GlobalMandant.sKontenrahmen = "skr03";
                }
            }
            base.DrawMenuBar();
            Pelsaria.ProFI.General.Var.Statics.gFiListBeleg.Init();
            Pelsaria.ProFI.General.frmStartseite.CreateWindow(this);
            // The dashboard opens only when a URL for the module is available and the dashboard is
            // configured as start page; its window handle is stored in the list window entry for
            // the home-portal application id.
            SalBoolean Dashboard = General.Var.Statics.GlobalArubaEinstellung.CheckUrlForModul(true) &&
                                                                                               General.Var.Statics.GlobalArubaEinstellung.DashboardStartseite;
            if (Dashboard)
            {
                SalString sUrlDashboard = General.Var.Statics.GlobalArubaEinstellung.GetUrlForModul();
                Basis.fcGlobal_ListWindow.Window[ProFIConstants.AQ_APPID_ARBAHOMEPORTAL].hWndFenster = General.frmArubaDashboard.CreateWindow(this, sUrlDashboard);
            }
            // Option 45 opens the booking dialog at start, but only when that action is allowed in
            // this window.
            if (System.Convert.ToBoolean(Basis.Var.Statics.GlobalOption.GetNumber(45)) && this.AktionIstZulässig(ProFIConstants.AQ_APPID_DIALOG_BUCHEN))
            {
                SendMessage(16585, ProFIConstants.AQ_APPID_DIALOG_BUCHEN, 0);
            }
            Sal.MapEnterToTab(Basis.Var.Statics.gbEnterToTab);
            ShowStatusBar(Basis.Var.Statics.gbStatustext);
            UpdateWindow();
            // Option 38 counts batch bookings of this company whose document date is today or
            // earlier; the user is asked only when the count is above zero, and on confirmation a
            // batch search (message 495) starts with parameters from SetStapelsuchePara.
            if (Basis.Var.Statics.GlobalOption.GetNumber(38))
            {
                Basis.Var.Statics.gsSqlString =
				@"SELECT COUNT(*)
INTO :nDummy 
FROM fibu_stapel
WHERE i_firm_refid = " + Basis.Var.Statics.gsFirmRefID + @"
" + @"	AND d_beleg <= " + Basis.Int.SqlFormatDate(SalDateTime.Current);
                if (Basis.Var.Statics.ghSqlFind.PrepareAndExecute(Basis.Var.Statics.gsSqlString) && Basis.Var.Statics.ghSqlFind.FetchNext(ref Basis.Var.Statics.gnSqlFetch) && (nDummy > 0) && General.Int.FiFrage(Basis.Int.NLSTranslate("Es sind fällige Stapelbuchungen vorhanden. Möchten Sie diese anzeigen?")))
                {
                    SendMessage(16585, 495, General.Var.Statics.gFibuListWindow.SetStapelsuchePara(SalWindowHandle.Null, 1, 0));
                }
            }
            General.Var.Statics.FiBuchBeleg.FreieWerte_Init(Basis.Var.Statics.ghSqlGlobal);
            // The ReBu settings are read only when gnREBuVersion is non-zero.
            if (Basis.Var.Statics.gnREBuVersion)
            {
                General.Var.Statics.gReBuEinstellungen.Einlesen();
            }
            // A search parameter takes precedence over a dialog parameter. It is split at "+" and
            // used only when it yields exactly two parts: a number and a text, e.g. "12+abc" calls
            // SuchfeldSuche(12, handle of "abc").
            if (Basis.Var.Statics.gsParameterSuche)
            {
                nTokens = Basis.Var.Statics.gsParameterSuche.Tokenize("", "+", saTokens);
                if (nTokens == 2)
                {
                    SuchfeldSuche(saTokens[0].ToNumber(), saTokens[1].ToHandle());
                }
            } else if (Basis.Var.Statics.gsParameterDialog)
            {
                // The first part of the dialog parameter is the dialog id, which is opened only if
                // the user holds that right or a beta flag is set.
                nTokens = Basis.Var.Statics.gsParameterDialog.Tokenize("", "+", saTokens);
                if (nTokens)
                {
                    nDummy = saTokens[0].ToNumber();
                    if (General.Var.Statics.gFibuListWindow.Recht(nDummy) || System.Convert.ToBoolean(General.Var.Statics.gbFi_Beta))
                    {
                        // Dialog 423 gets one string "<window handle>~<part 2>~<part 3>"; other
                        // dialogs with one part are posted without data, and with two parts the
                        // second part is passed as a handle.
                        if (nDummy == 423)
                        {
                            sDummy = Basis.Int.SqlFormatNumber(Sal.WindowHandleToNumber(this), 0);
                            sDummy = sDummy + "~" + saTokens[1] + "~" + saTokens[2];
                            SendMessage(16585, nDummy, sDummy.ToHandle());
                        } else if (nTokens == 1)
                        {
                            PostMessage(16585, nDummy, 0);
                        } else if (nTokens == 2)
                        {
                            SendMessage(16585, nDummy, saTokens[1].ToHandle());
                        }
                    }
                }
            }
            // Users with right 468 are asked to open a new fiscal year when today's date (time
            // stripped) is later than the end of the bookable period; the dialog opens only on
            // confirmation.
            if (General.Var.Statics.gFibuListWindow.Recht(468))
            {
                if ((new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day) > Basis.Var.Statics.gdtBebuchbarePeriodeBis) && Basis.Int.GlobalFrage(Basis.Int.NLSTranslate("Der bebuchbare Zeitraum für diesen Mandanten ist abgelaufen. Möchten Sie nun ein neues Geschäftsjahr eröffnen?")))
                {
                    General.Var.Statics.gFibuListWindow.Open(468, this, 0);
                }
            }
            return;
        }

        /// <summary>
        /// Releases the shared g_BuchText before the destroy message 16394 is passed to the class
        /// with the original wParam and lParam.
        /// </summary>
        private void mdiMain_OnUMSG_Destroy(object sender, WindowActionsEventArgs e)
        {
            e.Handled = true;
            Pelsaria.ProFI.General.Var.Statics.g_BuchText.Release();
            Sal.SendClassMessage(16394, Sys.wParam, Sys.lParam);
            return;
        }

        /// <summary>
        /// Shows the overview help topic when both wParam and lParam are non-zero, otherwise the
        /// data structure topic; both come from help set 21.
        /// </summary>
        private void mdiMain_OnSAM_Help(object sender, WindowActionsEventArgs e)
        {
            e.Handled = true;
            if (System.Convert.ToBoolean(Sys.wParam) && System.Convert.ToBoolean(Sys.lParam))
            {
                Basis.fcGlobal_NetHelp.ShowHelp(21, (int)Basis.Enums.Hilfe_Fibu.HELP_Uebersicht_Hauptfenster);
            }
            else
            {
                Basis.fcGlobal_NetHelp.ShowHelp(21, (int)Basis.Enums.Hilfe_Fibu.HELP_Datenstruktur_Hauptfenster);
            }
        }
        #endregion
    }
}
