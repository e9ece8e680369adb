/*
 * Reports a general session error as one ErrorInfo. BuildData writes it through ProtocolStream,
 * and ParseData reads it back.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Session
{
	public class SessionGeneralErrorMessage : MessageTypeBase
	{
		private ErrorInfo error;

		public ErrorInfo Error
		{
			get { return error; }
			set
			{
				if (error != value)
				{
					error = value;
					dirty = true;
				}
			}
		}

		public SessionGeneralErrorMessage(Classes messageClass) :
			base(messageClass, EVTEVO.Protocol.Session.Service.Number, MessageTypes.SessionGeneralError)
		{
			error = new ErrorInfo();
		}

		public SessionGeneralErrorMessage(IList<byte> data) : base(data) { }

		protected override void BuildData()
		{
			List<byte> data = new List<byte>();
			ProtocolStream stream = new ProtocolStream(data);
			stream.Write(error);
			SetData(data);
		}

		protected override void ParseData()
		{
			// The byte-list constructor leaves error unset, so a fresh instance is made here for
			// Read to fill.
			error = new ErrorInfo();
			ProtocolStream stream = new ProtocolStream(data);
			stream.Read(error);
		}
	}
}
