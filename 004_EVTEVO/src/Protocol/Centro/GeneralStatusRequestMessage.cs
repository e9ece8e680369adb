/*
 * Status request with no payload: BuildData and ParseData are empty, so it carries only the class
 * and the bytes 19 and 1 given to the base constructor.
 */
using System.Collections.Generic;


namespace EVTEVO.Protocol.Centro
{
	public class GeneralStatusRequestMessage : MessageTypeBase
	{
		public GeneralStatusRequestMessage(Classes messageClass)
			: base(messageClass,
				(byte)19,
				(byte)1)
		{
		}

		public GeneralStatusRequestMessage(IList<byte> data)
			: base(data)
		{
		}


		protected override void BuildData()
		{
		}

		protected override void ParseData()
		{
		}
	}
}
