// Basis classes: action/right registry base, net help, SQL handle base, active-user refresh, flat and normalize push buttons.
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Sql;
using Pelsaria.PPJ.Runtime.Windows;
using Pelsaria.ProFI.Basis.Enums;
using static Pelsaria.ProFI.Basis.Var.Statics;

namespace Pelsaria.ProFI.Basis
{
	/// <summary>
	/// Base of an action registry. The user's rights come from fibu_menu_erteilt. Open checks the
	/// right, lets a subclass create the window through OeffneFenster and records it in Window.
	/// Window is static and shared by all instances.
	/// </summary>
	public class fcGlobal_ListWindow
	{
		public class WindowEntry
		{
			public SalWindowHandle hWndFenster;
			public SalWindowHandle hWndOwner;
			public SalWindowHandle hWndAufrufer;

			public bool IsOpen()
			{
				Control c = hWndFenster;
				// Open only while the handle leads to a control that is not disposed.
				return c != null && !c.IsDisposed;
			}

			public bool Destroy()
			{
				// Destroys only an open window, but always clears the handle and returns true.
				if (IsOpen())
					hWndFenster.DestroyWindow();
				hWndFenster = SalWindowHandle.Null;
				return true;
			}
		}

		public static SalArray<WindowEntry> Window = new SalArray<WindowEntry>();

		/// <summary>
		/// The action numbers the user may open, as loaded by RechteLaden.
		/// </summary>
		private readonly HashSet<int> iRechte = new HashSet<int>();

		public bool Recht(SalNumber nAktion)
		{
			return iRechte.Contains(nAktion);
		}

		public bool DeleteRecht(SalNumber nAktion)
		{
			return iRechte.Remove(nAktion);
		}

		public virtual bool IsAktion(SalNumber nAktion)
		{
			return false;
		}

		public virtual SalString GetTitel(SalNumber nAktion)
		{
			return "";
		}

		// Opens the action's window where the user has the right; returns the window's number (0: none).
		public virtual SalNumber Open(SalNumber nAktion, SalWindowHandle hWndOwner, SalNumber lParam)
		{
			// Without the right, nothing opens and 0 is returned. The base OeffneFenster gives
			// Null, so a subclass must override it for Open to return anything but 0.
			if (!Recht(nAktion))
				return 0;
			SalWindowHandle hWnd = OeffneFenster(nAktion, hWndOwner, lParam);
			if (hWnd == SalWindowHandle.Null)
				return 0;
			Window[nAktion].hWndFenster = hWnd;
			Window[nAktion].hWndOwner = hWndOwner;
			return hWnd.ToNumber();
		}

		protected virtual SalWindowHandle OeffneFenster(SalNumber nAktion, SalWindowHandle hWndOwner, SalNumber lParam)
		{
			return SalWindowHandle.Null;
		}

		public void RechteLaden(SalSqlHandle hSql, SalString sBenutzer)
		{
			// Replaces the earlier rights. With no table returned, the user ends up with no
			// rights.
			iRechte.Clear();
			DataTable t = hSql.SelectTable("SELECT i_aktion FROM fibu_menu_erteilt WHERE c_benutzer = " + Int.SqlFormatNullString(sBenutzer));
			foreach (DataRow r in t?.Select() ?? new DataRow[0])
				iRechte.Add(Convert.ToInt32(r[0]));
		}
	}

	public class fcGlobal_NetHelp
	{
		/// <summary>
		/// The last help URL built; emptied when no help address is set.
		/// </summary>
		public static SalString LetzteAdresse = "";

		// Opens <HilfeUrl>/<modul>/<topic> in the system's browser.
		public static void ShowHelp(SalNumber nModul, SalNumber nThema)
		{
			string sUrl = Int.Einstellung("HilfeUrl");
			if (sUrl == "")
			{
				LetzteAdresse = "";
				Int.MessageInfo(Int.NLSTranslate("Es ist keine Hilfe-Adresse eingerichtet."));
				return;
			}
			// Trailing slashes are removed, so the Fibu overview topic gets "/21/1" appended.
			LetzteAdresse = sUrl.TrimEnd('/') + "/" + Int.SqlFormatInteger(nModul) + "/" + Int.SqlFormatInteger(nThema);
			try
			{
				// The shell opens the URL. A failure is shown to the user rather than thrown.
				Process.Start(LetzteAdresse);
			}
			catch (Exception e)
			{
				Int.MessageCancel(Int.NLSStrReplaceX(Int.NLSTranslate("Die Hilfe ##1 konnte nicht geöffnet werden: ##2"), LetzteAdresse + "~" + e.Message));
			}
		}
	}

	public class fcGlobal_SqlHandle
	{
		public SalSqlHandle hSql;

		public bool Connect()
		{
			return hSql.Connect();
		}

		public bool Disconnect()
		{
			// Always reports true.
			hSql.Disconnect();
			return true;
		}
	}

	// Records the user as active in fibu_benutzer at start and every minute while the program runs.
	public class ActiveUserTask
	{
		public static ActiveUserTask Instance { get; } = new ActiveUserTask();

		private Timer tmAktiv;

		public void StartRefreshingFibuBenutzer()
		{
			// An earlier timer is stopped first, so repeated starts never run two timers. The row
			// is written at once, then every 60000 ms. This is the Windows Forms timer, which
			// ticks on the UI thread.
			StopRefreshingFibuBenutzer();
			Aktualisieren();
			tmAktiv = new Timer { Interval = 60000 };
			tmAktiv.Tick += (s, e) => Aktualisieren();
			tmAktiv.Start();
		}

		public void StopRefreshingFibuBenutzer()
		{
			tmAktiv?.Dispose();
			tmAktiv = null;
		}

		private void Aktualisieren()
		{
			// PostgreSQL upsert: creates the user's row or refreshes si_aktiv and d_aktiv. It
			// commits only when the statement succeeded.
			if (ghSqlGlobal.PrepareAndExecute("INSERT INTO fibu_benutzer (c_benutzer, si_aktiv, d_aktiv) VALUES (" + Int.SqlFormatNullString(gsFibuBenutzer)
				+ ", 1, now()) ON CONFLICT (c_benutzer) DO UPDATE SET si_aktiv = 1, d_aktiv = now()"))
				Int.GlobalSqlCommit(ghSqlGlobal);
		}
	}

	public class clsGlobalPBFlat : SalPushbutton
	{
		/// <summary>
		/// One ToolTip shared by every flat button.
		/// </summary>
		private static readonly ToolTip TipText = new ToolTip();

		public PIC_ID ImageId { get; set; }
		public string ImageName { get; set; }
		public Keys AcceleratorKey { get; set; }

		public clsGlobalPBFlat()
		{
			FlatStyle = FlatStyle.Flat;
		}

		public void Init(SalString sText, SalString sTipText)
		{
			Text = sText;
			TipText.SetToolTip(this, sTipText);
		}
	}

	public class clsGlobalPBFlatEsc : clsGlobalPBFlat
	{
		protected override void OnWindowActions(WindowActionsEventArgs e)
		{
			// Action 8198 sends Escape to the active MDI child of the button's form; the result
			// says whether the child handled it.
			if (e.ActionType == 8198)
				e.Return = Int.DispatchCmdKeyToActiveMdiChild(FindForm(), Keys.Escape);
			else
				base.OnWindowActions(e);
		}
	}

	public class clsNormalizeWindow : SalPushbutton
	{
		// Sends the active MDI child the "normalize" action (F12, 16701).
		public static void DispatchActionToActiveMdiChild(Form mdi)
		{
			if (mdi?.ActiveMdiChild != null)
				((SalWindowHandle)mdi.ActiveMdiChild).SendMessage(16701, 0, 0);
		}

		protected override void OnWindowActions(WindowActionsEventArgs e)
		{
			// Action 8198 forwards the normalize message to the form's active MDI child.
			if (e.ActionType == 8198)
				DispatchActionToActiveMdiChild(FindForm());
			else
				base.OnWindowActions(e);
		}
	}
}
