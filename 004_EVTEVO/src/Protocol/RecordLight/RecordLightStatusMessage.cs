/*
 * Reports firmware and bootloader versions as three bytes each (major, minor, revision), plus a
 * flag for whether the device is in its bootloader. BuildData writes the seven fields in
 * declaration order and ParseData reads them back the same way, so both must change together. Each
 * setter sets the inherited dirty flag only when the value differs.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.RecordLight {
  public class RecordLightStatusMessage : MessageTypeBase {
    /// <summary>
    /// Each version part is its own byte, so each ranges from 0 to 255. Firmware 2.1.5 is stored as
    /// 2, 1 and 5 in these three fields.
    /// </summary>
    private byte firmwareVersionMajor;
    private byte firmwareVersionMinor;
    private byte firmwareVersionRevision;
    /// <summary>
    /// The bootloader version uses the same three-byte layout as the firmware version and follows
    /// it in the payload.
    /// </summary>
    private byte bootloaderVersionMajor;
    private byte bootloaderVersionMinor;
    private byte bootloaderVersionRevision;
    /// <summary>
    /// This flag is the last field both written and read.
    /// </summary>
    private bool isInBootloader;
    public byte FirmwareVersionMajor {
      get {
        return firmwareVersionMajor;
      }
      set {
        if(firmwareVersionMajor != value) {
          firmwareVersionMajor = value;
          dirty = true;
        }
      }
    }
    public byte FirmwareVersionMinor {
      get {
        return firmwareVersionMinor;
      }
      set {
        if(firmwareVersionMinor != value) {
          firmwareVersionMinor = value;
          dirty = true;
        }
      }
    }
    public byte FirmwareVersionRevision {
      get {
        return firmwareVersionRevision;
      }
      set {
        if(firmwareVersionRevision != value) {
          firmwareVersionRevision = value;
          dirty = true;
        }
      }
    }
    public byte BootloaderVersionMajor {
      get {
        return bootloaderVersionMajor;
      }
      set {
        if(bootloaderVersionMajor != value) {
          bootloaderVersionMajor = value;
          dirty = true;
        }
      }
    }
    public byte BootloaderVersionMinor {
      get {
        return bootloaderVersionMinor;
      }
      set {
        if(bootloaderVersionMinor != value) {
          bootloaderVersionMinor = value;
          dirty = true;
        }
      }
    }
    public byte BootloaderVersionRevision {
      get {
        return bootloaderVersionRevision;
      }
      set {
        if(bootloaderVersionRevision != value) {
          bootloaderVersionRevision = value;
          dirty = true;
        }
      }
    }
    public bool IsInBootloader {
      get {
        return isInBootloader;
      }
      set {
        if(isInBootloader != value) {
          isInBootloader = value;
          dirty = true;
        }
      }
    }
    public RecordLightStatusMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.RecordLight.Service.Number, MessageTypes.RecordLightStatus) {
    }
    public RecordLightStatusMessage(IList<byte> data) : base(data) {
    }
    protected override void BuildData() {
      List<byte> data = new List<byte>();
      ProtocolStream stream = new ProtocolStream(data);
      // Firmware bytes come first, then bootloader bytes, then the flag. For firmware 2.1.5,
      // bootloader 1.0.0 and bootloader mode off, the payload carries 2, 1, 5, 1, 0, 0 and false.
      stream.Write(firmwareVersionMajor);
      stream.Write(firmwareVersionMinor);
      stream.Write(firmwareVersionRevision);
      stream.Write(bootloaderVersionMajor);
      stream.Write(bootloaderVersionMinor);
      stream.Write(bootloaderVersionRevision);
      stream.Write(isInBootloader);
      SetData(data);
    }
    protected override void ParseData() {
      ProtocolStream stream = new ProtocolStream(data);
      // The reads mirror BuildData field for field, so the major byte read here is the first byte
      // written there.
      stream.Read(out firmwareVersionMajor);
      stream.Read(out firmwareVersionMinor);
      stream.Read(out firmwareVersionRevision);
      stream.Read(out bootloaderVersionMajor);
      stream.Read(out bootloaderVersionMinor);
      stream.Read(out bootloaderVersionRevision);
      stream.Read(out isInBootloader);
    }
  }
}
