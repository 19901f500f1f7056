// General.Var.Statics (core part): the action registry, protocol file, hint window and flags of the Fibu library.
using Pelsaria.PPJ.Runtime;

namespace Pelsaria.ProFI.General.Var
{
	public static partial class Statics
	{
		public static fcFi_ListWindow gFibuListWindow = new fcFi_ListWindow();
		public static fcFi_TextDatei gProtokoll = new fcFi_TextDatei();
		public static fcFi_Hinweis FiHinweis = new fcFi_Hinweis();
		public static SalNumber gbFi_Beta;
		public static SalNumber gbFi_Plus;
		public static SalNumber gbFi_HinweisAbbruch;
		public static SalBoolean gbKore_MitText;
	}
}
