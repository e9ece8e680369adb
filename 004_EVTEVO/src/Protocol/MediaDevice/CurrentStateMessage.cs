/*
 * Carries a media device's playback status as a message of the media service: a state string,
 * position and total duration in seconds, a timeline timestamp and a volume. Each setter flags the
 * message dirty only when the value actually changes. BuildData serialises the five fields through
 * ProtocolStream and hands the bytes to SetData. ParseData reads them back from data in the same
 * order.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.MediaDevice
{
  public class CurrentStateMessage : MessageTypeBase
  {
    string state = "";

    int currentPostionSeconds;
    int totalDuration;

    DateTime currentTimelineDateTime;

    int volume;

    /// <summary>
    /// Assigning a value equal to the current one leaves dirty untouched, so repeated identical
    /// updates do not mark the message as changed.
    /// </summary>
    public string State { get { return state; } set { if (state != value) { state = value; dirty = true; } } }
    public int CurrentPostionSeconds { get { return currentPostionSeconds; } set { if (currentPostionSeconds != value) { currentPostionSeconds = value; dirty = true; } } }
    public int TotalDuration { get { return totalDuration; } set { if (totalDuration != value) { totalDuration = value; dirty = true; } } }
    public DateTime CurrentTimelineDateTime { get { return currentTimelineDateTime; } set { if (currentTimelineDateTime != value) { currentTimelineDateTime = value; dirty = true; } } }

    public int Volume { get { return volume; } set { if (volume != value) { volume = value; dirty = true; } } }

    public CurrentStateMessage(Classes messageClass) : base(messageClass, MediaDevice.Service.Number, MessageTypes.CurrentState) { }

    public CurrentStateMessage(IList<byte> data) : base(data) { }

    /// <summary>
    /// The write order here is the wire layout, and ParseData must read fields in exactly this
    /// sequence. Adding or reordering a field means changing both methods together.
    /// </summary>
    protected override void BuildData()
    {
      List<byte> data = new List<byte>();
      ProtocolStream protocolData = new ProtocolStream(data);
      protocolData.Write(state);
      protocolData.Write(currentPostionSeconds);
      protocolData.Write(totalDuration);
      protocolData.Write(currentTimelineDateTime);
      protocolData.Write(volume);

      SetData(data);
    }

    protected override void ParseData()
    {
      ProtocolStream protocolData = new ProtocolStream(data);
      protocolData.Read(out state);
      protocolData.Read(out currentPostionSeconds);
      protocolData.Read(out totalDuration);
      protocolData.Read(out currentTimelineDateTime);
      protocolData.Read(out volume);
    }
  }
}
