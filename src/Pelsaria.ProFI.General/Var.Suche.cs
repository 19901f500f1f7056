// General.Var.Statics part: the global document object and the open flags of the period windows.
using Pelsaria.PPJ.Runtime;

namespace Pelsaria.ProFI.General.Var
{
	public static partial class Statics
	{
		public static fcFi_GlobalerBeleg FiBuchBeleg = new fcFi_GlobalerBeleg();
		public static SalBoolean gbFi_ZeitraumZeige = false;
		public static SalBoolean gbFi_VariabelPerZeige = false;
		public static SalBoolean gbFi_SteuerZeige = false;
		public static SalBoolean gbFi_PerPeriodeZeige = false;
		public static SalBoolean gbFi_PerDatumZeige = false;
	}
}
