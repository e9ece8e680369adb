/*
 * Defines the StartRecord command, which has no payload, so both data hooks are empty;
 * MessageSwitch raises its event only when the class is Command.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Recording
{
    public class StartRecordMessage : MessageTypeBase
    {
        #region Constructors
        public StartRecordMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Recording.Service.Number, MessageTypes.StartRecord)
        {
        }

        public StartRecordMessage(IList<byte> data)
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
