/*
 * Defines the message types of protocol service 19, each serializing a fixed set of fields to and
 * from a byte payload. Every class derives from MessageTypeBase and keeps its fields behind
 * properties that set dirty only when the value actually changes. BuildData writes the fields in a
 * fixed order through a ProtocolStream into a new byte list and hands it to SetData. ParseData
 * reads this.data back in the same order, so the two methods of a class must always agree field by
 * field. One constructor stamps a locally created message with a message class, Service.Number and
 * its id from MessageTypes; the other takes received bytes for the base class. Messages carrying
 * lists prefix them with a 16-bit count and hook ListChanged, so edits made through the list also
 * set dirty.
 */
namespace EVTEVO.Protocol.Centro {
    /// <summary>
    /// Payload is three bytes in fixed order: output number, microphone number, attenuation.
    /// BuildData and ParseData both follow this order.
    /// </summary>
    public class OutputMicrophoneMixMinusAttenuationMessage : MessageTypeBase {
        
        /// <summary>
        /// ParseData assigns the backing fields directly through out parameters, bypassing the
        /// setters. Decoding a scalar field therefore never sets dirty.
        /// </summary>
        private byte outputNumber;
        
        private byte microphoneNumber;
        
        private byte attenuation;
        
        public byte OutputNumber {
            get {
                return this.outputNumber;
            }
            set {
                // An assignment of the value already held returns without touching dirty. Only a
                // real change marks the message.
                if ((this.outputNumber != value)) {
                    this.outputNumber = value;
                    this.dirty = true;
                }
            }
        }
        
        public byte MicrophoneNumber {
            get {
                return this.microphoneNumber;
            }
            set {
                if ((this.microphoneNumber != value)) {
                    this.microphoneNumber = value;
                    this.dirty = true;
                }
            }
        }
        
        public byte Attenuation {
            get {
                return this.attenuation;
            }
            set {
                if ((this.attenuation != value)) {
                    this.attenuation = value;
                    this.dirty = true;
                }
            }
        }
        
        /// <summary>
        /// Used for messages created locally. It passes the caller's class, the service number 19
        /// and type id 65 to the base, which is how a receiver tells this layout apart from the
        /// others.
        /// </summary>
        public OutputMicrophoneMixMinusAttenuationMessage(Classes messageClass) : 
                base(messageClass, ((byte)(EVTEVO.Protocol.Centro.Service.Number)), ((byte)(MessageTypes.OutputMicrophoneMixMinusAttenuation))) {
        }
        
        /// <summary>
        /// Used for received bytes. The fields stay at their defaults until ParseData runs, and
        /// this class never calls ParseData itself.
        /// </summary>
        public OutputMicrophoneMixMinusAttenuationMessage(System.Collections.Generic.IList<byte> data) : 
                base(data) {
        }
        
        /// <summary>
        /// Each call starts from an empty list, so the payload holds exactly the current field
        /// values. For example, output 1, microphone 4 and attenuation 12 are written as 1, 4, 12
        /// in that order, and that list is passed to SetData.
        /// </summary>
        protected override void BuildData() {
            System.Collections.Generic.List<byte> outArray = new System.Collections.Generic.List<byte>();
            ProtocolStream protStream = new ProtocolStream(outArray);
            protStream.Write(this.outputNumber);
            protStream.Write(this.microphoneNumber);
            protStream.Write(this.attenuation);
            this.SetData(outArray);
        }
        
        /// <summary>
        /// The reads must mirror BuildData's write order. Both fields are bytes, so swapping two
        /// reads would exchange output and microphone numbers without any error.
        /// </summary>
        protected override void ParseData() {
            ProtocolStream protStream = new ProtocolStream(this.data);
            protStream.Read(out this.outputNumber);
            protStream.Read(out this.microphoneNumber);
            protStream.Read(out this.attenuation);
        }
    }
    
    /// <summary>
    /// Same layout as the mix-minus message except that the third field is a bool instead of an
    /// attenuation byte.
    /// </summary>
    public class OutputMicrophoneEnabledMessage : MessageTypeBase {
        
        private byte outputNumber;
        
        private byte microphoneNumber;
        
        /// <summary>
        /// The bool's byte form on the wire is decided by ProtocolStream's bool overloads, which
        /// both BuildData and ParseData use.
        /// </summary>
        private bool isEnabled;
        
        public byte OutputNumber {
            get {
                return this.outputNumber;
            }
            set {
                if ((this.outputNumber != value)) {
                    this.outputNumber = value;
                    this.dirty = true;
                }
            }
        }
        
        public byte MicrophoneNumber {
            get {
                return this.microphoneNumber;
            }
            set {
                if ((this.microphoneNumber != value)) {
                    this.microphoneNumber = value;
                    this.dirty = true;
                }
            }
        }
        
        public bool IsEnabled {
            get {
                return this.isEnabled;
            }
            set {
                // A repeated assignment of the same flag leaves dirty unchanged.
                if ((this.isEnabled != value)) {
                    this.isEnabled = value;
                    this.dirty = true;
                }
            }
        }
        
        /// <summary>
        /// Stamped with type id 66; the payload shape differs from id 65 only in the third field.
        /// </summary>
        public OutputMicrophoneEnabledMessage(Classes messageClass) : 
                base(messageClass, ((byte)(EVTEVO.Protocol.Centro.Service.Number)), ((byte)(MessageTypes.OutputMicrophoneEnabled))) {
        }
        
        public OutputMicrophoneEnabledMessage(System.Collections.Generic.IList<byte> data) : 
                base(data) {
        }
        
        /// <summary>
        /// Writes output number, microphone number, then the enabled flag.
        /// </summary>
        protected override void BuildData() {
            System.Collections.Generic.List<byte> outArray = new System.Collections.Generic.List<byte>();
            ProtocolStream protStream = new ProtocolStream(outArray);
            protStream.Write(this.outputNumber);
            protStream.Write(this.microphoneNumber);
            protStream.Write(this.isEnabled);
            this.SetData(outArray);
        }
        
        /// <summary>
        /// Reads the two bytes and then the flag, matching BuildData.
        /// </summary>
        protected override void ParseData() {
            ProtocolStream protStream = new ProtocolStream(this.data);
            protStream.Read(out this.outputNumber);
            protStream.Read(out this.microphoneNumber);
            protStream.Read(out this.isEnabled);
        }
    }
    
    /// <summary>
    /// Payload is two bytes: output number, then attenuation.
    /// </summary>
    public class OutputNoiseAttenuationMessage : MessageTypeBase {
        
        private byte outputNumber;
        
        private byte attenuation;
        
        public byte OutputNumber {
            get {
                return this.outputNumber;
            }
            set {
                if ((this.outputNumber != value)) {
                    this.outputNumber = value;
                    this.dirty = true;
                }
            }
        }
        
        public byte Attenuation {
            get {
                return this.attenuation;
            }
            set {
                if ((this.attenuation != value)) {
                    this.attenuation = value;
                    this.dirty = true;
                }
            }
        }
        
        /// <summary>
        /// Stamped with type id 67.
        /// </summary>
        public OutputNoiseAttenuationMessage(Classes messageClass) : 
                base(messageClass, ((byte)(EVTEVO.Protocol.Centro.Service.Number)), ((byte)(MessageTypes.OutputNoiseAttenuation))) {
        }
        
        public OutputNoiseAttenuationMessage(System.Collections.Generic.IList<byte> data) : 
                base(data) {
        }
        
        /// <summary>
        /// For example, output 2 with attenuation 30 is written as 2, 30.
        /// </summary>
        protected override void BuildData() {
            System.Collections.Generic.List<byte> outArray = new System.Collections.Generic.List<byte>();
            ProtocolStream protStream = new ProtocolStream(outArray);
            protStream.Write(this.outputNumber);
            protStream.Write(this.attenuation);
            this.SetData(outArray);
        }
        
        /// <summary>
        /// Reads back in the write order, so a payload of 2, 30 gives OutputNumber 2 and
        /// Attenuation 30.
        /// </summary>
        protected override void ParseData() {
            ProtocolStream protStream = new ProtocolStream(this.data);
            protStream.Read(out this.outputNumber);
            protStream.Read(out this.attenuation);
        }
    }
    
    /// <summary>
    /// Byte layout is identical to OutputNoiseAttenuationMessage. Only the type id, 68, passed by
    /// the constructor distinguishes the two on the wire.
    /// </summary>
    public class OutputOutputAttenuationMessage : MessageTypeBase {
        
        private byte outputNumber;
        
        private byte attenuation;
        
        public byte OutputNumber {
            get {
                return this.outputNumber;
            }
            set {
                if ((this.outputNumber != value)) {
                    this.outputNumber = value;
                    this.dirty = true;
                }
            }
        }
        
        public byte Attenuation {
            get {
                return this.attenuation;
            }
            set {
                if ((this.attenuation != value)) {
                    this.attenuation = value;
                    this.dirty = true;
                }
            }
        }
        
        /// <summary>
        /// The type id is the only thing separating this payload from id 67, so it must not be
        /// changed to match another message.
        /// </summary>
        public OutputOutputAttenuationMessage(Classes messageClass) : 
                base(messageClass, ((byte)(EVTEVO.Protocol.Centro.Service.Number)), ((byte)(MessageTypes.OutputOutputAttenuation))) {
        }
        
        public OutputOutputAttenuationMessage(System.Collections.Generic.IList<byte> data) : 
                base(data) {
        }
        
        /// <summary>
        /// Writes output number, then attenuation.
        /// </summary>
        protected override void BuildData() {
            System.Collections.Generic.List<byte> outArray = new System.Collections.Generic.List<byte>();
            ProtocolStream protStream = new ProtocolStream(outArray);
            protStream.Write(this.outputNumber);
            protStream.Write(this.attenuation);
            this.SetData(outArray);
        }
        
        protected override void ParseData() {
            ProtocolStream protStream = new ProtocolStream(this.data);
            protStream.Read(out this.outputNumber);
            protStream.Read(out this.attenuation);
        }
    }
    
    /// <summary>
    /// Payload is two bytes: the debug byte, then the channel.
    /// </summary>
    public class DebugMessage : MessageTypeBase {
        
        private byte debugByte;
        
        private byte channel;
        
        public byte DebugByte {
            get {
                return this.debugByte;
            }
            set {
                if ((this.debugByte != value)) {
                    this.debugByte = value;
                    this.dirty = true;
                }
            }
        }
        
        public byte Channel {
            get {
                return this.channel;
            }
            set {
                if ((this.channel != value)) {
                    this.channel = value;
                    this.dirty = true;
                }
            }
        }
        
        /// <summary>
        /// Stamped with type id 69.
        /// </summary>
        public DebugMessage(Classes messageClass) : 
                base(messageClass, ((byte)(EVTEVO.Protocol.Centro.Service.Number)), ((byte)(MessageTypes.Debug))) {
        }
        
        public DebugMessage(System.Collections.Generic.IList<byte> data) : 
                base(data) {
        }
        
        /// <summary>
        /// Debug byte comes before channel; ParseData relies on this order.
        /// </summary>
        protected override void BuildData() {
            System.Collections.Generic.List<byte> outArray = new System.Collections.Generic.List<byte>();
            ProtocolStream protStream = new ProtocolStream(outArray);
            protStream.Write(this.debugByte);
            protStream.Write(this.channel);
            this.SetData(outArray);
        }
        
        /// <summary>
        /// Reads the debug byte first, then the channel.
        /// </summary>
        protected override void ParseData() {
            ProtocolStream protStream = new ProtocolStream(this.data);
            protStream.Read(out this.debugByte);
            protStream.Read(out this.channel);
        }
    }
    
    /// <summary>
    /// Payload is the microphone number followed by the mute flag.
    /// </summary>
    public class MicrophoneMuteMessage : MessageTypeBase {
        
        private byte microphoneNumber;
        
        private bool isMuted;
        
        public byte MicrophoneNumber {
            get {
                return this.microphoneNumber;
            }
            set {
                if ((this.microphoneNumber != value)) {
                    this.microphoneNumber = value;
                    this.dirty = true;
                }
            }
        }
        
        /// <summary>
        /// Setting the flag to its current value does not set dirty.
        /// </summary>
        public bool IsMuted {
            get {
                return this.isMuted;
            }
            set {
                if ((this.isMuted != value)) {
                    this.isMuted = value;
                    this.dirty = true;
                }
            }
        }
        
        /// <summary>
        /// Stamped with type id 70.
        /// </summary>
        public MicrophoneMuteMessage(Classes messageClass) : 
                base(messageClass, ((byte)(EVTEVO.Protocol.Centro.Service.Number)), ((byte)(MessageTypes.MicrophoneMute))) {
        }
        
        public MicrophoneMuteMessage(System.Collections.Generic.IList<byte> data) : 
                base(data) {
        }
        
        /// <summary>
        /// Writes the microphone number before the flag.
        /// </summary>
        protected override void BuildData() {
            System.Collections.Generic.List<byte> outArray = new System.Collections.Generic.List<byte>();
            ProtocolStream protStream = new ProtocolStream(outArray);
            protStream.Write(this.microphoneNumber);
            protStream.Write(this.isMuted);
            this.SetData(outArray);
        }
        
        /// <summary>
        /// Reads in the same order BuildData writes.
        /// </summary>
        protected override void ParseData() {
            ProtocolStream protStream = new ProtocolStream(this.data);
            protStream.Read(out this.microphoneNumber);
            protStream.Read(out this.isMuted);
        }
    }
    
    /// <summary>
    /// Variable-length payload: microphone number, mode, a 16-bit count, then that many mode bytes.
    /// </summary>
    public class MicrophoneLEDMessage : MessageTypeBase {
        
        private byte microphoneNumber;
        
        private byte mode;
        
        /// <summary>
        /// A BindingList, so the ListChanged handler can set dirty whenever callers add, remove or
        /// replace items. ModeData has no setter; only the constructor and ParseData assign this
        /// field.
        /// </summary>
        private System.ComponentModel.BindingList<byte> modeData;
        
        public byte MicrophoneNumber {
            get {
                return this.microphoneNumber;
            }
            set {
                if ((this.microphoneNumber != value)) {
                    this.microphoneNumber = value;
                    this.dirty = true;
                }
            }
        }
        
        public byte Mode {
            get {
                return this.mode;
            }
            set {
                if ((this.mode != value)) {
                    this.mode = value;
                    this.dirty = true;
                }
            }
        }
        
        /// <summary>
        /// Returns the live list, not a copy. Callers edit the message's data in place, and each
        /// edit sets dirty through the handler.
        /// </summary>
        public System.Collections.Generic.IList<byte> ModeData {
            get {
                return this.modeData;
            }
        }
        
        public MicrophoneLEDMessage(Classes messageClass) : 
                base(messageClass, ((byte)(EVTEVO.Protocol.Centro.Service.Number)), ((byte)(MessageTypes.MicrophoneLED))) {
            // Only this constructor creates and hooks the list; the byte-list constructor does
            // not. On a message built from received bytes, ParseData must run before ModeData or
            // BuildData is used.
            this.modeData = new System.ComponentModel.BindingList<byte>();
            // Hooking here is what makes list edits count as changes; scalar properties mark dirty
            // in their setters instead.
            modeData.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.modeData_ListChanged);
        }
        
        public MicrophoneLEDMessage(System.Collections.Generic.IList<byte> data) : 
                base(data) {
        }
        
        /// <summary>
        /// For example, microphone 2, mode 1 and ModeData [10, 20, 30] are written as 2, 1, the
        /// count 3, then 10, 20, 30.
        /// </summary>
        protected override void BuildData() {
            System.Collections.Generic.List<byte> outArray = new System.Collections.Generic.List<byte>();
            ProtocolStream protStream = new ProtocolStream(outArray);
            protStream.Write(this.microphoneNumber);
            protStream.Write(this.mode);
            // The count is written as a 16-bit signed value ahead of the items, so the reader
            // knows how many bytes to read.
            short dataCount = ((short)(this.modeData.Count));
            protStream.Write(dataCount);
            // The loop is bounded by dataCount, the value actually written, so the written count
            // always matches the number of items that follow.
            for (int i = 0; (i < dataCount); i = (i + 1)) {
                byte data = this.modeData[i];
                protStream.Write(data);
            }
            this.SetData(outArray);
        }
        
        protected override void ParseData() {
            // A fresh list replaces any earlier one. A list a caller fetched from ModeData before
            // parsing no longer belongs to this message afterward.
            this.modeData = new System.ComponentModel.BindingList<byte>();
            // The new list must be hooked again, or later edits through ModeData would not set
            // dirty.
            modeData.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.modeData_ListChanged);
            ProtocolStream protStream = new ProtocolStream(this.data);
            protStream.Read(out this.microphoneNumber);
            protStream.Read(out this.mode);
            // With a count of 0 the loop does not run and ModeData ends up empty.
            short dataCount = 0;
            protStream.Read(out dataCount);
            // Clear and each Add go through the hooked list and raise ListChanged. Unlike scalar
            // reads, parsing this message therefore sets dirty.
            this.ModeData.Clear();
            for (int i = 0; (i < dataCount); i = (i + 1)) {
                byte data;
                protStream.Read(out data);
                this.ModeData.Add(data);
            }
        }
        
        /// <summary>
        /// Reacts to every kind of list change the same way, so additions, removals, replacements
        /// and resets all set dirty.
        /// </summary>
        private void modeData_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e) {
            this.dirty = true;
        }
    }
    
    /// <summary>
    /// Payload is the microphone number followed by the button event type, both bytes.
    /// </summary>
    public class MicrophoneButtonMessage : MessageTypeBase {
        
        private byte microphoneNumber;
        
        private byte buttonEventType;
        
        public byte MicrophoneNumber {
            get {
                return this.microphoneNumber;
            }
            set {
                if ((this.microphoneNumber != value)) {
                    this.microphoneNumber = value;
                    this.dirty = true;
                }
            }
        }
        
        public byte ButtonEventType {
            get {
                return this.buttonEventType;
            }
            set {
                if ((this.buttonEventType != value)) {
                    this.buttonEventType = value;
                    this.dirty = true;
                }
            }
        }
        
        /// <summary>
        /// Stamped with type id 73.
        /// </summary>
        public MicrophoneButtonMessage(Classes messageClass) : 
                base(messageClass, ((byte)(EVTEVO.Protocol.Centro.Service.Number)), ((byte)(MessageTypes.MicrophoneButton))) {
        }
        
        public MicrophoneButtonMessage(System.Collections.Generic.IList<byte> data) : 
                base(data) {
        }
        
        /// <summary>
        /// Writes microphone number, then event type.
        /// </summary>
        protected override void BuildData() {
            System.Collections.Generic.List<byte> outArray = new System.Collections.Generic.List<byte>();
            ProtocolStream protStream = new ProtocolStream(outArray);
            protStream.Write(this.microphoneNumber);
            protStream.Write(this.buttonEventType);
            this.SetData(outArray);
        }
        
        /// <summary>
        /// Reads in the same order BuildData writes.
        /// </summary>
        protected override void ParseData() {
            ProtocolStream protStream = new ProtocolStream(this.data);
            protStream.Read(out this.microphoneNumber);
            protStream.Read(out this.buttonEventType);
        }
    }
    
    /// <summary>
    /// Carries no fields. Its meaning rests entirely on its type id, 74.
    /// </summary>
    public class SaveLiveProfileSettingsMessage : MessageTypeBase {
        
        public SaveLiveProfileSettingsMessage(Classes messageClass) : 
                base(messageClass, ((byte)(EVTEVO.Protocol.Centro.Service.Number)), ((byte)(MessageTypes.SaveLiveProfileSettings))) {
        }
        
        public SaveLiveProfileSettingsMessage(System.Collections.Generic.IList<byte> data) : 
                base(data) {
        }
        
        /// <summary>
        /// Nothing is written and SetData is not called, so the payload is left as the base class
        /// holds it.
        /// </summary>
        protected override void BuildData() {
        }
        
        /// <summary>
        /// Nothing to decode; any received payload bytes are ignored.
        /// </summary>
        protected override void ParseData() {
        }
    }
    
    /// <summary>
    /// Single-byte payload holding the success value.
    /// </summary>
    public class SaveLiveProfileSettingsResultMessage : MessageTypeBase {
        
        /// <summary>
        /// Stored as a byte, not a bool, so any of 256 values can be carried and compared.
        /// </summary>
        private byte success;
        
        public byte Success {
            get {
                return this.success;
            }
            set {
                if ((this.success != value)) {
                    this.success = value;
                    this.dirty = true;
                }
            }
        }
        
        /// <summary>
        /// Stamped with type id 75, the id right after the save request.
        /// </summary>
        public SaveLiveProfileSettingsResultMessage(Classes messageClass) : 
                base(messageClass, ((byte)(EVTEVO.Protocol.Centro.Service.Number)), ((byte)(MessageTypes.SaveLiveProfileSettingsResult))) {
        }
        
        public SaveLiveProfileSettingsResultMessage(System.Collections.Generic.IList<byte> data) : 
                base(data) {
        }
        
        /// <summary>
        /// Writes the one success byte.
        /// </summary>
        protected override void BuildData() {
            System.Collections.Generic.List<byte> outArray = new System.Collections.Generic.List<byte>();
            ProtocolStream protStream = new ProtocolStream(outArray);
            protStream.Write(this.success);
            this.SetData(outArray);
        }
        
        /// <summary>
        /// Reads the single byte back into success.
        /// </summary>
        protected override void ParseData() {
            ProtocolStream protStream = new ProtocolStream(this.data);
            protStream.Read(out this.success);
        }
    }
    
    /// <summary>
    /// Payload is three bytes: camera number, property, then value.
    /// </summary>
    public class SetCameraPropertyMessage : MessageTypeBase {
        
        private byte cameraNumber;
        
        private byte property;
        
        /// <summary>
        /// This field is named value, the same as a setter's implicit parameter. Code in any setter
        /// of this class must use this.value to reach the field.
        /// </summary>
        private byte value;
        
        public byte CameraNumber {
            get {
                return this.cameraNumber;
            }
            set {
                if ((this.cameraNumber != value)) {
                    this.cameraNumber = value;
                    this.dirty = true;
                }
            }
        }
        
        public byte Property {
            get {
                return this.property;
            }
            set {
                if ((this.property != value)) {
                    this.property = value;
                    this.dirty = true;
                }
            }
        }
        
        public byte Value {
            get {
                return this.value;
            }
            set {
                // this.value is the field and value is the assigned argument. Without the this.
                // prefix the comparison and assignment would refer to the parameter alone.
                if ((this.value != value)) {
                    this.value = value;
                    this.dirty = true;
                }
            }
        }
        
        /// <summary>
        /// Stamped with type id 76.
        /// </summary>
        public SetCameraPropertyMessage(Classes messageClass) : 
                base(messageClass, ((byte)(EVTEVO.Protocol.Centro.Service.Number)), ((byte)(MessageTypes.SetCameraProperty))) {
        }
        
        public SetCameraPropertyMessage(System.Collections.Generic.IList<byte> data) : 
                base(data) {
        }
        
        /// <summary>
        /// For example, camera 1, property 5, value 200 are written as 1, 5, 200.
        /// </summary>
        protected override void BuildData() {
            System.Collections.Generic.List<byte> outArray = new System.Collections.Generic.List<byte>();
            ProtocolStream protStream = new ProtocolStream(outArray);
            protStream.Write(this.cameraNumber);
            protStream.Write(this.property);
            protStream.Write(this.value);
            this.SetData(outArray);
        }
        
        /// <summary>
        /// Reads camera number, property and value in the write order.
        /// </summary>
        protected override void ParseData() {
            ProtocolStream protStream = new ProtocolStream(this.data);
            protStream.Read(out this.cameraNumber);
            protStream.Read(out this.property);
            protStream.Read(out this.value);
        }
    }
    
    /// <summary>
    /// Carries no fields. Its meaning rests on type id 77.
    /// </summary>
    public class SaveLiveConfigurationMessage : MessageTypeBase {
        
        public SaveLiveConfigurationMessage(Classes messageClass) : 
                base(messageClass, ((byte)(EVTEVO.Protocol.Centro.Service.Number)), ((byte)(MessageTypes.SaveLiveConfiguration))) {
        }
        
        public SaveLiveConfigurationMessage(System.Collections.Generic.IList<byte> data) : 
                base(data) {
        }
        
        /// <summary>
        /// Writes nothing and does not call SetData.
        /// </summary>
        protected override void BuildData() {
        }
        
        /// <summary>
        /// Nothing to decode.
        /// </summary>
        protected override void ParseData() {
        }
    }
    
    /// <summary>
    /// Single-byte result, stamped with type id 78, the id right after the save request.
    /// </summary>
    public class SaveLiveConfigurationResultMessage : MessageTypeBase {
        
        private byte success;
        
        public byte Success {
            get {
                return this.success;
            }
            set {
                if ((this.success != value)) {
                    this.success = value;
                    this.dirty = true;
                }
            }
        }
        
        public SaveLiveConfigurationResultMessage(Classes messageClass) : 
                base(messageClass, ((byte)(EVTEVO.Protocol.Centro.Service.Number)), ((byte)(MessageTypes.SaveLiveConfigurationResult))) {
        }
        
        public SaveLiveConfigurationResultMessage(System.Collections.Generic.IList<byte> data) : 
                base(data) {
        }
        
        /// <summary>
        /// Writes the one success byte.
        /// </summary>
        protected override void BuildData() {
            System.Collections.Generic.List<byte> outArray = new System.Collections.Generic.List<byte>();
            ProtocolStream protStream = new ProtocolStream(outArray);
            protStream.Write(this.success);
            this.SetData(outArray);
        }
        
        /// <summary>
        /// Reads the single byte back into success.
        /// </summary>
        protected override void ParseData() {
            ProtocolStream protStream = new ProtocolStream(this.data);
            protStream.Read(out this.success);
        }
    }
    
    /// <summary>
    /// Payload is the bundle Guid, a 16-bit count, then that many license key bytes.
    /// </summary>
    public class SetBundleMessage : MessageTypeBase {
        
        private System.Guid bundleID;
        
        /// <summary>
        /// A BindingList hooked to licenseKey_ListChanged, so edits through LicenseKey set dirty.
        /// Only the constructor and ParseData assign it.
        /// </summary>
        private System.ComponentModel.BindingList<byte> licenseKey;
        
        public System.Guid BundleID {
            get {
                return this.bundleID;
            }
            set {
                if ((this.bundleID != value)) {
                    this.bundleID = value;
                    this.dirty = true;
                }
            }
        }
        
        /// <summary>
        /// Returns the live list; callers fill the key in place.
        /// </summary>
        public System.Collections.Generic.IList<byte> LicenseKey {
            get {
                return this.licenseKey;
            }
        }
        
        public SetBundleMessage(Classes messageClass) : 
                base(messageClass, ((byte)(EVTEVO.Protocol.Centro.Service.Number)), ((byte)(MessageTypes.SetBundle))) {
            // Only the class constructor creates the list. A message built from bytes has no list
            // until ParseData runs.
            this.licenseKey = new System.ComponentModel.BindingList<byte>();
            licenseKey.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.licenseKey_ListChanged);
        }
        
        public SetBundleMessage(System.Collections.Generic.IList<byte> data) : 
                base(data) {
        }
        
        /// <summary>
        /// The Guid is written first through ProtocolStream's Guid overload, then the count and the
        /// key bytes.
        /// </summary>
        protected override void BuildData() {
            System.Collections.Generic.List<byte> outArray = new System.Collections.Generic.List<byte>();
            ProtocolStream protStream = new ProtocolStream(outArray);
            protStream.Write(this.bundleID);
            // For a 20-byte key, the count 20 is written and then the 20 bytes in list order.
            short dataCount = ((short)(this.licenseKey.Count));
            protStream.Write(dataCount);
            for (int i = 0; (i < dataCount); i = (i + 1)) {
                byte data = this.licenseKey[i];
                protStream.Write(data);
            }
            this.SetData(outArray);
        }
        
        protected override void ParseData() {
            // Replaces the list and rehooks it, so references to an earlier LicenseKey list are
            // detached from this message.
            this.licenseKey = new System.ComponentModel.BindingList<byte>();
            licenseKey.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.licenseKey_ListChanged);
            ProtocolStream protStream = new ProtocolStream(this.data);
            protStream.Read(out this.bundleID);
            // A count of 0 leaves LicenseKey empty.
            short dataCount = 0;
            protStream.Read(out dataCount);
            // Clear and every Add raise ListChanged, so decoding a key sets dirty.
            this.LicenseKey.Clear();
            for (int i = 0; (i < dataCount); i = (i + 1)) {
                byte data;
                protStream.Read(out data);
                this.LicenseKey.Add(data);
            }
        }
        
        /// <summary>
        /// Any change to the key list sets dirty.
        /// </summary>
        private void licenseKey_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e) {
            this.dirty = true;
        }
    }
    
    /// <summary>
    /// Payload is the bundle Guid followed by a status byte.
    /// </summary>
    public class SetBundleResponseMessage : MessageTypeBase {
        
        private System.Guid bundleID;
        
        private byte status;
        
        public System.Guid BundleID {
            get {
                return this.bundleID;
            }
            set {
                if ((this.bundleID != value)) {
                    this.bundleID = value;
                    this.dirty = true;
                }
            }
        }
        
        public byte Status {
            get {
                return this.status;
            }
            set {
                if ((this.status != value)) {
                    this.status = value;
                    this.dirty = true;
                }
            }
        }
        
        /// <summary>
        /// Stamped with type id 80, right after SetBundle's 79.
        /// </summary>
        public SetBundleResponseMessage(Classes messageClass) : 
                base(messageClass, ((byte)(EVTEVO.Protocol.Centro.Service.Number)), ((byte)(MessageTypes.SetBundleResponse))) {
        }
        
        public SetBundleResponseMessage(System.Collections.Generic.IList<byte> data) : 
                base(data) {
        }
        
        /// <summary>
        /// Writes the Guid, then the status.
        /// </summary>
        protected override void BuildData() {
            System.Collections.Generic.List<byte> outArray = new System.Collections.Generic.List<byte>();
            ProtocolStream protStream = new ProtocolStream(outArray);
            protStream.Write(this.bundleID);
            protStream.Write(this.status);
            this.SetData(outArray);
        }
        
        /// <summary>
        /// Reads the Guid first, then the status, matching BuildData.
        /// </summary>
        protected override void ParseData() {
            ProtocolStream protStream = new ProtocolStream(this.data);
            protStream.Read(out this.bundleID);
            protStream.Read(out this.status);
        }
    }
    
    /// <summary>
    /// Single-byte payload carrying an error value.
    /// </summary>
    public class ErrorResponseMessage : MessageTypeBase {
        
        private byte error;
        
        public byte Error {
            get {
                return this.error;
            }
            set {
                if ((this.error != value)) {
                    this.error = value;
                    this.dirty = true;
                }
            }
        }
        
        /// <summary>
        /// Stamped with type id 81.
        /// </summary>
        public ErrorResponseMessage(Classes messageClass) : 
                base(messageClass, ((byte)(EVTEVO.Protocol.Centro.Service.Number)), ((byte)(MessageTypes.ErrorResponse))) {
        }
        
        public ErrorResponseMessage(System.Collections.Generic.IList<byte> data) : 
                base(data) {
        }
        
        /// <summary>
        /// Writes the one error byte.
        /// </summary>
        protected override void BuildData() {
            System.Collections.Generic.List<byte> outArray = new System.Collections.Generic.List<byte>();
            ProtocolStream protStream = new ProtocolStream(outArray);
            protStream.Write(this.error);
            this.SetData(outArray);
        }
        
        /// <summary>
        /// Reads the single byte back into error.
        /// </summary>
        protected override void ParseData() {
            ProtocolStream protStream = new ProtocolStream(this.data);
            protStream.Read(out this.error);
        }
    }
    
    /// <summary>
    /// Carries no fields. Its meaning rests on type id 82.
    /// </summary>
    public class RequestRebootLogMessage : MessageTypeBase {
        
        public RequestRebootLogMessage(Classes messageClass) : 
                base(messageClass, ((byte)(EVTEVO.Protocol.Centro.Service.Number)), ((byte)(MessageTypes.RequestRebootLog))) {
        }
        
        public RequestRebootLogMessage(System.Collections.Generic.IList<byte> data) : 
                base(data) {
        }
        
        /// <summary>
        /// Writes nothing and does not call SetData.
        /// </summary>
        protected override void BuildData() {
        }
        
        /// <summary>
        /// Nothing to decode.
        /// </summary>
        protected override void ParseData() {
        }
    }
    
    /// <summary>
    /// Payload is a reboot count byte, a 16-bit entry count, then that many RebootLogStamp records.
    /// </summary>
    public class RebootLogMessage : MessageTypeBase {
        
        /// <summary>
        /// Kept separately from the list, so it is not derived from RebootLog.Count. Each value
        /// travels as sent.
        /// </summary>
        private byte rebootCount;
        
        /// <summary>
        /// Elements are RebootLogStamp objects that serialize themselves through ICustomType.
        /// </summary>
        private System.ComponentModel.BindingList<EVTEVO.Protocol.Centro.RebootLogStamp> rebootLog;
        
        public byte RebootCount {
            get {
                return this.rebootCount;
            }
            set {
                if ((this.rebootCount != value)) {
                    this.rebootCount = value;
                    this.dirty = true;
                }
            }
        }
        
        /// <summary>
        /// Returns the live list; adding or removing stamps sets dirty through the handler.
        /// </summary>
        public System.Collections.Generic.IList<EVTEVO.Protocol.Centro.RebootLogStamp> RebootLog {
            get {
                return this.rebootLog;
            }
        }
        
        public RebootLogMessage(Classes messageClass) : 
                base(messageClass, ((byte)(EVTEVO.Protocol.Centro.Service.Number)), ((byte)(MessageTypes.RebootLog))) {
            // Only this constructor creates the list. On a message built from bytes, ParseData
            // must run first.
            this.rebootLog = new System.ComponentModel.BindingList<EVTEVO.Protocol.Centro.RebootLogStamp>();
            rebootLog.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.rebootLog_ListChanged);
        }
        
        public RebootLogMessage(System.Collections.Generic.IList<byte> data) : 
                base(data) {
        }
        
        /// <summary>
        /// Writes rebootCount, then the entry count, then each stamp in list order.
        /// </summary>
        protected override void BuildData() {
            System.Collections.Generic.List<byte> outArray = new System.Collections.Generic.List<byte>();
            ProtocolStream protStream = new ProtocolStream(outArray);
            protStream.Write(this.rebootCount);
            short dataCount = ((short)(this.rebootLog.Count));
            protStream.Write(dataCount);
            for (int i = 0; (i < dataCount); i = (i + 1)) {
                EVTEVO.Protocol.Centro.RebootLogStamp data = this.rebootLog[i];
                // The cast selects ProtocolStream's ICustomType overload, so the stamp writes its
                // own fields.
                protStream.Write(((ICustomType)(data)));
            }
            this.SetData(outArray);
        }
        
        protected override void ParseData() {
            // A fresh list replaces any earlier one and is rehooked.
            this.rebootLog = new System.ComponentModel.BindingList<EVTEVO.Protocol.Centro.RebootLogStamp>();
            rebootLog.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.rebootLog_ListChanged);
            ProtocolStream protStream = new ProtocolStream(this.data);
            protStream.Read(out this.rebootCount);
            // A count of 0 leaves RebootLog empty.
            short dataCount = 0;
            protStream.Read(out dataCount);
            this.RebootLog.Clear();
            for (int i = 0; (i < dataCount); i = (i + 1)) {
                // Each entry needs a new instance that Read then fills in place, so RebootLogStamp
                // must have a parameterless constructor.
                EVTEVO.Protocol.Centro.RebootLogStamp data = new EVTEVO.Protocol.Centro.RebootLogStamp();
                protStream.Read(((ICustomType)(data)));
                // Each Add raises ListChanged, so decoding entries sets dirty.
                this.RebootLog.Add(data);
            }
        }
        
        /// <summary>
        /// Any change to the stamp list sets dirty.
        /// </summary>
        private void rebootLog_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e) {
            this.dirty = true;
        }
    }
    
    /// <summary>
    /// Carries no fields. Its meaning rests on type id 84.
    /// </summary>
    public class RebootLogClearMessage : MessageTypeBase {
        
        public RebootLogClearMessage(Classes messageClass) : 
                base(messageClass, ((byte)(EVTEVO.Protocol.Centro.Service.Number)), ((byte)(MessageTypes.RebootLogClear))) {
        }
        
        public RebootLogClearMessage(System.Collections.Generic.IList<byte> data) : 
                base(data) {
        }
        
        /// <summary>
        /// Writes nothing and does not call SetData.
        /// </summary>
        protected override void BuildData() {
        }
        
        /// <summary>
        /// Nothing to decode.
        /// </summary>
        protected override void ParseData() {
        }
    }
    
    /// <summary>
    /// Byte type ids for this service, passed as the third base-constructor argument above. Most
    /// requests and their responses take consecutive numbers. Ids 15, 16, 31 to 49 and 71 are not
    /// defined here.
    /// </summary>
    public class MessageTypes {
        
        /// <summary>
        /// The ids from 1 to 30 belong to types with no class shown in this namespace; only ids 65
        /// to 84 have classes above.
        /// </summary>
        public const byte GeneralStatusRequest = 1;
        
        public const byte GeneralStatusResponse = 2;
        
        public const byte ImageUploadStart = 3;
        
        public const byte ImageUploadStartResponse = 4;
        
        public const byte ImageChunkUpload = 5;
        
        public const byte ImageChunkUploadResponse = 6;
        
        public const byte ImageUploadEnd = 7;
        
        public const byte ImageUploadEndResponse = 8;
        
        public const byte ProfileUploadStart = 9;
        
        public const byte ProfileUploadStartResponse = 10;
        
        public const byte ProfileChunkUpload = 11;
        
        public const byte ProfileChunkUploadResponse = 12;
        
        public const byte ProfileUploadEnd = 13;
        
        public const byte ProfileUploadEndResponse = 14;
        
        /// <summary>
        /// Numbering skips from 14 to 17 here.
        /// </summary>
        public const byte ConfigurationUpload = 17;
        
        public const byte ConfigurationUploadResponse = 18;
        
        public const byte ConfigurationDownload = 19;
        
        public const byte ConfigurationDownloadResponse = 20;
        
        public const byte UploadEnd = 21;
        
        public const byte SystemIdUpload = 22;
        
        public const byte SystemIdUploadResponse = 23;
        
        public const byte SystemIdDownload = 24;
        
        public const byte SystemIdDownloadResponse = 25;
        
        public const byte ProfileDownloadStart = 26;
        
        public const byte ProfileDownloadStartResponse = 27;
        
        public const byte ProfileNextChunkDownload = 28;
        
        public const byte ProfileChunkDownload = 29;
        
        public const byte ProfileDownloadEnd = 30;
        
        /// <summary>
        /// The next block starts at 50.
        /// </summary>
        public const byte InputGain = 50;
        
        public const byte InputMute = 51;
        
        public const byte InputForce = 52;
        
        public const byte PAOutputGain = 53;
        
        public const byte PAMute = 54;
        
        public const byte PANoise = 55;
        
        public const byte InputGroup = 56;
        
        public const byte InputLowPass = 57;
        
        public const byte InputHighPass = 58;
        
        public const byte InputPhase = 59;
        
        public const byte GroupCommonModeThreshold = 60;
        
        public const byte ModeMicrophoneGain = 61;
        
        public const byte ModeMicrophoneEnabled = 62;
        
        public const byte ModeMicrophoneCamera = 63;
        
        public const byte ModeMicrophoneForced = 64;
        
        /// <summary>
        /// This id and every later one has a matching message class above.
        /// </summary>
        public const byte OutputMicrophoneMixMinusAttenuation = 65;
        
        public const byte OutputMicrophoneEnabled = 66;
        
        public const byte OutputNoiseAttenuation = 67;
        
        public const byte OutputOutputAttenuation = 68;
        
        public const byte Debug = 69;
        
        public const byte MicrophoneMute = 70;
        
        /// <summary>
        /// Id 71 is not used; MicrophoneMute is 70 and MicrophoneLED is 72.
        /// </summary>
        public const byte MicrophoneLED = 72;
        
        public const byte MicrophoneButton = 73;
        
        public const byte SaveLiveProfileSettings = 74;
        
        public const byte SaveLiveProfileSettingsResult = 75;
        
        public const byte SetCameraProperty = 76;
        
        public const byte SaveLiveConfiguration = 77;
        
        public const byte SaveLiveConfigurationResult = 78;
        
        public const byte SetBundle = 79;
        
        public const byte SetBundleResponse = 80;
        
        public const byte ErrorResponse = 81;
        
        public const byte RequestRebootLog = 82;
        
        public const byte RebootLog = 83;
        
        /// <summary>
        /// Highest id defined here.
        /// </summary>
        public const byte RebootLogClear = 84;
    }
    
    /// <summary>
    /// Holds the one service number that every class constructor above passes to the base.
    /// </summary>
    public class Service {
        
        /// <summary>
        /// Cast to byte at each use even though it is already a byte constant.
        /// </summary>
        public const byte Number = 19;
    }
}
