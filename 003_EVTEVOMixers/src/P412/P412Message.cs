/*
 * Represents one P412 frame: sync byte 0xFF, service type, message type, message class, payload
 * length, then the payload. The byte-array constructor parses that layout, and GetBytes writes it
 * back in the same order.
 */
using System;

namespace EVTEVO.Mixers.P412
{
	public class P412Message
	{
		public ServiceType ServiceType{get; set;}
		public MessageClass MessageClass{get; set;}
		public byte MessageType{get; set;}
		/// <summary>
		/// Length is derived from Data, so Data must be set before Length or Bytes is read.
		/// </summary>
		public byte Length{get {return (byte)Data.Length;}}
		public byte[] Data{get; set;}
		public byte[] Bytes{get{return GetBytes();}}

		public P412Message(){}

		public P412Message(byte[] msgData)
		{
			if(msgData == null){throw new ArgumentNullException();}
			if(msgData.Length < 5){throw new ArgumentException("Message is too short to contain a header.");}
			if(msgData[0] != 0xFF ){throw new ArgumentException("Message does not contain a sync byte.");}
			try
			{
				ServiceType = (ServiceType)msgData[1];
			}
			catch{throw new ArgumentException("Message contains an invalid service type.");}
			try
			{
                MessageClass = (MessageClass)msgData[3];
			}
			catch{throw new ArgumentException("Message contains an invalid message class.");}
			MessageType = msgData[2];
			Data = new byte[msgData[4]];
			// If the declared length runs past the bytes that follow the header, Array.Copy throws
			// ArgumentException.
			Array.Copy(msgData, 5, Data, 0, Length);
		}

		private byte[] GetBytes()
		{
			byte[] bytes = new byte[5+Length];
			bytes[0] = 0xFF;
			bytes[1] = (byte)ServiceType;
			bytes[2] = MessageType;
            bytes[3] = (byte)MessageClass;
			bytes[4] = Length;
			Data.CopyTo(bytes, 5);
			return bytes;
		}
	}
}
