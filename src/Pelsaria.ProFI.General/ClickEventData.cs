// Tag of a ribbon item: the message its click sends to the main window (0: split-button head, opens its drop-down), with wParam = action, lParam = application number.
namespace Pelsaria.ProFI.General
{
	public class ClickEventData
	{
		public readonly int Message;
		public readonly int Aktion;
		public readonly int ApplNr;

		public ClickEventData(int nMessage, int nAktion, int nApplNr)
		{
			Message = nMessage;
			Aktion = nAktion;
			ApplNr = nApplNr;
		}
	}
}
