/*
 * Defines the mixer protocol messages, each a MessageTypeBase subclass built either from a message
 * class or from received bytes. The class constructor passes 11, shared by every message here, and
 * the type number from the list below to the base. BuildData writes the fields into a
 * ProtocolStream over a fresh byte list and hands that list to SetData, and ParseData reads the
 * same fields back from data in the same order. Lists go on the wire as an Int16 count followed by
 * each item. Every property setter and every ListChanged handler sets the inherited dirty flag
 * when content changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using EVTEVO.IO;

namespace EVTEVO.Protocol.Mixer
{
    //MixerStatusRequest : 1
    //MixerStatus : 2
    //MixerDisconnected : 3
    //SystemMode : 4
    //CameraLock : 5
    //Switch : 6
    //SystemTitlesRequest : 7
    //SystemTitles : 8
    //InputTitlesRequest : 9
    //InputTitles : 10
    //DateTimeRequest : 11
    //DateTime : 12
    //SystemModesRequest : 13
    //SystemModes : 14
    //CamerasRequest : 15
    //Cameras : 16
    //InputMutesRequest : 17
    //InputMutes : 18
    //InputFailuresRequest : 19
    //InputFailures : 20
    //CameraFailuresRequest : 21
    
    #region MixerStatusRequestMessage
    public class MixerStatusRequestMessage : MessageTypeBase
    {
        /// <summary>
        /// The last base argument, 1, is the MixerStatusRequest number in the list above; this
        /// message has no fields, so BuildData and ParseData have nothing to do.
        /// </summary>
        public MixerStatusRequestMessage(Classes messageClass) : base(messageClass, 11, 1)
        {
        }

        /// <summary>
        /// Used for received bytes; because ParseData reads nothing, any payload bytes are left
        /// unread.
        /// </summary>
        public MixerStatusRequestMessage(IList<byte> data) : base(data)
        {
        }

        /// <summary>
        /// Nothing to write: only the values passed to the base constructor distinguish this
        /// request.
        /// </summary>
        protected override void BuildData()
        {
        }

        protected override void ParseData()
        {
        }
    }
    #endregion

    #region MixerStatusMessage
    /// <summary>
    /// Carries the current mode number and camera lock as single bytes, followed by two counted
    /// lists, the auxiliary mode statuses first and then the switch statuses.
    /// </summary>
    public class MixerStatusMessage : MessageTypeBase
    {
        /// <summary>
        /// Single-byte fields, so the mode and lock numbers range from 0 to 255.
        /// </summary>
        private byte currentSystemModeNumber;
        private byte currentCameraLock;
        /// <summary>
        /// BindingList is used so that edits through the IList properties raise ListChanged. Adds,
        /// removals and clears always raise it, while edits inside an item raise it only if the
        /// item type implements INotifyPropertyChanged.
        /// </summary>
        private BindingList<AuxiliaryModeStatus> auxiliaryModes;
        private BindingList<SwitchStatus> switches;

        public byte CurrentSystemModeNumber
        {
            get { return currentSystemModeNumber; }
            set 
            {
                // Assigning the value already held leaves dirty untouched, so only a real change
                // marks the message.
                if(currentSystemModeNumber!=value)
                {
                    currentSystemModeNumber = value;
                    dirty = true;
                }
            }
        }

        public byte CurrentCameraLock
        {
            get { return currentCameraLock; }
            set 
            {
                if(currentCameraLock!=value)
                {
                    currentCameraLock = value;
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// The list itself is exposed, not a copy, so callers fill it directly. There is no setter;
        /// only ParseData replaces the list.
        /// </summary>
        public IList<AuxiliaryModeStatus> AuxiliaryModes { get { return auxiliaryModes; } }
        public IList<SwitchStatus> Switches { get { return switches; } }

        public MixerStatusMessage(Classes messageClass)
            : base(messageClass, 11, 2)
        {
            // Both lists are created and hooked here for outgoing messages, because the byte
            // constructor's body creates none.
            auxiliaryModes = new BindingList<AuxiliaryModeStatus>();
            auxiliaryModes.ListChanged+=new ListChangedEventHandler(auxiliaryModes_ListChanged);
            switches = new BindingList<SwitchStatus>();
            switches.ListChanged+=new ListChangedEventHandler(switches_ListChanged);
        }

        /// <summary>
        /// This body creates no lists, so AuxiliaryModes and Switches exist only once ParseData has
        /// run.
        /// </summary>
        public MixerStatusMessage(IList<byte> data)
            : base(data)
        {
        }

        /// <summary>
        /// Wire layout: mode byte, lock byte, Int16 count and that many AuxiliaryModeStatus items,
        /// then an Int16 count and that many SwitchStatus items. For example, two auxiliary modes
        /// and no switches give the two bytes, count 2, both items, then count 0.
        /// </summary>
        protected override void BuildData()
        {
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);
            stream.Write(currentSystemModeNumber);
            stream.Write(currentCameraLock);
            // The loop bound is this cast count rather than Count, so the number of items written
            // follows the written prefix. Only lists of up to 32767 entries map to a matching
            // positive count.
            System.Int16 AuxiliaryModesCount = (System.Int16)auxiliaryModes.Count;
            stream.Write(AuxiliaryModesCount);
            for (int j = 0; j < AuxiliaryModesCount; j++)
            {
                stream.Write(AuxiliaryModes[j]);
            }

            System.Int16 SwitchesCount = (System.Int16)switches.Count;
            stream.Write(SwitchesCount);
            for (int j = 0; j < SwitchesCount; j++)
            {
                stream.Write(Switches[j]);
            }

            // SetData receives the whole payload at once, after every field has been written.
            SetData(data);
        }

        /// <summary>
        /// Reads the fields in exactly the order BuildData writes them; changing the order in only
        /// one of the two methods breaks the round trip.
        /// </summary>
        protected override void ParseData()
        {
            // New lists are made and hooked before reading. A message built from bytes has no
            // lists of its own yet, and contents from an earlier parse must not survive a reparse.
            auxiliaryModes = new BindingList<AuxiliaryModeStatus>();
            auxiliaryModes.ListChanged += new ListChangedEventHandler(auxiliaryModes_ListChanged);
            switches = new BindingList<SwitchStatus>();
            switches.ListChanged += new ListChangedEventHandler(switches_ListChanged);
            ProtocolStream stream = new ProtocolStream(data);
            stream.Read(out currentSystemModeNumber);
            stream.Read(out currentCameraLock);
            System.Int16 AuxiliaryModesCount = 0;
            // A zero or negative count skips the loop and leaves the list empty.
            stream.Read(out AuxiliaryModesCount);
            AuxiliaryModes.Clear();
            for (int j = 0; j < AuxiliaryModesCount; j++)
            {
                // Each element is a new object filled by the stream, so no two list entries share
                // an instance.
                AuxiliaryModeStatus t = new AuxiliaryModeStatus();
                stream.Read(t);
                AuxiliaryModes.Add(t);
            }

            System.Int16 SwitchesCount = 0;
            stream.Read(out SwitchesCount);
            Switches.Clear();
            for (int j = 0; j < SwitchesCount; j++)
            {
                SwitchStatus t = new SwitchStatus();
                stream.Read(t);
                Switches.Add(t);
            }
        }

        /// <summary>
        /// Runs for every list edit made while the handler is attached, whatever its source.
        /// </summary>
        private void auxiliaryModes_ListChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
        }

        private void switches_ListChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
        }
    }
    #endregion
    
    #region MixerDisconnectedMessage
    /// <summary>
    /// Has no payload: both data methods are empty, so only the values passed to the base
    /// constructor distinguish it.
    /// </summary>
    public class MixerDisconnectedMessage : MessageTypeBase
    {
        public MixerDisconnectedMessage(Classes messageClass) : base(messageClass, 11, 3)
        {
        }

        public MixerDisconnectedMessage(IList<byte> data) : base(data)
        {
        }

        protected override void BuildData()
        {
        }

        protected override void ParseData()
        {
        }
    }
    #endregion

    #region SystemModeMessage
    /// <summary>
    /// Payload is one byte, the mode number.
    /// </summary>
    public class SystemModeMessage : MessageTypeBase
    {
        private byte modeNumber;

        public byte ModeNumber
        {
            get { return modeNumber; }
            set 
            {
                if(modeNumber!=value)
                {
                    modeNumber = value;
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// Type number 4, listed as SystemMode above.
        /// </summary>
        public SystemModeMessage(Classes messageClass)
            : base(messageClass, 11, 4)
        {
        }

        public SystemModeMessage(IList<byte> data)
            : base(data)
        {
        }

        /// <summary>
        /// Produces a one-byte payload; for example, ModeNumber 3 gives the list {3}.
        /// </summary>
        protected override void BuildData()
        {
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);
            stream.Write(modeNumber);
            SetData(data);
        }

        protected override void ParseData()
        {
            ProtocolStream stream = new ProtocolStream(data);
            stream.Read(out modeNumber);
        }
    }
    #endregion
    
    #region CameraLockMessage
    /// <summary>
    /// Payload is one byte, the camera number.
    /// </summary>
    public class CameraLockMessage : MessageTypeBase
    {
        private byte cameraNumber;

        public byte CameraNumber
        {
            get { return cameraNumber; }
            set 
            {
                if(cameraNumber!=value)
                {
                    cameraNumber = value;
                    dirty = true;
                }
            }
        }

        public CameraLockMessage(Classes messageClass)
            : base(messageClass, 11, 5)
        {
        }

        public CameraLockMessage(IList<byte> data)
            : base(data)
        {
        }

        /// <summary>
        /// For example, CameraNumber 2 gives the one-byte payload {2}.
        /// </summary>
        protected override void BuildData()
        {
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);
            stream.Write(cameraNumber);
            SetData(data);
        }

        protected override void ParseData()
        {
            ProtocolStream stream = new ProtocolStream(data);
            stream.Read(out cameraNumber);
        }
    }
    #endregion

    #region SwitchMessage
    /// <summary>
    /// Wraps a single SwitchStatus, written and read through the stream's overload for that type.
    /// </summary>
    public class SwitchMessage : MessageTypeBase
    {
        private SwitchStatus switch_;

        public SwitchStatus Switch
        {
            get { return switch_; }
            // Changes made to the object returned by the getter do not pass through this setter,
            // so they do not set dirty.
            set 
            {
                if(switch_!=value)
                {
                    switch_ = value;
                    dirty = true;
                }
            }
        }

        public SwitchMessage(Classes messageClass)
            : base(messageClass, 11, 6)
        {
            // Starts with an empty SwitchStatus so that BuildData always has an object to write.
            switch_ = new SwitchStatus();
        }

        public SwitchMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);
            stream.Write(switch_);
            SetData(data);
        }

        protected override void ParseData()
        {
            // A new object is filled rather than the existing one, so the previous contents are
            // not mixed into the parsed switch.
            switch_ = new SwitchStatus();
            ProtocolStream stream = new ProtocolStream(data);
            stream.Read(switch_);
        }
    }

    #endregion

    #region SystemTitlesRequestMessage
    /// <summary>
    /// Unlike the other request messages here, this one carries a payload: the single OSD number
    /// byte, the same field that leads SystemTitlesMessage.
    /// </summary>
    public class SystemTitlesRequestMessage : MessageTypeBase
    {
        private byte oSDNumber;

        public byte OSDNumber
        {
            get { return oSDNumber; }
            set 
            {
                if(oSDNumber!=value)
                {
                    oSDNumber = value;
                    dirty = true;
                }
            }
        }

        public SystemTitlesRequestMessage(Classes messageClass)
            : base(messageClass, 11, 7)
        {
        }

        public SystemTitlesRequestMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);
            stream.Write(oSDNumber);
            SetData(data);
        }

        protected override void ParseData()
        {
            ProtocolStream stream = new ProtocolStream(data);
            stream.Read(out oSDNumber);
        }
    }
    #endregion

    #region SystemTitlesMessage
    /// <summary>
    /// Payload: an OSD number byte, then an Int16 count and that many ItemName entries.
    /// </summary>
    public class SystemTitlesMessage : MessageTypeBase
    {
        private byte oSDNumber;
        private BindingList<ItemName> systemTitles;

        public byte OSDNumber
        {
            get { return oSDNumber; }
            set 
            {
                if(oSDNumber!=value)
                {
                    oSDNumber = value;
                    dirty = true;
                }
            }
        }

        public IList<ItemName> SystemTitles { get { return systemTitles; } }

        public SystemTitlesMessage(Classes messageClass)
            : base(messageClass, 11, 8)
        {
            systemTitles = new BindingList<ItemName>();
            systemTitles.ListChanged+=new ListChangedEventHandler(systemTitles_ListChanged);
        }

        public SystemTitlesMessage(IList<byte> data)
            : base(data)
        {
        }

        /// <summary>
        /// For example, OSDNumber 2 with three titles writes byte 2, count 3, then the three names
        /// in list order.
        /// </summary>
        protected override void BuildData()
        {
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);
            stream.Write(oSDNumber);
            System.Int16 SystemTitlesCount = (System.Int16)systemTitles.Count;
            stream.Write(SystemTitlesCount);
            for (int j = 0; j < SystemTitlesCount; j++)
            {
                stream.Write(SystemTitles[j]);
            }

            SetData(data);
        }

        protected override void ParseData()
        {
            // The list is replaced and rehooked before reading, for the same reasons as in the
            // other list messages.
            systemTitles = new BindingList<ItemName>();
            systemTitles.ListChanged += new ListChangedEventHandler(systemTitles_ListChanged);
            ProtocolStream stream = new ProtocolStream(data);
            stream.Read(out oSDNumber);
            System.Int16 SystemTitlesCount = 0;
            stream.Read(out SystemTitlesCount);
            SystemTitles.Clear();
            for (int j = 0; j < SystemTitlesCount; j++)
            {
                ItemName t = new ItemName();
                stream.Read(t);
                SystemTitles.Add(t);
            }

        }

        private void systemTitles_ListChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
        }
    }
    #endregion

    #region InputTitlesRequestMessage
    /// <summary>
    /// Carries no payload; both data methods are empty.
    /// </summary>
    public class InputTitlesRequestMessage : MessageTypeBase
    {
        public InputTitlesRequestMessage(Classes messageClass) : base(messageClass, 11, 9)
        {
        }

        public InputTitlesRequestMessage(IList<byte> data) : base(data)
        {
        }

        protected override void BuildData()
        {
        }

        protected override void ParseData()
        {
        }
    }
    #endregion

    #region InputTitlesMessage
    /// <summary>
    /// Payload is only the count and the ItemName entries, with no leading selector byte, unlike
    /// SystemTitlesMessage.
    /// </summary>
    public class InputTitlesMessage : MessageTypeBase
    {
        private BindingList<ItemName> inputTitles;

        public IList<ItemName> InputTitles { get { return inputTitles; } }

        public InputTitlesMessage(Classes messageClass)
            : base(messageClass, 11, 10)
        {
            // Created here only for outgoing messages; received messages get their list from
            // ParseData.
            inputTitles = new BindingList<ItemName>();
            inputTitles.ListChanged+=new ListChangedEventHandler(inputTitles_ListChanged);
        }

        public InputTitlesMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);
            System.Int16 InputTitlesCount = (System.Int16)inputTitles.Count;
            stream.Write(InputTitlesCount);
            for (int j = 0; j < InputTitlesCount; j++)
            {
                stream.Write(InputTitles[j]);
            }

            SetData(data);
        }

        protected override void ParseData()
        {
            // The list is replaced before reading, so nothing from an earlier parse remains.
            inputTitles = new BindingList<ItemName>();
            inputTitles.ListChanged += new ListChangedEventHandler(inputTitles_ListChanged);
            ProtocolStream stream = new ProtocolStream(data);
            System.Int16 InputTitlesCount = 0;
            stream.Read(out InputTitlesCount);
            InputTitles.Clear();
            for (int j = 0; j < InputTitlesCount; j++)
            {
                ItemName t = new ItemName();
                stream.Read(t);
                InputTitles.Add(t);
            }
        }

        private void inputTitles_ListChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
        }
    }
    #endregion

    #region DateTimeRequestMessage
    /// <summary>
    /// Carries no payload; type number 11 in the list above.
    /// </summary>
    public class DateTimeRequestMessage : MessageTypeBase
    {
        public DateTimeRequestMessage(Classes messageClass) : base(messageClass, 11, 11)
        {
        }

        public DateTimeRequestMessage(IList<byte> data) : base(data)
        {
        }

        protected override void BuildData()
        {
        }

        protected override void ParseData()
        {
        }
    }
    #endregion

    #region DateTimeMessage
    /// <summary>
    /// Carries one DateTime, encoded by ProtocolStream's DateTime overload.
    /// </summary>
    public class DateTimeMessage : MessageTypeBase
    {
        private System.DateTime time;

        public System.DateTime Time
        {
            get { return time; }
            set 
            {
                // DateTime equality compares ticks only, so setting the same instant with a
                // different Kind counts as no change.
                if(time!=value)
                {
                    time = value;
                    dirty = true;
                }
            }
        }

        public DateTimeMessage(Classes messageClass)
            : base(messageClass, 11, 12)
        {
        }

        public DateTimeMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);
            // The encoding is left to ProtocolStream; ParseData reads the value back with the
            // matching overload.
            stream.Write(time);
            SetData(data);
        }

        protected override void ParseData()
        {
            ProtocolStream stream = new ProtocolStream(data);
            stream.Read(out time);
        }
    }
    #endregion
    
    #region SystemModesRequestMessage
    /// <summary>
    /// Carries no payload; both data methods are empty.
    /// </summary>
    public class SystemModesRequestMessage : MessageTypeBase
    {
        public SystemModesRequestMessage(Classes messageClass) : base(messageClass, 11, 13)
        {
        }

        public SystemModesRequestMessage(IList<byte> data) : base(data)
        {
        }

        protected override void BuildData()
        {
        }

        protected override void ParseData()
        {
        }
    }
    #endregion
    
    #region SystemModesMessage
    /// <summary>
    /// Payload is a list of ModeInfo entries behind an Int16 count.
    /// </summary>
    public class SystemModesMessage : MessageTypeBase
    {
        private BindingList<ModeInfo> systemModes;

        public IList<ModeInfo> SystemModes { get { return systemModes; } }

        public SystemModesMessage(Classes messageClass)
            : base(messageClass, 11, 14)
        {
            systemModes = new BindingList<ModeInfo>();
            systemModes.ListChanged+=new ListChangedEventHandler(systemModes_ListChanged);
        }

        public SystemModesMessage(IList<byte> data)
            : base(data)
        {
        }

        /// <summary>
        /// An empty list still writes a count of zero, so the payload is never empty.
        /// </summary>
        protected override void BuildData()
        {
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);
            System.Int16 SystemModesCount = (System.Int16)systemModes.Count;
            stream.Write(SystemModesCount);
            for (int j = 0; j < SystemModesCount; j++)
            {
                stream.Write(SystemModes[j]);
            }

            SetData(data);
        }

        protected override void ParseData()
        {
            // A new hooked list replaces the old one before the count is read.
            systemModes = new BindingList<ModeInfo>();
            systemModes.ListChanged += new ListChangedEventHandler(systemModes_ListChanged);
            ProtocolStream stream = new ProtocolStream(data);
            System.Int16 SystemModesCount = 0;
            stream.Read(out SystemModesCount);
            SystemModes.Clear();
            for (int j = 0; j < SystemModesCount; j++)
            {
                ModeInfo t = new ModeInfo();
                stream.Read(t);
                SystemModes.Add(t);
            }
        }

        private void systemModes_ListChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
        }
    }
    #endregion
    
    #region CamerasRequestMessage
    /// <summary>
    /// Carries no payload; type number 15 in the list above.
    /// </summary>
    public class CamerasRequestMessage : MessageTypeBase
    {
        public CamerasRequestMessage(Classes messageClass) : base(messageClass, 11, 15)
        {
        }

        public CamerasRequestMessage(IList<byte> data) : base(data)
        {
        }

        protected override void BuildData()
        {
        }

        protected override void ParseData()
        {
        }
    }
    #endregion
    
    #region CamerasMessage
    /// <summary>
    /// Payload is a list of ItemName entries behind an Int16 count, laid out like
    /// InputTitlesMessage but with type number 16.
    /// </summary>
    public class CamerasMessage : MessageTypeBase
    {
        private BindingList<ItemName> cameras;

        public IList<ItemName> Cameras { get { return cameras; } }

        public CamerasMessage(Classes messageClass)
            : base(messageClass, 11, 16)
        {
            cameras = new BindingList<ItemName>();
            cameras.ListChanged+=new ListChangedEventHandler(cameras_ListChanged);
        }

        public CamerasMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);
            // The loop runs over the cast count, keeping the items written consistent with the
            // prefix.
            System.Int16 CamerasCount = (System.Int16)cameras.Count;
            stream.Write(CamerasCount);
            for (int j = 0; j < CamerasCount; j++)
            {
                stream.Write(Cameras[j]);
            }

            SetData(data);
        }

        protected override void ParseData()
        {
            // Replaced and rehooked before reading, so only the parsed cameras remain.
            cameras = new BindingList<ItemName>();
            cameras.ListChanged += new ListChangedEventHandler(cameras_ListChanged);
            ProtocolStream stream = new ProtocolStream(data);
            System.Int16 CamerasCount = 0;
            stream.Read(out CamerasCount);
            Cameras.Clear();
            for (int j = 0; j < CamerasCount; j++)
            {
                ItemName t = new ItemName();
                stream.Read(t);
                Cameras.Add(t);
            }

        }

        private void cameras_ListChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
        }
    }
    #endregion

    #region InputMutesRequestMessage
    /// <summary>
    /// Carries no payload; type number 17 in the list above.
    /// </summary>
    public class InputMutesRequestMessage : MessageTypeBase
    {
        public InputMutesRequestMessage(Classes messageClass) : base(messageClass, 11, 17)
        {
        }

        public InputMutesRequestMessage(IList<byte> data) : base(data)
        {
        }

        protected override void BuildData()
        {
        }

        protected override void ParseData()
        {
        }
    }
    #endregion

    #region InputMutesMessage
    /// <summary>
    /// Payload is a list of MuteStatus entries behind an Int16 count.
    /// </summary>
    public class InputMutesMessage : MessageTypeBase
    {
        private BindingList<MuteStatus> inputMutes;

        public IList<MuteStatus> InputMutes { get { return inputMutes; } }

        public InputMutesMessage(Classes messageClass)
            : base(messageClass, 11, 18)
        {
            inputMutes = new BindingList<MuteStatus>();
            inputMutes.ListChanged+=new ListChangedEventHandler(inputMutes_ListChanged);
        }

        public InputMutesMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);
            // For example, four mute entries write count 4 followed by the four entries in list
            // order.
            System.Int16 InputMutesCount = (System.Int16)inputMutes.Count;
            stream.Write(InputMutesCount);
            for (int j = 0; j < InputMutesCount; j++)
            {
                stream.Write(InputMutes[j]);
            }

            SetData(data);
        }

        protected override void ParseData()
        {
            // A new hooked list replaces the old one before the count is read.
            inputMutes = new BindingList<MuteStatus>();
            inputMutes.ListChanged += new ListChangedEventHandler(inputMutes_ListChanged);
            ProtocolStream stream = new ProtocolStream(data);
            System.Int16 InputMutesCount = 0;
            stream.Read(out InputMutesCount);
            InputMutes.Clear();
            for (int j = 0; j < InputMutesCount; j++)
            {
                MuteStatus t = new MuteStatus();
                stream.Read(t);
                InputMutes.Add(t);
            }
        }

        private void inputMutes_ListChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
        }
    }
    #endregion
    
    #region InputFailuresRequestMessage
    /// <summary>
    /// Carries no payload; type number 19 in the list above.
    /// </summary>
    public class InputFailuresRequestMessage : MessageTypeBase
    {
        public InputFailuresRequestMessage(Classes messageClass) : base(messageClass, 11, 19)
        {
        }

        public InputFailuresRequestMessage(IList<byte> data) : base(data)
        {
        }

        protected override void BuildData()
        {
        }

        protected override void ParseData()
        {
        }
    }
    #endregion
    
    #region InputFailuresMessage
    /// <summary>
    /// Payload is a list of FailureStatus entries behind an Int16 count.
    /// </summary>
    public class InputFailuresMessage : MessageTypeBase
    {
        private BindingList<FailureStatus> inputFailures;

        public IList<FailureStatus> InputFailures { get { return inputFailures; } }

        public InputFailuresMessage(Classes messageClass)
            : base(messageClass, 11, 20)
        {
            inputFailures = new BindingList<FailureStatus>();
            inputFailures.ListChanged += new ListChangedEventHandler(inputFailures_ListChanged);
        }

        public InputFailuresMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);
            // The loop bound is the cast count, so the items written follow the prefix.
            System.Int16 InputFailuresCount = (System.Int16)inputFailures.Count;
            stream.Write(InputFailuresCount);
            for (int j = 0; j < InputFailuresCount; j++)
            {
                stream.Write(InputFailures[j]);
            }

            SetData(data);
        }

        protected override void ParseData()
        {
            // Replaced and rehooked before reading, so only the parsed failures remain.
            inputFailures = new BindingList<FailureStatus>();
            inputFailures.ListChanged += new ListChangedEventHandler(inputFailures_ListChanged);
            ProtocolStream stream = new ProtocolStream(data);
            System.Int16 InputFailuresCount = 0;
            stream.Read(out InputFailuresCount);
            InputFailures.Clear();
            for (int j = 0; j < InputFailuresCount; j++)
            {
                FailureStatus t = new FailureStatus();
                stream.Read(t);
                InputFailures.Add(t);
            }
        }

        private void inputFailures_ListChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
        }
    }
    #endregion

    #region CameraFailuresRequestMessage
    /// <summary>
    /// Carries no payload; type number 21, the last in the list above.
    /// </summary>
    public class CameraFailuresRequestMessage : MessageTypeBase
    {
        public CameraFailuresRequestMessage(Classes messageClass) : base(messageClass, 11, 21)
        {
        }

        public CameraFailuresRequestMessage(IList<byte> data) : base(data)
        {
        }

        protected override void BuildData()
        {
        }

        protected override void ParseData()
        {
        }
    }
    #endregion
}
