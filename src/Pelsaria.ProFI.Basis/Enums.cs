// Basis.Enums: help topics, module numbers and picture ids of the Basis library.
namespace Pelsaria.ProFI.Basis.Enums
{
	public enum Hilfe_Fibu
	{
		HELP_Uebersicht_Hauptfenster = 1,
		HELP_Datenstruktur_Hauptfenster = 2
	}

	public enum Module
	{
		OPos = -1,
		Fibu = 21,
		Anbu = 1021,
		Kore = 1035
	}

	public enum PIC_ID
	{
		None = 0,
		Edit = 1
	}
}
