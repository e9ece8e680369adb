using System.Collections.Generic;

namespace EVTEVO.Protocol.MediaDevice
{
    /// <summary>
    /// This message is sent when an External Control request is
    /// received for setting the volume or muting media volume.
    /// </summary>
    public class VolumeMessage : MessageTypeBase
    {
        #region Members

        /// <summary>
        /// The field shares its name with the setter's implicit parameter. The setter needs
        /// this.value to reach the field, while in the getter and in ParseData, value means the
        /// field.
        /// </summary>
        private int value;

        /// <summary>
        /// The value to set the volume to.
        /// </summary>
        public int Value
        {
            get { return value; }
            set
            {
                // Without this., the comparison would test the parameter against itself and the
                // field would never change.
                if (this.value != value)
                {
                    this.value = value;
                    dirty = true;
                }
            }
        }

        #endregion

        #region Contructors

        /// <summary>
        /// Constructs a VolumeMessage of the specified message class
        /// </summary>
        public VolumeMessage(Classes messageClass)
            : base(messageClass, 13, 10)
        {
        }

        /// <summary>
        /// Constructs a VolumeMessage as a result of reading the specified data
        /// </summary>
        public VolumeMessage(IList<byte> data) : base(data) { }

        #endregion

        #region MessageTypeBase Overrides

        /// <summary>
        /// Builds the Data using the Protocol.
        /// Called from Serialize() before protocol data is set.
        /// </summary>
        protected override void BuildData()
        {
            // The payload is the single int.
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);

            // value
            stream.Write(value);

            SetData(data);
        }

        /// <summary>
        /// Parses the Data previously set using the Protocol.
        /// Called from OnSetData()
        /// </summary>
        protected override void ParseData()
        {
            ProtocolStream stream = new ProtocolStream(data);

            // value
            stream.Read(out value);
        }

        #endregion
    }

}
