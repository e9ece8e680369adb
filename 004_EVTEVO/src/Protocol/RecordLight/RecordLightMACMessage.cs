/*
 * Holds six separate bytes named Byte1 to Byte6. BuildData writes them to the payload in that
 * order and ParseData reads them back in the same order. Each has its own property whose setter
 * marks the message dirty only on a real change.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.RecordLight {
  public class RecordLightMACMessage : MessageTypeBase {
    /// <summary>
    /// Byte1 is the first byte on the wire and Byte6 the last. There is no array, so each byte has
    /// its own field, property, Write and Read.
    /// </summary>
    private byte byte1;
    private byte byte2;
    private byte byte3;
    private byte byte4;
    private byte byte5;
    private byte byte6;
    public byte Byte1 {
      get {
        return byte1;
      }
      set {
        if(byte1 != value) {
          byte1 = value;
          dirty = true;
        }
      }
    }
    public byte Byte2 {
      get {
        return byte2;
      }
      set {
        if(byte2 != value) {
          byte2 = value;
          dirty = true;
        }
      }
    }
    public byte Byte3 {
      get {
        return byte3;
      }
      set {
        if(byte3 != value) {
          byte3 = value;
          dirty = true;
        }
      }
    }
    public byte Byte4 {
      get {
        return byte4;
      }
      set {
        if(byte4 != value) {
          byte4 = value;
          dirty = true;
        }
      }
    }
    public byte Byte5 {
      get {
        return byte5;
      }
      set {
        if(byte5 != value) {
          byte5 = value;
          dirty = true;
        }
      }
    }
    public byte Byte6 {
      get {
        return byte6;
      }
      set {
        if(byte6 != value) {
          byte6 = value;
          dirty = true;
        }
      }
    }
    public RecordLightMACMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.RecordLight.Service.Number, MessageTypes.RecordLightMAC) {
    }
    public RecordLightMACMessage(IList<byte> data) : base(data) {
    }
    protected override void BuildData() {
      List<byte> data = new List<byte>();
      ProtocolStream stream = new ProtocolStream(data);
      // The write order must match the Read order in ParseData. For example, values 1 to 6 in
      // Byte1 through Byte6 go out as 1, 2, 3, 4, 5, 6, and a parse restores each to the same
      // property.
      stream.Write(byte1);
      stream.Write(byte2);
      stream.Write(byte3);
      stream.Write(byte4);
      stream.Write(byte5);
      stream.Write(byte6);
      SetData(data);
    }
    protected override void ParseData() {
      ProtocolStream stream = new ProtocolStream(data);
      stream.Read(out byte1);
      stream.Read(out byte2);
      stream.Read(out byte3);
      stream.Read(out byte4);
      stream.Read(out byte5);
      stream.Read(out byte6);
    }
  }
}
