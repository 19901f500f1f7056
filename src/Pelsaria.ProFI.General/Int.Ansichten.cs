// General.Int: change protocols (actions 820..839), reorganisation of the G/L accounts (455), calls of the other modules (26, 30, 31, 39).
using System.Configuration;
using System.Diagnostics;
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Sql;
using Pelsaria.ProFI.General.Enums;

namespace Pelsaria.ProFI.General
{
	public static partial class Int
	{
		// the protocols in the order of their actions 820..839 and the FIBU_PT_ table each shows, paired as in mdiMain_OnUMSG_Create
		private static readonly AENDERUNGSPROTOKOLLE[] Protokolle = {
			AENDERUNGSPROTOKOLLE.STEUERTABELLE, AENDERUNGSPROTOKOLLE.STEUERKLASSEN, AENDERUNGSPROTOKOLLE.STEUERARTEN, AENDERUNGSPROTOKOLLE.STEUERABRECHNUNGSARTEN,
			AENDERUNGSPROTOKOLLE.STEUERREGELN, AENDERUNGSPROTOKOLLE.STEUERREGLUNGEN, AENDERUNGSPROTOKOLLE.STEUERAKBEZIEHUNG, AENDERUNGSPROTOKOLLE.STEUERREPORTFORMAT,
			AENDERUNGSPROTOKOLLE.KONTEN, AENDERUNGSPROTOKOLLE.KONTENPLAN, AENDERUNGSPROTOKOLLE.KONTENZUORDNUNGEN, AENDERUNGSPROTOKOLLE.LIQUIDITAETSBUCH,
			AENDERUNGSPROTOKOLLE.EINGABEMITTEL, AENDERUNGSPROTOKOLLE.KOSTENLEISTUNGSARTEN, AENDERUNGSPROTOKOLLE.KOSTENARTEN, AENDERUNGSPROTOKOLLE.KOSTENTRAEGER,
			AENDERUNGSPROTOKOLLE.KOSTENTRAEGERGRUPPE, AENDERUNGSPROTOKOLLE.CROSSREFERENTIAL, AENDERUNGSPROTOKOLLE.KOSTENVERTEILUNGEN,
			AENDERUNGSPROTOKOLLE.KOSTENUNTERVERTEILUNGEN };
		/// <summary>
		/// The index into this array is the same as in Protokolle, so both must keep the same
		/// length (20) and order.
		/// </summary>
		private static readonly string[] ProtokollTabellen = { "konto", "konto", "konto", "konto", "bank", "bank", "bank", "bank", "belegzeile", "krbeleg",
			"stapel", "bilzaufbau", "bilzaufbau", "bilzaufbau", "cifwertung", "aufbau", "krepaufbau", "aufbau", "menu_erteilt", "benutzer" };
		// 820..823: the account master of G/L accounts, customers, suppliers, persons
		private static readonly string[] KontoArten = { "'KO'", "'DE'", "'KE'", "'DE', 'KE'" };

		public static void ÄnderungsprotokollAufrufen(AENDERUNGSPROTOKOLLE nProtokoll)
		{
			// A value missing from Protokolle gives -1 and opens nothing; otherwise the action is
			// 820 plus its index, and that action decides both the right that is checked and the
			// title.
			int i = System.Array.IndexOf(Protokolle, nProtokoll);
			if (i < 0 || !Var.Statics.gFibuListWindow.Recht(820 + i))
				return;
			// Only the first four protocols filter by account kind, reading c_kontoart from the
			// new JSON value or, for a deletion, the old one: STEUERARTEN has index 2, so action
			// 822 shows fibu_pt_konto rows with kind 'KE'.
			clsFi_Tabelle.Oeffne(new clsFi_Tabelle(), null, SalWindowHandle.Null,
				Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate("Änderungsprotokoll ##1"), Var.Statics.gFibuListWindow.GetTitel(820 + i)),
				"SELECT i_pt_refid AS \"Nr.\", d_zeit AS \"Zeit\", c_benutzer AS \"Benutzer\", c_aktion AS \"Aktion\", c_alt AS \"vorher\", c_neu AS \"nachher\" "
				+ "FROM fibu_pt_" + ProtokollTabellen[i] + (i < 4 ? " WHERE coalesce(c_neu, c_alt)::json->>'c_kontoart' IN (" + KontoArten[i] + ")" : "") + " ORDER BY 1 DESC");
		}

		// rebuilds fibu_kontosaldo, the debit, credit and balance of each G/L account from its booking lines; the caller commits or rolls back
		public static bool KontenReorgSachkonten(SalSqlHandle hSql, SalSqlHandle hSqlReorg, SalSqlHandle hSqlFind, SalNumber nArt)
		{
			string sFirma = Basis.Var.Statics.gsFirmRefID;
			// The INSERT runs only if the DELETE succeeded; a line booked with account 1200
			// against 1800 adds its amount to the debit of 1200 and the credit of 1800.
			return hSqlReorg.PrepareAndExecute("DELETE FROM fibu_kontosaldo WHERE i_firm_refid = " + sFirma)
				&& hSqlReorg.PrepareAndExecute("INSERT INTO fibu_kontosaldo (i_firm_refid, i_konto, n_soll, n_haben, n_saldo) "
					+ "SELECT i_firm_refid, i_konto, n_soll, n_haben, n_soll - n_haben FROM (SELECT k.i_firm_refid, k.i_konto, "
					+ "coalesce(sum(b.n_betrag) FILTER (WHERE b.i_konto = k.i_konto), 0) AS n_soll, "
					+ "coalesce(sum(b.n_betrag) FILTER (WHERE b.i_gegenkonto = k.i_konto), 0) AS n_haben FROM fibu_konto k "
					+ "LEFT JOIN fibu_belegzeile b ON b.i_firm_refid = k.i_firm_refid AND k.i_konto IN (b.i_konto, b.i_gegenkonto) "
					+ "WHERE k.i_firm_refid = " + sFirma + " AND k.c_kontoart = 'KO' GROUP BY k.i_firm_refid, k.i_konto) s");
		}

		// starts the program the setting Modul_<n> names
		public static void FiModulAufruf(SalNumber nModul)
		{
			// For example, module 26 reads the setting Modul_26; a missing or empty setting shows
			// a message and starts nothing.
			string sProgramm = ConfigurationManager.AppSettings["Modul_" + nModul.ToString()];
			if (string.IsNullOrEmpty(sProgramm))
			{
				Basis.Int.MessageInfo(Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate("Das Modul ist nicht eingerichtet: die Einstellung Modul_##1 nennt kein Programm."), nModul.ToString()));
				return;
			}
			Process.Start(sProgramm);
		}
	}
}
