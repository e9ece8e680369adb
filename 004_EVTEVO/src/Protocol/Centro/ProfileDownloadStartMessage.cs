/*
 * Defines a message with no body, built with the fixed pair 19, 26. Its BuildData and ParseData
 * are both empty.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class ProfileDownloadStartMessage : MessageTypeBase
	{
		#region Construction & Destruction

		public ProfileDownloadStartMessage(Classes messageClass) : base(messageClass, 19, 26)
		{
		}

		public ProfileDownloadStartMessage(IList<Byte> data) : base(data)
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
