// Basis.Int: global functions of the Basis library (startup, messages, SQL literals, INI and profile files, windows, exceptions).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Sql;
using static Pelsaria.ProFI.Basis.Var.Statics;

namespace Pelsaria.ProFI.Basis
{
	/// <summary>
	/// Static helpers shared by the library. Startup connects and fills the firm, user and option
	/// globals of Var.Statics. The rest build SQL literals, show message boxes, read and write
	/// INI-style profile files, place windows and log exceptions.
	/// </summary>
	public static class Int
	{
		// Settings given here win over App.config's appSettings (a test points the program at its database this way).
		public static readonly NameValueCollection Einstellungen = new NameValueCollection();

		/// <summary>
		/// Einstellungen is looked up first, then appSettings, then the empty string, so callers
		/// never get null. A missing "HilfeUrl", for example, comes back as "" and not as an
		/// exception.
		/// </summary>
		public static SalString Einstellung(SalString sName)
		{
			return Einstellungen[sName] ?? ConfigurationManager.AppSettings[sName] ?? "";
		}

		/// <summary>
		/// The steps run in order: connection string, registration of Var.Statics, both
		/// connections, then firm, user and options. Each later step needs the earlier ones. On a
		/// failed connection or an unknown firm it shows a message and returns false, and the later
		/// globals stay unset.
		/// </summary>
		public static bool GlobalStartup(SalNumber nModul, SalNumber nVersion, SalNumber nRelease, SalNumber nPatch)
		{
			SalString sDatenbank = Einstellung("Datenbank");
			// A non-empty setting always replaces the connection string. Without one, an existing
			// string is kept, and the local default is used only when none is set.
			if (sDatenbank != "")
				Sql.ConnectionString = sDatenbank;
			else if (string.IsNullOrEmpty(Sql.ConnectionString))
				Sql.ConnectionString = "Host=localhost;Port=5432;Database=fibu;Username=fibu;Password=fibu";
			// Registered before any statement runs, because GlobalFirmaLesen's INTO list names
			// Var.Statics fields such as :gsFirmaName.
			Sql.RegisterStatics(typeof(Var.Statics));
			// The || short-circuits: if ghSqlGlobal fails, ghSqlFind is not tried.
			if (!ghSqlGlobal.Connect() || !ghSqlFind.Connect())
			{
				MessageCancel(NLSTranslate("Die Verbindung zur Datenbank konnte nicht hergestellt werden."));
				return false;
			}
			// A missing or non-numeric setting gives 1.
			gnDatabaseBrand = Zahl(Einstellung("DatenbankMarke"), 1);
			// The string and the number can differ: Firma "abc" keeps gsFirmRefID "abc" while
			// gnFirmRefID falls back to 1.
			gsFirmRefID = Einstellung("Firma") != "" ? Einstellung("Firma") : (SalString)"1";
			gnFirmRefID = Zahl(gsFirmRefID, 1);
			// The setting wins over the login name. Either way the domain part is removed, so
			// "DOM\k.m" becomes "k.m".
			gsFibuBenutzer = UserWithoutDomainname(Einstellung("Benutzer") != "" ? Einstellung("Benutzer") : (SalString)Environment.UserName);
			if (!GlobalFirmaLesen())
			{
				MessageCancel(NLSStrReplaceX(NLSTranslate("Die Firma ##1 ist in der Datenbank nicht vorhanden."), gsFirmRefID));
				return false;
			}
			// Options are read only after the firm check passed, for the user just determined.
			GlobalOption.Laden(ghSqlGlobal, gsFibuBenutzer);
			gbEnterToTab = false;
			gbStatustext = true;
			gsParameterIniDatei = "";
			gsParameterSuche = "";
			gsParameterDialog = "";
			// The parameter globals are reset first, so only arguments given in this run count.
			gbModulAutomatik = 0;
			// Element 0 is skipped. Prefixes match case-insensitively, and a later duplicate
			// overwrites an earlier one. "suche=4711" sets gsParameterSuche to "4711", and any
			// INI= also turns on automatic mode (1).
			for (int i = 1; i < (int)Sys.strArgArray.Count; i++)
			{
				string s = Sys.strArgArray[i];
				if (s.StartsWith("INI=", StringComparison.OrdinalIgnoreCase))
				{
					gsParameterIniDatei = s.Substring(4);
					gbModulAutomatik = 1;
				}
				else if (s.StartsWith("SUCHE=", StringComparison.OrdinalIgnoreCase))
					gsParameterSuche = s.Substring(6);
				else if (s.StartsWith("DIALOG=", StringComparison.OrdinalIgnoreCase))
					gsParameterDialog = s.Substring(7);
			}
			// Commits on the global handle before reporting success.
			GlobalSqlCommit(ghSqlGlobal);
			return true;
		}

		// Reads the firm's row into the firm globals; false when the firm does not exist.
		public static bool GlobalFirmaLesen()
		{
			// Cleared first; the query fills it with c_kontenrahmen, which is then copied into
			// GlobalMandant.
			gsSqlColumns = "";
			// False when the statement fails or returns no row for gnFirmRefID.
			if (!(ghSqlGlobal.PrepareAndExecute("SELECT c_name, i_personen_refid, si_land, c_verzeichnis, si_ohne_fibu, si_mit_opos, si_mit_kore, si_mit_anbu, "
				+ "d_bebuchbar_bis, si_rebu_version, c_kontenrahmen FROM fibu_firma WHERE i_firm_refid = " + SqlFormatInteger(gnFirmRefID)
				+ " INTO :gsFirmaName, :gsFirmPersonenRefID, :gnFirmaLand, :gsFirmaVerzeichnis, :gbOhneFibu, :gbFirmaMitOpos, :gbFirmaMitKore, "
				+ ":gbFirmaMitAnbu, :gdtBebuchbarePeriodeBis, :gnREBuVersion, :gsSqlColumns") && ghSqlGlobal.FetchNext(ref gnSqlFetch)))
				return false;
			GlobalMandant.sKontenrahmen = gsSqlColumns;
			GlobalMandant.nMaster = 0;
			return true;
		}

		/// <summary>
		/// Uses the invariant culture with NumberStyles.Number, so "1.5" gives 1.5 and "x" gives
		/// nVorgabe. A comma counts as a thousands separator: "1,5" parses as 15.
		/// </summary>
		private static decimal Zahl(string s, decimal nVorgabe)
		{
			return decimal.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal n) ? n : nVorgabe;
		}

		/// <summary>
		/// Returns the text unchanged.
		/// </summary>
		public static SalString NLSTranslate(SalString sText)
		{
			return sText;
		}

		/// <summary>
		/// Values are separated by '~' and "##n" takes value n. Replacement runs from the highest
		/// index down; otherwise "##1" would eat the start of "##10". "Firma ##1" with "7" gives
		/// "Firma 7". Placeholders without a value stay in the text.
		/// </summary>
		public static SalString NLSStrReplaceX(SalString sText, SalString sWerte)
		{
			string s = sText;
			string[] saWerte = ((string)sWerte ?? "").Split('~');
			for (int i = saWerte.Length; i > 0; i--)
				s = s.Replace("##" + i, saWerte[i - 1]);
			return s;
		}

		public static void NLSInit()
		{
			// the texts are German, the program's own language: no translation table to load
		}

		public static void Customizer_Init()
		{
			// no customizations are kept in this database: the windows keep their designed look
		}

		public static SalString SqlFormatNumber(SalNumber n)
		{
			// The invariant culture gives '.' as the decimal point and no grouping: 1234.5 becomes
			// "1234.5".
			return ((decimal)n).ToString(CultureInfo.InvariantCulture);
		}

		public static SalString SqlFormatNumber(SalNumber n, SalNumber nDezimalen)
		{
			// Rounds away from zero, then pads to the digits asked for: 2.345 with 2 gives "2.35",
			// -2.345 gives "-2.35", 3 gives "3.00".
			return Math.Round((decimal)n, (int)nDezimalen, MidpointRounding.AwayFromZero).ToString("F" + (int)nDezimalen, CultureInfo.InvariantCulture);
		}

		public static SalString SqlFormatInteger(SalNumber n)
		{
			// Truncates toward zero: 12.9 gives "12", -12.9 gives "-12".
			return decimal.Truncate((decimal)n).ToString(CultureInfo.InvariantCulture);
		}

		public static SalString SqlFormatDate(SalDateTime dt)
		{
			// A null date becomes unquoted NULL; any other date becomes a quoted ISO date.
			return dt.IsNull ? "NULL" : "'" + dt.ToString("yyyy-MM-dd") + "'";
		}

		public static SalString SqlFormatNullString(SalString s)
		{
			// Null or empty becomes NULL. Single quotes are doubled, so l'eau becomes 'l''eau'.
			return string.IsNullOrEmpty(s) ? "NULL" : "'" + ((string)s).Replace("'", "''") + "'";
		}

		public static bool GlobalFrage(SalString sText)
		{
			// Windows flags: Yes/No buttons (4) with a question icon (32); true only when Yes (6)
			// is chosen.
			return Sal.MessageBox(sText, PRODUKT_Name, 4 | 32) == 6;
		}

		public static SalNumber MessageInfo(SalString sText)
		{
			return Sal.MessageBox(sText, PRODUKT_Name, 0);
		}

		public static SalNumber MessageCancel(SalString sText)
		{
			// 16 is the Windows stop/error icon with a single OK button.
			return Sal.MessageBox(sText, PRODUKT_Name, 16);
		}

		public static bool GlobalSqlCommit(SalSqlHandle hSql)
		{
			return hSql.Commit();
		}

		public static bool GlobalSqlRollback(SalSqlHandle hSql)
		{
			return hSql.Rollback();
		}

		public static SalWindowHandle SystemGetRealParent(SalWindowHandle hWnd)
		{
			// The form holding the control, or Null when the handle is null or not inside a form.
			Form f = ((Control)hWnd)?.FindForm();
			return f == null ? SalWindowHandle.Null : (SalWindowHandle)f;
		}

		public static SalWindowHandle SystemGetRealWindowHandle(SalWindowHandle hWnd)
		{
			Form f = ((Control)hWnd)?.FindForm();
			// For an MDI container the active child is taken instead; with no active child the
			// result is Null.
			if (f != null && f.IsMdiContainer)
				f = f.ActiveMdiChild;
			return f == null ? SalWindowHandle.Null : (SalWindowHandle)f;
		}

		public static SalString UserWithoutDomainname(SalString sBenutzer)
		{
			string s = (string)sBenutzer ?? "";
			// Keeps what follows the last backslash, then cuts at the first '@'. Null gives "".
			s = s.Substring(s.LastIndexOf('\\') + 1);
			return s.IndexOf('@') >= 0 ? s.Substring(0, s.IndexOf('@')) : s;
		}

		public static SalString FileStrAsFileNameX(SalString sName)
		{
			StringBuilder sb = new StringBuilder((string)sName ?? "");
			// Both the system's invalid file-name characters and the listed ones become '_', so
			// "a/b:c" becomes "a_b_c".
			foreach (char c in Path.GetInvalidFileNameChars().Concat("\\/:*?\"<>|"))
				sb.Replace(c, '_');
			return sb.ToString();
		}

		public static SalString PrivateProfileGetString(SalString sSektion, SalString sEintrag, SalString sVorgabe, SalString sDatei)
		{
			bool bSektion = false;
			// A missing file counts as empty and yields sVorgabe. Section and key names compare
			// case-insensitively, and the first matching key in a matching section wins. A line
			// starting with '=' is never a key.
			foreach (string sZeile in File.Exists(sDatei) ? File.ReadAllLines(sDatei) : new string[0])
			{
				string s = sZeile.Trim();
				if (s.StartsWith("["))
					bSektion = Gleich(s.Trim('[', ']'), sSektion);
				else if (bSektion && s.IndexOf('=') > 0 && Gleich(s.Substring(0, s.IndexOf('=')).Trim(), sEintrag))
					return s.Substring(s.IndexOf('=') + 1).Trim();
			}
			return sVorgabe;
		}

		/// <summary>
		/// The entry is replaced inside the first matching section, or inserted before that
		/// section's next header. Without such a section, the header and entry are appended at the
		/// end. In "[A]", "x=1", "[B]", setting A/y puts "y=2" before "[B]". The folder is created,
		/// the whole file is rewritten and the result is always true.
		/// </summary>
		public static bool PrivateProfileSetString(SalString sSektion, SalString sEintrag, SalString sWert, SalString sDatei)
		{
			List<string> saZeilen = File.Exists(sDatei) ? File.ReadAllLines(sDatei).ToList() : new List<string>();
			int nSektion = -1, nEnde = saZeilen.Count;
			for (int i = 0; i < saZeilen.Count; i++)
			{
				string s = saZeilen[i].Trim();
				if (s.StartsWith("["))
				{
					// The next header after the found section ends it; the insertion point stays
					// there.
					if (nSektion >= 0)
					{
						nEnde = i;
						break;
					}
					if (Gleich(s.Trim('[', ']'), sSektion))
						nSektion = i;
				}
				else if (nSektion >= 0 && s.IndexOf('=') > 0 && Gleich(s.Substring(0, s.IndexOf('=')).Trim(), sEintrag))
				{
					saZeilen[i] = sEintrag + "=" + sWert;
					// -1 marks "already replaced", so nothing is inserted below.
					nEnde = -1;
					break;
				}
			}
			if (nSektion < 0)
			{
				saZeilen.Add("[" + sSektion + "]");
				nEnde = saZeilen.Count;
			}
			if (nEnde >= 0)
				saZeilen.Insert(nEnde, sEintrag + "=" + sWert);
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(sDatei)));
			File.WriteAllLines(sDatei, saZeilen);
			return true;
		}

		public static SalNumber PrivateProfileGetBoolean(SalString sSektion, SalString sEintrag, SalString sDatei)
		{
			string s = ((string)PrivateProfileGetString(sSektion, sEintrag, "", sDatei)).ToLowerInvariant();
			// Only these spellings, compared in lower case, count as true; a missing entry is
			// false.
			return s == "1" || s == "true" || s == "ja" || s == "j" || s == "yes" || s == "y" || s == "on";
		}

		// The sections whose names begin with sPräfix, in the file's order.
		public static SalNumber PrivateProfileEnumSectionNames(SalString sPräfix, SalArray<SalString> saNamen, SalString sDatei)
		{
			// The prefix compares case-insensitively, so an empty prefix takes every section.
			// Names fill saNamen from index 0, and the count is returned.
			int n = 0;
			foreach (string sZeile in File.Exists(sDatei) ? File.ReadAllLines(sDatei) : new string[0])
			{
				string s = sZeile.Trim();
				if (s.StartsWith("[") && s.Trim('[', ']').StartsWith(sPräfix, StringComparison.OrdinalIgnoreCase))
					saNamen[n++] = s.Trim('[', ']');
			}
			return n;
		}

		private static bool Gleich(string a, string b)
		{
			return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Depends on gsFibuBenutzer, which GlobalStartup sets; called before that, the file name
		/// is just ".ini".
		/// </summary>
		public static SalString ProfileDatei()
		{
			string sVerzeichnis = Einstellung("Profilverzeichnis");
			if (sVerzeichnis == "")
				sVerzeichnis = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ProFI");
			return Path.Combine(sVerzeichnis, FileStrAsFileNameX(gsFibuBenutzer) + ".ini");
		}

		// Entry: x,y,width,height,window state (1 normal, 3 maximised) of the window's normal bounds.
		public static void ProfileSpeichereAussehen(SalString sSektion, SalString sEintrag, SalWindowHandle hWnd, SalNumber nZustand)
		{
			Form f = (Form)(Control)hWnd;
			// When maximised or minimised, RestoreBounds holds the normal placement, so a later
			// restore returns the window there. An entry reads like "10,20,800,600,3".
			Rectangle r = f.WindowState == FormWindowState.Normal ? f.Bounds : f.RestoreBounds;
			PrivateProfileSetString(sSektion, sEintrag, string.Join(",", r.X, r.Y, r.Width, r.Height, (int)nZustand), ProfileDatei());
		}

		public static void ProfileRekonstruiereAussehenRS(SalString sSektion, SalString sEintrag, SalWindowHandle hWnd)
		{
			string[] sa = ((string)PrivateProfileGetString(sSektion, sEintrag, "", ProfileDatei())).Split(',');
			int[] n = new int[5];
			// All five fields must parse as integers; otherwise the window is left untouched.
			if (sa.Length != 5 || sa.Where((s, i) => !int.TryParse(s, out n[i])).Any())
				return;
			Form f = (Form)(Control)hWnd;
			// Switching to Normal first makes the bounds apply to the normal placement. Only state
			// 3 then maximises; any other value leaves it normal.
			f.WindowState = FormWindowState.Normal;
			f.Bounds = new Rectangle(n[0], n[1], n[2], n[3]);
			if (n[4] == 3)
				f.WindowState = FormWindowState.Maximized;
		}

		public static void GlobalTitelzeile(SalWindowHandle hWnd)
		{
			((Control)hWnd).Text = PRODUKT_Name + " - " + gsFirmaName + " - " + gsFibuBenutzer;
		}

		// A module's version stored as 'Version_<modul>' in fibu_systemdatum must be this suite's.
		public static bool GlobalCheckModulversion(SalNumber nModul, SalNumber nVersion)
		{
			// The key is "Version_" plus the module number, e.g. "Version_21". No row or an empty
			// value passes. Only a stored value that differs after trimming fails: stored "3" with
			// nVersion 4 shows the message and returns false.
			gsSqlString = "";
			if (ghSqlGlobal.PrepareAndExecute("SELECT c_wert FROM fibu_systemdatum WHERE c_parameter = " + SqlFormatNullString("Version_" + SqlFormatInteger(nModul))
				+ " INTO :gsSqlString") && ghSqlGlobal.FetchNext(ref gnSqlFetch) && gsSqlString != "" && gsSqlString.Trim() != SqlFormatInteger(nVersion))
			{
				MessageCancel(NLSStrReplaceX(NLSTranslate("Das Modul ##1 hat die Version ##2, erwartet wird ##3. Das Programm wird beendet."),
					SqlFormatInteger(nModul) + "~" + gsSqlString + "~" + SqlFormatInteger(nVersion)));
				return false;
			}
			return true;
		}

		public static void GlobalSchließeApplikation()
		{
			// The timer is stopped first, so no tick marks the user active again after the UPDATE
			// below.
			ActiveUserTask.Instance.StopRefreshingFibuBenutzer();
			if (ghSqlGlobal.IsConnected)
			{
				ghSqlGlobal.PrepareAndExecute("UPDATE fibu_benutzer SET si_aktiv = 0 WHERE c_benutzer = " + SqlFormatNullString(gsFibuBenutzer));
				GlobalSqlCommit(ghSqlGlobal);
				ghSqlGlobal.Disconnect();
			}
			if (ghSqlFind.IsConnected)
				ghSqlFind.Disconnect();
			Sql.Schliessen();
		}

		// PM message of a key: F1..F12 = 16690..16701 (F8 16697, F10 16699, F12 16701), Escape = 16689.
		public static bool DispatchCmdKeyToActiveMdiChild(Form mdi, Keys nTaste)
		{
			// No active child means false. F1..F12 are consecutive Keys values, so F8 gives 16690
			// + 7 = 16697.
			Form f = mdi?.ActiveMdiChild;
			if (f == null)
				return false;
			int nMsg = nTaste == Keys.Escape ? 16689 : 16690 + (nTaste - Keys.F1);
			return ((SalWindowHandle)f).SendMessage(nMsg, 0, 0) != 0;
		}

		public static bool IsJumpListAction(string[] saArgs)
		{
			return saArgs.Any(s => s.StartsWith("JUMPLIST=", StringComparison.OrdinalIgnoreCase));
		}

		public static string[] RemoveJumpListActionArgs(string[] saArgs)
		{
			// "JUMPLIST=x" is rewritten as "DIALOG=x"; other arguments pass unchanged.
			return saArgs.Select(s => s.StartsWith("JUMPLIST=", StringComparison.OrdinalIgnoreCase) ? "DIALOG=" + s.Substring(9) : s).ToArray();
		}

		public static void BasisUnhandledHandler(object sender, UnhandledExceptionEventArgs e)
		{
			FehlerProtokollieren("Unbehandelt", e.ExceptionObject);
			Console.Error.WriteLine(e.ExceptionObject);
		}

		public static void BasisFirstChanceHandler(object sender, FirstChanceExceptionEventArgs e)
		{
			FehlerProtokollieren("FirstChance", e.Exception);
		}

		public static void OnBasisUnhandledException(Thread thread, ThreadExceptionEventArgs args)
		{
			FehlerProtokollieren("Thread " + thread?.ManagedThreadId, args.Exception);
			Sal.MessageBox(NLSStrReplaceX(NLSTranslate("Es ist ein Fehler aufgetreten: ##1"), args.Exception.Message), PRODUKT_Name, 16);
		}

		/// <summary>
		/// Per-thread guard: a first-chance exception raised while writing the log would call
		/// FehlerProtokollieren again and recurse without it.
		/// </summary>
		[ThreadStatic]
		private static bool bImProtokoll;

		private static void FehlerProtokollieren(string sArt, object oFehler)
		{
			if (bImProtokoll)
				return;
			bImProtokoll = true;
			try
			{
				// One line per event, with a sortable local time stamp, in Fibu_Fehler.log in the
				// temp folder. Write errors of type IOException are dropped.
				File.AppendAllText(Path.Combine(Path.GetTempPath(), "Fibu_Fehler.log"), DateTime.Now.ToString("s") + " " + sArt + ": " + oFehler + Environment.NewLine);
			}
			catch (IOException)
			{
			}
			finally
			{
				bImProtokoll = false;
			}
		}

		public static SalNumber LoadReleaseInfo(SalNumber nModul)
		{
			// Shows product, module number and this assembly's version.
			return Sal.MessageBox(NLSStrReplaceX(NLSTranslate("##1\r\nModul ##2\r\nVersion ##3"), PRODUKT_Name + "~" + SqlFormatInteger(nModul) + "~"
				+ typeof(Int).Assembly.GetName().Version.ToString()), NLSTranslate("Release-Informationen"), 0);
		}

		public static void ZeigeFenster(SalWindowHandle hWnd)
		{
			Control c = hWnd;
			// A null handle does nothing. A minimised form is restored before it is shown, brought
			// to front and activated.
			if (c == null)
				return;
			if (c is Form f && f.WindowState == FormWindowState.Minimized)
				f.WindowState = FormWindowState.Normal;
			c.Show();
			c.BringToFront();
			(c as Form)?.Activate();
		}
	}
}
