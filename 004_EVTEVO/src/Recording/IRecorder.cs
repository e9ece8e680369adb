namespace EVTEVO.Recording
{
	/// <summary>
	/// Definition of recorder events
	/// </summary>
	public delegate void RecordEventHandler(object sender, RecordEventArgs args);
	public delegate void RecorderErrorHandler(object sender, RecorderErrorArgs args);
	public delegate void RecorderWarningHandler(object sender, RecorderWarningArgs args);

	/// <summary>
	/// Start and Stop return a success flag; status changes, errors and warnings arrive as events.
	/// </summary>
	public interface IRecorder
	{
		event RecordEventHandler RecordStatusChanged;
		event RecorderErrorHandler ErrorOccurred;
		event RecorderWarningHandler WarningOccurred;

		bool Start();
		bool Stop();

		RecorderStatus RecordStatus { get; }
		long RecordTime { get; }
		int VideoHeight { get; }
		int VideoWidth { get; }
	}

	/// <summary>
	/// Video standards supported by the capture device
	/// </summary>
	public enum VideoStandardTypes
	{
		/// <summary>
		/// Values match the single bits of the analog standard flags, so a cast between the two
		/// enums keeps the meaning.
		/// </summary>
		NTSC = (int)DShowAnalogVideoStandard.NTSC_M,
		NTSC_J = (int)DShowAnalogVideoStandard.NTSC_M_J,
		PAL_B = (int)DShowAnalogVideoStandard.PAL_B,
		PAL_D = (int)DShowAnalogVideoStandard.PAL_D,
		PAL_G = (int)DShowAnalogVideoStandard.PAL_G,
		PAL_H = (int)DShowAnalogVideoStandard.PAL_H,
		PAL_I = (int)DShowAnalogVideoStandard.PAL_I,
		PAL_M = (int)DShowAnalogVideoStandard.PAL_M,
		PAL_N = (int)DShowAnalogVideoStandard.PAL_N
	}
	/// <summary>
	/// Error Messages that can be sent by the recorder
	/// </summary>
	public enum RecorderError
	{
		None,
		DroppingSamples,
		Configuration,
		Encoding,
		DiskFull,
		/// <summary>
		/// Set to 99 so it stays apart from the numbered errors above.
		/// </summary>
		Unknown = 99
	}
	/// <summary>
	/// Warnings that can be sent by the recorder
	/// </summary>
	public enum RecorderWarning
	{
		/// <summary>
		/// Starts at 1, so a default of zero matches no named warning.
		/// </summary>
		DiskSpace = 1
	}
	/// <summary>
	/// Status of the recorder
	/// </summary>
	public enum RecorderStatus
	{
		/// <summary>
		/// Recorder is idle
		/// </summary>
		idle,
		/// <summary>
		/// Recorder is waiting to start recording
		/// </summary>
		recordPending,
		/// <summary>
		/// Recorder is recording
		/// </summary>
		recording,
		/// <summary>
		/// Recorder is waiting to stop recording
		/// </summary>
		stopPending,
		/// <summary>
		/// Recorder is stopped
		/// </summary>
		stopped
	};
	public enum RecorderTimeFormats
	{
		/// <summary>
		/// Minus one means use the operating system time format instead of a fixed one.
		/// </summary>
		USE_OS_TimeFormat = -1,
		Standard = 0,
		Military = 1
	}

	public enum RecorderDateFormats
	{
		/// <summary>
		/// Minus one means use the operating system date format; the named formats then count up
		/// from 0.
		/// </summary>
		USE_OS_DateFormat = -1,
		MMDDYY,
		MMDDYYYY,
		MonthDDYYYY,
		DayOfWeekMonthDDYYYY,
		YYYYMMDD,
		DDMMYY,
		DDMMYYYY,
		DayMMYYYY,
		DayOfWeekDayMMYYYY,
		YYYYDDMM
	}
}
