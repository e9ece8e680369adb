using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Mixer
{
    // Summary:
    //     Message sent from server to mixer requesting a report of mixer's current
    //     features
    public class MixerInfoRequestMessage : MessageTypeBase
    {
        // Summary:
        //     Constructor used to create a mixer info request message
        /// <param name="messageClass">
        /// Class of message
        /// </param>
        public MixerInfoRequestMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Mixer.Service.Number, MessageTypes.MixerInfoRequest)
        {
        }

        // Summary:
        //     Constructor used to create a message from data bytes
        /// <param name="data">
        /// Data used to create the message
        /// </param>
        public MixerInfoRequestMessage(IList<Byte> data) : base(data) { }

        // Summary:
        //     Builds the data for this message
        protected override void BuildData()
        {
        }

        // Summary:
        //     Parses the data buffer into a usable format
        protected override void ParseData()
        {
        }
    }

    /// <summary>
    /// Message sent from mixer to server with its current features
    /// </summary>
    public class MixerInfoMessage : MessageTypeBase
    {
        /// <summary>
        /// Starts as an empty string rather than null so BuildData always has a string to write.
        /// </summary>
        private string mixerType = "";
        // Summary:
        //     Gets or sets the type of mixer.  Used to look up any other information
        //     from the communicator.
        public string MixerType
        {
            get { return mixerType; }
            set
            {
                // Setters change the dirty flag only when the value really differs, so assigning
                // the same value again does not mark the message for rebuilding.
                if (mixerType != value)
                {
                    mixerType = value;
                    dirty = true;
                }
            }
        }

        private bool canSetTime;
        // Summary:
        //     Gets or sets whether mixer can set time
        public bool CanSetTime
        {
            get { return canSetTime; }
            set
            {
                if (canSetTime != value)
                {
                    canSetTime = value;
                    dirty = true;
                }
            }
        }

        private byte numberOfSystemModes;
        // Summary:
        //     Gets or sets the number of modes supported.
        public byte NumberOfSystemModes
        {
            get { return numberOfSystemModes; }
            set
            {
                if (numberOfSystemModes != value)
                {
                    numberOfSystemModes = value;
                    dirty = true;
                }
            }
        }

        private byte numberOfAuxilaryModes;
        // Summary:
        //     Gets or sets the number of auxiliary modes supported.
        public byte NumberOfAuxilaryModes
        {
            get { return numberOfAuxilaryModes; }
            set
            {
                if (numberOfAuxilaryModes != value)
                {
                    numberOfAuxilaryModes = value;
                    dirty = true;
                }
            }
        }

        private byte numberOfSwitches;
        // Summary:
        //     Gets or sets the number of switches supported.
        public byte NumberOfSwitches
        {
            get { return numberOfSwitches; }
            set
            {
                if (numberOfSwitches != value)
                {
                    numberOfSwitches = value;
                    dirty = true;
                }
            }
        }

        private byte numberOfInputChannels;
        // Summary:
        //     Gets or sets the number of audio input channels supported.
        public byte NumberOfInputChannels
        {
            get { return numberOfInputChannels; }
            set
            {
                if (numberOfInputChannels != value)
                {
                    numberOfInputChannels = value;
                    dirty = true;
                }
            }
        }

        private byte numberOfOutputChannels;
        // Summary:
        //     Gets or sets the number of audio output channels supported.
        public byte NumberOfOutputChannels
        {
            get { return numberOfOutputChannels; }
            set
            {
                if (numberOfOutputChannels != value)
                {
                    numberOfOutputChannels = value;
                    dirty = true;
                }
            }
        }

        private byte numberOfCameraLocks;
        // Summary:
        //     Gets or sets the number of camera interlocks supported.
        public byte NumberOfCameraLocks
        {
            get { return numberOfCameraLocks; }
            set
            {
                if (numberOfCameraLocks != value)
                {
                    numberOfCameraLocks = value;
                    dirty = true;
                }
            }
        }

        private bool supportsModeNameChanging;
        // Summary:
        //     Gets or sets whether the mixer supports the changing of its modes' names.
        public bool SupportsModeNameChanging
        {
            get { return supportsModeNameChanging; }
            set
            {
                if (supportsModeNameChanging != value)
                {
                    supportsModeNameChanging = value;
                    dirty = true;
                }
            }
        }

        private bool supportsCameraNameChanging;
        // Summary:
        //     Gets or sets whether the mixer supports the changing of its cameras' names.
        public bool SupportsCameraNameChanging
        {
            get { return supportsCameraNameChanging; }
            set
            {
                if (supportsCameraNameChanging != value)
                {
                    supportsCameraNameChanging = value;
                    dirty = true;
                }
            }
        }

        private bool supportsInputNameChanging;
        // Summary:
        //     Gets or sets whether the mixer supports the changing of its channels'
        //     names.
        public bool SupportsInputNameChanging
        {
            get { return supportsInputNameChanging; }
            set
            {
                if (supportsInputNameChanging != value)
                {
                    supportsInputNameChanging = value;
                    dirty = true;
                }
            }
        }

        private bool supportsInputMutes;
        // Summary:
        //     Gets or sets whether the mixer supports the muting of audio input channels.
        public bool SupportsInputMutes
        {
            get { return supportsInputMutes; }
            set
            {
                if (supportsInputMutes != value)
                {
                    supportsInputMutes = value;
                    dirty = true;
                }
            }
        }

        private bool supportsInputFailures;
        // Summary:
        //     Gets or sets whether the mixer supports the reporting audio input failures.
        public bool SupportsInputFailures
        {
            get { return supportsInputFailures; }
            set
            {
                if (supportsInputFailures != value)
                {
                    supportsInputFailures = value;
                    dirty = true;
                }
            }
        }

        private bool supportsCameraFailures;
        // Summary:
        //     Gets or sets whether the mixer supports the reporting camera failures.
        public bool SupportsCameraFailures
        {
            get { return supportsCameraFailures; }
            set
            {
                if (supportsCameraFailures != value)
                {
                    supportsCameraFailures = value;
                    dirty = true;
                }
            }
        }

        private bool supportsInputChannelsLevels;
        // Summary:
        //     Gets or sets whether the mixer supports audio input channel level monitoring.
        public bool SupportsInputChannelsLevels
        {
            get { return supportsInputChannelsLevels; }
            set
            {
                if (supportsInputChannelsLevels != value)
                {
                    supportsInputChannelsLevels = value;
                    dirty = true;
                }
            }
        }

        private bool supportsInputTallies;
        // Summary:
        //     Gets or sets whether the mixer supports audio input tally monitoring.
        public bool SupportsInputTallies
        {
            get { return supportsInputTallies; }
            set
            {
                if (supportsInputTallies != value)
                {
                    supportsInputTallies = value;
                    dirty = true;
                }
            }
        }

        private bool supportsOutputChannelLevels;
        // Summary:
        //     Gets or sets whether the mixer supports audio output channel level monitoring.
        public bool SupportsOutputChannelLevels
        {
            get { return supportsOutputChannelLevels; }
            set
            {
                if (supportsOutputChannelLevels != value)
                {
                    supportsOutputChannelLevels = value;
                    dirty = true;
                }
            }
        }

        private byte numberOfOnScreenDisplays;
        // Summary:
        //     Gets or sets the number of on-screen displays the mixer supports.
        public byte NumberOfOnScreenDisplays
        {
            get { return numberOfOnScreenDisplays; }
            set
            {
                if (numberOfOnScreenDisplays != value)
                {
                    numberOfOnScreenDisplays = value;
                    dirty = true;
                }
            }
        }

        private byte numberOfSystemTitlesPerOSD;
        // Summary:
        //     Gets or sets the number of system titles per on-screen display the mixer supports.
        public byte NumberOfSystemTitlesPerOSD
        {
            get { return numberOfSystemTitlesPerOSD; }
            set
            {
                if (numberOfSystemTitlesPerOSD != value)
                {
                    numberOfSystemTitlesPerOSD = value;
                    dirty = true;
                }
            }
        }

        private byte lengthOfSystemTitle;
        // Summary:
        //     Gets or sets the number of characters the mixer supports for system titles.
        public byte LengthOfSystemTitle
        {
            get { return lengthOfSystemTitle; }
            set
            {
                if (lengthOfSystemTitle != value)
                {
                    lengthOfSystemTitle = value;
                    dirty = true;
                }
            }
        }

        private byte lengthOfInputTitle;
        // Summary:
        //     Gets or sets the number of characters the mixer supports for input titles.
        public byte LengthOfInputTitle
        {
            get { return lengthOfInputTitle; }
            set
            {
                if (lengthOfInputTitle != value)
                {
                    lengthOfInputTitle = value;
                    dirty = true;
                }
            }
        }

        private byte lengthOfModeNames;
        // Summary:
        //     Gets or sets the number of characters the mixer supports for system modes'
        //     names.
        public byte LengthOfModeNames
        {
            get { return lengthOfModeNames; }
            set
            {
                if (lengthOfModeNames != value)
                {
                    lengthOfModeNames = value;
                    dirty = true;
                }
            }
        }

        private byte lengthOfCameraNames;
        // Summary:
        //     Gets or sets the number of characters the mixer supports for cameras'
        //     names.
        public byte LengthOfCameraNames
        {
            get { return lengthOfCameraNames; }
            set
            {
                if (lengthOfCameraNames != value)
                {
                    lengthOfCameraNames = value;
                    dirty = true;
                }
            }
        }

        private byte lengthOfSwitchNames;
        // Summary:
        //     Gets or sets the number of characters the mixer supports for switches'
        //     names.
        public byte LengthOfSwitchNames
        {
            get { return lengthOfSwitchNames; }
            set
            {
                if (lengthOfSwitchNames != value)
                {
                    lengthOfSwitchNames = value;
                    dirty = true;
                }
            }
        }

        // Summary:
        //     Constructor used to create a mixer info message
        /// <param name="messageClass">
        /// Class of message
        /// </param>
        public MixerInfoMessage(Classes messageClass)
            :
            base(messageClass, EVTEVO.Protocol.Mixer.Service.Number, MessageTypes.MixerInfo)
        {
        }

        // Summary:
        //     Constructor used to create a message from data bytes
        /// <param name="data">
        /// Data used to create the message
        /// </param>
        public MixerInfoMessage(IList<Byte> data) : base(data) { }

        // Summary:
        //     Builds the data for this message
        protected override void BuildData()
        {
            // The write order here is the wire layout: one string, then the bytes and flags in
            // this fixed order. ParseData reads them in the same order, so any field added,
            // removed or moved must change both methods together.
            var mixerData = new List<Byte>();
            var mixerStream = new ProtocolStream(mixerData);
            mixerStream.Write(mixerType);
            mixerStream.Write(canSetTime);
            mixerStream.Write(numberOfSystemModes);
            mixerStream.Write(numberOfAuxilaryModes);
            mixerStream.Write(numberOfSwitches);
            mixerStream.Write(numberOfInputChannels);
            mixerStream.Write(numberOfOutputChannels);
            mixerStream.Write(numberOfCameraLocks);
            mixerStream.Write(supportsModeNameChanging);
            mixerStream.Write(supportsCameraNameChanging);
            mixerStream.Write(supportsInputNameChanging);
            mixerStream.Write(supportsInputMutes);
            mixerStream.Write(supportsInputFailures);
            mixerStream.Write(supportsCameraFailures);
            mixerStream.Write(supportsInputChannelsLevels);
            mixerStream.Write(supportsInputTallies);
            mixerStream.Write(supportsOutputChannelLevels);
            mixerStream.Write(numberOfOnScreenDisplays);
            mixerStream.Write(numberOfSystemTitlesPerOSD);
            mixerStream.Write(lengthOfSystemTitle);
            mixerStream.Write(lengthOfInputTitle);
            mixerStream.Write(lengthOfModeNames);
            mixerStream.Write(lengthOfCameraNames);
            mixerStream.Write(lengthOfSwitchNames);
            this.SetData(mixerData);
        }

        // Summary:
        //     Parses the data buffer into a usable format
        protected override void ParseData()
        {
            // Each Read takes the next value in the order BuildData wrote them; reading one field
            // out of order shifts every field after it.
            var mixerStream = new ProtocolStream(this.data);
            // Parsing writes straight into the fields and not through the setters, so it does not
            // touch the dirty flag.
            mixerStream.Read(out mixerType);
            mixerStream.Read(out canSetTime);
            mixerStream.Read(out numberOfSystemModes);
            mixerStream.Read(out numberOfAuxilaryModes);
            mixerStream.Read(out numberOfSwitches);
            mixerStream.Read(out numberOfInputChannels);
            mixerStream.Read(out numberOfOutputChannels);
            mixerStream.Read(out numberOfCameraLocks);
            mixerStream.Read(out supportsModeNameChanging);
            mixerStream.Read(out supportsCameraNameChanging);
            mixerStream.Read(out supportsInputNameChanging);
            mixerStream.Read(out supportsInputMutes);
            mixerStream.Read(out supportsInputFailures);
            mixerStream.Read(out supportsCameraFailures);
            mixerStream.Read(out supportsInputChannelsLevels);
            mixerStream.Read(out supportsInputTallies);
            mixerStream.Read(out supportsOutputChannelLevels);
            mixerStream.Read(out numberOfOnScreenDisplays);
            mixerStream.Read(out numberOfSystemTitlesPerOSD);
            mixerStream.Read(out lengthOfSystemTitle);
            mixerStream.Read(out lengthOfInputTitle);
            mixerStream.Read(out lengthOfModeNames);
            mixerStream.Read(out lengthOfCameraNames);
            mixerStream.Read(out lengthOfSwitchNames);
        }
    }
}
