// BasicSettings: the program's path and version in the user's profile (section "Fibu"), where other ProFI programs find it.
using Pelsaria.PPJ.Runtime;

namespace Pelsaria.ProFI.General
{
	public static class BasicSettings
	{
		public static void WriteRegistrySettings()
		{
			SalString sDatei = Basis.Int.ProfileDatei();
			Basis.Int.PrivateProfileSetString("Fibu", "Pfad", typeof(BasicSettings).Assembly.Location, sDatei);
			Basis.Int.PrivateProfileSetString("Fibu", "Version", typeof(BasicSettings).Assembly.GetName().Version.ToString(), sDatei);
		}
	}
}
