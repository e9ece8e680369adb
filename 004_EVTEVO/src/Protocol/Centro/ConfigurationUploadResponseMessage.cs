/*
 * Carries a single status byte for the message built with the fixed pair 19, 18. BuildData writes
 * the byte as the whole body, and ParseData reads it back into the field.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Centro
{
	public class ConfigurationUploadResponseMessage : MessageTypeBase
	{
		#region Construction & Destruction

		public ConfigurationUploadResponseMessage(Classes messageClass) : base(messageClass, 19, 18)
		{
		}

		public ConfigurationUploadResponseMessage(IList<Byte> data) : base(data)
		{
		}

		#endregion

		#region Public Members

		#region Status

		/// <summary>
		/// The setter sets dirty only when the value actually changes, so assigning the current
		/// status leaves dirty as it was.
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

			// Assigns the field directly rather than through the setter, so parsing does not set
			// dirty.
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
