/*
 * Defines a message with an empty body, built with the fixed pair 19, 28. Both overrides do
 * nothing, so only the base class's handling applies.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class ProfileNextChunkDownloadMessage : MessageTypeBase
	{
		#region Construction & Destruction

		public ProfileNextChunkDownloadMessage(Classes messageClass) : base(messageClass, 19, 28)
		{
		}

		public ProfileNextChunkDownloadMessage(IList<Byte> data) : base(data)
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
