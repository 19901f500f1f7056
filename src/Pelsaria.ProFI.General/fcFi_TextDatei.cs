// fcFi_TextDatei: a protocol text file (batch posting, automatic mode) with start and end lines.
using System;
using System.IO;
using Pelsaria.PPJ.Runtime;

namespace Pelsaria.ProFI.General
{
	public class fcFi_TextDatei
	{
		// the protocol opened last: fcFi_SqlHandle.Error writes the SQL error into it
		public static fcFi_TextDatei Aktuell;
		private SalString sTitel = "";
		private SalString sDatei = "";
		private bool bOffen;
		private bool bEnde;

		public bool Init(SalString psTitel, SalString psDatei)
		{
			sTitel = psTitel;
			sDatei = psDatei;
			bOffen = false;
			return true;
		}

		public bool Open()
		{
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(sDatei)));
				File.WriteAllText(sDatei, "");
			}
			catch(Exception)
			{
				return false;
			}
			bOffen = true;
			bEnde = false;
			Aktuell = this;
			return true;
		}

		// Each line is appended at once, so lines written after Close (the collective reports after FiAutomatikINI
		// closed the protocol with Exit=1) still reach the file.
		public bool WriteLine(SalString sZeile)
		{
			if(!bOffen)
				return false;
			File.AppendAllText(sDatei, sZeile + Environment.NewLine);
			bEnde = false;
			return true;
		}

		public bool WriteStartProtokoll()
		{
			return Kopf(false, "");
		}

		public bool WriteStartProtokoll(SalString sFirma, SalString sStapel, SalString sName)
		{
			return Kopf(false, Stapel(sFirma, sStapel, sName));
		}

		public bool WriteEndeProtokoll()
		{
			return bEnde || Kopf(true, "");
		}

		public bool WriteEndeProtokoll(SalString sFirma, SalString sStapel, SalString sName)
		{
			return bEnde || Kopf(true, Stapel(sFirma, sStapel, sName));
		}

		public bool Close()
		{
			return true;
		}

		private static SalString Stapel(SalString sFirma, SalString sStapel, SalString sName)
		{
			return Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate(", Firma ##1, Stapel ##2 ##3"), sFirma + "~" + sStapel + "~" + sName);
		}

		private bool Kopf(bool pbEnde, SalString sZusatz)
		{
			bool bOk = WriteLine(sTitel + ": " + Basis.Int.NLSTranslate(pbEnde ? "Ende" : "Beginn") + " " + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + ", " + Basis.Int.NLSTranslate("Benutzer") + " " + Basis.Var.Statics.gsFibuBenutzer + sZusatz);
			bEnde = pbEnde;
			return bOk;
		}
	}
}
