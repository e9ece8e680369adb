/*
 * Defines a payload-free record status request for the recording service, stamped with that
 * service's number and the RecordStatusRequest type.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Recording
{
    public class RecordStatusRequestMessage : MessageTypeBase
    {
        #region Constructors
        public RecordStatusRequestMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Recording.Service.Number, MessageTypes.RecordStatusRequest)
        {
        }

        public RecordStatusRequestMessage(IList<byte> data)
            : base(data)
        {
        }
        #endregion

        #region Data
        /// <summary>
        /// The message declares no fields, so nothing is written here or parsed in ParseData.
        /// </summary>
        protected override void BuildData()
        {
        }

        protected override void ParseData()
        {
        }
        #endregion
    }
}
