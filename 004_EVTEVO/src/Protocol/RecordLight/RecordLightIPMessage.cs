/*
 * Carries network settings: a static-address flag, four address strings and a success flag.
 * BuildData serializes them in a fixed order and ParseData reads them back. The strings start
 * empty rather than null, so a fresh message hands empty strings to ProtocolStream for addresses
 * never set.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.RecordLight {
  public class RecordLightIPMessage : MessageTypeBase {
    private bool staticAddress = false;
    private string iPAddress = "";
    private string subnetMask = "";
    private string gateway = "";
    private string dNSServer = "";
    private bool success = false;
    public bool StaticAddress {
      get {
        return staticAddress;
      }
      set {
        if(staticAddress != value) {
          staticAddress = value;
          dirty = true;
        }
      }
    }
    public string IPAddress {
      get {
        return iPAddress;
      }
      set {
        // String != compares contents, so assigning an equal string from another source does not
        // set dirty; the other string setters behave the same way.
        if(iPAddress != value) {
          iPAddress = value;
          dirty = true;
        }
      }
    }
    public string SubnetMask {
      get {
        return subnetMask;
      }
      set {
        if(subnetMask != value) {
          subnetMask = value;
          dirty = true;
        }
      }
    }
    public string Gateway {
      get {
        return gateway;
      }
      set {
        if(gateway != value) {
          gateway = value;
          dirty = true;
        }
      }
    }
    public string DNSServer {
      get {
        return dNSServer;
      }
      set {
        if(dNSServer != value) {
          dNSServer = value;
          dirty = true;
        }
      }
    }
    public bool Success {
      get {
        return success;
      }
      set {
        if(success != value) {
          success = value;
          dirty = true;
        }
      }
    }
    public RecordLightIPMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.RecordLight.Service.Number, MessageTypes.RecordLightIP) {
    }
    public RecordLightIPMessage(IList<byte> data) : base(data) {
    }
    protected override void BuildData() {
      List<byte> data = new List<byte>();
      ProtocolStream stream = new ProtocolStream(data);
      // The order is flag, address, mask, gateway, DNS server, success. ParseData reads the same
      // six fields in the same order, so any change must be made on both sides or every later
      // field shifts.
      stream.Write(staticAddress);
      stream.Write(iPAddress);
      stream.Write(subnetMask);
      stream.Write(gateway);
      stream.Write(dNSServer);
      stream.Write(success);
      SetData(data);
    }
    protected override void ParseData() {
      ProtocolStream stream = new ProtocolStream(data);
      stream.Read(out staticAddress);
      stream.Read(out iPAddress);
      stream.Read(out subnetMask);
      stream.Read(out gateway);
      stream.Read(out dNSServer);
      stream.Read(out success);
    }
  }
}
