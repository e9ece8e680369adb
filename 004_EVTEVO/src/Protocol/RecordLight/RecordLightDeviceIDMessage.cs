/*
 * Carries one Guid device ID. BuildData serializes it through ProtocolStream and ParseData
 * restores it into the same field.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.RecordLight {
  public class RecordLightDeviceIDMessage : MessageTypeBase {
    private Guid deviceID;
    public Guid DeviceID {
      get {
        return deviceID;
      }
      set {
        // Guid comparison is by value, so reassigning an equal ID leaves the dirty flag as it was.
        if(deviceID != value) {
          deviceID = value;
          dirty = true;
        }
      }
    }
    public RecordLightDeviceIDMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.RecordLight.Service.Number, MessageTypes.RecordLightDeviceID) {
    }
    public RecordLightDeviceIDMessage(IList<byte> data) : base(data) {
    }
    protected override void BuildData() {
      List<byte> data = new List<byte>();
      ProtocolStream stream = new ProtocolStream(data);
      // The Guid is the only payload field, and ParseData must read exactly what is written here.
      stream.Write(deviceID);
      SetData(data);
    }
    protected override void ParseData() {
      ProtocolStream stream = new ProtocolStream(data);
      stream.Read(out deviceID);
    }
  }
}
