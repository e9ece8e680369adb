using System.Collections.Generic;
using System.ComponentModel;

namespace EVTEVO.Protocol.Session
{
	public class SessionStartErrorMessage : MessageTypeBase
	{
		private BindingList<ErrorInfo> recordersFailedToStart;

		public IList<ErrorInfo> RecordersFailedToStart
		{
			get { return recordersFailedToStart; }
		}

		public SessionStartErrorMessage(Classes messageClass) :
			base(messageClass, EVTEVO.Protocol.Session.Service.Number, MessageTypes.SessionStartError)
		{
			// these are always dynamically generated from recording devices
			// and it's easier to handle this than deal with removing
			// devices from the collection that don't report
			recordersFailedToStart = new BindingList<ErrorInfo>();
			recordersFailedToStart.ListChanged += recordersFailedToStart_ListChanged;
		}

		public SessionStartErrorMessage(IList<byte> data) : base(data) { }

		protected override void BuildData()
		{
			List<byte> data = new List<byte>();
			ProtocolStream stream = new ProtocolStream(data);

			// Count goes on the wire as a 16-bit value, so the list is expected to stay within
			// short range.
			short count = (short)recordersFailedToStart.Count;
			stream.Write(count);

			for (int i = 0; i < count; i++)
			{
				stream.Write(RecordersFailedToStart[i]);
			}
			
			SetData(data);
		}

		/// <summary>
		/// The list is replaced, not reused, and the handler reattached so later edits still mark
		/// the message dirty.
		/// </summary>
		protected override void ParseData()
		{
			// these are always dynamically generated from recording devices
			// and it's easier to handle this than deal with removing
			// devices from the collection that don't report
			recordersFailedToStart = new BindingList<ErrorInfo>();
			recordersFailedToStart.ListChanged += recordersFailedToStart_ListChanged;

			ProtocolStream stream = new ProtocolStream(data);
			short count = 0;
			stream.Read(out count);

			// Clear on the fresh list fires ListChanged and sets dirty, as does each Add below.
			RecordersFailedToStart.Clear();
			for (int i = 0; i < count; i++)
			{
				ErrorInfo error = new ErrorInfo();
				stream.Read(error);
				RecordersFailedToStart.Add(error);
			}
		}

		/// <summary>
		/// Any add, remove or reset in the list marks the message for rebuild.
		/// </summary>
		private void recordersFailedToStart_ListChanged(object sender, ListChangedEventArgs e)
		{
			// this gets set to dirty whenever the list is modified
			dirty = true;
		}
	}
}
