/*
 * Reports a device's three identifiers and the state of its firmware, configuration and profile,
 * each given as a status byte followed by major, minor and revision bytes. Each setter marks the
 * message dirty only when the value actually changes. BuildData writes three Guids and then twelve
 * bytes in a fixed order, and ParseData reads them back into the fields in the same order. Any
 * field that is added, removed or moved must be changed in both methods at once.
 */
using System;
using System.Collections.Generic;


namespace EVTEVO.Protocol.Centro
{
	public class GeneralStatusResponseMessage : MessageTypeBase
	{
		// Data members
		Guid deviceID;
		Guid locationID;
		Guid bundleID;
		/// <summary>
		/// The twelve byte fields form three groups of four, for firmware, configuration and
		/// profile in that order: a status byte, then major, minor and revision.
		/// </summary>
		byte firmwareStatus;
		byte firmwareVersionMajor;
		byte firmwareVersionMinor;
		byte firmwareVersionRevision;
		byte configurationStatus;
		byte configurationFormatVersionMajor;
		byte configurationFormatVersionMinor;
		byte configurationFormatVersionRevision;
		byte profileStatus;
		byte profileFormatVersionMajor;
		byte profileFormatVersionMinor;
		byte profileFormatVersionRevision;

		public Guid DeviceID
		{
			get { return deviceID; }
			set
			{
				// Guid compares by value, so assigning an equal identifier does not mark the
				// message dirty.
				if (deviceID != value)
				{
					deviceID = value;
					dirty = true;
				}
			}
		}

		public Guid LocationID
		{
			get { return locationID; }
			set
			{
				if (locationID != value)
				{
					locationID = value;
					dirty = true;
				}
			}
		}

		public Guid BundleID
		{
			get { return bundleID; }
			set
			{
				if (bundleID != value)
				{
					bundleID = value;
					dirty = true;
				}
			}
		}

		public byte FirmwareStatus
		{
			get { return firmwareStatus; }
			set
			{
				if (firmwareStatus != value)
				{
					firmwareStatus = value;
					dirty = true;
				}
			}
		}

		public byte FirmwareVersionMajor
		{
			get { return firmwareVersionMajor; }
			set
			{
				if (firmwareVersionMajor != value)
				{
					firmwareVersionMajor = value;
					dirty = true;
				}
			}
		}

		public byte FirmwareVersionMinor
		{
			get { return firmwareVersionMinor; }
			set
			{
				if (firmwareVersionMinor != value)
				{
					firmwareVersionMinor = value;
					dirty = true;
				}
			}
		}

		public byte FirmwareVersionRevision
		{
			get { return firmwareVersionRevision; }
			set
			{
				if (firmwareVersionRevision != value)
				{
					firmwareVersionRevision = value;
					dirty = true;
				}
			}
		}

		public byte ConfigurationStatus
		{
			get { return configurationStatus; }
			set
			{
				if (configurationStatus != value)
				{
					configurationStatus = value;
					dirty = true;
				}
			}
		}

		public byte ConfigurationFormatVersionMajor
		{
			get { return configurationFormatVersionMajor; }
			set
			{
				if (configurationFormatVersionMajor != value)
				{
					configurationFormatVersionMajor = value;
					dirty = true;
				}
			}
		}

		public byte ConfigurationFormatVersionMinor
		{
			get { return configurationFormatVersionMinor; }
			set
			{
				if (configurationFormatVersionMinor != value)
				{
					configurationFormatVersionMinor = value;
					dirty = true;
				}
			}
		}

		public byte ConfigurationFormatVersionRevision
		{
			get { return configurationFormatVersionRevision; }
			set
			{
				if (configurationFormatVersionRevision != value)
				{
					configurationFormatVersionRevision = value;
					dirty = true;
				}
			}
		}

		public byte ProfileStatus
		{
			get { return profileStatus; }
			set
			{
				if (profileStatus != value)
				{
					profileStatus = value;
					dirty = true;
				}
			}
		}

		public byte ProfileFormatVersionMajor
		{
			get { return profileFormatVersionMajor; }
			set
			{
				if (profileFormatVersionMajor != value)
				{
					profileFormatVersionMajor = value;
					dirty = true;
				}
			}
		}

		public byte ProfileFormatVersionMinor
		{
			get { return profileFormatVersionMinor; }
			set
			{
				if (profileFormatVersionMinor != value)
				{
					profileFormatVersionMinor = value;
					dirty = true;
				}
			}
		}

		public byte ProfileFormatVersionRevision
		{
			get { return profileFormatVersionRevision; }
			set
			{
				if (profileFormatVersionRevision != value)
				{
					profileFormatVersionRevision = value;
					dirty = true;
				}
			}
		}


		// Construction
		public GeneralStatusResponseMessage(Classes messageClass)
			: base(messageClass,
				(byte)19,
				(byte)2)
		{
		}

		/// <summary>
		/// Used for received bytes; the fields are filled only by ParseData.
		/// </summary>
		public GeneralStatusResponseMessage(IList<byte> data)
			: base(data)
		{
		}


		// Overridable functions
		protected override void BuildData()
		{
			// The payload is built in a fresh list and handed over with SetData only after every
			// field has been written.
			List<byte> dataList = new List<byte>();
			ProtocolStream stream = new ProtocolStream(dataList);

			// This order is the wire layout: deviceID, locationID and bundleID, then the firmware,
			// configuration and profile groups. How each Guid is encoded is up to
			// ProtocolStream.Write.
			stream.Write(deviceID);
			stream.Write(locationID);
			stream.Write(bundleID);
			// Status bytes are copied as raw values, and this class gives them no meaning.
			stream.Write(firmwareStatus);
			stream.Write(firmwareVersionMajor);
			stream.Write(firmwareVersionMinor);
			stream.Write(firmwareVersionRevision);
			stream.Write(configurationStatus);
			stream.Write(configurationFormatVersionMajor);
			stream.Write(configurationFormatVersionMinor);
			stream.Write(configurationFormatVersionRevision);
			stream.Write(profileStatus);
			stream.Write(profileFormatVersionMajor);
			stream.Write(profileFormatVersionMinor);
			stream.Write(profileFormatVersionRevision);

			SetData(dataList);
		}

		protected override void ParseData()
		{
			// Reads go straight into the fields through out parameters, which bypasses the
			// setters, so ParseData does not set dirty itself.
			ProtocolStream stream = new ProtocolStream(data);

			stream.Read(out deviceID);
			stream.Read(out locationID);
			stream.Read(out bundleID);
			stream.Read(out firmwareStatus);
			stream.Read(out firmwareVersionMajor);
			stream.Read(out firmwareVersionMinor);
			stream.Read(out firmwareVersionRevision);
			stream.Read(out configurationStatus);
			stream.Read(out configurationFormatVersionMajor);
			stream.Read(out configurationFormatVersionMinor);
			stream.Read(out configurationFormatVersionRevision);
			stream.Read(out profileStatus);
			stream.Read(out profileFormatVersionMajor);
			stream.Read(out profileFormatVersionMinor);
			stream.Read(out profileFormatVersionRevision);
		}
	}
}
