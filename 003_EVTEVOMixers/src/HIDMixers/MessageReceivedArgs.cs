using System;
namespace EVTEVO.Mixers.HIDMixers
{
	/// <summary>
	/// Event args to get a HID message from one of the interfaces on the mixer console.
	/// </summary>
	public class MessageReceivedArgs : EventArgs
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public MessageReceivedArgs()
		{
			// Start with a new message so Message is not null.
			Message = new HIDCommandMessage();
		}
		/// <summary>
		/// Constructor with a message.
		/// </summary>
		/// <param name="message">Message from the interface.</param>
		public MessageReceivedArgs(HIDCommandMessage message)
		{
			Message = message;
		}
		/// <summary>
		/// Get the mixer interface message.
		/// </summary>
		public HIDCommandMessage Message { get; set; }
		/// <summary>
		/// Get the message as a string of bytes.
		/// </summary>
		/// <returns>A string of bytes in hex.</returns>
		public string GetHexString()
		{
			System.Text.StringBuilder hex = new System.Text.StringBuilder(Message.GetBytes().Length * 2);
			foreach(byte b in Message.GetBytes())
			{
				// Each byte becomes two lowercase hex digits and a space, so bytes 0x0A, 0xFF give
				// "0a ff " with a trailing space.
				hex.AppendFormat("{0:x2}", b);
				hex.Append(' ');
			}
			// A message with no bytes gives an empty string.
			return hex.ToString();
		}
	}
}
