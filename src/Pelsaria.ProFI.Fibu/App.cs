/*
 * Runs the financial accounting (Fibu) desktop module from process start to exit. Main may enable
 * DPI awareness, handles a jump-list call that can end the process before any App exists, hooks
 * exception handlers and then runs the App. OnAppStartup sets the product identity and runs global
 * startup and module version checks. With enough arguments it may post batches directly or run an
 * automation INI and quit; otherwise it opens the MDI main window, and OnAppExit closes the
 * automation protocol and global resources. The nested popup menu sends search requests to
 * hWndItem, and its fifteen extra-field entries read names and flags from FreieWerte, which the
 * submenu's enabled check initialises.
 */
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Sql;
using Pelsaria.PPJ.Runtime.Windows;
using Pelsaria.ProFI.Basis;
using Pelsaria.ProFI.General;
using System;
using System.Configuration;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Enums = Pelsaria.ProFI.Basis.Enums;
using INT = Pelsaria.ProFI.Basis.Int;
using static Pelsaria.PPJ.Runtime.Sal;
using static Pelsaria.ProFI.Basis.Var.Statics;
using static Pelsaria.ProFI.General.Var.Statics;
using static Pelsaria.ProFI.General.fcFi_GlobalerBeleg.Statics;
using static Pelsaria.PPJ.Runtime.Sys;

namespace Pelsaria.ProFI.Fibu
{
   /// <summary>
   /// Application object: the SalApplication base calls the On… overrides below, and Main creates
   /// exactly one instance and runs it.
   /// </summary>
   public class App : SalApplication
   {
      #region EmendAppMainX64Preamble

      /// <summary>
      /// Win32 user32 call that marks the whole process as DPI-aware, so Windows does not
      /// bitmap-scale its windows; the bool result is ignored by the caller.
      /// </summary>
      [DllImport("user32.dll", EntryPoint = "SetProcessDPIAware")]
      static extern bool SetProcessDPIAware();

      #endregion EmendAppMainX64Preamble

      /// <summary>
      /// STAThread is needed because Windows Forms and ActiveX controls require a single-threaded
      /// apartment. The return value is the process exit code: 0 after a handled jump-list action,
      /// otherwise whatever app.Run returns.
      /// </summary>
      [STAThread]
      public static int Main(string[] args)
      {
         #region EmendAppMainX64
         // Only the exact string "1" enables DPI awareness; a missing key yields null and skips
         // the call. This runs first in Main so that it takes effect before any window is created.
         if (ConfigurationManager.AppSettings["DPIAware"] == "1")
         {
            SetProcessDPIAware();
         }

         #endregion EmendAppMainX64

         // Wenn Aufruf aus Jumplist oder Parameter zu früh:  Behandlung und dann beenden
         if (INT.IsJumpListAction(args))
         {
            // A true result means the jump-list request was fully handled and the process ends
            // with 0 without building the App. On false, the jump-list arguments are stripped and
            // normal startup continues with the remaining args.
            if (General.Int.ExecuteJumpListAction(Enums.Module.Fibu, args))
            {
               return 0;
            }
            else
            {
               args = INT.RemoveJumpListActionArgs(args);
            }
         }

         // These static rendering settings are set before the App instance exists and before Run
         // starts.
         VisualStyles = true;
         UseCompatibleTextRendering = false;

         AppDomain domain = AppDomain.CurrentDomain;
         // Covers exceptions that escape on any thread of the domain. Exceptions routed through
         // the framework's thread-exception path go to OnUnhandledException below instead.
         domain.UnhandledException += INT.BasisUnhandledHandler;

         // FirstChanceException fires for every thrown exception, including ones that are caught
         // later, so it is attached only when the config value is exactly "1".
         if (ConfigurationManager.AppSettings["FirstChanceException"] == "1")
         {
            domain.FirstChanceException += INT.BasisFirstChanceHandler;
         }

         // Run receives the args after any jump-list stripping, and its result becomes the exit
         // code of Main.
         App app = new App();
         return app.Run(args);
      }

      /// <summary>
      /// Startup sequence: product identity, global startup, module version checks, optional direct
      /// batch posting or automation, and finally the main window. The wait cursor stays on for the
      /// whole sequence.
      /// </summary>
      protected override void OnAppStartup()
      {
         WaitCursor(true);
         // Switched off for the running session; OnAppExit switches it back on.
         ActiveXAutoErrorMode(false);

         // Global product identity; PRODUKT_Modul is the first argument passed to
         // INT.GlobalStartup below.
         PRODUKT_Name = "FIBU";
         PRODUKT_Modul = 21;

         // Only an audible signal when AppFind reports a match for the first argument entry and
         // nArgCount is 0; startup continues either way.
         if (AppFind(strArgArray[0], true) && nArgCount == 0)
         {
            MessageBeep(0);
         }

         // When GlobalStartup returns false, everything up to the closing brace is skipped: no
         // version checks, no main window, and only the wait cursor is reset.
         if (INT.GlobalStartup(PRODUKT_Modul, 14000, 204, 3))
         {
            INT.Customizer_Init();

            // Each licensed feature flag (OPOS, KORE, ANBU) requires its module version check
            // against 8010200 to pass; any failing check quits the application.
            if (gbFirmaMitOpos && !INT.GlobalCheckModulversion(-1, 8010200))
               Quit();

            if (gbFirmaMitKore && !INT.GlobalCheckModulversion(1035, 8010200))
               Quit();

            if (gbFirmaMitAnbu && !INT.GlobalCheckModulversion(1021, 8010200))
               Quit();

            // Colours and language support are set up here, before any main window is created.
            GlobalFarbe.Init();
            INT.NLSInit();

            // The direct-posting and automation paths run only with more than one argument; with 0
            // or 1 the code goes straight to the main window.
            if (nArgCount > 1)
            {
               // Bit 1024 of gbOhneFibu selects direct batch posting without consulting
               // fibu_systemdatum; the app quits only if the posting reports true, otherwise it
               // falls through to the automation check.
               if ((gbOhneFibu & 1024) != 0)
               {
                  if (Int.FiDirektStapelVerbuchen())
                     Sal.Quit();
               }
               else
               {
                  // The row for parameter VFAKT is fetched INTO gsSqlString, and the error
                  // callback returns false. Execution must succeed, a row must be fetched, and the
                  // value must be exactly "1". In that case the batch posting runs and the
                  // application quits whether the posting returned true or false.
                  if (ghSqlGlobal.PrepareAndExecute("SELECT c_wert\r\nFROM fibu_systemdatum\r\nWHERE c_parameter='VFAKT'\r\nINTO :gsSqlString", (SalSqlHandle hSql) => { return false; }) && ghSqlGlobal.FetchNext(ref gnSqlFetch) && gsSqlString == "1")
                  {
                     if (Int.FiDirektStapelVerbuchen())
                        Sal.Quit();

                     Sal.Quit();
                  }

                  // gsSqlString first holds the statement text. Because it is also the INTO
                  // target, a successful fetch overwrites it with the stored value, so the
                  // comparison with "1" on the next line tests the fetched value. With no row
                  // fetched, FetchNext fails and the comparison is never reached.
                  gsSqlString = " SELECT c_wert\r\nFROM fibu_systemdatum\r\nWHERE c_parameter = " + INT.SqlFormatNullString("FI-externe Stapelverbuchung") + "\r\n" + "INTO :gsSqlString ";

                  // Here the quit depends on all four conditions, including
                  // FiDirektStapelVerbuchen returning true; otherwise startup continues.
                  if (ghSqlGlobal.PrepareAndExecute(gsSqlString, (SalSqlHandle hSql) => { return false; }) && ghSqlGlobal.FetchNext(ref gnSqlFetch) && gsSqlString == "1" && Int.FiDirektStapelVerbuchen())
                     Sal.Quit();
               }

               // Automation mode needs both a non-empty parameter INI path and gbModulAutomatik.
               // Both result flags are reset to 0 before FiAutomatikINI runs, so stale values from
               // an earlier state cannot cause a quit.
               if (!String.IsNullOrEmpty(gsParameterIniDatei) && gbModulAutomatik)
               {
                  gbModulAutomatikExitOnEnd = 0;
                  gbModulAutomatikSammel = 0;
                  Int.FiAutomatikINI(ref gbModulAutomatikExitOnEnd);

                  // The application quits only when the INI run requested exit-on-end and
                  // gbModulAutomatikSammel is not set; otherwise the main window still opens.
                  if (gbModulAutomatikExitOnEnd != 0 && !gbModulAutomatikSammel)
                     Sal.Quit();
               }
            }

            // Hint state is initialised with empty strings and its own flag cleared, and the Plus
            // and Beta flags are reset before the main window is created.
            FiHinweis.Init("", "", "");

            FiHinweis.bEigen = 0;
            gbFi_Plus = 0;
            gbFi_Beta = 0;

            // Opens the MDI main frame with a null parent handle. This is the only window creation
            // in startup, since OnAppCreateAutomaticForms creates nothing.
            mdiMain.CreateWindow(hWndNULL);
         }

         WaitCursor(false);
      }

      /// <summary>
      /// Shutdown counterpart of OnAppStartup. The protocol file is finished and closed only in
      /// automation mode, global resources are released, and the ActiveX error mode is restored.
      /// The result is always 0.
      /// </summary>
      protected override int OnAppExit()
      {
         WaitCursor(true);

         if (gbModulAutomatik)
         {
            // The end entry is written before Close, because after Close the protocol can no
            // longer be written.
            gProtokoll.WriteEndeProtokoll();
            gProtokoll.Close();
         }

         INT.GlobalSchließeApplikation();

         ActiveXAutoErrorMode(true);
         WaitCursor(false);

         return 0;
      }

      /// <summary>
      /// All SQL errors are handed to the shared Fi_SAM_SqlError routine, and its result is passed
      /// back to the runtime through sqlError.Return.
      /// </summary>
      protected override void OnSqlError(SalSqlError sqlError)
      {
         sqlError.Return = General.Int.Fi_SAM_SqlError();
      }

      /// <summary>
      /// Left empty so that no forms are created automatically; the main window comes only from
      /// OnAppStartup.
      /// </summary>
      protected override void OnAppCreateAutomaticForms()
      {
      }

      /// <summary>
      /// Thread exceptions reported by the framework go to the same Basis-level handler family used
      /// in Main.
      /// </summary>
      protected override void OnUnhandledException(Thread thread, ThreadExceptionEventArgs args)
      {
         INT.OnBasisUnhandledException(thread, args);
      }

      /// <summary>
      /// Container for named popup menus that windows of the module can attach.
      /// </summary>
      public class NamedMenus
      {
         /// <summary>
         /// Search-field popup with five fixed search targets, a separator that starts hidden, and
         /// a submenu of fifteen extra fields. Every action sends message 16740 to hWndItem with a
         /// packed value and a translated prompt.
         /// </summary>
         public class menuFiSuchfeld : SalPopupMenu
         {
            /// <summary>
            /// The five fixed search items, each tied to one MenuActions handler below.
            /// </summary>
            private SalMenuItem menuItem_Kontonummer;
            private SalMenuItem menuItem_Kontokürzel;
            private SalMenuItem menuItem_Kontoname;
            private SalMenuItem menuItem_Belegnummer;
            private SalMenuItem menuItem_Buchungsnummer;
            /// <summary>
            /// The separator is hidden at first and is shown only by an enabled extra-field entry.
            /// </summary>
            private SalMenuSeparator menuSeparator_Belegzusätze;
            private SalPopupMenu popupMenu_Belegzusätze;
            /// <summary>
            /// Entries 1 to 15 map one-to-one to indexes 1 to 15 of FreieWerte._inaFlags and
            /// FreieWerte._isaName; index 0 is not used here.
            /// </summary>
            private SalMenuItem menuItem_Zusatz_1;
            private SalMenuItem menuItem_Zusatz_2;
            private SalMenuItem menuItem_Zusatz_3;
            private SalMenuItem menuItem_Zusatz_4;
            private SalMenuItem menuItem_Zusatz_5;
            private SalMenuItem menuItem_Zusatz_6;
            private SalMenuItem menuItem_Zusatz_7;
            private SalMenuItem menuItem_Zusatz_8;
            private SalMenuItem menuItem_Zusatz_9;
            private SalMenuItem menuItem_Zusatz_10;
            private SalMenuItem menuItem_Zusatz_11;
            private SalMenuItem menuItem_Zusatz_12;
            private SalMenuItem menuItem_Zusatz_13;
            private SalMenuItem menuItem_Zusatz_14;
            private SalMenuItem menuItem_Zusatz_15;

            /// <summary>
            /// All items are constructed first and then wired. Top-level order is the five fixed
            /// items, the separator, then the submenu. Fixed texts are translated once here, while
            /// the extra-field texts are replaced at enable time.
            /// </summary>
            protected override void OnInitializeMenu()
            {
               menuItem_Kontonummer = new SalMenuItem();
               menuItem_Kontokürzel = new SalMenuItem();
               menuItem_Kontoname = new SalMenuItem();
               menuItem_Belegnummer = new SalMenuItem();
               menuItem_Buchungsnummer = new SalMenuItem();
               menuSeparator_Belegzusätze = new SalMenuSeparator();
               popupMenu_Belegzusätze = new SalPopupMenu();
               menuItem_Zusatz_1 = new SalMenuItem();
               menuItem_Zusatz_2 = new SalMenuItem();
               menuItem_Zusatz_3 = new SalMenuItem();
               menuItem_Zusatz_4 = new SalMenuItem();
               menuItem_Zusatz_5 = new SalMenuItem();
               menuItem_Zusatz_6 = new SalMenuItem();
               menuItem_Zusatz_7 = new SalMenuItem();
               menuItem_Zusatz_8 = new SalMenuItem();
               menuItem_Zusatz_9 = new SalMenuItem();
               menuItem_Zusatz_10 = new SalMenuItem();
               menuItem_Zusatz_11 = new SalMenuItem();
               menuItem_Zusatz_12 = new SalMenuItem();
               menuItem_Zusatz_13 = new SalMenuItem();
               menuItem_Zusatz_14 = new SalMenuItem();
               menuItem_Zusatz_15 = new SalMenuItem();
               Text = "Fibu-Suchauswahl";
               StatusText = "Fibu-Suchauswahl";
               MenuItems.Add(menuItem_Kontonummer);
               MenuItems.Add(menuItem_Kontokürzel);
               MenuItems.Add(menuItem_Kontoname);
               MenuItems.Add(menuItem_Belegnummer);
               MenuItems.Add(menuItem_Buchungsnummer);
               MenuItems.Add(menuSeparator_Belegzusätze);
               menuItem_Kontonummer.Text = INT.NLSTranslate("Kontonummer");
               menuItem_Kontonummer.MenuActions += menuItem_Kontonummer_MenuActions;
               menuItem_Kontokürzel.Text = INT.NLSTranslate("Kontokürzel");
               menuItem_Kontokürzel.MenuActions += menuItem_Kontokürzel_MenuActions;
               menuItem_Kontoname.Text = INT.NLSTranslate("Kontoname");
               menuItem_Kontoname.MenuActions += menuItem_Kontoname_MenuActions;
               menuItem_Belegnummer.Text = INT.NLSTranslate("Belegnummer");
               menuItem_Belegnummer.MenuActions += menuItem_Belegnummer_MenuActions;
               menuItem_Buchungsnummer.Text = INT.NLSTranslate("Buchungsnummer");
               menuItem_Buchungsnummer.MenuActions += menuItem_Buchungsnummer_MenuActions;
               MenuItems.Add(popupMenu_Belegzusätze);
               // The submenu's enabled check initialises FreieWerte, whose flag and name arrays
               // the fifteen entry checks read.
               popupMenu_Belegzusätze.EnabledWhen += popupMenu_Belegzusätze_EnabledWhen;
               popupMenu_Belegzusätze.MenuItems.Add(menuItem_Zusatz_1);
               popupMenu_Belegzusätze.MenuItems.Add(menuItem_Zusatz_2);
               popupMenu_Belegzusätze.MenuItems.Add(menuItem_Zusatz_3);
               popupMenu_Belegzusätze.MenuItems.Add(menuItem_Zusatz_4);
               popupMenu_Belegzusätze.MenuItems.Add(menuItem_Zusatz_5);
               popupMenu_Belegzusätze.MenuItems.Add(menuItem_Zusatz_6);
               popupMenu_Belegzusätze.MenuItems.Add(menuItem_Zusatz_7);
               popupMenu_Belegzusätze.MenuItems.Add(menuItem_Zusatz_8);
               popupMenu_Belegzusätze.MenuItems.Add(menuItem_Zusatz_9);
               popupMenu_Belegzusätze.MenuItems.Add(menuItem_Zusatz_10);
               popupMenu_Belegzusätze.MenuItems.Add(menuItem_Zusatz_11);
               popupMenu_Belegzusätze.MenuItems.Add(menuItem_Zusatz_12);
               popupMenu_Belegzusätze.MenuItems.Add(menuItem_Zusatz_13);
               popupMenu_Belegzusätze.MenuItems.Add(menuItem_Zusatz_14);
               popupMenu_Belegzusätze.MenuItems.Add(menuItem_Zusatz_15);
               // The extra-field handlers only ever set this to true, so once one enabled field
               // shows it, it stays visible for the menu instance.
               menuSeparator_Belegzusätze.Visible = false;
               // "Zusatz n" texts are placeholders; each EnabledWhen handler overwrites them with
               // the field name from FreieWerte._isaName.
               menuItem_Zusatz_1.Text = "Zusatz 1";
               menuItem_Zusatz_1.EnabledWhen += menuItem_Zusatz_1_EnabledWhen;
               menuItem_Zusatz_1.MenuActions += menuItem_Zusatz_1_MenuActions;
               menuItem_Zusatz_2.Text = "Zusatz 2";
               menuItem_Zusatz_2.EnabledWhen += menuItem_Zusatz_2_EnabledWhen;
               menuItem_Zusatz_2.MenuActions += menuItem_Zusatz_2_MenuActions;
               menuItem_Zusatz_3.Text = "Zusatz 3";
               menuItem_Zusatz_3.EnabledWhen += menuItem_Zusatz_3_EnabledWhen;
               menuItem_Zusatz_3.MenuActions += menuItem_Zusatz_3_MenuActions;
               menuItem_Zusatz_4.Text = "Zusatz 4";
               menuItem_Zusatz_4.EnabledWhen += menuItem_Zusatz_4_EnabledWhen;
               menuItem_Zusatz_4.MenuActions += menuItem_Zusatz_4_MenuActions;
               menuItem_Zusatz_5.Text = "Zusatz 5";
               menuItem_Zusatz_5.EnabledWhen += menuItem_Zusatz_5_EnabledWhen;
               menuItem_Zusatz_5.MenuActions += menuItem_Zusatz_5_MenuActions;
               menuItem_Zusatz_6.Text = "Zusatz 6";
               menuItem_Zusatz_6.EnabledWhen += menuItem_Zusatz_6_EnabledWhen;
               menuItem_Zusatz_6.MenuActions += menuItem_Zusatz_6_MenuActions;
               menuItem_Zusatz_7.Text = "Zusatz 7";
               menuItem_Zusatz_7.EnabledWhen += menuItem_Zusatz_7_EnabledWhen;
               menuItem_Zusatz_7.MenuActions += menuItem_Zusatz_7_MenuActions;
               menuItem_Zusatz_8.Text = "Zusatz 8";
               menuItem_Zusatz_8.EnabledWhen += menuItem_Zusatz_8_EnabledWhen;
               menuItem_Zusatz_8.MenuActions += menuItem_Zusatz_8_MenuActions;
               menuItem_Zusatz_9.Text = "Zusatz 9";
               menuItem_Zusatz_9.EnabledWhen += menuItem_Zusatz_9_EnabledWhen;
               menuItem_Zusatz_9.MenuActions += menuItem_Zusatz_9_MenuActions;
               menuItem_Zusatz_10.Text = "Zusatz 10";
               menuItem_Zusatz_10.EnabledWhen += menuItem_Zusatz_10_EnabledWhen;
               menuItem_Zusatz_10.MenuActions += menuItem_Zusatz_10_MenuActions;
               menuItem_Zusatz_11.Text = "Zusatz 11";
               menuItem_Zusatz_11.EnabledWhen += menuItem_Zusatz_11_EnabledWhen;
               menuItem_Zusatz_11.MenuActions += menuItem_Zusatz_11_MenuActions;
               menuItem_Zusatz_12.Text = "Zusatz 12";
               menuItem_Zusatz_12.EnabledWhen += menuItem_Zusatz_12_EnabledWhen;
               menuItem_Zusatz_12.MenuActions += menuItem_Zusatz_12_MenuActions;
               menuItem_Zusatz_13.Text = "Zusatz 13";
               menuItem_Zusatz_13.EnabledWhen += menuItem_Zusatz_13_EnabledWhen;
               menuItem_Zusatz_13.MenuActions += menuItem_Zusatz_13_MenuActions;
               menuItem_Zusatz_14.Text = "Zusatz 14";
               menuItem_Zusatz_14.EnabledWhen += menuItem_Zusatz_14_EnabledWhen;
               menuItem_Zusatz_14.MenuActions += menuItem_Zusatz_14_MenuActions;
               menuItem_Zusatz_15.Text = "Zusatz 15";
               menuItem_Zusatz_15.EnabledWhen += menuItem_Zusatz_15_EnabledWhen;
               menuItem_Zusatz_15.MenuActions += menuItem_Zusatz_15_MenuActions;
            }

            /// <summary>
            /// NumberMakeLong packs the two numbers into one value that tells the receiver which
            /// search to start. The translated prompt is passed as a string handle. Kontonummer
            /// uses 13 as the second number, while the other fixed searches use 5.
            /// </summary>
            private SalNumber menuItem_Kontonummer_MenuActions()
            {
               hWndItem.SendMessage(16740, NumberMakeLong(2, 13), INT.NLSTranslate("Suche Kontonummer").ToHandle());
               return 0;
            }

            /// <summary>
            /// Same message as above; the first packed number is 1.
            /// </summary>
            private SalNumber menuItem_Kontokürzel_MenuActions()
            {
               hWndItem.SendMessage(16740, NumberMakeLong(1, 5), INT.NLSTranslate("Suche Kontokürzel").ToHandle());
               return 0;
            }

            /// <summary>
            /// First packed number 3, second 5, with the name search prompt.
            /// </summary>
            private SalNumber menuItem_Kontoname_MenuActions()
            {
               hWndItem.SendMessage(16740, NumberMakeLong(3, 5), INT.NLSTranslate("Suche Kontoname").ToHandle());
               return 0;
            }

            /// <summary>
            /// First packed number 4, second 5.
            /// </summary>
            private SalNumber menuItem_Belegnummer_MenuActions()
            {
               hWndItem.SendMessage(16740, NumberMakeLong(4, 5), INT.NLSTranslate("Suche Belegnummer").ToHandle());
               return 0;
            }

            /// <summary>
            /// First packed number 5, second 5; this is the last fixed search.
            /// </summary>
            private SalNumber menuItem_Buchungsnummer_MenuActions()
            {
               hWndItem.SendMessage(16740, NumberMakeLong(5, 5), INT.NLSTranslate("Suche Buchungsnummer").ToHandle());
               return 0;
            }

            /// <summary>
            /// A false result from FreieWerte.Init(ghSqlFind, 1) disables the whole extra-field
            /// submenu.
            /// </summary>
            private bool popupMenu_Belegzusätze_EnabledWhen()
            {
               return FreieWerte.Init(ghSqlFind, 1);
            }

            /// <summary>
            /// Bit 0 of the slot's flag decides visibility and enablement. For example, flag 3
            /// gives 3 &amp; 1 = 1 and the entry is shown, while flag 2 gives 2 &amp; 1 = 0 and it
            /// is hidden. The text is refreshed from the name array in either case.
            /// </summary>
            private bool menuItem_Zusatz_1_EnabledWhen()
            {
               bool enabled = (FreieWerte._inaFlags[1] & 1) != 0;

               this.menuItem_Zusatz_1.Text = FreieWerte._isaName[1];
               this.menuItem_Zusatz_1.Visible = enabled;

               if (enabled)
               {
                  this.menuSeparator_Belegzusätze.Visible = enabled;
               }

               return enabled;
            }

            /// <summary>
            /// The first packed number is 16 times the slot index, here 16 × 1 = 16. Slot 1 uses
            /// the prompt "Suche ##1:", whereas slots 2 to 15 use "Su&amp;che ##1:". The translated
            /// prompt and the slot name go through NLSStrReplaceX.
            /// </summary>
            private SalNumber menuItem_Zusatz_1_MenuActions()
            {
               hWndItem.SendMessage(16740, NumberMakeLong(16, 5), INT.NLSStrReplaceX(INT.NLSTranslate("Suche ##1:"), FreieWerte._isaName[1]).ToHandle());
               return 0;
            }

            /// <summary>
            /// Same check as slot 1, applied to FreieWerte index 2.
            /// </summary>
            private bool menuItem_Zusatz_2_EnabledWhen()
            {
               bool enabled = (FreieWerte._inaFlags[2] & 1) != 0;

               this.menuItem_Zusatz_2.Text = FreieWerte._isaName[2];
               this.menuItem_Zusatz_2.Visible = enabled;

               if (enabled)
               {
                  this.menuSeparator_Belegzusätze.Visible = enabled;
               }

               return enabled;
            }

            /// <summary>
            /// Packed first number 32 = 16 × 2.
            /// </summary>
            private SalNumber menuItem_Zusatz_2_MenuActions()
            {
               hWndItem.SendMessage(16740, NumberMakeLong(32, 5), INT.NLSStrReplaceX(INT.NLSTranslate("Su&che ##1:"), FreieWerte._isaName[2]).ToHandle());
               return 0;
            }

            /// <summary>
            /// Flag bit 0 of index 3 controls this entry and the separator.
            /// </summary>
            private bool menuItem_Zusatz_3_EnabledWhen()
            {
               bool enabled = (FreieWerte._inaFlags[3] & 1) != 0;

               this.menuItem_Zusatz_3.Text = FreieWerte._isaName[3];
               this.menuItem_Zusatz_3.Visible = enabled;

               if (enabled)
               {
                  this.menuSeparator_Belegzusätze.Visible = enabled;
               }

               return enabled;
            }

            /// <summary>
            /// Packed first number 48 = 16 × 3.
            /// </summary>
            private SalNumber menuItem_Zusatz_3_MenuActions()
            {
               hWndItem.SendMessage(16740, NumberMakeLong(48, 5), INT.NLSStrReplaceX(INT.NLSTranslate("Su&che ##1:"), FreieWerte._isaName[3]).ToHandle());
               return 0;
            }

            /// <summary>
            /// Index 4 of the flag and name arrays.
            /// </summary>
            private bool menuItem_Zusatz_4_EnabledWhen()
            {
               bool enabled = (FreieWerte._inaFlags[4] & 1) != 0;

               this.menuItem_Zusatz_4.Text = FreieWerte._isaName[4];
               this.menuItem_Zusatz_4.Visible = enabled;

               if (enabled)
               {
                  this.menuSeparator_Belegzusätze.Visible = enabled;
               }

               return enabled;
            }

            /// <summary>
            /// Packed first number 64 = 16 × 4.
            /// </summary>
            private SalNumber menuItem_Zusatz_4_MenuActions()
            {
               hWndItem.SendMessage(16740, NumberMakeLong(64, 5), INT.NLSStrReplaceX(INT.NLSTranslate("Su&che ##1:"), FreieWerte._isaName[4]).ToHandle());
               return 0;
            }

            /// <summary>
            /// Index 5 of the flag and name arrays.
            /// </summary>
            private bool menuItem_Zusatz_5_EnabledWhen()
            {
               bool enabled = (FreieWerte._inaFlags[5] & 1) != 0;

               this.menuItem_Zusatz_5.Text = FreieWerte._isaName[5];
               this.menuItem_Zusatz_5.Visible = enabled;

               if (enabled)
               {
                  this.menuSeparator_Belegzusätze.Visible = enabled;
               }

               return enabled;
            }

            /// <summary>
            /// Packed first number 80 = 16 × 5.
            /// </summary>
            private SalNumber menuItem_Zusatz_5_MenuActions()
            {
               hWndItem.SendMessage(16740, NumberMakeLong(80, 5), INT.NLSStrReplaceX(INT.NLSTranslate("Su&che ##1:"), FreieWerte._isaName[5]).ToHandle());
               return 0;
            }

            /// <summary>
            /// Index 6 of the flag and name arrays.
            /// </summary>
            private bool menuItem_Zusatz_6_EnabledWhen()
            {
               bool enabled = (FreieWerte._inaFlags[6] & 1) != 0;

               this.menuItem_Zusatz_6.Text = FreieWerte._isaName[6];
               this.menuItem_Zusatz_6.Visible = enabled;

               if (enabled)
               {
                  this.menuSeparator_Belegzusätze.Visible = enabled;
               }

               return enabled;
            }

            /// <summary>
            /// Packed first number 96 = 16 × 6.
            /// </summary>
            private SalNumber menuItem_Zusatz_6_MenuActions()
            {
               hWndItem.SendMessage(16740, NumberMakeLong(96, 5), INT.NLSStrReplaceX(INT.NLSTranslate("Su&che ##1:"), FreieWerte._isaName[6]).ToHandle());
               return 0;
            }

            /// <summary>
            /// Index 7 of the flag and name arrays.
            /// </summary>
            private bool menuItem_Zusatz_7_EnabledWhen()
            {
               bool enabled = (FreieWerte._inaFlags[7] & 1) != 0;

               this.menuItem_Zusatz_7.Text = FreieWerte._isaName[7];
               this.menuItem_Zusatz_7.Visible = enabled;

               if (enabled)
               {
                  this.menuSeparator_Belegzusätze.Visible = enabled;
               }

               return enabled;
            }

            /// <summary>
            /// Packed first number 112 = 16 × 7.
            /// </summary>
            private SalNumber menuItem_Zusatz_7_MenuActions()
            {
               hWndItem.SendMessage(16740, NumberMakeLong(112, 5), INT.NLSStrReplaceX(INT.NLSTranslate("Su&che ##1:"), FreieWerte._isaName[7]).ToHandle());
               return 0;
            }

            /// <summary>
            /// Index 8 of the flag and name arrays.
            /// </summary>
            private bool menuItem_Zusatz_8_EnabledWhen()
            {
               bool enabled = (FreieWerte._inaFlags[8] & 1) != 0;

               this.menuItem_Zusatz_8.Text = FreieWerte._isaName[8];
               this.menuItem_Zusatz_8.Visible = enabled;

               if (enabled)
               {
                  this.menuSeparator_Belegzusätze.Visible = enabled;
               }

               return enabled;
            }

            /// <summary>
            /// Packed first number 128 = 16 × 8.
            /// </summary>
            private SalNumber menuItem_Zusatz_8_MenuActions()
            {
               hWndItem.SendMessage(16740, NumberMakeLong(128, 5), INT.NLSStrReplaceX(INT.NLSTranslate("Su&che ##1:"), FreieWerte._isaName[8]).ToHandle());
               return 0;
            }

            /// <summary>
            /// Index 9 of the flag and name arrays.
            /// </summary>
            private bool menuItem_Zusatz_9_EnabledWhen()
            {
               bool enabled = (FreieWerte._inaFlags[9] & 1) != 0;

               this.menuItem_Zusatz_9.Text = FreieWerte._isaName[9];
               this.menuItem_Zusatz_9.Visible = enabled;

               if (enabled)
               {
                  this.menuSeparator_Belegzusätze.Visible = enabled;
               }

               return enabled;
            }

            /// <summary>
            /// Packed first number 144 = 16 × 9.
            /// </summary>
            private SalNumber menuItem_Zusatz_9_MenuActions()
            {
               hWndItem.SendMessage(16740, NumberMakeLong(144, 5), INT.NLSStrReplaceX(INT.NLSTranslate("Su&che ##1:"), FreieWerte._isaName[9]).ToHandle());
               return 0;
            }

            /// <summary>
            /// Index 10 of the flag and name arrays.
            /// </summary>
            private bool menuItem_Zusatz_10_EnabledWhen()
            {
               bool enabled = (FreieWerte._inaFlags[10] & 1) != 0;

               this.menuItem_Zusatz_10.Text = FreieWerte._isaName[10];
               this.menuItem_Zusatz_10.Visible = enabled;

               if (enabled)
               {
                  this.menuSeparator_Belegzusätze.Visible = enabled;
               }

               return enabled;
            }

            /// <summary>
            /// Packed first number 160 = 16 × 10.
            /// </summary>
            private SalNumber menuItem_Zusatz_10_MenuActions()
            {
               hWndItem.SendMessage(16740, NumberMakeLong(160, 5), INT.NLSStrReplaceX(INT.NLSTranslate("Su&che ##1:"), FreieWerte._isaName[10]).ToHandle());
               return 0;
            }

            /// <summary>
            /// Index 11 of the flag and name arrays.
            /// </summary>
            private bool menuItem_Zusatz_11_EnabledWhen()
            {
               bool enabled = (FreieWerte._inaFlags[11] & 1) != 0;

               this.menuItem_Zusatz_11.Text = FreieWerte._isaName[11];
               this.menuItem_Zusatz_11.Visible = enabled;

               if (enabled)
               {
                  this.menuSeparator_Belegzusätze.Visible = enabled;
               }

               return enabled;
            }

            /// <summary>
            /// Packed first number 176 = 16 × 11.
            /// </summary>
            private SalNumber menuItem_Zusatz_11_MenuActions()
            {
               hWndItem.SendMessage(16740, NumberMakeLong(176, 5), INT.NLSStrReplaceX(INT.NLSTranslate("Su&che ##1:"), FreieWerte._isaName[11]).ToHandle());
               return 0;
            }

            /// <summary>
            /// Index 12 of the flag and name arrays.
            /// </summary>
            private bool menuItem_Zusatz_12_EnabledWhen()
            {
               bool enabled = (FreieWerte._inaFlags[12] & 1) != 0;

               this.menuItem_Zusatz_12.Text = FreieWerte._isaName[12];
               this.menuItem_Zusatz_12.Visible = enabled;

               if (enabled)
               {
                  this.menuSeparator_Belegzusätze.Visible = enabled;
               }

               return enabled;
            }

            /// <summary>
            /// Packed first number 192 = 16 × 12.
            /// </summary>
            private SalNumber menuItem_Zusatz_12_MenuActions()
            {
               hWndItem.SendMessage(16740, NumberMakeLong(192, 5), INT.NLSStrReplaceX(INT.NLSTranslate("Su&che ##1:"), FreieWerte._isaName[12]).ToHandle());
               return 0;
            }

            /// <summary>
            /// Index 13 of the flag and name arrays.
            /// </summary>
            private bool menuItem_Zusatz_13_EnabledWhen()
            {
               bool enabled = (FreieWerte._inaFlags[13] & 1) != 0;

               this.menuItem_Zusatz_13.Text = FreieWerte._isaName[13];
               this.menuItem_Zusatz_13.Visible = enabled;

               if (enabled)
               {
                  this.menuSeparator_Belegzusätze.Visible = enabled;
               }

               return enabled;
            }

            /// <summary>
            /// Packed first number 208 = 16 × 13.
            /// </summary>
            private SalNumber menuItem_Zusatz_13_MenuActions()
            {
               hWndItem.SendMessage(16740, NumberMakeLong(208, 5), INT.NLSStrReplaceX(INT.NLSTranslate("Su&che ##1:"), FreieWerte._isaName[13]).ToHandle());
               return 0;
            }

            /// <summary>
            /// Index 14 of the flag and name arrays.
            /// </summary>
            private bool menuItem_Zusatz_14_EnabledWhen()
            {
               bool enabled = (FreieWerte._inaFlags[14] & 1) != 0;

               this.menuItem_Zusatz_14.Text = FreieWerte._isaName[14];
               this.menuItem_Zusatz_14.Visible = enabled;

               if (enabled)
               {
                  this.menuSeparator_Belegzusätze.Visible = enabled;
               }

               return enabled;
            }

            /// <summary>
            /// Packed first number 224 = 16 × 14.
            /// </summary>
            private SalNumber menuItem_Zusatz_14_MenuActions()
            {
               hWndItem.SendMessage(16740, NumberMakeLong(224, 5), INT.NLSStrReplaceX(INT.NLSTranslate("Su&che ##1:"), FreieWerte._isaName[14]).ToHandle());
               return 0;
            }

            /// <summary>
            /// Index 15 is the last slot the menu reads, so the arrays must hold at least 16
            /// entries.
            /// </summary>
            private bool menuItem_Zusatz_15_EnabledWhen()
            {
               bool enabled = (FreieWerte._inaFlags[15] & 1) != 0;

               this.menuItem_Zusatz_15.Text = FreieWerte._isaName[15];
               this.menuItem_Zusatz_15.Visible = enabled;

               if (enabled)
               {
                  this.menuSeparator_Belegzusätze.Visible = enabled;
               }

               return enabled;
            }

            /// <summary>
            /// Packed first number 240 = 16 × 15, the highest value the menu sends.
            /// </summary>
            private SalNumber menuItem_Zusatz_15_MenuActions()
            {
               hWndItem.SendMessage(16740, NumberMakeLong(240, 5), INT.NLSStrReplaceX(INT.NLSTranslate("Su&che ##1:"), FreieWerte._isaName[15]).ToHandle());
               return 0;
            }
         }
      }

      /// <summary>
      /// Static holder exposing a reference of the main MDI window type as App.Statics.mdiMain.
      /// </summary>
      public static class Statics
      {
         public static mdiMain mdiMain;
      }
   }
}
