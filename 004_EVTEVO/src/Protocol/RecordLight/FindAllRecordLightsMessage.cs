/*
 * Carries a single Guid device ID. BuildData serializes it through ProtocolStream and ParseData
 * reads it back into the field.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.RecordLight {
  public class FindAllRecordLightsMessage : MessageTypeBase {
    private Guid deviceID;
    public Guid DeviceID {
      get {
        return deviceID;
      }
      set {
        // Guid != compares values, so only a different ID sets the dirty flag.
        if(deviceID != value) {
          deviceID = value;
          dirty = true;
        }
      }
    }
    public FindAllRecordLightsMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.RecordLight.Service.Number, MessageTypes.FindAllRecordLights) {
    }
    public FindAllRecordLightsMessage(IList<byte> data) : base(data) {
    }
    protected override void BuildData() {
      List<byte> data = new List<byte>();
      ProtocolStream stream = new ProtocolStream(data);
      // The Guid is the whole payload; a new field would need matching Write and Read calls in the
      // same position.
      stream.Write(deviceID);
      SetData(data);
    }
    protected override void ParseData() {
      ProtocolStream stream = new ProtocolStream(data);
      stream.Read(out deviceID);
    }
  }
}
