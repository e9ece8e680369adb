/*
 * Holds the last known state of one recording device: its recording flag, disk space, online and
 * error flags, audio and video format, network address and type. Each public setter stores a new
 * value only when it differs from the stored one, and then raises PropertyChanged through
 * FirePropertyChanged with that property's name. Listeners subscribed to PropertyChanged, such as
 * data bindings, therefore hear about real changes only, and one event per changed property.
 */
using System;
using System.ComponentModel;

namespace EVTEVO.Networking.Services
{
    public class RecorderInformation : INotifyPropertyChanged
    {
        /// <summary>
        /// Only a getter exists for this flag, so outside code can read it but cannot set it
        /// through this class; it starts false.
        /// </summary>
        private bool recordingStatusKnown;
        private byte device = 0;
        private bool isRecording = false;
        private long freeSpace = 0;
        private long totalSpace = 0;
        private bool isOnline = false;
        private bool inError = false;
        private int numAudioChannels = 0;
        private int height = 0;
        private int width = 0;
        private bool hasVideo = false;
        /// <summary>
        /// Starts null, unlike the numeric fields, which start at zero.
        /// </summary>
        private string iPAddress;
        /// <summary>
        /// Guid.Empty stands for a device type that has not been assigned yet.
        /// </summary>
        private Guid deviceType = Guid.Empty;

        public bool RecordingStatusKnown
        {
            get { return recordingStatusKnown; }
        }

        public byte Device
        {
            get { return device; }
            set 
            { 
                // The equality check blocks redundant events: setting Device from 0 to 3 raises
                // one "Device" event, and setting it to 3 again raises none.
                if (device != value)
                {
                    device = value;
                    // Each name passed to FirePropertyChanged must match its property name
                    // exactly, or listeners that filter by name will miss the update; renaming a
                    // property means changing this string too.
                    FirePropertyChanged("Device");
                }
            }
        }

        public bool IsRecording
        {
            get { return isRecording; }
            set
            {
                if (isRecording != value)
                {
                    isRecording = value;
                    FirePropertyChanged("IsRecording");
                }
            }
        }

        public long FreeSpace
        {
            get { return freeSpace; }
            set
            {
                if (freeSpace != value)
                {
                    freeSpace = value;
                    FirePropertyChanged("FreeSpace");
                }
            }
        }

        public long TotalSpace
        {
            get { return totalSpace; }
            set
            {
                if (totalSpace != value)
                {
                    totalSpace = value;
                    FirePropertyChanged("TotalSpace");
                }
            }
        }

        public bool IsOnline
        {
            get { return isOnline; }
            set
            {
                if (isOnline != value)
                {
                    isOnline = value;
                    FirePropertyChanged("IsOnline");
                }
            }
        }

        public bool InError
        {
            get { return inError; }
            set
            {
                if (inError != value)
                {
                    inError = value;
                    FirePropertyChanged("InError");
                }
            }
        }

        public int NumAudioChannels
        {
            get { return numAudioChannels; }
            set 
            {
                if (numAudioChannels != value)
                {
                    numAudioChannels = value;
                    FirePropertyChanged("NumAudioChannels");
                }
            }
        }

        public int Height
        {
            get { return height; }
            set
            {
                if(height != value)
                {
                    height = value;
                    FirePropertyChanged("Height");
                }
            }
        }

        public int Width
        {
            get { return width; }
            set
            {
                if (width != value)
                {
                    width = value;
                    FirePropertyChanged("Width");
                }
            }
        }

        public bool HasVideo
        {
            get { return hasVideo; }
            set
            {
                if (hasVideo != value)
                {
                    hasVideo = value;
                    FirePropertyChanged("HasVideo");
                }
            }
        }

        public string IPAddress
        {
            get {return iPAddress;}
            set
            {
                // String inequality compares contents, so assigning an equal string from another
                // source raises no event; going from null to a string, or from a string to null,
                // does raise one.
                if (iPAddress != value)
                {
                    iPAddress = value;
                    FirePropertyChanged("IPAddress");
                }
            }
        }

        public Guid DeviceType
        {
            get { return deviceType; }
            set
            {
                // Guids compare by value, so reassigning the same type identifier is ignored.
                if (deviceType != value)
                {
                    deviceType = value;
                    FirePropertyChanged("DeviceType");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Used by every setter to announce a change, and only after the field has been updated, so
        /// handlers that read the property see the new value.
        /// </summary>
        private void FirePropertyChanged(string property)
        {
            // When nothing has subscribed, the change is stored silently and no event is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
    }
}
