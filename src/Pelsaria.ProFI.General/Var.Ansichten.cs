// General.Var.Statics of the views: window table, document list, booking texts, REBu and Aruba settings, with their classes.
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using Pelsaria.PPJ.Runtime;

namespace Pelsaria.ProFI.General
{
	// the documents shown in this session
	public class fcFi_ListBeleg
	{
		public SalArray<SalString> saBelegNr = new SalArray<SalString>();

		public bool Init()
		{
			saBelegNr = new SalArray<SalString>();
			return true;
		}
	}

	// the booking texts held while the program runs
	public class fcFi_BuchText
	{
		public SalArray<SalString> saText = new SalArray<SalString>();

		public bool Release()
		{
			saText = new SalArray<SalString>();
			return true;
		}
	}

	// settings of the invoice receipt booking (REBu): the 'REBU...' entries of fibu_systemdatum
	public class fcFi_ReBuEinstellungen
	{
		public Dictionary<string, SalString> Werte = new Dictionary<string, SalString>();

		public bool Einlesen()
		{
			DataTable t = Basis.Var.Statics.ghSqlFind.SelectTable("SELECT c_parameter, c_wert FROM fibu_systemdatum WHERE c_parameter LIKE 'REBU%'");
			if (t == null)
				return false;
			Werte.Clear();
			foreach (DataRow r in t.Rows)
				Werte[r[0].ToString()] = r[1].ToString();
			return true;
		}
	}

	// Aruba BI: the dashboard's address is the setting ArubaUrl; where it is set, the dashboard opens with the start page
	public class fcFi_ArubaEinstellung
	{
		public SalBoolean DashboardStartseite = true;

		public SalString GetUrlForModul()
		{
			return ConfigurationManager.AppSettings["ArubaUrl"] ?? "";
		}

		public SalBoolean CheckUrlForModul(bool bStill)
		{
			return GetUrlForModul() != "";
		}
	}
}

namespace Pelsaria.ProFI.General.Var
{
	public static partial class Statics
	{
		public static fcFi_Fenster FiFenster = new fcFi_Fenster();
		public static fcFi_ListBeleg gFiListBeleg = new fcFi_ListBeleg();
		public static fcFi_BuchText g_BuchText = new fcFi_BuchText();
		public static fcFi_ReBuEinstellungen gReBuEinstellungen = new fcFi_ReBuEinstellungen();
		public static fcFi_ArubaEinstellung GlobalArubaEinstellung = new fcFi_ArubaEinstellung();
	}
}
