/*
 * Defines the recording service's StopRecord command, which has no payload: BuildData and
 * ParseData do nothing, and MessageSwitch dispatches it only when the class is Command.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Recording
{
    public class StopRecordMessage : MessageTypeBase
    {
        #region Constructors
        public StopRecordMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Recording.Service.Number, MessageTypes.StopRecord)
        {
        }

        public StopRecordMessage(IList<byte> data)
            : base(data)
        {
        }
        #endregion

        #region Data
        protected override void BuildData()
        {
        }

        protected override void ParseData()
        {
        }
        #endregion
    }
}
