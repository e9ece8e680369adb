/*
 * Carries one chunk of program data: a chunk index, a flag marking the last chunk, and a byte
 * list. BuildData writes the index, the flag, a count and then each byte; ParseData reads them
 * back in that order into a fresh list. The list's ListChanged handler sets dirty on any edit made
 * through ProgramData.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace EVTEVO.Protocol.RecordLight {
  public class RecordLightProgramUpdateMessage : MessageTypeBase {
    private short chunkIndex;
    private bool isLast;
    private BindingList<byte> programData;
    public short ChunkIndex {
      get {
        return chunkIndex;
      }
      set {
        if(chunkIndex != value) {
          chunkIndex = value;
          dirty = true;
        }
      }
    }
    public bool IsLast {
      get {
        return isLast;
      }
      set {
        if(isLast != value) {
          isLast = value;
          dirty = true;
        }
      }
    }
    public IList<byte> ProgramData {
      get {
        return programData;
      }
    }
    public RecordLightProgramUpdateMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.RecordLight.Service.Number, MessageTypes.RecordLightProgramUpdate) {
      programData = new BindingList<byte>();
      programData.ListChanged += new ListChangedEventHandler(programData_ListChanged);
    }
    public RecordLightProgramUpdateMessage(IList<byte> data) : base(data) {
    }
    protected override void BuildData() {
      List<byte> data = new List<byte>();
      ProtocolStream stream = new ProtocolStream(data);
      stream.Write(chunkIndex);
      stream.Write(isLast);
      // The count goes out as a short, so a list over 32767 bytes would wrap negative and the loop
      // would write none. Chunk 3 with IsLast true and four bytes is written as 3, true, 4, then
      // the four bytes.
      short count = (short)programData.Count;
      stream.Write(count);
      for(int i = 0; i < count; i++) {
        stream.Write(programData[i]);
      }
      SetData(data);
    }
    protected override void ParseData() {
      // The list is recreated here because the byte constructor creates no list of its own.
      programData = new BindingList<byte>();
      programData.ListChanged += new ListChangedEventHandler(programData_ListChanged);
      ProtocolStream stream = new ProtocolStream(data);
      stream.Read(out chunkIndex);
      stream.Read(out isLast);
      short count = 0;
      stream.Read(out count);
      ProgramData.Clear();
      for(int i = 0; i < count; i++) {
        byte programData0 = new byte();
        stream.Read(out programData0);
        ProgramData.Add(programData0);
      }
    }
    private void programData_ListChanged(object sender, ListChangedEventArgs e) {
      dirty = true;
    }
  }
}
