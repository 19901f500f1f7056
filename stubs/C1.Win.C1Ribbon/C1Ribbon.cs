// Stand-in for ComponentOne C1Ribbon: ribbon, tabs, groups, buttons, split buttons, application menu and status bar, drawn with Windows Forms controls.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1Ribbon
{
	public abstract class RibbonItem
	{
		string sText = "", sName;
		bool bEnabled = true, bVisible = true;
		public string Name { get => sName; set { sName = value; if (Ansicht != null) Ansicht.Name = value; } }
		public object Tag { get; set; }
		public RibbonItem Parent { get; internal set; }
		// the Windows Forms control that shows the item
		public Control Ansicht { get; protected set; }
		public event EventHandler Click;
		public string Text { get => sText; set { sText = value ?? ""; if (Ansicht != null) Ansicht.Text = sText; } }
		public bool Enabled { get => bEnabled; set { bEnabled = value; if (Ansicht != null) Ansicht.Enabled = value; } }
		public bool Visible { get => bVisible; set { bVisible = value; if (Ansicht != null) Ansicht.Visible = value; } }
		// as C1's RibbonButton.PerformClick: raises Click where the item is enabled, also while its tab or drop-down is not shown
		public void PerformClick() { if (bEnabled && bVisible) OnClick(); }
		protected virtual void OnClick()
		{
			(Parent as RibbonSplitButton)?.SchliesseListe();
			Click?.Invoke(this, EventArgs.Empty);
		}
	}

	public class RibbonCollection<T> : Collection<T> where T : RibbonItem
	{
		readonly Action<T> aZeige;
		readonly RibbonItem riBesitzer;
		internal RibbonCollection(Action<T> zeige, RibbonItem besitzer) { aZeige = zeige; riBesitzer = besitzer; }
		protected override void InsertItem(int index, T item)
		{
			base.InsertItem(index, item);
			item.Parent = riBesitzer;
			aZeige(item);
		}
	}
	public class RibbonTabCollection : RibbonCollection<RibbonTab> { internal RibbonTabCollection(Action<RibbonTab> zeige) : base(zeige, null) { } }
	public class RibbonGroupCollection : RibbonCollection<RibbonGroup> { internal RibbonGroupCollection(Action<RibbonGroup> zeige, RibbonItem besitzer) : base(zeige, besitzer) { } }
	public class RibbonItemCollection : RibbonCollection<RibbonItem> { internal RibbonItemCollection(Action<RibbonItem> zeige, RibbonItem besitzer) : base(zeige, besitzer) { } }

	public class RibbonTab : RibbonItem
	{
		public RibbonGroupCollection Groups { get; }
		/// <summary>
		/// Only stored in this stub; C1's ribbon shows key tips on the tab when the Alt key is
		/// pressed.
		/// </summary>
		public string KeyTip { get; set; }
		public RibbonTab()
		{
			var pnlGruppen = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = true };
			Ansicht = new TabPage();
			Ansicht.Controls.Add(pnlGruppen);
			Groups = new RibbonGroupCollection(g => pnlGruppen.Controls.Add(g.Ansicht), this);
		}
	}

	public class RibbonGroup : RibbonItem
	{
		public RibbonItemCollection Items { get; }
		public RibbonGroup()
		{
			// items stand in columns of three, a separator between columns
			var pnlZeile = new FlowLayoutPanel { Location = new Point(3, 14), AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Margin = new Padding(0) };
			FlowLayoutPanel pnlSpalte = null;
			Ansicht = new GroupBox();
			Ansicht.Controls.Add(pnlZeile);
			pnlZeile.SizeChanged += (s, e) => Ansicht.Size = new Size(pnlZeile.Width + 6, pnlZeile.Height + 18);
			Items = new RibbonItemCollection(i =>
			{
				if (i is RibbonSeparator || pnlSpalte == null || pnlSpalte.Controls.Count == 3)
					pnlZeile.Controls.Add(pnlSpalte = new FlowLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, FlowDirection = FlowDirection.TopDown, WrapContents = false, Margin = new Padding(0) });
				pnlSpalte.Controls.Add(i.Ansicht);
				if (i is RibbonSeparator) { i.Ansicht.Size = new Size(2, 66); pnlSpalte = null; }
			}, this);
		}
	}

	public class RibbonButton : RibbonItem
	{
		Image imgKlein;
		public Button Knopf { get; }
		/// <summary>
		/// Only stored in this stub: the button shows SmallImage alone, whereas C1's ribbon button
		/// can display its large image.
		/// </summary>
		public Image LargeImage { get; set; }
		public Image SmallImage { get => imgKlein; set { imgKlein = value; Knopf.Image = value; } }
		public RibbonButton()
		{
			Knopf = new Button { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, FlatStyle = FlatStyle.Flat, TextImageRelation = TextImageRelation.ImageBeforeText, Margin = new Padding(0), Padding = new Padding(0) };
			Knopf.FlatAppearance.BorderSize = 0;
			Knopf.Click += (s, e) => OnClick();
			Ansicht = Knopf;
		}
	}

	// the head shows its Items as a drop-down when clicked (and raises Click)
	public class RibbonSplitButton : RibbonButton
	{
		readonly ToolStripDropDown ddListe = new ToolStripDropDown();
		readonly FlowLayoutPanel pnlListe = new FlowLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, FlowDirection = FlowDirection.TopDown, WrapContents = false };
		readonly ToolStripControlHost hoListe;
		public RibbonItemCollection Items { get; }
		public RibbonSplitButton()
		{
			ddListe.Items.Add(hoListe = new ToolStripControlHost(pnlListe));
			Items = new RibbonItemCollection(i => pnlListe.Controls.Add(i.Ansicht), this);
			Knopf.Paint += (s, e) => e.Graphics.DrawString("▾", Knopf.Font, SystemBrushes.ControlText, Knopf.Width - 12, 4);
			Knopf.Padding = new Padding(0, 0, 12, 0);
		}
		public void ZeigeListe()
		{
			hoListe.Size = pnlListe.GetPreferredSize(Size.Empty);
			ddListe.Show(Knopf, 0, Knopf.Height);
		}
		internal void SchliesseListe() => ddListe.Close();
		protected override void OnClick()
		{
			base.OnClick();
			if (Knopf.Visible) ZeigeListe();
		}
	}

	public class RibbonSeparator : RibbonItem
	{
		public RibbonSeparator() { Ansicht = new Label { AutoSize = false, Size = new Size(60, 2), BorderStyle = BorderStyle.Fixed3D }; }
	}

	public class RibbonApplicationMenu : RibbonSplitButton
	{
		public RibbonApplicationMenu() { Knopf.FlatStyle = FlatStyle.Standard; }
	}

	public class C1Ribbon : Panel, ISupportInitialize
	{
		readonly TabControl tcReiter = new TabControl { Dock = DockStyle.Fill };
		public RibbonTabCollection Tabs { get; }
		public RibbonApplicationMenu ApplicationMenu { get; } = new RibbonApplicationMenu();
		// quick access toolbar beside the application menu
		public RibbonItemCollection QatItems { get; }
		public C1Ribbon()
		{
			var pnlLeiste = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false };
			Dock = DockStyle.Top;
			Controls.Add(tcReiter);
			Controls.Add(pnlLeiste);
			Tabs = new RibbonTabCollection(t => tcReiter.TabPages.Add((TabPage)t.Ansicht));
			QatItems = new RibbonItemCollection(i => pnlLeiste.Controls.Add(i.Ansicht), null);
			QatItems.Add(ApplicationMenu);
		}
		public RibbonTab SelectedTab
		{
			get => Tabs.FirstOrDefault(t => t.Ansicht == tcReiter.SelectedTab);
			set => tcReiter.SelectedTab = (TabPage)value.Ansicht;
		}
		// the stand-in keeps the height its tabs and groups need, whatever size the designer gives
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) => base.SetBoundsCore(x, y, width, 152, specified);
		public void BeginInit() => SuspendLayout();
		public void EndInit() => ResumeLayout();
	}

	/// <summary>
	/// A plain Label with one Text in this stub; C1's status bar holds its content in left and
	/// right pane item collections.
	/// </summary>
	public class C1StatusBar : Label, ISupportInitialize
	{
		public C1StatusBar()
		{
			AutoSize = false;
			Dock = DockStyle.Bottom;
			Height = 22;
			TextAlign = ContentAlignment.MiddleLeft;
			BorderStyle = BorderStyle.Fixed3D;
		}
		public void BeginInit() { }
		public void EndInit() { }
	}
}
