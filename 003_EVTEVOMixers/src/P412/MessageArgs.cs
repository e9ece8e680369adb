/*
 * Wraps each received P412Message in event arguments that parse its payload into a typed value.
 * The base class keeps the message and a Valid flag. Each subclass reads Data inside a try block,
 * and any exception during parsing, such as an empty payload, sets Valid to false. Setting Valid
 * to false also logs the whole frame as hex through Trace. Valid stays true on success and for
 * NullResponseArgs, which parses nothing.
 */
using System;

namespace EVTEVO.Mixers.P412
{
	public class MessageArgs : EventArgs
	{
        public P412Message Message { get; }
        public bool Valid
        {
            get { return _valid; }
            set
            {
                _valid = value;
                if (!value)
                {
                    System.Diagnostics.Trace.TraceError("Malformed Message From P412: " + GetHexString());
                }
            }
        }

        private bool _valid = true;
        public MessageArgs(P412Message msg)
        {
            Message = msg;
        }

        /// <summary>
        /// Renders the whole frame, header included, rather than just the payload. Each byte
        /// becomes lowercase two-digit hex followed by a space, so bytes FF 01 give "ff 01 ".
        /// </summary>
        public string GetHexString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(Message.Bytes.Length*2);

            foreach (byte b in Message.Bytes)
            {
                sb.AppendFormat("{0:x2}", b);
                sb.Append(' ');
            }

            return sb.ToString();
        }
	}

	public class BooleanResponseArgs : MessageArgs
	{
        public bool Boolean { get; }
		public BooleanResponseArgs(P412Message msg) : base(msg)
		{
            try
			{
                // Any nonzero first byte reads as true. An empty payload throws here, which marks
                // the args invalid.
                Boolean = msg.Data[0] != 0 ? true : false;
			}
			catch(Exception){Valid = false;}
		}
	}

	public class ByteResponseArgs : MessageArgs
	{
        public byte Value { get; }
        public ByteResponseArgs(P412Message msg) : base(msg)
        {
            try
            {
                Value = msg.Data[0];
            }
            catch
            {
                Valid = false;
            }
        }
	}

	public class StatusResponseArgs : MessageArgs
	{
		public StatusResponse Status{get; private set;}
		public StatusResponseArgs(P412Message msg) : base(msg)
		{
			try
			{
				// The enum cast accepts any byte, including values that are not defined
				// StatusResponse members, so only an empty payload fails here.
				this.Status = (StatusResponse)msg.Data[0];
			}
			#pragma warning disable 168
			catch(Exception ex){Valid = false;}
			#pragma warning restore
		}
	}

    public class SystemStatusResponseArgs : MessageArgs
    {
        public byte[] MicrophoneStatus;

        public SystemStatusResponseArgs(P412Message msg) : base(msg)
        {
            try
            {
                // The whole payload is copied as is, at its full length.
                MicrophoneStatus = new byte[msg.Length];
                Buffer.BlockCopy(msg.Data, 0, MicrophoneStatus, 0, msg.Length);
            }
            catch
            {
                Valid = false;
            }
        }
    }

    public class NullResponseArgs : MessageArgs
    {
        public NullResponseArgs(P412Message msg) : base(msg) { }
    }

    public class NumberEnableStatusArgs:MessageArgs
    {
        public System.Collections.Generic.List<NumberEnable> Statuses { get; }

        public NumberEnableStatusArgs(P412Message msg) : base(msg)
        {
            try
            {
                Statuses = new System.Collections.Generic.List<NumberEnable>();
                // An odd payload length yields an empty list while Valid stays true. Otherwise the
                // bytes pair up as a number followed by a flag, and only a flag of 1 counts as
                // enabled: 3,1,4,2 gives (3, enabled) and (4, disabled).
                if (msg.Length % 2 != 0)
                    return;
                
                for(int i = 0; i < msg.Length; i+=2)
                    Statuses.Add( new NumberEnable() { Number = msg.Data[i], Enabled = msg.Data[i+1] == 1 } );
            }
            catch
            {
                Valid = false;
            }
        }
    }

    public class ConferenceInputsEnableArgs : MessageArgs
    {
        public System.Collections.Generic.List<NumberEnable> Statuses { get; }

        public ConferenceInputsEnableArgs(P412Message msg) : base(msg)
        {
            try
            {
                Statuses = new System.Collections.Generic.List<NumberEnable>();
                // Uses the same pairing as NumberEnableStatusArgs: an odd length gives an empty
                // list, and only a flag byte of 1 is enabled.
                if (msg.Length % 2 != 0)
                    return;

                for (int i = 0; i < msg.Length; i += 2)
                    Statuses.Add(new NumberEnable() { Number = msg.Data[i], Enabled = msg.Data[i + 1] == 1 });
            }
            catch
            {
                Valid = false;
            }
        }
    }

    public class NameResponseArgs : MessageArgs
    {
        public byte Number{get; private set;}
        public string Name { get; private set; }

        public NameResponseArgs(P412Message msg) : base(msg)
        {
            try
            {
                // Byte 0 is the number and the remaining bytes are the name. With an empty
                // payload, Length - 1 is -1, so the allocation throws OverflowException and the
                // args are marked invalid.
                byte[] names = new byte[msg.Length - 1];
                Array.Copy(msg.Data, 1, names, 0, names.Length);
                Number = msg.Data[0];
                Name = P412Profile.GetNameString(names);
            }
            catch
            {
                Valid = false;
            }
        }
    }
}
