using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Gui;
using Pelsaria.PPJ.Runtime.Vis;

namespace Pelsaria.ProFI.Fibu
{
	public static class Const
	{
		public const string FIBU_INI_ENTRY_Main = "Mainmaske";
	} // Const
} // NameSpace
