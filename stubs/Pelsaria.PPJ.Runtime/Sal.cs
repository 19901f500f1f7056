// Stand-in for the PPJ runtime (Gupta SQLWindows → .NET conversion runtime): SAL system variables (Sys), built-in functions (Sal), contexts and the message dispatch.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Pelsaria.PPJ.Runtime.Windows;

namespace Pelsaria.PPJ.Runtime
{
	public static class Sys
	{
		public static SalNumber wParam, lParam, nArgCount;
		public static SalWindowHandle hWndForm, hWndItem;
		public static readonly SalWindowHandle hWndNULL = SalWindowHandle.Null;
		public static SalArray<SalString> strArgArray = new SalArray<SalString>();
		internal static SalMDIForm mdi;
		// the running MDI form
		public static SalWindowHandle hWndMDI => mdi != null && !mdi.IsDisposed ? mdi : null;

		internal static void Zuruecksetzen()
		{
			wParam = lParam = nArgCount = 0;
			hWndForm = hWndItem = SalWindowHandle.Null;
			mdi = null;
		}
	}

	public static class Sal
	{
		internal static bool bEnterZuTab;

		public static bool ActiveXAutoErrorMode(bool bEin) => true;
		// SalAppFind: another running process of the same program (Mono names a process by its .exe too); bAktivieren is not carried out
		public static bool AppFind(SalString sName, bool bAktivieren)
		{
			int nIch = Process.GetCurrentProcess().Id;
			return Process.GetProcessesByName(Path.GetFileNameWithoutExtension(sName)).Any(p => p.Id != nIch);
		}
		public static bool MapEnterToTab(bool bEin) { bEnterZuTab = bEin; return true; }
		public static bool MessageBeep(SalNumber nTyp) { Console.Beep(); return true; }
		public static SalNumber NumberMakeLong(SalNumber nLow, SalNumber nHigh) => ((long)nHigh << 16) | ((long)nLow & 0xFFFF);
		public static SalNumber NumberLow(SalNumber n) => (long)n & 0xFFFF;
		public static SalNumber NumberHigh(SalNumber n) => ((long)n >> 16) & 0xFFFF;
		public static bool Quit() { SalApplication.Beenden(); return true; }
		public static SalNumber WindowHandleToNumber(SalWindowHandle h) => h.ToNumber();

		public static bool WaitCursor(bool bEin)
		{
			Cursor.Current = bEin ? Cursors.WaitCursor : Cursors.Default;
			return true;
		}

		public static SalWindowHandle GetFocus()
		{
			Control c = Form.ActiveForm ?? (Control)Sys.hWndMDI;
			if (c is Form f && f.ActiveMdiChild != null)
				c = f.ActiveMdiChild;
			while (c is ContainerControl cc && cc.ActiveControl != null)
				c = cc.ActiveControl;
			return c;
		}

		// the class handling (OnWindowActions) of the window whose handler is running
		public static SalNumber SendClassMessage(int nMsg, SalNumber wParam, SalNumber lParam) =>
			Nachrichten.ziele.Count == 0 ? 0 : Nachrichten.Zahl(Nachrichten.Senden(Nachrichten.ziele[Nachrichten.ziele.Count - 1], nMsg, wParam, lParam, true).Return);

		// flags: 0 OK, 1 OK/Cancel, 3 Yes/No/Cancel, 4 Yes/No (+16/32/48 icons); result 1 OK, 2 Cancel, 6 Yes, 7 No
		public static SalNumber MessageBox(SalString sText, SalString sTitel, SalNumber nFlags)
		{
			using (var m = new SalMeldung(sText, sTitel, (int)nFlags & 7))
				return SalApplication.ModalSchleife(() => { m.ShowDialog(); return m.nErgebnis; });
		}
	}

	sealed class SalMeldung : Form
	{
		internal int nErgebnis;

		internal SalMeldung(string sText, string sTitel, int nArt)
		{
			Name = "SalMessageBox";
			Text = sTitel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			var l = new Label { Name = "lblText", Text = sText, AutoSize = true, MaximumSize = new Size(460, 0), Location = new Point(12, 12) };
			Controls.Add(l);
			var k = nArt == 1 ? new[] { ("pbOK", "OK", 1), ("pbCancel", "Abbrechen", 2) }
				: nArt == 3 ? new[] { ("pbYes", "Ja", 6), ("pbNo", "Nein", 7), ("pbCancel", "Abbrechen", 2) }
				: nArt == 4 ? new[] { ("pbYes", "Ja", 6), ("pbNo", "Nein", 7) }
				: new[] { ("pbOK", "OK", 1) };
			int nBreite = Math.Max(l.PreferredSize.Width + 24, k.Length * 90 + 14), y = l.PreferredSize.Height + 24;
			ClientSize = new Size(nBreite, y + 37);
			nErgebnis = k[k.Length - 1].Item3;
			for (int i = 0; i < k.Length; i++)
			{
				var (sName, sBeschriftung, n) = k[i];
				var pb = new Button { Name = sName, Text = sBeschriftung, Size = new Size(80, 25), Location = new Point(nBreite - (k.Length - i) * 90, y) };
				pb.Click += (s, e) => { nErgebnis = n; Close(); };
				Controls.Add(pb);
				if (i == 0)
					AcceptButton = pb;
				CancelButton = pb;
			}
		}
	}

	public class SalContext : IDisposable
	{
		[ThreadStatic] static List<SalContext> stapel;
		internal static List<SalContext> Stapel => stapel ?? (stapel = new List<SalContext>());
		internal static SalContext Aktuell => Stapel.Count > 0 ? Stapel[Stapel.Count - 1] : null;
		internal readonly object Fenster, Locals;

		public SalContext(object window) : this(window, null) { }
		public SalContext(object window, object locals)
		{
			Fenster = window;
			Locals = locals;
			Stapel.Add(this);
		}
		public void Dispose() => Stapel.Remove(this);
	}

	// the SAL windows (SalFormWindow, SalDataField, SalPushbutton) towards the dispatch
	internal interface ISalFenster
	{
		void Ereignis(WindowActionsEventArgs e);
		void Klasse(WindowActionsEventArgs e);
		bool Erstellt { get; set; }
	}

	internal static class Nachrichten
	{
		internal static readonly List<Control> ziele = new List<Control>();

		internal static WindowActionsEventArgs Senden(Control c, int nMsg, SalNumber w, SalNumber l, bool bNurKlasse = false)
		{
			var e = new WindowActionsEventArgs(nMsg);
			if (!(c is ISalFenster f))
				return e;
			var alt = (Sys.wParam, Sys.lParam, Sys.hWndForm, Sys.hWndItem);
			Sys.wParam = w;
			Sys.lParam = l;
			Sys.hWndItem = c;
			Sys.hWndForm = c as Form ?? c.FindForm();
			ziele.Add(c);
			try
			{
				if (!bNurKlasse)
					f.Ereignis(e);
				if (!e.Handled)
					f.Klasse(e);
			}
			finally
			{
				ziele.RemoveAt(ziele.Count - 1);
				(Sys.wParam, Sys.lParam, Sys.hWndForm, Sys.hWndItem) = alt;
			}
			return e;
		}

		internal static SalNumber Zahl(object r) => r is SalNumber n ? n : r is bool b ? b : r is SalBoolean sb ? (SalNumber)(bool)sb : r is int i ? i : (SalNumber)0;

		// queued on the window's thread (the nearest window that has a handle)
		internal static bool Posten(Control c, int nMsg, SalNumber w, SalNumber l)
		{
			for (Control x = c; x != null; x = x.Parent)
				if (x.IsHandleCreated)
				{
					x.BeginInvoke((Action)(() => ((SalWindowHandle)c).SendMessage(nMsg, w, l)));
					return true;
				}
			return false;
		}

		// SAM_Create 8193 to c and its SAL children (not into other forms), each once
		internal static void Erzeugen(Control c)
		{
			if (c is ISalFenster f && !f.Erstellt)
			{
				f.Erstellt = true;
				Senden(c, 8193, 0, 0);
			}
			foreach (Control k in c.Controls)
				if (!(k is Form))
					Erzeugen(k);
		}

		// a control's window was created: SAM_Create now, unless its form has not had its own yet (the form sends it then)
		internal static void HandleErstellt(Control c)
		{
			if (!(c.FindForm() is ISalFenster f) || f.Erstellt)
				Erzeugen(c);
		}

		// SAM_Destroy 8194 to c (and its SAL children) that had SAM_Create
		internal static void Zerstoeren(Control c, bool bKinder)
		{
			if (c is ISalFenster f && f.Erstellt)
			{
				f.Erstellt = false;
				Senden(c, 8194, 0, 0);
			}
			if (bKinder)
				foreach (Control k in c.Controls)
					if (!(k is Form))
						Zerstoeren(k, true);
		}

		// to the SAL child windows (through plain containers; MDI children through the MdiClient)
		internal static void AnKinder(Control c, int nMsg, SalNumber w, SalNumber l)
		{
			foreach (Control k in c.Controls)
			{
				if (k is ISalFenster)
					Senden(k, nMsg, w, l);
				else if (!(k is Form))
					AnKinder(k, nMsg, w, l);
			}
		}
	}
}
