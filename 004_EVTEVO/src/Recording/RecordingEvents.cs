using System;
using System.Collections.Generic;


namespace EVTEVO.Recording {
    /// <summary>
    /// This class is typically used to pass information about the current status of the recorder
    /// from one class to another through events.
    /// </summary>
    [Serializable()]
    public class RecordEventArgs : EventArgs {
        public RecordEventArgs(RecorderStatus s) {
            status = s;
        }

        RecorderStatus status;
        public RecorderStatus Status {
            get {
                return status;
            }
        }
    }

    /// <summary>
    /// This class is typically used to pass information about an error that has just been
    /// caught by the recorder. This includes the type of error and a string desribing the error.
    /// </summary>
    [Serializable()]
    public class RecorderErrorArgs : EventArgs {
        RecorderError error;
        String message;

        public RecorderErrorArgs(RecorderError error, String message) {
            this.error = error;
            this.message = message;
        }

        public RecorderError Error {
            get {
                return error;
            }
        }

        public String Message {
            get {
                return message;
            }
        }
    }

    /// <summary>
    /// This class is typically used to pass information about a recording warning which has
    /// just been caught by the recorder. This includes the type of warning and a string
    /// describing it.
    /// </summary>
    [Serializable()]
    public class RecorderWarningArgs : EventArgs {
        RecorderWarning warning;
        String message;

        public RecorderWarningArgs(RecorderWarning warning, String message) {
            this.warning = warning;
            this.message = message;
        }

        public RecorderWarning Warning {
            get {
                return warning;
            }
        }

        public String Message {
            get {
                return message;
            }
        }
    }

    /// <summary>
    /// This class is typically used to send data about a newly opened video file from
    /// the recorder.
    /// </summary>
    public class FileEventArgs : EventArgs {
        /// <summary>
        /// The filename of a new opened video file.
        /// </summary>
        public readonly String Filename;
        /// <summary>
        /// The filename of the file which was just closed. It is empty sometimes.
        /// </summary>
        public readonly String PreviousFilename;
        /// <summary>
        /// The amount of time after the video was started to open the file.(in seconds)
        /// </summary>
        public readonly Int32 FileDuration;

        /// <summary>
        /// A dictionary which defines attributes of the file.
        /// </summary>
        public IDictionary<String, String> attributes;
        /// <summary>
        /// Returns the live dictionary, so callers add attributes to this instance directly.
        /// </summary>
        public IDictionary<String, String> Attributes {
            get {
                return attributes;
            }
        }

        /// <summary>
        /// PreviousFilename stays null with this constructor.
        /// </summary>
        public FileEventArgs(String filename, Int32 fileDuration) {
            this.attributes = new Dictionary<string, string>();
            this.Filename = filename;
            this.FileDuration = fileDuration;
        }

        public FileEventArgs(String filename, String previousFilename, Int32 fileDuration) {
            this.attributes = new Dictionary<string, string>();
            this.Filename = filename;
            this.PreviousFilename = previousFilename;
            this.FileDuration = fileDuration;
        }
    }

    public class Device {
        public String DeviceName { get; set; }

        public override string ToString() {
            return DeviceName;
        }
    }

    public class VideoDeviceCapabilities {
        VideoStandardTypes[] videoStandards;
        Int32 maxHeight;
        Int32 maxWidth;
        Int32 minHeight;
        Int32 minWidth;

        /// <summary>
        /// Stores the given array itself, so later changes by the caller are visible through
        /// VideoStandards.
        /// </summary>
        public VideoDeviceCapabilities(Int32 maxHeight, Int32 maxWidth, Int32 minHeight, Int32 minWidth, VideoStandardTypes[] videoStandards) {
            this.maxHeight = maxHeight;
            this.maxWidth = maxWidth;
            this.minHeight = minHeight;
            this.minWidth = minWidth;
            this.videoStandards = videoStandards;
        }

        public VideoStandardTypes[] VideoStandards {
            get {
                return videoStandards;
            }
        }

        public Int32 MaxHeight {
            get {
                return maxHeight;
            }
        }

        public Int32 MaxWidth {
            get {
                return maxWidth;
            }
        }

        public Int32 MinHeight {
            get {
                return minHeight;
            }
        }

        public Int32 MinWidth {
            get {
                return minWidth;
            }
        }
    }
}
