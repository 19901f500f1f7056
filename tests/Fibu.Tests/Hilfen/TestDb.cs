// Testhilfe: legt die Testdatenbank aus db/fibu.sql neu an und liest/schreibt sie direkt.
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Pelsaria.ProFI.Fibu.Tests
{
	public static class TestDb
	{
		/// <summary>
		/// The connection string comes from the Datenbank app setting of the test configuration.
		/// </summary>
		public static string Verbindung => ConfigurationManager.AppSettings["Datenbank"];

		public static string Wurzel
		{
			get
			{
				string s = AppDomain.CurrentDomain.BaseDirectory;
				// Walks up from the test binaries' folder until it finds one that contains
				// db/fibu.sql; TrimEnd('/') keeps a trailing slash from returning the same folder
				// again.
				while (!File.Exists(Path.Combine(s, "db", "fibu.sql")))
					s = Path.GetDirectoryName(s.TrimEnd('/'));
				return s;
			}
		}

		public static void Neu()
		{
			// The program's SQL connection, the pooled connections and this user's other sessions
			// on the database are closed first, so that no other session is open on the database
			// while the script runs.
			Pelsaria.PPJ.Runtime.Sql.Sql.Schliessen();
			NpgsqlConnection.ClearAllPools();
			var b = new NpgsqlConnectionStringBuilder(Verbindung);
			Sql("SELECT pg_terminate_backend(pid) FROM pg_stat_activity WHERE datname = current_database() AND usename = current_user AND pid <> pg_backend_pid()");
			// ON_ERROR_STOP makes psql exit non-zero at the first error, and the assert below then
			// reports stderr.
			var p = new ProcessStartInfo("psql", $"-q -h {b.Host} -p {b.Port} -U {b.Username} -d {b.Database} -v ON_ERROR_STOP=1 -f db/fibu.sql")
				{ WorkingDirectory = Wurzel, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
			p.EnvironmentVariables["PGPASSWORD"] = b.Password;
			p.EnvironmentVariables["PGOPTIONS"] = "--client-min-messages=warning";
			using (var pr = Process.Start(p))
			{
				string sFehler = pr.StandardError.ReadToEnd();
				pr.WaitForExit();
				Assert.True(pr.ExitCode == 0, sFehler);
			}
			// The profile folder is emptied, so settings saved during one test don't reach the
			// next.
			Directory.CreateDirectory(ConfigurationManager.AppSettings["Profilverzeichnis"]);
			foreach (var f in Directory.GetFiles(ConfigurationManager.AppSettings["Profilverzeichnis"]))
				File.Delete(f);
		}

		/// <summary>
		/// Each call opens its own connection; Sql returns the number of affected rows, and Wert
		/// returns the first column of the first row.
		/// </summary>
		public static int Sql(string sSql)
		{
			using (var c = new NpgsqlConnection(Verbindung))
			{
				c.Open();
				using (var cmd = new NpgsqlCommand(sSql, c))
					return cmd.ExecuteNonQuery();
			}
		}

		public static object Wert(string sSql)
		{
			using (var c = new NpgsqlConnection(Verbindung))
			{
				c.Open();
				using (var cmd = new NpgsqlCommand(sSql, c))
					return cmd.ExecuteScalar();
			}
		}
	}
}
