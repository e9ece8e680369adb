/*
 * Wraps a GetProfile reply. Profile copies as many leading Data bytes as NimbleDataStructure's
 * marshalled size, loads them into that structure and translates it to a NimbleProfile.
 */
using EVTEVO.Mixers.HIDMixers;
using System;
using System.Runtime.InteropServices;

namespace EVTEVO.Mixers.Nimble
{
	public class NimbleProfileReceivedArgs : MessageReceivedArgs
	{
		public NimbleProfileReceivedArgs(HIDCommandMessage message)
		{
			this.Message = message;
		}
		public NimbleProfileReceivedArgs(MessageReceivedArgs messageArgs)
		{
			this.Message = messageArgs.Message;
		}
		public NimbleProfile Profile
		{
			get
			{
				Byte[] bytes = new Byte[Marshal.SizeOf(typeof(NimbleDataStructure))];
				Array.Copy(this.Message.Data, bytes, Marshal.SizeOf(typeof(NimbleDataStructure)));
				return NimbleDataStructure.TranslateToProfile(NimbleDataStructure.LoadBytes(bytes));
			}
		}
	}


}
