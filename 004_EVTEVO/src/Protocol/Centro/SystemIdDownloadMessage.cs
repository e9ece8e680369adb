/*
 * Defines a message that carries no payload, built with the fixed pair 19, 24. BuildData and
 * ParseData are both empty.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class SystemIdDownloadMessage : MessageTypeBase
	{
		#region Construction & Destruction

		public SystemIdDownloadMessage(Classes messageClass) : base(messageClass, 19, 24)
		{
		}

		public SystemIdDownloadMessage(IList<Byte> data) : base(data)
		{
		}

		#endregion

		#region Protected Members

		protected override void BuildData()
		{
		}

		protected override void ParseData()
		{
		}
		#endregion
	}
}
