/*
 * Declares the shared playback enums: result codes where zero is success and failures are
 * negative, player states, and channel mixing modes.
 */
using System.Collections.Concurrent;

namespace EVTEVO.Audio {
	public enum PlayerResult
    {
        Ok = 0,
        OutputDeviceNotFound = -1,
		OutputDeviceOpenError = -2,
        InvalidState = -3

    }

    public enum PlayerStatus
    {
        NoFiles = 0,
        Playing,
        Paused,
        EndOfFile
    }

    public enum Mix
    {
        Mono,
        Stereo,
        MixLeft,
        MixRight
    }

}
