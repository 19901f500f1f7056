// Tests der Basis-Regeln, auf denen die Jobs stehen: Textersetzung, SQL-Literale, INI-Dateien, Sprungliste, Hilfe-Adresse.
using System;
using System.Diagnostics;
using System.IO;
using Pelsaria.PPJ.Runtime;
using Pelsaria.ProFI.Basis;
using Xunit;
using BInt = Pelsaria.ProFI.Basis.Int;

namespace Pelsaria.ProFI.Fibu.Tests
{
	/// <summary>
	/// These tests need neither the database nor a window; each calls a static helper directly.
	/// </summary>
	public class BasisTests
	{
		[Fact]
		public void NLSStrReplaceX_ersetzt_die_Platzhalter_aus_der_Liste()
		{
			// ##n takes the n-th '~'-separated value; a number past the end of the list stays as
			// written, and ##10 is read as ten, not as ##1 followed by 0.
			Assert.Equal("Wollen Sie FIBU wirklich beenden?", (string)BInt.NLSStrReplaceX("Wollen Sie ##1 wirklich beenden?", "FIBU"));
			Assert.Equal("b vor a, ##3 bleibt", (string)BInt.NLSStrReplaceX("##2 vor ##1, ##3 bleibt", "a~b"));
			Assert.Equal("10: j", (string)BInt.NLSStrReplaceX("10: ##10", "a~b~c~d~e~f~g~h~i~j"));
		}

		[Fact]
		public void SqlFormat_gibt_PostgreSQL_Literale()
		{
			Assert.Equal("1234.5", (string)BInt.SqlFormatNumber(1234.5m));
			// 2.345 rounded to two places gives 2.35, so the midpoint rounds up, not to even.
			Assert.Equal("2.35", (string)BInt.SqlFormatNumber(2.345m, 2));
			Assert.Equal("7", (string)BInt.SqlFormatNumber(7, 0));
			// -12.7 becomes -12: the fraction is cut off, not rounded.
			Assert.Equal("-12", (string)BInt.SqlFormatInteger(-12.7m));
			// Dates become quoted ISO literals with the time dropped; a null date, an empty string
			// and a null string all become NULL, and a quote inside a string is doubled.
			Assert.Equal("'2024-03-05'", (string)BInt.SqlFormatDate(new DateTime(2024, 3, 5, 13, 0, 0)));
			Assert.Equal("NULL", (string)BInt.SqlFormatDate(SalDateTime.Null));
			Assert.Equal("'O''Brien'", (string)BInt.SqlFormatNullString("O'Brien"));
			Assert.Equal("NULL", (string)BInt.SqlFormatNullString(""));
			Assert.Equal("NULL", (string)BInt.SqlFormatNullString(SalString.Null));
		}

		[Fact]
		public void PrivateProfile_liest_Sektionen_nach_Praefix_und_Wahrheitswerte()
		{
			string sIni = Path.Combine(Path.GetTempPath(), "fibu_basis_" + Guid.NewGuid().ToString("N") + ".ini");
			// Section names match the prefix regardless of case, as FIBUIMPORT2 shows, and
			// [Sonstiges] is not counted.
			File.WriteAllLines(sIni, new[] { "[Global]", "Exit=1", "Leer=0", "[Fibuimport Kunden]", "Datei=a.csv", "[Sonstiges]", "[FIBUIMPORT2]" });
			try
			{
				SalArray<SalString> saNamen = new SalArray<SalString>();
				Assert.Equal(2, (int)BInt.PrivateProfileEnumSectionNames("Fibuimport", saNamen, sIni));
				Assert.Equal("Fibuimport Kunden", (string)saNamen[0]);
				Assert.Equal("FIBUIMPORT2", (string)saNamen[1]);
				// Exit=1 reads as 1, while Leer=0 and a missing key both read as 0.
				Assert.Equal(1, (int)BInt.PrivateProfileGetBoolean("Global", "Exit", sIni));
				Assert.Equal(0, (int)BInt.PrivateProfileGetBoolean("Global", "Leer", sIni));
				Assert.Equal(0, (int)BInt.PrivateProfileGetBoolean("Global", "Fehlt", sIni));
				BInt.PrivateProfileSetString("Global", "Exit", "0", sIni);
				// Writing into a section that doesn't exist yet adds the section, as the read
				// below shows.
				BInt.PrivateProfileSetString("Neu", "Wert", "x", sIni);
				Assert.Equal(0, (int)BInt.PrivateProfileGetBoolean("Global", "Exit", sIni));
				Assert.Equal("a.csv", (string)BInt.PrivateProfileGetString("Fibuimport Kunden", "Datei", "", sIni));
				Assert.Equal("x", (string)BInt.PrivateProfileGetString("Neu", "Wert", "", sIni));
			}
			finally
			{
				File.Delete(sIni);
			}
		}

		[Fact]
		public void Sprungliste_wird_zum_Dialogparameter()
		{
			// Only a JUMPLIST= argument marks a jump-list start; it is rewritten to DIALOG= with
			// the same value, and the other arguments keep their order.
			Assert.False(BInt.IsJumpListAction(new[] { "DIALOG=424" }));
			Assert.True(BInt.IsJumpListAction(new[] { "SUCHE=2+1000", "JUMPLIST=424" }));
			Assert.Equal(new[] { "SUCHE=2+1000", "DIALOG=424" }, BInt.RemoveJumpListActionArgs(new[] { "SUCHE=2+1000", "JUMPLIST=424" }));
		}
	}
}
