/*
 * Carries database connection settings: address, port, instance, database name, user name and
 * password. Each setter sets the inherited dirty flag only when the new value differs from the old
 * one. BuildData writes the six fields into a new buffer and passes it to SetData, and ParseData
 * reads them back from the received bytes.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Device
{
	public class RegisterWithDatabaseMessage : MessageTypeBase
	{
		private string		iPAddress = "";
		/// <summary>
		/// The port is held and sent as a 16-bit short.
		/// </summary>
		private short		iPPort;
		private string		instance = "";
		private string		databaseName = "";
		private string		userName = "";
		private string		password = "";

		#region Properties
		public string IPAddress
		{
			get { return iPAddress; }
			set
			{
				if(iPAddress != value)
				{
					iPAddress = value;
					dirty = true;
				}
			}
		}

		public short IPPort
		{
			get { return iPPort; }
			set
			{
				if(iPPort != value)
				{
					iPPort = value;
					dirty = true;
				}
			}
		}

		public string Instance
		{
			get { return instance; }
			set
			{
				if(instance != value)
				{
					instance = value;
					dirty = true;
				}
			}
		}

		public string DatabaseName
		{
			get { return databaseName; }
			set
			{
				if(databaseName != value)
				{
					databaseName = value;
					dirty = true;
				}
			}
		}

		public string UserName
		{
			get { return userName; }
			set
			{
				if(userName != value)
				{
					userName = value;
					dirty = true;
				}
			}
		}

		public string Password
		{
			get { return password; }
			set
			{
				if(password != value)
				{
					password = value;
					dirty = true;
				}
			}
		}
		#endregion

		#region Construction
		public RegisterWithDatabaseMessage(Classes messageClass) :
			base(messageClass, EVTEVO.Protocol.Device.Service.Number, MessageTypes.RegisterWithDatabase)
		{
		}

		public RegisterWithDatabaseMessage(IList<byte> data) :
			base(data)
		{
		}
		#endregion

		#region Serialization
		protected override void BuildData()
		{
			List<byte> buff = new List<byte>();
			ProtocolStream stream = new ProtocolStream(buff);

			// This write order is the wire layout: ParseData must read the same six fields in the
			// same order, or every later field is taken from the wrong bytes.
			stream.Write(iPAddress);
			stream.Write(iPPort);
			stream.Write(instance);
			stream.Write(databaseName);
			stream.Write(userName);
			stream.Write(password);

			SetData(buff);
		}

		/// <summary>
		/// Reads straight into the fields rather than through the setters, so parsing replaces
		/// every value, including the declared initial ones, without setting dirty.
		/// </summary>
		protected override void ParseData()
		{
			ProtocolStream stream = new ProtocolStream(data);

			stream.Read(out iPAddress);
			stream.Read(out iPPort);
			stream.Read(out instance);
			stream.Read(out databaseName);
			stream.Read(out userName);
			stream.Read(out password);
		}
		#endregion
	}
}
