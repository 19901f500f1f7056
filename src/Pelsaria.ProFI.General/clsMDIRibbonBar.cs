// The MDI main window of the Fibu library: ribbon, the designer's (hidden) toolbar of helper fields, status bar, tabbed MDI, search field and keys.
using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using Infragistics.Win.UltraWinTabbedMdi;
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Windows;
using Pelsaria.ProFI.General.Shortcuts;

namespace Pelsaria.ProFI.General
{
	/// <summary>
	/// The base form of the main window. It builds the ribbon, the quick access bar and the search
	/// field, and it maps keys and ribbon clicks to messages sent to itself.
	/// </summary>
	public class clsMDIRibbonBar : SalMDIForm
	{
		public C1Ribbon RibbonBar { get; } = new C1Ribbon();
		public C1StatusBar StatusBar { get; } = new C1StatusBar();
		public SalFormToolBar ToolBar { get; } = new SalFormToolBar { Dock = DockStyle.Top, Visible = false };
		public RibbonApplicationMenu RibbonApplicationMenu => RibbonBar.ApplicationMenu;
		public UltraTabbedMdiManager UltraTabbedMdiManager1 { get; } = new UltraTabbedMdiManager();
		public TabbedMdiSettings TabbedMdi => UltraTabbedMdiManager1.TabSettings;
		/// <summary>
		/// When this is null, ProcessCmdKey maps no key.
		/// </summary>
		public ShortcutsBase MenuShortcuts { get; set; }
		public string IconName { get; set; }
		public RibbonSuchFeld rdSuchFeld = new RibbonSuchFeld();
		public clsSuchFeldHandler SuchFeldHandler;
		public RibbonButton rbModulFibu, rbModulOPos, rbModulKore, rbModulAnbu, rbModulRebu, rbModulChefinfo, rbModulAbi, rbModulSQLDex, rbModulSQLGDPdU,
			rbDateiEditieren, rbRechner, rbZusatzprogramm1, rbZusatzprogramm2, rbZusatzprogramm3,
			rbUeberlappend, rbNebeneinander, rbSymboleAnordnen, rbMaximiertTabs, rbSuchStart;

		public clsMDIRibbonBar()
		{
			UltraTabbedMdiManager1.MdiParent = this;
			// The event goes to a virtual method so subclasses can handle tab closing.
			UltraTabbedMdiManager1.TabClosing += (s, e) => UltraTabbedMdiManager1_TabClosing(s, e);
			Controls.Add(ToolBar);
			Controls.Add(StatusBar);
			Controls.Add(RibbonBar);
			// menu is the application menu, and leiste is the quick access toolbar.
			RibbonItemCollection menu = RibbonApplicationMenu.Items, leiste = RibbonBar.QatItems;
			rbModulFibu = Knopf(menu, "Finanzbuchhaltung");
			rbModulOPos = Knopf(menu, "Offene Posten");
			rbModulKore = Knopf(menu, "Kostenrechnung");
			rbModulAnbu = Knopf(menu, "Anlagenbuchhaltung");
			// the module buttons start their module through PM_Populate (cases 31, 30, 26)
			rbModulOPos.Tag = new ClickEventData(ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 31, 0);
			rbModulKore.Tag = new ClickEventData(ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 30, 0);
			rbModulAnbu.Tag = new ClickEventData(ProFIConstants.AQ_GRPID_DIALOGBUCHEN, 26, 0);
			rbModulRebu = Knopf(menu, "Rechnungseingangsbuch");
			rbModulChefinfo = Knopf(menu, "Chefinfo");
			rbModulAbi = Knopf(menu, "Aruba BI");
			rbModulSQLDex = Knopf(menu, "SQLDex");
			rbModulSQLGDPdU = Knopf(menu, "GDPdU-Export");
			menu.Add(new RibbonSeparator());
			rbDateiEditieren = Knopf(menu, "Datei editieren");
			rbRechner = Knopf(menu, "Rechner");
			rbZusatzprogramm1 = Knopf(menu, "Zusatzprogramm 1");
			rbZusatzprogramm2 = Knopf(menu, "Zusatzprogramm 2");
			rbZusatzprogramm3 = Knopf(menu, "Zusatzprogramm 3");
			rbUeberlappend = Knopf(leiste, "Überlappend");
			rbUeberlappend.Click += (s, e) => LayoutMdi(MdiLayout.Cascade);
			rbNebeneinander = Knopf(leiste, "Nebeneinander");
			rbNebeneinander.Click += (s, e) => LayoutMdi(MdiLayout.TileVertical);
			rbSymboleAnordnen = Knopf(leiste, "Symbole anordnen");
			rbSymboleAnordnen.Click += (s, e) => LayoutMdi(MdiLayout.ArrangeIcons);
			rbMaximiertTabs = Knopf(leiste, "Maximiert");
			rbMaximiertTabs.Click += (s, e) => { if (ActiveMdiChild != null) ActiveMdiChild.WindowState = FormWindowState.Maximized; };
			// The search field sits between Maximiert and Suchen on the quick access bar.
			leiste.Add(rdSuchFeld);
			rbSuchStart = Knopf(leiste, "Suchen");
			// The handler is created with this form after the field has been added.
			SuchFeldHandler = new clsSuchFeldHandler(this);
			rbSuchStart.Click += (s, e) => SuchFeldHandler.Suche();
		}

		private static RibbonButton Knopf(RibbonItemCollection items, string sText)
		{
			RibbonButton rb = new RibbonButton { Text = Basis.Int.NLSTranslate(sText) };
			items.Add(rb);
			return rb;
		}

		// every ribbon item with a ClickEventData: caption from the action registry, enabled by the user's right, click sends its message
		protected virtual void InitRibbonBar()
		{
			// Items of the application menu and of every group of every tab are visited.
			InitItems(RibbonApplicationMenu.Items);
			foreach (RibbonTab rt in RibbonBar.Tabs)
				foreach (RibbonGroup rg in rt.Groups)
					InitItems(rg.Items);
		}

		private void InitItems(RibbonItemCollection items)
		{
			foreach (RibbonItem ri in items)
			{
				if (ri is RibbonSplitButton rsb)
					InitItems(rsb.Items);
				if (!(ri.Tag is ClickEventData d))
					continue;
				if (string.IsNullOrEmpty(ri.Text))
					ri.Text = Var.Statics.gFibuListWindow.GetTitel(d.Aktion);
				// An item with Message 0 gets only its caption. Its Enabled state and click
				// handlers are left as they are.
				if (d.Message == 0)
					continue;
				ri.Enabled = Var.Statics.gFibuListWindow.Recht(d.Aktion);
				// Removing the handler before adding it keeps a repeated InitRibbonBar from
				// subscribing twice.
				ri.Click -= Item_Click;
				ri.Click += Item_Click;
			}
		}

		private void Item_Click(object sender, EventArgs e)
		{
			ClickEventData d = (ClickEventData)((RibbonItem)sender).Tag;
			// Sends the item's Message to this form, with Aktion as wParam and ApplNr as lParam.
			SendMessage(d.Message, d.Aktion, d.ApplNr);
		}

		public virtual void SetKeyTips()
		{
		}

		protected virtual void UltraTabbedMdiManager1_TabClosing(object sender, CancelableMdiTabEventArgs e)
		{
		}

		public void DrawMenuBar()
		{
			RibbonBar.Refresh();
		}

		public void ShowRibbonTab(RibbonTab tab)
		{
			RibbonBar.SelectedTab = tab;
		}

		public void ShowStatusBar(SalBoolean bZeigen)
		{
			// The firm name and the user fill ##1 and ##2, joined by "~". The text is set even
			// when the bar is hidden.
			StatusBar.Text = Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate("Mandant ##1     Benutzer ##2"),
				Basis.Var.Statics.gsFirmaName + "~" + Basis.Var.Statics.gsFibuBenutzer);
			StatusBar.Visible = bZeigen;
		}

		protected override void OnLoad(EventArgs e)
		{
			// docking order: ribbon, status bar, toolbar, tab strip; the MDI area fills the rest
			foreach (Control c in new Control[] { RibbonBar, StatusBar, ToolBar, UltraTabbedMdiManager1.Leiste, Controls.OfType<MdiClient>().First() })
				c.BringToFront();
			base.OnLoad(e);
		}

		protected override void OnWindowActions(WindowActionsEventArgs e)
		{
			switch (e.ActionType)
			{
				case 8193:
					// For 8193 the base runs first, then 16393 is sent.
					base.OnWindowActions(e);
					SendMessage(16393, 0, 0);
					return;
				case 8194:
					// For 8194, 16394 is sent before the base handling runs.
					SendMessage(16394, 0, 0);
					break;
				case 16394:
					// 16394 is consumed here and never reaches the base.
					return;
			}
			base.OnWindowActions(e);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// With FibuShortcuts, F8 gives 16697. The message carries this window's handle as a
			// number in wParam, and a mapped key is reported as handled.
			int nMessage = MenuShortcuts?.GetMessage(keyData) ?? 0;
			if (nMessage != 0)
			{
				SendMessage(nMessage, Sal.WindowHandleToNumber(this), 0);
				return true;
			}
			// Only Alt alone counts; with Ctrl or Shift held as well the key goes to the base.
			if ((keyData & Keys.Modifiers) == Keys.Alt)
			{
				// The key code is compared as a character with the tab's KeyTip. For example,
				// Alt+D compares 'D' with a KeyTip of "D".
				RibbonTab rt = RibbonBar.Tabs.FirstOrDefault(t => t.KeyTip == ((char)(keyData & Keys.KeyCode)).ToString());
				if (rt != null)
				{
					ShowRibbonTab(rt);
					return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}
