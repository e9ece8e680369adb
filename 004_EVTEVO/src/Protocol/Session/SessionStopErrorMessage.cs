using System.Collections.Generic;
using System.ComponentModel;

namespace EVTEVO.Protocol.Session
{
	public class SessionStopErrorMessage : MessageTypeBase
	{
		private BindingList<ErrorInfo> recordersFailedToStop;

		public IList<ErrorInfo> RecordersFailedToStop
		{
			get { return recordersFailedToStop; }
		}

		public SessionStopErrorMessage(Classes messageClass) :
			base(messageClass, EVTEVO.Protocol.Session.Service.Number, MessageTypes.SessionStopError)
		{
			// these are always dynamically generated from recording devices
			// and it's easier to handle this than deal with removing
			// devices from the collection that don't report
			recordersFailedToStop = new BindingList<ErrorInfo>();
			recordersFailedToStop.ListChanged += recordersFailedToStop_ListChanged;
		}

		public SessionStopErrorMessage(IList<byte> data) : base(data) { }

		protected override void BuildData()
		{
			List<byte> data = new List<byte>();
			ProtocolStream stream = new ProtocolStream(data);

			// Count is sent as a short ahead of the entries so the reader knows how many ErrorInfo
			// records follow.
			short count = (short)recordersFailedToStop.Count;
			stream.Write(count);

			for (int i = 0; i < count; i++)
			{
				stream.Write(RecordersFailedToStop[i]);
			}
			
			SetData(data);
		}

		protected override void ParseData()
		{
			// these are always dynamically generated from recording devices
			// and it's easier to handle this than deal with removing
			// devices from the collection that don't report
			recordersFailedToStop = new BindingList<ErrorInfo>();
			recordersFailedToStop.ListChanged += recordersFailedToStop_ListChanged;

			// Clear and each Add below raise ListChanged, so a parsed message ends up dirty.
			ProtocolStream stream = new ProtocolStream(data);
			short count = 0;
			stream.Read(out count);

			RecordersFailedToStop.Clear();
			for (int i = 0; i < count; i++)
			{
				ErrorInfo error = new ErrorInfo();
				stream.Read(error);
				RecordersFailedToStop.Add(error);
			}
		}

		private void recordersFailedToStop_ListChanged(object sender, ListChangedEventArgs e)
		{
			// this gets set to dirty whenever the list is modified
			dirty = true;
		}
	}
}
