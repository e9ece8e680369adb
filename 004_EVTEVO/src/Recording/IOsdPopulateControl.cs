/*
 * Declares operations to display and to clear overlays.
 */
namespace EVTEVO.Recording
{
	public interface IOsdPopulateControl
	{
		void DisplayOverlays();
		void ClearOverlays();
	}
}
