/*
 * Sets the capture device's video standard and reports its VideoDeviceCapabilities.
 */
namespace EVTEVO.Recording
{
	public interface IVideoCaptureDeviceConfig
	{
		void SetVideoStandard(VideoStandardTypes videoStandard);
		VideoDeviceCapabilities GetVideoDeviceCapabilities();
	}
}
