/*
 * Defines a message with an empty body, built with the fixed pair 19, 30. Neither BuildData nor
 * ParseData reads or writes any fields.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class ProfileDownloadEndMessage : MessageTypeBase
	{
		#region Construction & Destruction

		public ProfileDownloadEndMessage(Classes messageClass) : base(messageClass, 19, 30)
		{
		}

		public ProfileDownloadEndMessage(IList<Byte> data) : base(data)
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
