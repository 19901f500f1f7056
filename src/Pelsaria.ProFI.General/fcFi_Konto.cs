// fcFi_Konto: an account of the firm (fibu_konto), found by short name or number, or fetched by a FROM/WHERE clause.
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Sql;
using Pelsaria.ProFI.Basis;

namespace Pelsaria.ProFI.General
{
	public class fcFi_Konto : fcGlobal_SqlHandle
	{
		public SalNumber nKonto = 0;
		public SalString sBezeichnung = "";
		public SalString sKontoArt = "";
		private SalNumber nFetch = 0;

		// The firm's accounts and those of its persons' firm, as SuchfeldSuche limits them
		internal static SalString FirmenBedingung()
		{
			SalString sPersonen = Basis.Var.Statics.gsFirmPersonenRefID;
			return "(i_firm_refid = " + Basis.Var.Statics.gsFirmRefID + (sPersonen != "" && sPersonen != Basis.Var.Statics.gsFirmRefID ? " OR i_firm_refid = " + sPersonen : "") + ")";
		}

		// 0: by the short name in sBezeichnung (by nKonto where it is empty), 1: by the number in nKonto
		public SalNumber BestimmeKonto(SalNumber nArt)
		{
			SalString sWhere = "FROM fibu_konto WHERE " + FirmenBedingung() + " AND ";
			if (nArt == 0 && sBezeichnung != "")
			{
				sWhere = sWhere + "c_kuerzel = " + clsFi_Tabelle.SqlText(sBezeichnung);
			}
			else
			{
				sWhere = sWhere + "i_konto = " + Basis.Int.SqlFormatNumber(nKonto);
			}
			if (!hSql.IsConnected)
			{
				Connect();
			}
			return Prepare(sWhere) && Execute(0) && Fetch();
		}

		public bool Prepare(SalString sFromWhere)
		{
			using (new SqlContext(this))
			{
				return hSql.Prepare("SELECT i_konto, coalesce(c_kuerzel, ''), c_kontoart " + sFromWhere + " INTO :nKonto, :sBezeichnung, :sKontoArt");
			}
		}

		public bool Execute(SalNumber nArt)
		{
			using (new SqlContext(this))
			{
				return hSql.Execute();
			}
		}

		public bool Fetch()
		{
			using (new SqlContext(this))
			{
				return hSql.FetchNext(ref nFetch);
			}
		}
	}
}
