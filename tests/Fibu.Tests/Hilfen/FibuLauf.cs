// Testhilfe: startet Fibu wie seine Benutzer (App.Main) im Prozess oder als Prozess unter Mono.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Pelsaria.ProFI.Fibu.Tests
{
	/// <summary>
	/// Only one Fibu runs at a time, because the state is static; parallel tests are switched off
	/// for the assembly.
	/// </summary>
	public static class FibuLauf
	{
		static Thread thLauf;
		public static int nExitCode;

		public static mdiMain Main => App.Statics.mdiMain;

		public static mdiMain Starte(params string[] args)
		{
			// Cleared so Warte waits for the new main window and not one from an earlier run.
			App.Statics.mdiMain = null;
			thLauf = new Thread(() => nExitCode = App.Main(args));
			// WinForms needs an STA thread.
			thLauf.SetApartmentState(ApartmentState.STA);
			// A hung Fibu then does not keep the test host alive.
			thLauf.IsBackground = true;
			thLauf.Start();
			Warte(() => Main != null && Main.IsHandleCreated && Main.Visible, "Hauptfenster");
			// Lets startup messages be handled before the test acts on the window.
			Ui(() => Application.DoEvents());
			Ui(() => { });
			return Main;
		}

		public static void Warte(Func<bool> bedingung, string was, int nSekunden = 60)
		{
			var ende = DateTime.Now.AddSeconds(nSekunden);
			while (!bedingung())
			{
				// Polls every 50 ms and fails the test once nSekunden have passed.
				Assert.True(DateTime.Now < ende, "Zeit abgelaufen: " + was);
				Thread.Sleep(50);
			}
		}

		// Mono's Invoke may run on the caller's thread; BeginInvoke always goes through the program's message loop (through another open window once the main window is closed).
		static Form Ziel => Main != null && !Main.IsDisposed ? Main : Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.IsHandleCreated) ?? Main;
		public static void Ui(Action a) => Ui<object>(() => { a(); return null; });
		/// <summary>
		/// EndInvoke blocks until f has run and passes its exception back to the test thread.
		/// </summary>
		public static T Ui<T>(Func<T> f) { Form z = Ziel; return (T)z.EndInvoke(z.BeginInvoke(f)); }
		/// <summary>
		/// Does not wait; use it for actions that open a modal dialog, which would otherwise block
		/// the test.
		/// </summary>
		public static void UiAsync(Action a) => Main.BeginInvoke(a);

		public static Form[] Fenster() => Ui(() => Application.OpenForms.Cast<Form>().ToArray());

		public static T Finde<T>() where T : Form
		{
			T f = null;
			// Takes the most recently opened window of that type.
			Warte(() => (f = Fenster().OfType<T>().LastOrDefault()) != null, typeof(T).Name);
			return f;
		}

		// Drückt den Knopf (nach Name) im offenen Meldungs- oder Dialogfenster; gibt dessen Text zurück.
		public static string Antworte(string sKnopf)
		{
			Control k = null;
			// Only a visible button counts, so a hidden control of the same name is passed over.
			Warte(() => (k = Fenster().Select(f => f.Controls.Find(sKnopf, true).FirstOrDefault()).FirstOrDefault(c => c != null && c.Visible)) != null, sKnopf);
			Form f = Ui(() => k.FindForm());
			// The text is collected before the click, while the window still exists.
			string sText = Ui(() => string.Join("\n", f.Controls.Cast<Control>().Select(c => c.Text)));
			Ui(() => ((Button)k).PerformClick());
			// bis das Fenster des Knopfes zu und seine modale Schleife beendet ist (ein Dialog, der die Eingabe ablehnt, bleibt offen)
			var ende = DateTime.Now.AddSeconds(5);
			try
			{
				while (DateTime.Now < ende && Ui(() => !f.IsDisposed && (f.Visible || f.Modal)))
					Thread.Sleep(50);
			}
			catch (Exception) { }	// das Hauptfenster selbst ist zu

			return sText;
		}

		public static int Beende()
		{
			// Without a running program, returns the last exit code.
			if (thLauf == null) return nExitCode;
			if (Main != null && Main.IsHandleCreated)
				UiAsync(() => Main.Close());
			var ende = DateTime.Now.AddSeconds(60);
			while (thLauf.IsAlive && DateTime.Now < ende)
			{
				try
				{
					// Answers the questions raised while closing: Yes, or OK in a SalMessageBox,
					// until the thread has ended.
					var k = Main == null ? null : Fenster().Select(f => f.Controls.Find("pbYes", true).FirstOrDefault()
						?? (f.Name == "SalMessageBox" ? f.Controls.Find("pbOK", true).FirstOrDefault() : null)).FirstOrDefault(c => c != null);
					if (k != null) Ui(() => ((Button)k).PerformClick());
				}
				catch (Exception) { }
				Thread.Sleep(100);
			}
			Assert.False(thLauf.IsAlive, "Fibu endet nicht");
			thLauf = null;
			return nExitCode;
		}

		public static int Prozess(params string[] args)
		{
			string sBin = AppDomain.CurrentDomain.BaseDirectory;
			// Fibu.exe reads its own config file; copying the test's config gives the process the
			// same database.
			File.Copy(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, Path.Combine(sBin, "Fibu.exe.config"), true);
			// Each argument is quoted, so paths with spaces stay one argument.
			var p = new ProcessStartInfo("mono", "Fibu.exe " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
				{ WorkingDirectory = sBin, UseShellExecute = false };
			using (var pr = Process.Start(p))
			{
				if (!pr.WaitForExit(120000))
				{
					pr.Kill();
					Assert.Fail("Fibu.exe endet nicht");
				}
				return pr.ExitCode;
			}
		}
	}
}
