/*
 * Carries the session to load: the master and session database ids, the master identifier, title
 * and type, and two flags for starting now and for a new session. Each setter sets the inherited
 * dirty flag only when the value differs. BuildData serializes the fields into a new byte list
 * passed to SetData, and ParseData reads them back from the received data.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Session
{
	public class LoadSessionMessage : MessageTypeBase
	{
		private Guid masterDBID;
		private string masterIdentifier = "";
		private string masterTitle = "";
		private string masterType = "";
		private bool startNow;
		private bool isNewSession;
		private Guid sessionDBID;

		public Guid MasterDBID
		{
			get { return masterDBID; }
			set
			{
				// Comparing first means that assigning the same value leaves dirty unchanged.
				if (masterDBID != value)
				{
					masterDBID = value;
					dirty = true;
				}
			}
		}

		public Guid SessionDBID
		{
			get { return sessionDBID; }
			set
			{
				if (sessionDBID != value)
				{
					sessionDBID = value;
					dirty = true;
				}
			}
		}

		public string MasterIdentifier
		{
			get { return masterIdentifier; }
			set
			{
				if (masterIdentifier != value)
				{
					masterIdentifier = value;
					dirty = true;
				}
			}
		}

		public string MasterTitle
		{
			get { return masterTitle; }
			set
			{
				if (masterTitle != value)
				{
					masterTitle = value;
					dirty = true;
				}
			}
		}

		public string MasterType
		{
			get { return masterType; }
			set
			{
				if (masterType != value)
				{
					masterType = value;
					dirty = true;
				}
			}
		}

		public bool StartNow
		{
			get { return startNow; }
			set
			{
				if (startNow != value)
				{
					startNow = value;
					dirty = true;
				}
			}
		}

		public bool IsNewSession
		{
			get { return isNewSession; }
			set
			{
				if (isNewSession != value)
				{
					isNewSession = value;
					dirty = true;
				}
			}
		}

		public LoadSessionMessage(Classes messageClass) :
			base(messageClass, EVTEVO.Protocol.Session.Service.Number, MessageTypes.LoadSession)
		{ }

		public LoadSessionMessage(IList<byte> data) : base(data) { }

		/// <summary>
		/// The wire order is masterDBID, sessionDBID, then the three strings and the two flags,
		/// which differs from the field declaration order. ParseData must read in exactly this
		/// order.
		/// </summary>
		protected override void BuildData()
		{
			List<byte> data = new List<byte>();
			ProtocolStream stream = new ProtocolStream(data);
			stream.Write(masterDBID);
			stream.Write(sessionDBID);
			stream.Write(masterIdentifier);
			stream.Write(masterTitle);
			stream.Write(masterType);
			stream.Write(startNow);
			stream.Write(isNewSession);
			SetData(data);
		}

		protected override void ParseData()
		{
			ProtocolStream stream = new ProtocolStream(data);
			stream.Read(out masterDBID);
			stream.Read(out sessionDBID);
			stream.Read(out masterIdentifier);
			stream.Read(out masterTitle);
			stream.Read(out masterType);
			stream.Read(out startNow);
			stream.Read(out isNewSession);
		}
	}
}
