/*
 * Declares loading a profile from a file name, with a bool result.
 */
namespace EVTEVO.Recording
{
	public interface IWindowsMediaSettings
	{
		bool LoadProfile(string filname);
	}
}
