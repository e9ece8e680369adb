/*
 * Encodes a group byte and then a threshold byte as the body of the message built with the fixed
 * pair 19, 60. Setting either property to a different value sets dirty. ParseData reads the two
 * bytes back in the order BuildData writes them.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class GroupCommonModeThresholdMessage : MessageTypeBase
	{
		#region Construction & Destruction

		public GroupCommonModeThresholdMessage(Classes messageClass) : base(messageClass, 19, 60)
		{
		}

		public GroupCommonModeThresholdMessage(IList<Byte> data) : base(data)
		{
		}

		#endregion

		#region Public Members

		#region Group

		public Byte Group
		{
			get
			{
				return group;
			}
			set
			{
				if (group != value)
				{
					group = value;
					dirty = true;
				}
			}
		}
		#endregion

		#region Threshold

		public Byte Threshold
		{
			get
			{
				return threshold;
			}
			set
			{
				if (threshold != value)
				{
					threshold = value;
					dirty = true;
				}
			}
		}
		#endregion


		#endregion

		#region Protected Members

		protected override void BuildData()
		{
			List<Byte> dataBuffer = new List<Byte>();
			ProtocolStream stream = new ProtocolStream(dataBuffer);

			// This write order must match ParseData. Swapping the two writes would make a parsed
			// message report the threshold as the group.
			stream.Write(group);
			stream.Write(threshold);

			SetData(dataBuffer);
		}

		protected override void ParseData()
		{
			ProtocolStream stream = new ProtocolStream(data);

			// Reads go straight into the fields and bypass the setters, so a parsed message is not
			// marked dirty here.
			stream.Read(out group);
			stream.Read(out threshold);
		}
		#endregion

		#region Private Members

		#region Member Variables

		private Byte group;
		private Byte threshold;
		#endregion
		#endregion
	}
}
