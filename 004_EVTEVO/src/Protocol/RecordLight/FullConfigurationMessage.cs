/*
 * Holds a list of RecordLightConfiguration entries and serializes it as a count followed by each
 * entry. A BindingList watcher sets the dirty flag whenever the list is edited through
 * Configuration.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace EVTEVO.Protocol.RecordLight {
  public class FullConfigurationMessage : MessageTypeBase {
    /// <summary>
    /// BindingList is used so its ListChanged event can mark the message dirty; Configuration
    /// exposes it without a setter.
    /// </summary>
    private BindingList<RecordLightConfiguration> configuration;
    public IList<RecordLightConfiguration> Configuration {
      get {
        return configuration;
      }
    }
    public FullConfigurationMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.RecordLight.Service.Number, MessageTypes.FullConfiguration) {
      configuration = new BindingList<RecordLightConfiguration>();
      configuration.ListChanged += new ListChangedEventHandler(configuration_ListChanged);
    }
    public FullConfigurationMessage(IList<byte> data) : base(data) {
    }
    protected override void BuildData() {
      List<byte> data = new List<byte>();
      ProtocolStream stream = new ProtocolStream(data);
      // The count is cast to short, so a list over 32767 entries would wrap negative and the loop
      // would write none. Two entries give count 2, then both configurations.
      short count = (short)configuration.Count;
      stream.Write(count);
      for(int i = 0; i < count; i++) {
        stream.Write(Configuration[i]);
      }
      SetData(data);
    }
    protected override void ParseData() {
      // The list is recreated here because the byte constructor creates neither a list nor a
      // handler.
      configuration = new BindingList<RecordLightConfiguration>();
      configuration.ListChanged += new ListChangedEventHandler(configuration_ListChanged);
      ProtocolStream stream = new ProtocolStream(data);
      short count = 0;
      stream.Read(out count);
      Configuration.Clear();
      for(int i = 0; i < count; i++) {
        RecordLightConfiguration config = new RecordLightConfiguration();
        stream.Read(config);
        Configuration.Add(config);
      }
    }
    private void configuration_ListChanged(object sender, ListChangedEventArgs e) {
      dirty = true;
    }
  }
}
