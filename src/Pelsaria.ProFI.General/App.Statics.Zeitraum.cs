// General.App.Statics part: the open period windows. Handles, not form references: DestroyWindow on one that is not open
// must do nothing (wndSteuer and wndOSS share gbFi_SteuerZeige in mdiMain's F10).
using Pelsaria.PPJ.Runtime;

namespace Pelsaria.ProFI.General
{
	public static partial class App
	{
		public static partial class Statics
		{
			public static SalWindowHandle wndZeitraum = SalWindowHandle.Null;
			public static SalWindowHandle wndSteuer = SalWindowHandle.Null;
			public static SalWindowHandle wndVariabelPer = SalWindowHandle.Null;
			public static SalWindowHandle wndPerPeriode = SalWindowHandle.Null;
			public static SalWindowHandle wndADatDatumPer = SalWindowHandle.Null;
			public static SalWindowHandle wndOSS = SalWindowHandle.Null;
		}
	}
}
