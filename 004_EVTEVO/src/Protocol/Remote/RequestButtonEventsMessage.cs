/*
 * Asks the remote for a set of button event types, encoded as a 16-bit count followed by one byte
 * per event. The events list is a BindingList whose ListChanged handler sets dirty, so edits
 * through Events mark the message dirty just as a changed property would.
 */
using System.ComponentModel;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Remote
{
	public class RequestButtonEventsMessage : MessageTypeBase
	{
		private BindingList<byte> events;
		public IList<byte> Events { get { return events; } }

		public RequestButtonEventsMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.Remote.Service.Number, Remote.MessageTypes.RequestButtonEvents) 
		{
			events = new BindingList<byte>();
			events.ListChanged += new ListChangedEventHandler(events_ListChanged);
		}

		public RequestButtonEventsMessage(IList<byte> data) : base(data) { }

		protected override void BuildData()
		{
			List<byte> data = new List<byte>();
			ProtocolStream ps = new ProtocolStream(data);

			short eventsCount = (short)events.Count;
			ps.Write(eventsCount);

			for (int i = 0; i < eventsCount; i++)
			{
				ps.Write(events[i]);
			}

			SetData(data);
		}

		protected override void ParseData()
		{
			// The byte-list constructor creates no list, so ParseData builds and hooks one here;
			// each Add below then raises ListChanged and sets dirty.
			events = new BindingList<byte>();
			events.ListChanged += new ListChangedEventHandler(events_ListChanged);


			ProtocolStream ps = new ProtocolStream(data);

			short eventsCount = 0;
			ps.Read(out eventsCount);

			Events.Clear();
			for (int i = 0; i < eventsCount; i++)
			{
				byte item;
				ps.Read(out item);

				Events.Add(item);
			}
		}

		void events_ListChanged(object sender, ListChangedEventArgs e)
		{
			dirty = true;
		}
	}
}
