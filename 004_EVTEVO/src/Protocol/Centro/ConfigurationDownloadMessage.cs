/*
 * Defines a message with an empty body. BuildData and ParseData both do nothing, so all this class
 * adds to its base is the fixed pair 19, 19 passed to the base constructor.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class ConfigurationDownloadMessage : MessageTypeBase
	{
		#region Construction & Destruction

		public ConfigurationDownloadMessage(Classes messageClass) : base(messageClass, 19, 19)
		{
		}

		public ConfigurationDownloadMessage(IList<Byte> data) : base(data)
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
