// Stand-in for the PPJ runtime (Gupta SQLWindows → .NET conversion runtime): application life cycle, form window, MDI form, table window, data field, push button.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Pelsaria.PPJ.Runtime.Sql;

namespace Pelsaria.PPJ.Runtime.Windows
{
	/// <summary>
	/// Imitates the runtime's window layer on WinForms. SalApplication.Run resets the shared static
	/// state (open windows, message targets, SQL connections, arguments), runs the startup hooks,
	/// and starts a message loop only if a SalFormWindow is open; afterwards it destroys any
	/// windows left before OnAppExit. Form windows join the open list on load and leave it on close
	/// or dispose, and the last one to leave ends the loop; while a modal loop counted by
	/// ModalSchleife is running, the end waits. Closing sends message 16 to the window's handlers,
	/// which can refuse it; DestroyWindow skips that.
	/// </summary>
	public enum DataType { String, Number, DateTime }

	public delegate void WindowActionsEventHandler(object sender, WindowActionsEventArgs e);

	public class WindowActionsEventArgs : EventArgs
	{
		public WindowActionsEventArgs(int nActionType) { ActionType = nActionType; }
		public int ActionType { get; }
		public bool Handled { get; set; }
		public object Return { get; set; }
	}

	public static class SalWindow
	{
		public static object FromHandle(SalWindowHandle handle, Type type)
		{
			Control c = handle;
			return type.IsInstanceOfType(c) ? c : null;
		}
	}

	public class SalApplication
	{
		public static SalApplication Current { get; private set; }
		static bool bVisualStyles, bCompatible, bBeendet;
		static int nModal;
		static ApplicationContext ctx;
		static Form anker;
		internal static readonly List<SalFormWindow> offene = new List<SalFormWindow>();

		public static bool VisualStyles
		{
			get => bVisualStyles;
			set { if (bVisualStyles = value) Application.EnableVisualStyles(); }
		}

		public static bool UseCompatibleTextRendering
		{
			get => bCompatible;
			set
			{
				bCompatible = value;
				// only allowed before the process' first window; a later run in the same process keeps the setting
				try { Application.SetCompatibleTextRenderingDefault(value); }
				catch (InvalidOperationException) { }
			}
		}

		public int Run(string[] args)
		{
			Current = this;
			bBeendet = false;
			nModal = 0;
			offene.Clear();
			SalContext.Stapel.Clear();
			Nachrichten.ziele.Clear();
			Sys.Zuruecksetzen();
			Sql.Sql.Schliessen();
			Sys.strArgArray = new SalArray<SalString>();
			Sys.strArgArray[0] = Assembly.GetEntryAssembly()?.Location ?? "";
			for (int i = 0; i < args.Length; i++)
				Sys.strArgArray[i + 1] = args[i];
			Sys.nArgCount = args.Length + 1;
			// a window of this thread: Mono posts the loop's quit message to the context's MainForm (else to a window of the process' first UI thread)
			anker = new Form();
			_ = anker.Handle;
			ThreadExceptionEventHandler th = (s, e) => OnUnhandledException(Thread.CurrentThread, e);
			Application.ThreadException += th;
			try
			{
				OnAppStartup();
				if (!bBeendet)
					OnAppCreateAutomaticForms();
				if (!bBeendet && offene.Count > 0)
				{
					ctx = new ApplicationContext();
					Application.Run(ctx);
				}
				ctx = null;
				foreach (SalFormWindow f in offene.ToArray())
					f.DestroyWindow();
				return OnAppExit();
			}
			finally
			{
				Application.ThreadException -= th;
				anker.Dispose();
				Sql.Sql.Schliessen();
				Current = null;
			}
		}

		// the quit goes to the loop that runs: while a dialog's or message box's loop runs, it waits until they have returned
		internal static void Beenden()
		{
			bBeendet = true;
			if (ctx == null)
				return;
			if (nModal > 0)
				return;
			ctx.MainForm = anker;
			ctx.ExitThread();
			ctx = null;
		}

		internal static T ModalSchleife<T>(Func<T> schleife)
		{
			nModal++;
			try
			{
				return schleife();
			}
			finally
			{
				// a quit that waited for the loops (Beenden leaves ctx set until it has ended the loop)
				if (--nModal == 0 && bBeendet && ctx != null)
					anker.BeginInvoke((Action)Beenden);
			}
		}

		internal static void Geschlossen(SalFormWindow f)
		{
			offene.Remove(f);
			if (offene.Count == 0)
				Beenden();
		}

		internal bool SqlFehler(SalSqlError e)
		{
			OnSqlError(e);
			return e.Return;
		}

		protected virtual void OnAppStartup() { }
		protected virtual void OnAppCreateAutomaticForms() { }
		protected virtual int OnAppExit() => 0;
		protected virtual void OnSqlError(SalSqlError sqlError) => Sal.MessageBox(sqlError.Text, "SQL-Fehler", 16);
		protected virtual void OnUnhandledException(Thread thread, ThreadExceptionEventArgs args) => Sal.MessageBox(args.Exception.ToString(), "Fehler", 16);
	}

	public class SalFormWindow : Form, ISalFenster
	{
		bool bErstellt, bZerstoeren, bSchliesst;
		SalNumber wSchliessen, lSchliessen;
		bool ISalFenster.Erstellt { get => bErstellt; set => bErstellt = value; }
		void ISalFenster.Ereignis(WindowActionsEventArgs e) => WindowActions?.Invoke(this, e);
		void ISalFenster.Klasse(WindowActionsEventArgs e) => OnWindowActions(e);

		public event WindowActionsEventHandler WindowActions;
		public SalNumber SendMessage(int nMsg, SalNumber wParam, SalNumber lParam) => ((SalWindowHandle)this).SendMessage(nMsg, wParam, lParam);
		public bool PostMessage(int nMsg, SalNumber wParam, SalNumber lParam) => Nachrichten.Posten(this, nMsg, wParam, lParam);
		protected virtual void OnWindowActions(WindowActionsEventArgs e) { }

		public static SalFormWindow FromHandle(SalWindowHandle handle) => (Control)handle as SalFormWindow;

		// owner's form an MDI container or an MDI child (or no owner while an MDI form runs): MDI child, else owned by the owner's form
		protected static T Zeige<T>(T form, Control owner) where T : SalFormWindow
		{
			Form of = owner == null ? (Form)(Control)Sys.hWndMDI : owner as Form ?? owner.FindForm();
			Form mdi = of == null || form.IsMdiContainer ? null : of.IsMdiContainer ? of : of.MdiParent;
			if (mdi != null)
				form.MdiParent = mdi;
			else if (of != null && of != form)
				form.Owner = of;
			form.Show();
			return form;
		}

		protected static new bool Modal(SalFormWindow form, Control owner)
		{
			Form of = owner as Form ?? owner?.FindForm();
			return SalApplication.ModalSchleife(() => form.ShowDialog(of?.MdiParent ?? of)) == DialogResult.OK;
		}

		// SAM_Close 16 sent to a shown form closes it after its handlers (Close → OnFormClosing), unless they refuse
		internal SalNumber Schliessen(SalNumber wParam, SalNumber lParam)
		{
			if (bSchliesst || !IsHandleCreated)
				return Nachrichten.Zahl(Nachrichten.Senden(this, 16, wParam, lParam).Return);
			(wSchliessen, lSchliessen) = (wParam, lParam);
			Close();
			return IsDisposed || !Visible;
		}

		// closes without SAM_Close
		public bool DestroyWindow()
		{
			if (IsDisposed)
				return false;
			bZerstoeren = true;
			if (Visible)
				Close();
			if (!base.Modal)
				Dispose();
			return true;
		}

		public SalNumber GetWindowState() => WindowState == FormWindowState.Maximized ? 3 : WindowState == FormWindowState.Minimized ? 4 : 1;
		public bool IsEnabled() => Enabled;
		public bool UpdateWindow() { Update(); return true; }
		public bool SendMessageToChildren(int nMsg, SalNumber wParam, SalNumber lParam)
		{
			Nachrichten.AnKinder(this, nMsg, wParam, lParam);
			return true;
		}

		protected override void OnLoad(EventArgs e)
		{
			bZerstoeren = false;
			if (!SalApplication.offene.Contains(this))
				SalApplication.offene.Add(this);
			base.OnLoad(e);
			Nachrichten.Erzeugen(this);
			SendMessage(8248, 0, 0);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (!bZerstoeren)
			{
				bSchliesst = true;
				try
				{
					object r = Nachrichten.Senden(this, 16, wSchliessen, lSchliessen).Return;
					if (r != null && !Nachrichten.Zahl(r))
						e.Cancel = true;
				}
				finally
				{
					bSchliesst = false;
					wSchliessen = lSchliessen = 0;
				}
			}
			base.OnFormClosing(e);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			Nachrichten.Zerstoeren(this, true);
			SalApplication.Geschlossen(this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Nachrichten.Zerstoeren(this, false);
				if (SalApplication.offene.Contains(this))
					SalApplication.Geschlossen(this);
			}
			base.Dispose(disposing);
		}

		// F1: SAM_Help 8220 to the top-level window (an MDI child's key goes on to its MDI window), wParam the window with the focus
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.F1 && !IsMdiChild)
			{
				SendMessage(8220, Sal.GetFocus().ToNumber(), 0);
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (keyData == Keys.Enter && Sal.bEnterZuTab && ActiveControl is TextBoxBase t && !t.Multiline)
				return SelectNextControl(ActiveControl, true, true, true, true);
			return base.ProcessDialogKey(keyData);
		}
	}

	public class SalMDIForm : SalFormWindow
	{
		public SalMDIForm()
		{
			IsMdiContainer = true;
			Sys.mdi = this;
		}

		protected virtual void OnMdiCreateAutomaticForms() { }

		protected override void OnLoad(EventArgs e)
		{
			OnMdiCreateAutomaticForms();
			base.OnLoad(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (Sys.mdi == this)
				Sys.mdi = null;
			base.Dispose(disposing);
		}
	}

	// the plainest table window: a form with a grid filled by one SELECT
	public class SalTableWindow : SalFormWindow
	{
		public DataGridView Grid = new DataGridView
		{
			Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
			SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, Name = "Grid"
		};

		public SalTableWindow() { Controls.Add(Grid); }

		public bool Fuellen(SalSqlHandle h, SalString sSql)
		{
			var t = h.SelectTable(sSql);
			if (t == null)
				return false;
			Grid.DataSource = t;
			return true;
		}
	}

	public class SalFormToolBar : Panel { }

	public class SalDataField : TextBox, ISalFenster
	{
		bool bErstellt;
		bool ISalFenster.Erstellt { get => bErstellt; set => bErstellt = value; }
		void ISalFenster.Ereignis(WindowActionsEventArgs e) => WindowActions?.Invoke(this, e);
		void ISalFenster.Klasse(WindowActionsEventArgs e) => OnWindowActions(e);

		public DataType DataType { get; set; }
		public event WindowActionsEventHandler WindowActions;
		public SalNumber SendMessage(int nMsg, SalNumber wParam, SalNumber lParam) => ((SalWindowHandle)this).SendMessage(nMsg, wParam, lParam);
		public bool PostMessage(int nMsg, SalNumber wParam, SalNumber lParam) => Nachrichten.Posten(this, nMsg, wParam, lParam);
		protected virtual void OnWindowActions(WindowActionsEventArgs e) { }

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			Nachrichten.HandleErstellt(this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Nachrichten.Zerstoeren(this, false);
			base.Dispose(disposing);
		}
	}

	public class SalPushbutton : Button, ISalFenster
	{
		bool bErstellt;
		bool ISalFenster.Erstellt { get => bErstellt; set => bErstellt = value; }
		void ISalFenster.Ereignis(WindowActionsEventArgs e) => WindowActions?.Invoke(this, e);
		void ISalFenster.Klasse(WindowActionsEventArgs e) => OnWindowActions(e);

		public event WindowActionsEventHandler WindowActions;
		public SalNumber SendMessage(int nMsg, SalNumber wParam, SalNumber lParam) => ((SalWindowHandle)this).SendMessage(nMsg, wParam, lParam);
		public bool PostMessage(int nMsg, SalNumber wParam, SalNumber lParam) => Nachrichten.Posten(this, nMsg, wParam, lParam);
		protected virtual void OnWindowActions(WindowActionsEventArgs e) { }

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			SendMessage(8198, 0, 0);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			Nachrichten.HandleErstellt(this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Nachrichten.Zerstoeren(this, false);
			base.Dispose(disposing);
		}
	}
}
