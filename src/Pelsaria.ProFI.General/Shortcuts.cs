// Keys of the main window's menu: each maps to the message clsMDIRibbonBar sends to the form.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Pelsaria.ProFI.General.Shortcuts
{
	public class ShortcutsBase
	{
		protected readonly Dictionary<Keys, int> Tasten = new Dictionary<Keys, int>();

		public int GetMessage(Keys keyData)
		{
			return Tasten.TryGetValue(keyData, out int nMessage) ? nMessage : 0;
		}
	}

	public class FibuShortcuts : ShortcutsBase
	{
		public FibuShortcuts()
		{
			Tasten[Keys.F8] = 16697;
			Tasten[Keys.F9] = 16698;
			Tasten[Keys.F10] = 16699;
			Tasten[Keys.F12] = 16701;
		}
	}
}
