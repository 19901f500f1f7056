// fcFi_Hinweis: a small progress window (heading, text, bottom line, abort button); shown only where a user sits at a display.
using System;
using System.Drawing;
using System.Windows.Forms;
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Windows;

namespace Pelsaria.ProFI.General
{
	/// <summary>
	/// Shows progress in a window that is created only when first needed. Init closes any open
	/// window and stores the heading, top line and abort question. The first call to Oben, Text or
	/// Unten opens the window, but only when a heading is set, automatic module mode is off, the
	/// process is interactive and, on Unix, DISPLAY is set. Without a window these calls return
	/// false and change nothing. The abort button sets the global flag that the batch loops poll.
	/// </summary>
	public class fcFi_Hinweis
	{
		// 0: the window handles its own messages while the caller works (abort button, painting)
		public SalNumber bEigen = 1;
		private SalString sTitel = "";
		private SalString sOben = "";
		private SalString sFrage = "";
		private Fenster frm;

		public bool Init(SalString psTitel, SalString psOben, SalString psFrage)
		{
			Ende();
			sTitel = psTitel;
			sOben = psOben;
			sFrage = psFrage;
			return true;
		}

		public bool Oben(SalString s)
		{
			return Zeige(0, s);
		}

		public bool Text(SalString s)
		{
			return Zeige(1, s);
		}

		public bool Unten(SalString s)
		{
			return Zeige(2, s);
		}

		public bool Ende()
		{
			if(frm != null)
				frm.Close();
			frm = null;
			return true;
		}

		private bool Zeige(int n, SalString s)
		{
			if(frm == null && sTitel != "" && !Basis.Var.Statics.gbModulAutomatik && Environment.UserInteractive
				&& (Environment.OSVersion.Platform != PlatformID.Unix || !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY"))))
				frm = new Fenster(this);
			if(frm == null)
				return false;
			// Index 0 is the top line, 1 the text and 2 the bottom line.
			frm.laZeile[n].Text = s;
			if(bEigen == 0)
				Application.DoEvents();
			return true;
		}

		private class Fenster : SalFormWindow
		{
			public Label[] laZeile = new Label[3];

			public Fenster(fcFi_Hinweis Hinweis)
			{
				Button pbAbbruch = new Button { Text = Basis.Int.NLSTranslate("Abbrechen"), Location = new Point(140, 96), Size = new Size(96, 26) };
				Text = Hinweis.sTitel;
				FormBorderStyle = FormBorderStyle.FixedDialog;
				ControlBox = false;
				StartPosition = FormStartPosition.CenterScreen;
				ClientSize = new Size(376, 132);
				for(int i = 0; i < 3; i++)
					Controls.Add(laZeile[i] = new Label { Location = new Point(12, 12 + i * 26), Size = new Size(352, 22) });
				// The top line is preset here; the Zeige call that opened the window then
				// overwrites its own line.
				laZeile[0].Text = Hinweis.sOben;
				pbAbbruch.Click += (object sender, EventArgs e) =>
				{
					// 4 + 32 asks yes/no with a question icon, and 6 is the Yes answer, as in the
					// Windows message box codes.
					if(Sal.MessageBox(Hinweis.sFrage, Hinweis.sTitel, 4 + 32) == 6)
						Var.Statics.gbFi_HinweisAbbruch = 1;
				};
				Controls.Add(pbAbbruch);
				// Show is non-modal, so the caller goes on working while the window stays up.
				Show();
			}
		}
	}
}
