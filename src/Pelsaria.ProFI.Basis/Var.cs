// Basis.Var.Statics: the Basis library's global variables, and the classes of its global objects (colours, country, firm, options).
using System.Collections.Generic;
using System.Data;
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Sql;

namespace Pelsaria.ProFI.Basis.Var
{
	/// <summary>
	/// Process-wide globals. GlobalStartup and GlobalFirmaLesen fill the firm, user and parameter
	/// fields; the SQL fields serve as INTO targets of single-value queries.
	/// </summary>
	public static class Statics
	{
		public static SalString PRODUKT_Name = "";
		public static SalNumber PRODUKT_Modul;
		public static SalSqlHandle ghSqlGlobal;
		public static SalSqlHandle ghSqlFind;
		public static SalNumber gnSqlFetch;
		public static SalString gsSqlString = "";
		public static SalString gsSqlColumns = "";
		/// <summary>
		/// From the DatenbankMarke setting, 1 when missing or not numeric.
		/// </summary>
		public static SalNumber gnDatabaseBrand;
		public static SalString gsFibuBenutzer = "";
		public static SalString gsFirmRefID = "";
		/// <summary>
		/// Parsed from gsFirmRefID, 1 when that is not numeric.
		/// </summary>
		public static SalNumber gnFirmRefID;
		public static SalString gsFirmaName = "";
		public static SalString gsFirmPersonenRefID = "";
		public static SalNumber gnFirmaLand;
		public static SalString gsFirmaVerzeichnis = "";
		public static SalNumber gbOhneFibu;
		public static SalBoolean gbFirmaMitOpos;
		public static SalBoolean gbFirmaMitKore;
		public static SalBoolean gbFirmaMitAnbu;
		public static SalDateTime gdtBebuchbarePeriodeBis;
		public static SalNumber gnREBuVersion;
		public static SalBoolean gbEnterToTab;
		public static SalBoolean gbStatustext;
		public static SalString gsParameterIniDatei = "";
		public static SalString gsParameterSuche = "";
		public static SalString gsParameterDialog = "";
		/// <summary>
		/// 1 when an INI= argument was given, else 0.
		/// </summary>
		public static SalNumber gbModulAutomatik;
		public static SalNumber gbModulAutomatikExitOnEnd;
		public static SalNumber gbModulAutomatikSammel;
		public static SalString SAKO_Klasse_GuV_Str = "";
		/// <summary>
		/// The global objects exist from type initialisation, before GlobalStartup runs.
		/// </summary>
		public static fcGlobal_Farbe GlobalFarbe = new fcGlobal_Farbe();
		public static fcGlobal_Land GlobalLand = new fcGlobal_Land();
		public static fcGlobal_Mandant GlobalMandant = new fcGlobal_Mandant();
		public static fcGlobal_Option GlobalOption = new fcGlobal_Option();
	}
}

namespace Pelsaria.ProFI.Basis
{
	public class fcGlobal_Farbe
	{
		/// <summary>
		/// Always succeeds.
		/// </summary>
		public bool Init()
		{
			// the windows use the system's colours: nothing to load
			return true;
		}
	}

	public class fcGlobal_Land
	{
		public SalString GetEigenesIsoKürzelX()
		{
			// Only the low three bits count: 4 gives CH, 2 gives AT, anything else DE. 12 & 7 = 4
			// gives CH; 6 & 7 = 6 gives DE.
			int nLand = Var.Statics.gnFirmaLand & 7;
			return nLand == 4 ? "CH" : nLand == 2 ? "AT" : "DE";
		}
	}

	public class fcGlobal_Mandant
	{
		/// <summary>
		/// Set to 0 and sKontenrahmen to c_kontenrahmen by GlobalFirmaLesen.
		/// </summary>
		public SalNumber nMaster;
		public SalString sKontenrahmen = "";

		// The firm table has no access restrictions: the sub-ledgers, CiF and fixed assets are open to every firm.
		public bool Zugang_Nebenbücher()
		{
			return true;
		}

		public bool Zugang_CIF()
		{
			return true;
		}

		public bool Zugang_ANBU()
		{
			return true;
		}
	}

	public class fcGlobal_Option
	{
		/// <summary>
		/// Option number to value for the user loaded last.
		/// </summary>
		private readonly Dictionary<int, decimal> iWerte = new Dictionary<int, decimal>();

		public void Laden(SalSqlHandle hSql, SalString sBenutzer)
		{
			// Replaces earlier values. A NULL value counts as 0, and with duplicate option numbers
			// the last row wins.
			iWerte.Clear();
			DataTable t = hSql.SelectTable("SELECT i_option, n_wert FROM fibu_option WHERE c_benutzer = " + Int.SqlFormatNullString(sBenutzer));
			foreach (DataRow r in t?.Select() ?? new DataRow[0])
				iWerte[System.Convert.ToInt32(r[0])] = r[1] is System.DBNull ? 0 : System.Convert.ToDecimal(r[1]);
		}

		public SalNumber GetNumber(SalNumber nOption)
		{
			// An unknown option reads as 0, the same as a stored 0.
			return iWerte.TryGetValue(nOption, out decimal n) ? n : 0;
		}
	}
}
