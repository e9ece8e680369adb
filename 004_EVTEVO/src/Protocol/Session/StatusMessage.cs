/*
 * Reports the session state: the current session and master ids, the master identifier and title,
 * and five flags for private mode, recording, loaded, started and a pending status change. Every
 * setter sets the inherited dirty flag only when the value differs. BuildData writes all nine
 * fields in declaration order into a new byte list handed to SetData, and ParseData reads them
 * back in that same order.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Session
{
	public class StatusMessage : MessageTypeBase
	{
		/// <summary>
		/// Guids default to Guid.Empty and the flags to false, so a status sent without setting
		/// them serializes empty ids and all flags false.
		/// </summary>
		private Guid currentSessionDBID;
		private Guid currentMasterDBID;
		private string currentMasterIdentifier = "";
		private string currentMasterTitle = "";
		private bool isPrivate;
		private bool isRecording;
		private bool sessionLoaded;
		private bool sessionStarted;
		private bool statusChangePending;

		public Guid CurrentSessionDBID
		{
			get { return currentSessionDBID; }
			set
			{
				if (currentSessionDBID != value)
				{
					currentSessionDBID = value;
					dirty = true;
				}
			}
		}

		public Guid CurrentMasterDBID
		{
			get { return currentMasterDBID; }
			set
			{
				if (currentMasterDBID != value)
				{
					currentMasterDBID = value;
					dirty = true;
				}
			}
		}

		public string CurrentMasterIdentifier
		{
			get { return currentMasterIdentifier; }
			set
			{
				if (currentMasterIdentifier != value)
				{
					currentMasterIdentifier = value;
					dirty = true;
				}
			}
		}

		public string CurrentMasterTitle
		{
			get { return currentMasterTitle; }
			set
			{
				if (currentMasterTitle != value)
				{
					currentMasterTitle = value;
					dirty = true;
				}
			}
		}

		public bool IsPrivate
		{
			get { return isPrivate; }
			set
			{
				if (isPrivate != value)
				{
					isPrivate = value;
					dirty = true;
				}
			}
		}

		public bool IsRecording
		{
			get { return isRecording; }
			set
			{
				if (isRecording != value)
				{
					isRecording = value;
					dirty = true;
				}
			}
		}

		public bool SessionLoaded
		{
			get { return sessionLoaded; }
			set
			{
				if (sessionLoaded != value)
				{
					sessionLoaded = value;
					dirty = true;
				}
			}
		}

		public bool SessionStarted
		{
			get { return sessionStarted; }
			set
			{
				if (sessionStarted != value)
				{
					sessionStarted = value;
					dirty = true;
				}
			}
		}

		public bool StatusChangePending
		{
			get { return statusChangePending; }
			set
			{
				if (statusChangePending != value)
				{
					statusChangePending = value;
					dirty = true;
				}
			}
		}

		public StatusMessage(Classes messageClass) :
			base(messageClass, EVTEVO.Protocol.Session.Service.Number, MessageTypes.Status)
		{ }

		public StatusMessage(IList<byte> data) : base(data) { }

		/// <summary>
		/// To add a field, append a Write here and a Read at the matching position in ParseData.
		/// The reads are positional, so any mismatch shifts every later value.
		/// </summary>
		protected override void BuildData()
		{
			List<byte> data = new List<byte>();
			ProtocolStream stream = new ProtocolStream(data);
			stream.Write(currentSessionDBID);
			stream.Write(currentMasterDBID);
			stream.Write(currentMasterIdentifier);
			stream.Write(currentMasterTitle);
			stream.Write(isPrivate);
			stream.Write(isRecording);
			stream.Write(sessionLoaded);
			stream.Write(sessionStarted);
			stream.Write(statusChangePending);
			SetData(data);
		}

		protected override void ParseData()
		{
			ProtocolStream stream = new ProtocolStream(data);
			stream.Read(out currentSessionDBID);
			stream.Read(out currentMasterDBID);
			stream.Read(out currentMasterIdentifier);
			stream.Read(out currentMasterTitle);
			stream.Read(out isPrivate);
			stream.Read(out isRecording);
			stream.Read(out sessionLoaded);
			stream.Read(out sessionStarted);
			stream.Read(out statusChangePending);
		}
	}
}
