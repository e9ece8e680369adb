/*
 * Defines the enums for media containers, codecs, reader and recorder status, errors and events,
 * plus the handler signature for audio level statistics.
 */
namespace EVTEVO.Audio {
	public enum MediaContainer {
		NULL,
		WAV,
		Ogg,
		Ogg_Multi,
		MP4,
		MPEGTS,
		WMA
	};

	public enum ReaderError {
		NONE = 0,
		WRITE
	};

	public enum RecorderError {
		NONE = 0,
		WRITE,
		BACKUP_WRITING,
		BUFFEROVERFLOW,
		INPUTAUDIO
	};

	public enum ReaderStatus {
		NONE = 0,
		NOT_READY,
		PREPARED,
		RECORDING,
		STOPPED,
		ERROR
	};

	public enum RecorderStatus {
		NONE = 0,
		NOT_READY,
		PREPARED,
		RECORDING,
		STOPPED,
		ERROR
	};

	public enum ReaderEvent {
		STATUS_CHANGED = 0,
		FILE_START,
		FILE_COMPLETE,
		ERROR
	};

	public enum RecorderEvent {
		STATUS_CHANGED = 0,
		FILE_START,
		FILE_COMPLETE,
		ERROR,
		STATS
	};

	/// <summary>
	/// Handler signature for level statistics; each call receives one AudioLevelsEventArgs.
	/// </summary>
	public delegate void RecorderStatsDelegate(AudioLevelsEventArgs args);

	public enum AudioCodec {
		NULL,
		RAW,
		Vorbis,
		AAC,
		MP3,
		WMA
	};
}
