/*
 * Defines one public string constant, "Mainmaske", for the Fibu namespace.
 */
using Pelsaria.PPJ.Runtime;

namespace Pelsaria.ProFI.Fibu
{
	public static class Const
	{
		public const string FIBU_INI_ENTRY_Main = "Mainmaske";
	} // Const
} // NameSpace
