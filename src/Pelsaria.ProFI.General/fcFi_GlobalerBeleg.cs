// fcFi_GlobalerBeleg: the global document object; its Statics hold the free values (Zusatz 1..15) of booking lines.
using System;
using System.Data;
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Sql;

namespace Pelsaria.ProFI.General
{
	public class fcFi_GlobalerBeleg
	{
		public fcFi_SOPListe SOPListe = new fcFi_SOPListe();

		public static class Statics
		{
			public static fcFi_FreieWerte FreieWerte = new fcFi_FreieWerte();
		}

		public bool FreieWerte_Init(SalSqlHandle hSql)
		{
			return Statics.FreieWerte.Init(hSql, 1);
		}
	}

	public class fcFi_FreieWerte
	{
		public SalArray<SalString> _isaName = new SalArray<SalString>();
		public SalArray<SalNumber> _inaFlags = new SalArray<SalNumber>();

		// Names and flags of the firm's free values 1..15; true where one of them is active
		public bool Init(SalSqlHandle hSql, SalNumber nArt)
		{
			bool bAktiv = false;
			for (int i = 1; i <= 15; i++)
			{
				_isaName[i] = "";
				_inaFlags[i] = 0;
			}
			foreach (DataRow r in hSql.SelectTable("SELECT si_index, c_name, si_flags FROM fibu_freiwert WHERE i_firm_refid = "
				+ Basis.Var.Statics.gsFirmRefID + " AND si_index BETWEEN 1 AND 15").Rows)
			{
				_isaName[Convert.ToInt32(r[0])] = Convert.ToString(r[1]);
				_inaFlags[Convert.ToInt32(r[0])] = Convert.ToInt32(r[2]);
				bAktiv = bAktiv || (Convert.ToInt32(r[2]) & 1) != 0;
			}
			return bAktiv;
		}

		// Booking numbers of the firm's booking lines whose free value nIndex equals psWert, into naX[0..]; their count
		public SalNumber SucheVerweis(SalSqlHandle hSql, SalNumber nArt, SalNumber nIndex, SalString psWert, SalArray<SalNumber> naX)
		{
			DataTable t = hSql.SelectTable("SELECT z.i_buchungsnr FROM fibu_belegfreiwert f JOIN fibu_belegzeile z ON z.i_buchungsnr = f.i_buchungsnr"
				+ " WHERE z.i_firm_refid = " + Basis.Var.Statics.gsFirmRefID + " AND f.si_index = " + Basis.Int.SqlFormatNumber(nIndex)
				+ " AND f.c_wert = " + clsFi_Tabelle.SqlText(psWert) + " ORDER BY 1");
			for (int i = 0; i < t.Rows.Count; i++)
			{
				naX[i] = Convert.ToDecimal(t.Rows[i][0]);
			}
			return t.Rows.Count;
		}
	}
}
