/*
 * Carries a single status byte as the body of the message built with the fixed pair 19, 23.
 * BuildData writes the byte, and ParseData reads it back into the field without going through the
 * setter.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class SystemIdUploadResponseMessage : MessageTypeBase
	{
		#region Construction & Destruction

		public SystemIdUploadResponseMessage(Classes messageClass) : base(messageClass, 19, 23)
		{
		}

		public SystemIdUploadResponseMessage(IList<Byte> data) : base(data)
		{
		}

		#endregion

		#region Public Members

		#region Status

		/// <summary>
		/// The setter sets dirty only when the new status differs from the stored one.
		/// </summary>
		public Byte Status
		{
			get
			{
				return status;
			}
			set
			{
				if (status != value)
				{
					status = value;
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

			stream.Write(status);

			SetData(dataBuffer);
		}

		protected override void ParseData()
		{
			ProtocolStream stream = new ProtocolStream(data);

			stream.Read(out status);
		}
		#endregion

		#region Private Members

		#region Member Variables

		private Byte status;
		#endregion
		#endregion
	}
}
