// Stand-in for the PPJ runtime (Gupta SQLWindows → .NET conversion runtime): popup menus (SalPopupMenu, SalMenuItem, SalMenuSeparator) over a ContextMenuStrip.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Pelsaria.PPJ.Runtime.Windows
{
	public delegate SalNumber SalMenuActionsHandler();
	public delegate bool SalMenuEnabledWhenHandler();

	public abstract class SalMenuItemBase
	{
		public bool Visible { get; set; } = true;
		public string Text { get; set; }
		internal abstract void Einfuegen(ToolStripItemCollection ziel, SalPopupMenu wurzel);
	}

	public class SalMenuItemCollection : Collection<SalMenuItemBase> { }

	public class SalMenuItem : SalMenuItemBase
	{
		public event SalMenuActionsHandler MenuActions;
		public event SalMenuEnabledWhenHandler EnabledWhen;
		internal bool Aktiv() => EnabledWhen == null || EnabledWhen();

		internal override void Einfuegen(ToolStripItemCollection ziel, SalPopupMenu wurzel)
		{
			var mi = new ToolStripMenuItem(Text);
			mi.Click += (s, e) => wurzel.Ausfuehren(() => MenuActions?.Invoke());
			ziel.Add(mi);
			wurzel.paare.Add((this, mi));
		}
	}

	public class SalMenuSeparator : SalMenuItemBase
	{
		internal override void Einfuegen(ToolStripItemCollection ziel, SalPopupMenu wurzel)
		{
			var s = new ToolStripSeparator();
			ziel.Add(s);
			wurzel.paare.Add((this, s));
		}
	}

	public class SalPopupMenu : SalMenuItemBase
	{
		public SalMenuItemCollection MenuItems { get; } = new SalMenuItemCollection();
		public string StatusText { get; set; }
		public event SalMenuEnabledWhenHandler EnabledWhen;
		internal readonly List<(SalMenuItemBase, ToolStripItem)> paare = new List<(SalMenuItemBase, ToolStripItem)>();
		bool bInitialisiert;
		ContextMenuStrip menue;
		Control fuer;

		protected virtual void OnInitializeMenu() { }

		void Initialisieren()
		{
			if (!bInitialisiert)
			{
				bInitialisiert = true;
				OnInitializeMenu();
			}
		}

		// a nested popup: a submenu with its text, else its items in line; its EnabledWhen runs before those of its items
		internal override void Einfuegen(ToolStripItemCollection ziel, SalPopupMenu wurzel)
		{
			Initialisieren();
			var mi = string.IsNullOrEmpty(Text) ? null : new ToolStripMenuItem(Text);
			wurzel.paare.Add((this, mi));
			foreach (SalMenuItemBase m in MenuItems)
				m.Einfuegen(mi?.DropDownItems ?? ziel, wurzel);
			if (mi != null)
				ziel.Add(mi);
		}

		// shows the menu for the control `item` (Sys.hWndItem in the MenuActions)
		public void Zeige(Control item, Point p)
		{
			if (menue == null)
			{
				Initialisieren();
				menue = new ContextMenuStrip();
				foreach (SalMenuItemBase m in MenuItems)
					m.Einfuegen(menue.Items, this);
				menue.Opening += (s, e) => Aktualisieren();
			}
			fuer = item;
			menue.Show(item, p);
		}

		// EnabledWhen first (they may change texts and visibility of other items), then texts, visibility, state
		void Aktualisieren()
		{
			var aktiv = new Dictionary<SalMenuItemBase, bool>();
			foreach (var (m, _) in paare)
				if (m is SalMenuItem mi)
					aktiv[m] = mi.Aktiv();
				else if (m is SalPopupMenu pm)
					aktiv[m] = pm.EnabledWhen == null || pm.EnabledWhen();
			foreach (var (m, t) in paare)
			{
				if (t == null)
					continue;
				if (!(t is ToolStripSeparator))
					t.Text = m.Text;
				t.Available = m.Visible;
				t.Enabled = !aktiv.TryGetValue(m, out bool b) || b;
			}
		}

		internal void Ausfuehren(Action a)
		{
			var alt = (Sys.hWndItem, Sys.hWndForm);
			Sys.hWndItem = fuer;
			Sys.hWndForm = fuer?.FindForm();
			try { a(); }
			finally { (Sys.hWndItem, Sys.hWndForm) = alt; }
		}
	}
}
