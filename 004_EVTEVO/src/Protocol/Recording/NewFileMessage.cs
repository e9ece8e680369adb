/*
 * Defines the recording service's NewFile command, which has no payload: BuildData and ParseData
 * do nothing, so only the class, service number and type code passed to the base constructor set
 * it apart.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Recording
{
    public class NewFileMessage : MessageTypeBase
    {
        #region Constructors
        public NewFileMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Recording.Service.Number, MessageTypes.NewFile)
        {
        }

        public NewFileMessage(IList<byte> data)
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
