/*
 * Defines a message with an empty body, built with the fixed pair 19, 21. BuildData and ParseData
 * do nothing.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class UploadEndMessage : MessageTypeBase
	{
		#region Construction & Destruction

		public UploadEndMessage(Classes messageClass) : base(messageClass, 19, 21)
		{
		}

		public UploadEndMessage(IList<Byte> data) : base(data)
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
