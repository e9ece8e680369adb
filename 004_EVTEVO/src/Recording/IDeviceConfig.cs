/*
 * Lists, selects and reads back the current audio and video Device.
 */
namespace EVTEVO.Recording
{
	public interface IDeviceConfig
	{
		Device[] GetAudioDevices();
		void SetAudioDevice(Device device);
		Device GetAudioDevice();

		Device[] GetVideoDevices();
		void SetVideoDevice(Device device);
		Device GetVideoDevice();
	}
}
