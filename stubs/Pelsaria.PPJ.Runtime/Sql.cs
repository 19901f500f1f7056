// Stand-in for the PPJ runtime (Gupta SQLWindows → .NET conversion runtime): SQL handles on PostgreSQL (Npgsql) with SAL's INTO binding.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Npgsql;
using Pelsaria.PPJ.Runtime.Windows;

namespace Pelsaria.PPJ.Runtime.Sql
{
	public delegate SalBoolean WhenSqlErrorHandler(SalSqlHandle hSql);

	public static class WhenSqlError
	{
		// the caller handles the error: no message, the call returns FALSE
		public static readonly WhenSqlErrorHandler CALLER = h => false;
	}

	public class SalSqlError
	{
		public SalBoolean Return { get; set; }
		public SalString Text { get; set; }
		// the last error of any handle: SQLSTATE where it is numeric (else 0) and message with statement
		public static SalNumber LastErrorNumber { get; internal set; }
		public static SalString LastErrorText => Sql.LetzterFehler;
	}

	public class SqlContext : SalContext
	{
		public SqlContext(object locals) : base(null, locals) { }
	}

	// one connection and one transaction for every handle of the process (SQLBase: a commit on any handle commits all)
	public static class Sql
	{
		public static string ConnectionString = "";
		public static string LetzterFehler = "";
		static readonly List<Type> statics = new List<Type>();
		static NpgsqlConnection con;
		static NpgsqlTransaction tx;
		static string sOffen;
		internal static readonly HashSet<object> verbunden = new HashSet<object>();

		public static void RegisterStatics(Type t)
		{
			if (!statics.Contains(t))
				statics.Add(t);
		}

		// closes the shared connection (uncommitted work is rolled back)
		public static void Schliessen()
		{
			Trennen();
			verbunden.Clear();
		}

		static void Trennen()
		{
			con?.Dispose();
			con = null;
			tx = null;
		}

		internal static void Oeffnen()
		{
			if (con != null && con.State == ConnectionState.Open && sOffen == ConnectionString)
				return;
			Trennen();
			con = new NpgsqlConnection(sOffen = ConnectionString);
			con.Open();
			tx = con.BeginTransaction();
		}

		internal static void Befehl(string s)
		{
			using (var c = new NpgsqlCommand(s, con, tx))
				c.ExecuteNonQuery();
		}

		internal static void Abschliessen(bool bCommit)
		{
			Oeffnen();
			if (bCommit)
				tx.Commit();
			else
				tx.Rollback();
			tx = con.BeginTransaction();
		}

		// runs one statement under a savepoint, so that a failing one does not abort the transaction; rows buffered
		internal static DataTable Lesen(string sSql, out int nGeaendert)
		{
			Oeffnen();
			Befehl("SAVEPOINT sal_anweisung");
			var t = new DataTable();
			try
			{
				using (var c = new NpgsqlCommand(sSql, con, tx))
				using (var r = c.ExecuteReader())
				{
					for (int i = 0; i < r.FieldCount; i++)
					{
						string n = r.GetName(i);
						while (t.Columns.Contains(n))
							n += "_";
						t.Columns.Add(n, r.GetFieldType(i));
					}
					while (r.Read())
					{
						var a = new object[r.FieldCount];
						r.GetValues(a);
						t.Rows.Add(a);
					}
					nGeaendert = r.FieldCount > 0 ? t.Rows.Count : r.RecordsAffected;
				}
				Befehl("RELEASE SAVEPOINT sal_anweisung");
			}
			catch
			{
				if (con.State == ConnectionState.Open)
					Befehl("ROLLBACK TO SAVEPOINT sal_anweisung");
				throw;
			}
			return t;
		}

		static readonly Regex into = new Regex(@"\bINTO\s+(:[\w.]+(?:\s*,\s*:[\w.]+)*)", RegexOptions.IgnoreCase);

		// cuts `INTO :a, :b` from the statement; returns the target names
		internal static string[] IntoAbtrennen(ref string sSql)
		{
			Match m = into.Match(sSql);
			if (!m.Success)
				return new string[0];
			sSql = sSql.Remove(m.Index, m.Length).Insert(m.Index, " ");
			return m.Groups[1].Value.Split(',').Select(t => t.Trim().TrimStart(':')).ToArray();
		}

		// where INTO targets are looked up: innermost context's locals and window, the window whose message runs
		internal static List<object> Orte()
		{
			var c = SalContext.Aktuell;
			return new List<object> { c?.Locals, c?.Fenster, (Control)Sys.hWndForm };
		}

		internal static void Binden(string sZiel, object wert, IEnumerable<object> orte)
		{
			string[] pfad = sZiel.Split('.');
			foreach (object o in orte.Where(o => o != null).Distinct())
				if (Setzen(o, o.GetType(), pfad, 0, wert))
					return;
			foreach (Type t in statics)
				if (Setzen(null, t, pfad, 0, wert))
					return;
			throw new InvalidOperationException("INTO-Ziel :" + sZiel + " nicht gefunden");
		}

		// sets the member path (o null: static members of t); value-type members on the way are written back
		static bool Setzen(object o, Type t, string[] pfad, int i, object wert)
		{
			MemberInfo m = null;
			for (Type b = t; b != null && m == null; b = b.BaseType)
				m = (MemberInfo)b.GetField(pfad[i], Flags) ?? b.GetProperty(pfad[i], Flags);
			var f = m as FieldInfo;
			var p = m as PropertyInfo;
			if (m == null || o == null && !(f?.IsStatic ?? p.GetGetMethod(true).IsStatic))
				return false;
			if (i == pfad.Length - 1)
			{
				object v = Umwandeln(wert, f?.FieldType ?? p.PropertyType);
				if (f != null) f.SetValue(o, v); else p.SetValue(o, v);
				return true;
			}
			object k = f != null ? f.GetValue(o) : p.GetValue(o);
			if (k == null || !Setzen(k, k.GetType(), pfad, i + 1, wert))
				return false;
			if (k.GetType().IsValueType)
				if (f != null) f.SetValue(o, k); else p.SetValue(o, k);
			return true;
		}

		const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.IgnoreCase | BindingFlags.DeclaredOnly;

		internal static object Umwandeln(object v, Type t)
		{
			var inv = CultureInfo.InvariantCulture;
			if (v == DBNull.Value)
				v = null;
			if (t == typeof(SalNumber))
				return v == null ? SalNumber.Null : new SalNumber(Convert.ToDecimal(v, inv));
			if (t == typeof(SalString))
				return (SalString)Convert.ToString(v, inv);
			if (t == typeof(SalDateTime))
				return v == null ? SalDateTime.Null : (SalDateTime)Convert.ToDateTime(v, inv);
			if (t == typeof(SalBoolean))
				return (SalBoolean)(v != null && Convert.ToDecimal(v, inv) != 0);
			if (v == null)
				return t == typeof(string) ? "" : t.IsValueType ? Activator.CreateInstance(t) : null;
			return t == typeof(object) ? v : Convert.ChangeType(v, t, inv);
		}
	}

	public struct SalSqlHandle
	{
		class Zustand
		{
			internal string sSql;
			internal string[] ziele = new string[0];
			internal List<object> orte;
			internal DataTable ergebnis;
			internal int nZeile, nGeaendert;
		}

		Zustand z;
		public static readonly SalSqlHandle Null = default(SalSqlHandle);
		public bool IsConnected => z != null && Sql.verbunden.Contains(z);

		public SalBoolean Connect()
		{
			try { Sql.Oeffnen(); }
			catch (Exception ex) { return Fehler(null, ex, null); }
			if (z == null)
				z = new Zustand();
			Sql.verbunden.Add(z);
			return true;
		}

		// SQLBase: disconnecting the last handle commits and ends the connection
		public SalBoolean Disconnect()
		{
			if (z == null || !Sql.verbunden.Remove(z))
				return false;
			if (Sql.verbunden.Count == 0)
			{
				try { Sql.Abschliessen(true); }
				catch (Exception ex) { return Fehler(null, ex, null); }
				finally { Sql.Schliessen(); }
			}
			return true;
		}

		public SalBoolean Commit() => Abschluss(true);
		public SalBoolean Rollback() => Abschluss(false);
		SalBoolean Abschluss(bool bCommit)
		{
			try { Sql.Abschliessen(bCommit); return true; }
			catch (Exception ex) { return Fehler(null, ex, null); }
		}

		public SalBoolean Prepare(SalString sStatement, WhenSqlErrorHandler h = null)
		{
			if (!IsConnected)
				return Fehler(h, new InvalidOperationException("SQL-Handle ist nicht verbunden"), sStatement);
			string s = sStatement;
			z.ziele = Sql.IntoAbtrennen(ref s);
			z.sSql = s;
			z.orte = Sql.Orte();
			z.ergebnis = null;
			return true;
		}

		public SalBoolean Execute(WhenSqlErrorHandler h = null)
		{
			if (!IsConnected || z.sSql == null)
				return Fehler(h, new InvalidOperationException("Keine Anweisung vorbereitet"), null);
			string s = z.sSql.Trim().TrimEnd(';').Trim().ToUpperInvariant();
			if (s == "COMMIT" || s == "ROLLBACK")
				return Abschluss(s == "COMMIT");
			try
			{
				z.ergebnis = Sql.Lesen(z.sSql, out z.nGeaendert);
				z.nZeile = 0;
				return true;
			}
			catch (Exception ex) { return Fehler(h, ex, z.sSql); }
		}

		public SalBoolean PrepareAndExecute(SalString sStatement, WhenSqlErrorHandler h = null) => Prepare(sStatement, h) && Execute(h);

		// true and the row bound to the INTO targets; false at the end (nFetch 1)
		public SalBoolean FetchNext(ref SalNumber nFetch, WhenSqlErrorHandler h = null)
		{
			nFetch = 1;
			if (z?.ergebnis == null || z.nZeile >= z.ergebnis.Rows.Count)
				return false;
			DataRow r = z.ergebnis.Rows[z.nZeile++];
			try
			{
				var orte = z.orte.Concat(Sql.Orte());
				for (int i = 0; i < z.ziele.Length; i++)
					Sql.Binden(z.ziele[i], i < r.Table.Columns.Count ? r[i] : throw new InvalidOperationException("Zu wenige Spalten für INTO"), orte);
			}
			catch (Exception ex) { return Fehler(h, ex, z.sSql); }
			nFetch = 0;
			return true;
		}

		public SalNumber GetModifiedRows() => z?.nGeaendert ?? 0;

		// all rows of one statement (no INTO); null after an error
		public DataTable SelectTable(SalString sSql)
		{
			if (!IsConnected)
			{
				Fehler(null, new InvalidOperationException("SQL-Handle ist nicht verbunden"), sSql);
				return null;
			}
			try { return Sql.Lesen(sSql, out _); }
			catch (Exception ex) { Fehler(null, ex, sSql); return null; }
		}

		SalBoolean Fehler(WhenSqlErrorHandler h, Exception ex, string sSql)
		{
			Sql.LetzterFehler = ex.Message + (string.IsNullOrEmpty(sSql) ? "" : "\r\n" + sSql.Trim());
			SalSqlError.LastErrorNumber = int.TryParse((ex as PostgresException)?.SqlState, out int n) ? n : 0;
			if (h != null)
				h(this);
			else
				SalApplication.Current?.SqlFehler(new SalSqlError { Text = Sql.LetzterFehler, Return = false });
			return false;
		}
	}
}
