// fcFi_tStapelArt: the header of a booking batch (fibu_stapelart): lock, release, delete.
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Sql;

namespace Pelsaria.ProFI.General
{
	/// <summary>
	/// Holds one batch header and manages its lock. Sperre reads the header into the public fields
	/// through the INTO binds, then claims the lock for the current user. Freigabe clears the lock
	/// and can store a new document number, and Löschen deletes the lines and then the header.
	/// Failures return false and leave a translated message for GetError, which each method clears
	/// at its start.
	/// </summary>
	public class fcFi_tStapelArt
	{
		public SalNumber nRefID = 0;
		public SalString sName = "";
		public SalNumber bAutomatik = 0;
		public SalNumber bWiederKehrend = 0;
		public SalString sBelegNr = "";
		public SalDateTime dtLetzteKalk = SalDateTime.Null;
		public SalString sGesperrt = "";
		private SalString sFehler = "";

		public SalBoolean Sperre(SalSqlHandle hSql, SalNumber nStapel)
		{
			SalNumber nFetch = 0;
			SalString sBenutzer = Basis.Int.SqlFormatNullString(Basis.Var.Statics.gsFibuBenutzer);
			sFehler = "";
			using(new SqlContext(this))
			{
				if(!hSql.PrepareAndExecute("SELECT i_stapel_refid, c_name, si_automatik, si_wiederkehrend, c_belegnr, d_letzte_kalk, c_gesperrt"
					+ "\r\n" + "FROM fibu_stapelart"
					+ "\r\n" + "WHERE i_firm_refid = " + Basis.Var.Statics.gsFirmRefID + " AND i_stapel_refid = " + Basis.Int.SqlFormatNumber(nStapel)
					+ "\r\n" + "INTO :nRefID, :sName, :bAutomatik, :bWiederKehrend, :sBelegNr, :dtLetzteKalk, :sGesperrt", (SalSqlHandle h) => SqlFehler()))
					return false;
				// No row means the batch is not in this firm, which is reported as not existing.
				if(!hSql.FetchNext(ref nFetch, (SalSqlHandle h) => SqlFehler()))
					return Fehler(Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate("Der Stapel ##1 existiert nicht."), Basis.Int.SqlFormatNumber(nStapel)));
			}
			// The update matches only when the batch is unlocked or already locked by this user:
			// if 'A' holds it and 'B' asks, coalesce gives 'A' ≠ 'B' and no row changes.
			if(!hSql.PrepareAndExecute("UPDATE fibu_stapelart SET c_gesperrt = " + sBenutzer
				+ "\r\n" + "WHERE i_stapel_refid = " + Basis.Int.SqlFormatNumber(nStapel) + " AND coalesce(c_gesperrt, " + sBenutzer + ") = " + sBenutzer, (SalSqlHandle h) => SqlFehler()))
				return false;
			// sGesperrt was read by the SELECT above, so the message can name who holds the lock.
			if(hSql.GetModifiedRows() == 0)
				return Fehler(Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate("Der Stapel ##1 ist von ##2 gesperrt und wird nicht bearbeitet."), sName + "~" + sGesperrt));
			// The commit makes the lock visible to other sessions.
			return hSql.Commit();
		}

		public bool Freigabe(SalSqlHandle hSql, SalNumber nStapel, SalString psBelegNr)
		{
			SalString sSql = "UPDATE fibu_stapelart SET c_gesperrt = NULL";
			sFehler = "";
			// An empty psBelegNr keeps the stored document number.
			if(psBelegNr != "")
				sSql = sSql + ", c_belegnr = " + Basis.Int.SqlFormatNullString(psBelegNr);
			if(!hSql.PrepareAndExecute(sSql + "\r\n" + "WHERE i_stapel_refid = " + Basis.Int.SqlFormatNumber(nStapel), (SalSqlHandle h) => SqlFehler()))
				return false;
			return hSql.Commit();
		}

		public bool Löschen(SalSqlHandle hSql, SalNumber nStapel)
		{
			sFehler = "";
			// Lines go before the header, and && stops at the first failure, so a failed line
			// delete leaves the header in place; no commit is made here.
			return hSql.PrepareAndExecute("DELETE FROM fibu_stapel WHERE i_stapel_refid = " + Basis.Int.SqlFormatNumber(nStapel), (SalSqlHandle h) => SqlFehler())
				&& hSql.PrepareAndExecute("DELETE FROM fibu_stapelart WHERE i_stapel_refid = " + Basis.Int.SqlFormatNumber(nStapel), (SalSqlHandle h) => SqlFehler());
		}

		public bool IsAnbuAutomatik()
		{
			// The same codes, 2, 4 and 8, that GetAnz treats in SQL as counting as checked.
			return bAutomatik == 2 || bAutomatik == 4 || bAutomatik == 8;
		}

		public SalString GetError()
		{
			return sFehler;
		}

		private bool Fehler(SalString s)
		{
			sFehler = s;
			return false;
		}

		private bool SqlFehler()
		{
			return Fehler(Basis.Int.NLSTranslate("SQL-Fehler: ") + Sql.LetzterFehler);
		}
	}
}
