// The ribbon search field (menu button with the current prompt, entry field) and its handler: search code from the named menu (16740),
// Enter sends the code and the text to the main window, the code chosen last is kept in the user's profile.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Windows;

namespace Pelsaria.ProFI.General
{
	/// <summary>
	/// Joins a menu button and an entry field in one ribbon item to a handler that works for a
	/// target window. InitSuchFeld must run before anything else. It links the field to the handler
	/// and builds the popup menu from the first SalPopupMenu subclass in this assembly whose name
	/// matches. It then restores the stored code and prompt, or code 2 with a translated default
	/// prompt. The menu's choice reaches SetzeSuche through the field's window action, and Save
	/// writes code and prompt back to the profile.
	/// </summary>
	public class RibbonSuchFeld : RibbonItem
	{
		public readonly Button pbMenü = new Button { Name = "pbSuchMenue", AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
		public readonly Eingabe dfSuche = new Eingabe { Name = "dfSuche", Width = 160 };

		public RibbonSuchFeld()
		{
			Ansicht = new FlowLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Margin = new Padding(8, 0, 0, 0) };
			Ansicht.Controls.Add(pbMenü);
			Ansicht.Controls.Add(dfSuche);
		}

		public class Eingabe : SalDataField
		{
			internal clsSuchFeldHandler Handler;

			protected override void OnWindowActions(WindowActionsEventArgs e)
			{
				if (e.ActionType == 16740 && Handler != null)
				{
					// The low 16 bits of wParam carry the code, so a wParam of 0x00030005 gives
					// code 5; lParam is the handle of the prompt text.
					Handler.SetzeSuche(Sys.wParam & 0xFFFF, SalString.FromHandle(Sys.lParam, false));
					// Setting Return and returning here keeps the action from reaching the base
					// handling.
					e.Return = true;
					return;
				}
				base.OnWindowActions(e);
			}

			protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
			{
				if (keyData == Keys.Enter && Handler != null)
				{
					Handler.Suche();
					// Returning true consumes Enter, so the form never handles it as a dialog key.
					return true;
				}
				return base.ProcessCmdKey(ref msg, keyData);
			}
		}
	}

	public class clsSuchFeldHandler
	{
		private const string SEKTION = "Finanzbuchhaltung";
		private readonly SalWindowHandle hWndZiel;
		private RibbonSuchFeld rdFeld;
		private SalPopupMenu menu;
		private int nMessage;
		/// <summary>
		/// Defaults to 2, the same code that InitSuchFeld uses when the profile has none.
		/// </summary>
		public SalNumber nSuche = 2;
		public SalString sPrompt = "";

		public clsSuchFeldHandler(Control ziel)
		{
			hWndZiel = ziel;
		}

		public void InitSuchFeld(RibbonItem suchFeld, string namedMenu, int message)
		{
			rdFeld = (RibbonSuchFeld)suchFeld;
			nMessage = message;
			rdFeld.dfSuche.Handler = this;
			// If no type matches, menu stays null and no click handler is attached, so the button
			// opens nothing.
			Type t = GetType().Assembly.GetTypes().FirstOrDefault(x => x.Name == namedMenu && typeof(SalPopupMenu).IsAssignableFrom(x));
			if (t != null)
			{
				menu = (SalPopupMenu)Activator.CreateInstance(t);
				// Removing the handler first keeps a second InitSuchFeld call from attaching it
				// twice.
				rdFeld.pbMenü.Click -= Menü_Click;
				rdFeld.pbMenü.Click += Menü_Click;
			}
			SalString sDatei = Basis.Int.ProfileDatei();
			SalString sCode = Basis.Int.PrivateProfileGetString(SEKTION, "Suchfeld", "", sDatei);
			// An empty stored code means nothing was saved yet, so the default applies.
			if (sCode != "")
				SetzeSuche(sCode.ToNumber(), Basis.Int.PrivateProfileGetString(SEKTION, "SuchfeldPrompt", "", sDatei));
			else
				SetzeSuche(2, Basis.Int.NLSTranslate("Suche Kontonummer"));
		}

		private void Menü_Click(object sender, EventArgs e)
		{
			menu.Zeige(rdFeld.dfSuche, new Point(0, rdFeld.dfSuche.Height));
		}

		internal void SetzeSuche(SalNumber nCode, SalString sText)
		{
			nSuche = nCode;
			sPrompt = sText;
			rdFeld.pbMenü.Text = sText + " ▾";
		}

		public void Suche()
		{
			// Nothing is sent before InitSuchFeld has run or while the field is empty.
			if (rdFeld != null && rdFeld.dfSuche.Text != "")
				hWndZiel.SendMessage(nMessage, nSuche, ((SalString)rdFeld.dfSuche.Text).ToHandle());
		}

		public void Save()
		{
			// Before InitSuchFeld there is no chosen state, so nothing is written.
			if (rdFeld == null)
				return;
			Basis.Int.PrivateProfileSetString(SEKTION, "Suchfeld", nSuche.ToString(), Basis.Int.ProfileDatei());
			Basis.Int.PrivateProfileSetString(SEKTION, "SuchfeldPrompt", sPrompt, Basis.Int.ProfileDatei());
		}
	}
}
