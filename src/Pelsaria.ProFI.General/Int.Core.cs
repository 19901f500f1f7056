// General.Int (core part): messages, global values and rights, connections of the Fibu library.
using System.Windows.Forms;
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Sql;
using BVar = Pelsaria.ProFI.Basis.Var.Statics;

namespace Pelsaria.ProFI.General
{
	public static partial class Int
	{
		/// <summary>
		/// Beeps, then shows sText in a message box titled with the product name; the user's answer
		/// is not returned.
		/// </summary>
		public static void FiBeep(SalString sText)
		{
			Sal.MessageBeep(0);
			Sal.MessageBox(sText, BVar.PRODUKT_Name, 48);
		}

		public static bool FiFrage(SalString sText)
		{
			// Asks sText in a message box titled with the product name and yields true only when
			// the box returns 6.
			return Sal.MessageBox(sText, BVar.PRODUKT_Name, 4 | 32) == 6;
		}

		public static SalBoolean Fi_SAM_SqlError()
		{
			// Ohne Benutzer (Automatik, Stapelverbuchung ohne Hauptfenster) gehört der Fehler ins Protokoll
			if ((bool)BVar.gbModulAutomatik || Sys.hWndMDI == SalWindowHandle.Null)
			{
				// When no protocol file is open, the error text is dropped without any message.
				if (fcFi_TextDatei.Aktuell != null)
					fcFi_TextDatei.Aktuell.WriteLine(Basis.Int.NLSTranslate(" SQL-Fehler: ") + SalSqlError.LastErrorText);
				return false;
			}
			// The error number and text fill ##1 and ##2 of the translated message, joined by "~"
			// as NLSStrReplaceX takes them.
			Sal.MessageBox(Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate("Datenbankfehler ##1:\r\n##2"), SalSqlError.LastErrorNumber + "~" + SalSqlError.LastErrorText),
				BVar.PRODUKT_Name, 16);
			// Both paths return false.
			return false;
		}

		public static void Fi_SAM_CreateMdi(SalString sTitel)
		{
			// The jump list is hooked to the form being created before the global values are
			// loaded.
			SprunglisteHoeren((Form)(Control)Sys.hWndForm);
			FiGlobaleWerteHolen();
			FiGlobaleWerteSetzen();
		}

		public static void FiGlobaleWerteHolen()
		{
			// The Var statics are registered for SQL binding before the firm is read.
			Sql.RegisterStatics(typeof(Var.Statics));
			Basis.Int.GlobalFirmaLesen();
			// This copies the firm's flag, so it must follow GlobalFirmaLesen, which reads the
			// firm.
			Var.Statics.gbKore_MitText = BVar.gbFirmaMitKore;
			FiRechteBestimmen(0);
		}

		public static void FiGlobaleWerteSetzen()
		{
			BVar.SAKO_Klasse_GuV_Str = Basis.Int.NLSTranslate("Gewinn und Verlust");
			Var.Statics.gbFi_HinweisAbbruch = 0;
		}

		public static void FiRechteBestimmen(SalNumber n)
		{
			// The rights are loaded for the global SQL handle and the Fibu user.
			Var.Statics.gFibuListWindow.RechteLaden(BVar.ghSqlGlobal, BVar.gsFibuBenutzer);
		}

		public static bool FiConnect(ref SalSqlHandle hSql)
		{
			return hSql.Connect();
		}

		public static SalString GetItemNameX(SalWindowHandle hWnd)
		{
			Control c = hWnd;
			// Returns "" when the handle converts to no control.
			return c == null ? "" : c.Name;
		}
	}
}
