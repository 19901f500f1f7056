// Tests of the runtime rules the jobs rest on: SAL's INTO binding and the shared transaction, nested messages, the application life cycle, string/number conversions.
using System;
using System.Collections.Generic;
using System.Threading;
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Sql;
using Pelsaria.PPJ.Runtime.Windows;
using Xunit;

namespace Pelsaria.ProFI.Fibu.Tests
{
	public class LaufzeitTests
	{
		public static class Werte
		{
			public static SalString gsLaufText;
			public static SalNumber gnLaufZahl;
		}

		class StapelArt { public SalString sBelegNr; }
		class Lokale
		{
			public SalNumber nAnzahl;
			public StapelArt StapArt = new StapelArt();
		}

		class Fenster : SalFormWindow
		{
			public SalNumber nDummy;
			public SalString sFeld;
			public readonly List<string> Protokoll = new List<string>();
			protected override void OnWindowActions(WindowActionsEventArgs e)
			{
				Protokoll.Add("Klasse " + e.ActionType + " " + Sys.wParam + "/" + Sys.lParam);
				if (e.ActionType == 16)
					e.Return = false;
			}
		}

		static SalSqlHandle Verbinde()
		{
			Sql.ConnectionString = TestDb.Verbindung;
			Sql.RegisterStatics(typeof(Werte));
			SalSqlHandle h = SalSqlHandle.Null;
			Assert.True(h.Connect());
			return h;
		}

		[Fact]
		public void Into_bindet_an_Locals_Pfade_Fensterfelder_und_Statics()
		{
			SalSqlHandle h = Verbinde();
			SalNumber nFetch = 0;
			var lok = new Lokale();
			using (new SqlContext(lok))
				Assert.True(h.PrepareAndExecute("SELECT 3, 'B-7' INTO :nAnzahl, :StapArt.sBelegNr") && h.FetchNext(ref nFetch));
			Assert.Equal(3, (int)lok.nAnzahl);
			Assert.Equal("B-7", (string)lok.StapArt.sBelegNr);
			Assert.False(h.FetchNext(ref nFetch));
			Assert.Equal(1, (int)nFetch);

			var f = new Fenster();
			using (new SalContext(f))
				Assert.True(h.PrepareAndExecute("SELECT 5 INTO :nDummy") && h.FetchNext(ref nFetch));
			Assert.Equal(5, (int)f.nDummy);
			// the window whose message is running (Sys.hWndForm), without a context
			f.WindowActions += (s, e) => e.Return = h.PrepareAndExecute("SELECT 'abc' INTO :sFeld") && h.FetchNext(ref nFetch);
			Assert.Equal(1, (int)f.SendMessage(4711, 0, 0));
			Assert.Equal("abc", (string)f.sFeld);
			// statics, with INTO inside the statement; NULL becomes 0
			Assert.True(h.PrepareAndExecute("SELECT 'x', NULL::numeric INTO :gsLaufText, :gnLaufZahl WHERE 1 = 1") && h.FetchNext(ref nFetch));
			Assert.Equal("x", (string)Werte.gsLaufText);
			Assert.Equal(0, (int)Werte.gnLaufZahl);
			Assert.True(h.Disconnect());
		}

		[Fact]
		public void Sql_teilt_eine_Transaktion_und_ueberlebt_Fehler()
		{
			SalSqlHandle h1 = Verbinde(), h2 = SalSqlHandle.Null;
			Assert.True(h2.Connect());
			SalNumber nFetch = 0;
			Assert.True(h1.PrepareAndExecute("CREATE TEMP TABLE lauf_t (i integer)") && h2.Commit());
			Assert.True(h1.PrepareAndExecute("INSERT INTO lauf_t VALUES (1), (2)"));
			Assert.Equal(2, (int)h1.GetModifiedRows());
			bool bGemeldet = false;
			Assert.False(h1.PrepareAndExecute("SELECT * FROM gibt_es_nicht", hSql => bGemeldet = true));
			Assert.True(bGemeldet);
			Assert.Contains("gibt_es_nicht", Sql.LetzterFehler);
			Assert.True(h2.PrepareAndExecute("SELECT count(*) FROM lauf_t INTO :gnLaufZahl") && h2.FetchNext(ref nFetch));
			Assert.Equal(2, (int)Werte.gnLaufZahl);
			Assert.True(h2.Rollback());
			Assert.True(h1.PrepareAndExecute("SELECT count(*) FROM lauf_t INTO :gnLaufZahl") && h1.FetchNext(ref nFetch));
			Assert.Equal(0, (int)Werte.gnLaufZahl);
			Assert.Equal(2, h1.SelectTable("SELECT 1 AS a, 'z' AS b UNION SELECT 2, 'y'").Rows.Count);
			Assert.True(h1.Disconnect() && h2.Disconnect());
			Assert.False(h1.IsConnected);
		}

		[Fact]
		public void SendMessage_verschachtelt_behaelt_wParam_lParam()
		{
			var a = new Fenster();
			var b = new Fenster();
			var df = new SalDataField();
			a.Controls.Add(df);
			a.WindowActions += (s, e) =>
			{
				a.Protokoll.Add("vor " + Sys.wParam + "/" + Sys.lParam);
				b.SendMessage(2, 7, 8);
				df.SendMessage(3, 9, 10);
				a.Protokoll.Add("nach " + Sys.wParam + "/" + Sys.lParam + " " + (Sys.hWndForm == a));
				Sal.SendClassMessage(5, Sys.wParam, 6);
				e.Return = true;
				e.Handled = true;
			};
			b.WindowActions += (s, e) => b.Protokoll.Add("b " + Sys.wParam + "/" + Sys.lParam);
			df.WindowActions += (s, e) => a.Protokoll.Add("df " + Sys.wParam + "/" + Sys.lParam + " " + (Sys.hWndForm == a) + (Sys.hWndItem == df));
			Assert.Equal(1, (int)a.SendMessage(1, 3, 4));
			Assert.Equal(new[] { "vor 3/4", "df 9/10 TrueTrue", "nach 3/4 True", "Klasse 5 3/6" }, a.Protokoll);
			Assert.Equal(new[] { "b 7/8", "Klasse 2 7/8" }, b.Protokoll);
			Assert.Equal(0, (int)Sys.wParam);
		}

		class TestApp : SalApplication
		{
			public Fenster f;
			public bool bQuit;
			public readonly List<string> Protokoll = new List<string>();
			protected override void OnAppStartup()
			{
				f = new Fenster();
				f.WindowActions += (s, e) => Protokoll.Add(e.ActionType.ToString());
				f.Show();
				if (bQuit)
					Sal.Quit();
				else
					f.BeginInvoke((Action)(() => { f.Close(); f.DestroyWindow(); }));
			}
			protected override int OnAppExit() => (int)Sys.nArgCount * 10 + (f.IsDisposed ? 1 : 0);
		}

		static TestApp Lauf(bool bQuit, params string[] args)
		{
			var app = new TestApp { bQuit = bQuit };
			int n = 0;
			var th = new Thread(() => n = app.Run(args));
			th.SetApartmentState(ApartmentState.STA);
			th.Start();
			Assert.True(th.Join(30000), "Run endet nicht");
			Assert.Equal(10 * (args.Length + 1) + 1, n);
			return app;
		}

		[Fact]
		public void Run_endet_mit_Quit_oder_letztem_Fenster_und_laeuft_erneut()
		{
			// SAM_Create, SAM_CreateComplete, Quit skips the loop, SAM_Destroy
			Assert.Equal(new[] { "8193", "8248", "8194" }, Lauf(true).Protokoll);
			// SAM_Close answered FALSE keeps the window; DestroyWindow closes it, the loop ends
			Assert.Equal(new[] { "8193", "8248", "16", "8194" }, Lauf(false, "a", "b").Protokoll);
			Assert.Equal(3, (int)Sys.nArgCount);
		}

		[Fact]
		public void SalString_und_SalNumber_Umwandlungen()
		{
			var sa = new SalArray<SalString>();
			Assert.Equal(3, (int)((SalString)"423~~x~").Tokenize("", "~", sa));
			Assert.Equal(new[] { "423", "", "x" }, new[] { (string)sa[0], (string)sa[1], (string)sa[2] });
			Assert.Equal(2, (int)((SalString)"  a+b").Tokenize(" ", "+", sa));
			SalString s = "/X STAPEL=12";
			SalNumber n = s.Scan("stapel=");
			Assert.Equal(3, (int)n);
			Assert.Equal(-1, (int)s.Scan("DIALOG="));
			Assert.Equal("12", (string)s.Replace(0, n + "STAPEL=".Length, ""));
			Assert.True(((SalString)"12").IsValidNumber() && ((SalString)"1,5").IsValidNumber() && ((SalString)" 1.5 ").IsValidNumber());
			Assert.False(((SalString)"12a").IsValidNumber() || SalString.Null.IsValidNumber());
			Assert.Equal(1.5m, (decimal)((SalString)"1,5").ToNumber());
			SalNumber h = ((SalString)"Suche Konto").ToHandle();
			Assert.Equal("Suche Konto", (string)SalString.FromHandle(h, true));
			Assert.Equal("", (string)SalString.FromHandle((IntPtr)(long)h, false));
			var f = new Fenster();
			Assert.True(((SalWindowHandle)f).ToNumber().ToWindowHandle() == f && Sal.WindowHandleToNumber(f) > 1000);
			Assert.True(((SalNumber)5).ToWindowHandle() == SalWindowHandle.Null);
			Assert.Equal(13 * 65536 + 2, (int)Sal.NumberMakeLong(2, 13));
			Assert.Equal("1.25", (new SalNumber(1.2500m)).ToString());
			n = 24;
			Assert.True(Convert.ToBoolean(n) && (bool)(n & 16) && !(n & 4));
			var arr = new SalArray<StapelArt>("1:4");
			Assert.Same(arr[1], arr[1]);
			Assert.Equal(2, (int)arr.Count);
		}
	}
}
