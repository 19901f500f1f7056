// Stand-in for Infragistics UltraWinTabbedMdi: the tabbed MDI manager, one tab per MDI child in a Windows Forms TabControl under the parent's top bars.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabbedMdi
{
	public delegate void CancelableMdiTabEventHandler(object sender, CancelableMdiTabEventArgs e);

	public class MdiTab
	{
		internal MdiTab(Form form) { Form = form; Seite = new TabPage { Tag = this }; }
		public Form Form { get; }
		/// <summary>
		/// Always the form's Text in this stub; Infragistics resolves it from the tab's own Text
		/// setting first and uses the form's text only when that is not set.
		/// </summary>
		public string TextResolved => Form.Text;
		public TabPage Seite { get; }
	}

	public class CancelableMdiTabEventArgs : CancelEventArgs
	{
		public CancelableMdiTabEventArgs(MdiTab tab) { Tab = tab; }
		public MdiTab Tab { get; }
	}

	public class TabbedMdiSettings
	{
		public int MaxWidth { get; set; }
	}

	public class UltraTabbedMdiManager : Component
	{
		Form frmParent;
		readonly List<MdiTab> lTabs = new List<MdiTab>();
		public TabControl Reiter { get; } = new TabControl { Dock = DockStyle.Fill };
		// the strip shown (docked at the top) while there are children: the tabs and a close button
		public Panel Leiste { get; } = new Panel { Dock = DockStyle.Top, Height = 24, Visible = false };
		public TabbedMdiSettings TabSettings { get; } = new TabbedMdiSettings();
		public event CancelableMdiTabEventHandler TabClosing;

		public UltraTabbedMdiManager()
		{
			var pbSchließen = new Button { Name = "pbTabSchliessen", Text = "×", Dock = DockStyle.Right, Width = 24 };
			pbSchließen.Click += (s, e) => { if (Reiter.SelectedTab != null) SchliesseTab((MdiTab)Reiter.SelectedTab.Tag); };
			Leiste.Controls.Add(Reiter);
			Leiste.Controls.Add(pbSchließen);
			Reiter.SelectedIndexChanged += (s, e) =>
			{
				Form f = (Reiter.SelectedTab?.Tag as MdiTab)?.Form;
				if (f != null && frmParent.ActiveMdiChild != f) f.Activate();
			};
		}

		public Form MdiParent
		{
			get => frmParent;
			set
			{
				frmParent = value;
				frmParent.IsMdiContainer = true;
				frmParent.Controls.Add(Leiste);
				MdiClient mdi = frmParent.Controls.OfType<MdiClient>().First();
				mdi.ControlAdded += (s, e) => Neu((Form)e.Control);
				mdi.ControlRemoved += (s, e) => Weg(TabFromForm((Form)e.Control));
				frmParent.MdiChildActivate += (s, e) =>
				{
					MdiTab t = TabFromForm(frmParent.ActiveMdiChild);
					if (t != null) Reiter.SelectedTab = t.Seite;
				};
			}
		}

		public IEnumerable<MdiTab> Tabs => lTabs;
		public MdiTab TabFromForm(Form form) => lTabs.FirstOrDefault(t => t.Form == form);

		// closes the tab as its close button does: TabClosing, then the form unless cancelled
		public void SchliesseTab(MdiTab tab)
		{
			var e = new CancelableMdiTabEventArgs(tab);
			TabClosing?.Invoke(this, e);
			if (!e.Cancel) tab.Form.Close();
		}

		void Neu(Form f)
		{
			var t = new MdiTab(f);
			lTabs.Add(t);
			t.Seite.Text = Kürze(f.Text);
			f.TextChanged += (s, e) => t.Seite.Text = Kürze(f.Text);
			Reiter.TabPages.Add(t.Seite);
			Leiste.Visible = true;
		}

		void Weg(MdiTab t)
		{
			if (t == null) return;
			lTabs.Remove(t);
			Reiter.TabPages.Remove(t.Seite);
			Leiste.Visible = lTabs.Count > 0;
		}

		string Kürze(string s)
		{
			s = s ?? "";
			while (TabSettings.MaxWidth > 0 && s.Length > 1 && TextRenderer.MeasureText(s, Reiter.Font).Width > TabSettings.MaxWidth)
				s = s.Substring(0, s.Length - 2) + "…";
			return s;
		}
	}
}
