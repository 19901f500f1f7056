// General.App.Statics: the open bank account table window (the period windows are in another part).
namespace Pelsaria.ProFI.General
{
	public static partial class App
	{
		public static partial class Statics
		{
			public static tblVBankverbindung tblVBankverbindung;
		}
	}
}
