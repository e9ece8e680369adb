/*
 * Turns private mode on or off by carrying one flag. The setter sets dirty on change, BuildData
 * writes the flag, and ParseData reads it.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Session
{
	public class SetPrivateModeMessage : MessageTypeBase
	{
		/// <summary>
		/// The @ prefix lets the C# keyword private be used as the field name.
		/// </summary>
		private bool @private;

		public bool Private
		{
			get { return @private; }
			set
			{
				if (@private != value)
				{
					@private = value;
					dirty = true;
				}
			}
		}

		public SetPrivateModeMessage(Classes messageClass) :
			base(messageClass, EVTEVO.Protocol.Session.Service.Number, MessageTypes.SetPrivateMode)
		{ }

		public SetPrivateModeMessage(IList<byte> data) : base(data) { }

		protected override void BuildData()
		{
			List<byte> data = new List<byte>();
			ProtocolStream stream = new ProtocolStream(data);
			stream.Write(@private);
			SetData(data);
		}

		protected override void ParseData()
		{
			ProtocolStream stream = new ProtocolStream(data);
			stream.Read(out @private);
		}
	}
}
