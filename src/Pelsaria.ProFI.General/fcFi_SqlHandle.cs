// fcFi_SqlHandle: an SQL handle with its statement; Error() writes the last SQL error into the open protocol.
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Sql;

namespace Pelsaria.ProFI.General
{
	public class fcFi_SqlHandle
	{
		public SalSqlHandle hSql;
		public SalString sSql = "";

		public bool Connect()
		{
			return hSql.Connect();
		}

		public bool Disconnect()
		{
			return hSql.Disconnect();
		}

		public SalBoolean Error()
		{
			if(fcFi_TextDatei.Aktuell != null)
				fcFi_TextDatei.Aktuell.WriteLine(Basis.Int.NLSTranslate(" SQL-Fehler: ") + Sql.LetzterFehler);
			return false;
		}
	}
}
