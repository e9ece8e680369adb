/*
 * Extends IRecorder with file output: start and completion events, naming, starting timecode, bit
 * rates and Close.
 */
using System;

namespace EVTEVO.Recording
{
	public interface IDigitalRecorder : IRecorder
	{
		event EventHandler<FileEventArgs> FileStarted;
		event EventHandler<FileEventArgs> FileCompleted;
		string FileName {get; set;}
		string FileExtension {get;}
		DateTime StartingTimecode {get; set;}
		int AudioBitRate { get;}
		int VideoBitRate { get; }

		void Close();

	}
}
