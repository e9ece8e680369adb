/*
 * Mirrors the step-back message for the StepForward code. It holds one integer that is flagged
 * dirty on change, written by BuildData and read back by ParseData.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.MediaDevice
{
  public class StepForwardMessage : MessageTypeBase
  {
    int value;

    public int Value { get { return value; } set { if (this.value != value) { this.value = value; dirty = true; } } }

    public StepForwardMessage(Classes messageClass) : base(messageClass, MediaDevice.Service.Number, MessageTypes.StepForward) { }

    /// <summary>
    /// Builds the message from an existing byte list, whereas the other constructor takes a message
    /// class and supplies the service number and StepForward code itself.
    /// </summary>
    public StepForwardMessage(IList<byte> data) : base(data) { }

    protected override void BuildData()
    {
      List<byte> data = new List<byte>();
      ProtocolStream protocolData = new ProtocolStream(data);
      protocolData.Write(value);

      SetData(data);
    }

    protected override void ParseData()
    {
      ProtocolStream protocolData = new ProtocolStream(data);
      protocolData.Read(out value);
    }
  }
} 
