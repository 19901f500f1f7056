// General enums: change protocols, dialog kind, protocol tables (flags).
namespace Pelsaria.ProFI.General.Enums
{
	/// <summary>
	/// ÄnderungsprotokollAufrufen finds a member by its position in Int.Protokolle, not by its
	/// numeric value, so reordering members here does not change which action or table a protocol
	/// uses.
	/// </summary>
	public enum AENDERUNGSPROTOKOLLE
	{
		STEUERTABELLE, STEUERKLASSEN, STEUERARTEN, STEUERABRECHNUNGSARTEN, STEUERREGELN, STEUERREGLUNGEN, STEUERAKBEZIEHUNG, STEUERREPORTFORMAT,
		KONTEN, KONTENPLAN, KONTENZUORDNUNGEN, LIQUIDITAETSBUCH, EINGABEMITTEL, KOSTENLEISTUNGSARTEN, KOSTENARTEN, KOSTENTRAEGER,
		KOSTENTRAEGERGRUPPE, CROSSREFERENTIAL, KOSTENVERTEILUNGEN, KOSTENUNTERVERTEILUNGEN
	}

	public enum DialogTyp
	{
		Fenster = 0,
		Dialog = 1
	}
}

namespace Pelsaria.ProFI.General
{
	/// <summary>
	/// Each member is a distinct power of two, so several tables can be combined with | into one
	/// value and tested with HasFlag or &amp;.
	/// </summary>
	[System.Flags]
	public enum PROTOKOLLTABELLE
	{
		Konto = 1, Bank = 2, Bilanz = 4, Kreditoren = 8, CiF = 16, BAB = 32, Beleg = 64, BelegText = 128, Stapel = 256, Rechte = 512, Benutzer = 1024
	}
}
