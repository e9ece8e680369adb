/*
 * Accumulates incoming bytes and splits them into messages. Append adds bytes to a shared buffer
 * under a mutex and calls FindMessages. FindMessages repeatedly asks the subclass's OnGetMessage
 * for one complete raw message, converts it with OnCreateMessage and raises MessageReceived.
 * Subclasses decide the framing by what they remove from buffer. Exceptions from parsing or inline
 * handlers are traced and raised as ParseError instead of thrown.
 */
using System; 
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Diagnostics;

namespace EVTEVO.IO
{
    public abstract class ByteStreamParser<MessageType> : IMessageHandler<MessageType>
    {
        public ByteStreamParser()
        {
            buffer = new List<byte>();
            bufferMutex = new Mutex();
        }

        public int BufferLength
        {
            get { return buffer.Count; }
        }

        public ISynchronizeInvoke SyncObject
        {
            get { return syncObject; }
            set { syncObject = value; }
        }

        /// <summary>
        /// Subclasses read and trim this in OnGetMessage, which runs while bufferMutex is held.
        /// </summary>
        protected List<byte> buffer;

        public void Append(byte[] data, object sender)
        {
            if (data == null) { throw new ArgumentNullException("data"); }
            // A Mutex can be acquired again by the thread that owns it, so the nested WaitOne in
            // GetMessage does not block.
            bufferMutex.WaitOne();
            try
            {
                buffer.AddRange(data);
                FindMessages(sender);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError("ByteStreamParser.Append exception: " + ex.Message + Environment.NewLine + ex.StackTrace.ToString());
                FireParseError(ex);
            }
            finally
            {
                bufferMutex.ReleaseMutex();
            }
        }

        public void Append(byte[] data)
        {
            Append(data, this);
        }

        /// <summary>
        /// startIndex must lie inside data, so an empty array is rejected even with count 0. For
        /// data of length 4, startIndex 2 with count 3 fails because 2 + 3 &gt; 4.
        /// </summary>
        public void Append(byte[] data, int startIndex, int count)
        {

            if (data == null) { throw new ArgumentNullException("data"); }
            if (startIndex < 0 || startIndex >= data.Length) { throw new ArgumentOutOfRangeException("startIndex"); }
            if (count < 0 || (startIndex + count > data.Length)) { throw new ArgumentOutOfRangeException("count"); }
            bufferMutex.WaitOne();
            try
            {
                int index = startIndex;
                for (int i = 0; i < count; i++)
                {
                    buffer.Add(data[index]);
                    index++;
                }
                FindMessages(this);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError("ByteStreamParser.Append exception: " + ex.Message + Environment.NewLine + ex.StackTrace);
                FireParseError(ex);
            }
            finally
            {
                bufferMutex.ReleaseMutex();
            }
        }

        public MessageType CreateMessage(byte[] message)
        {
            return OnCreateMessage(message);
        }

        public IList<byte> GetBytes(MessageType message)
        {
            return OnGetBytes(message);
        }

        protected abstract IList<byte> OnGetBytes(MessageType message);
        /// <summary>
        /// FindMessages loops while this returns true, so each true result must take its message's
        /// bytes out of buffer. Returning false ends the loop and leaves any partial data for the
        /// next Append.
        /// </summary>
        protected abstract bool OnGetMessage(out byte[] messageData);
        protected abstract MessageType OnCreateMessage(byte[] messageData);

        private Mutex bufferMutex;
        private ISynchronizeInvoke syncObject = null;

        public event EventHandler<GenericEventArgs<MessageType>> MessageReceived;
        public event EventHandler<GenericEventArgs<Exception>> ParseError;

        private bool GetMessage(out byte[] message)
        {
            bufferMutex.WaitOne();
            try
            {
                return OnGetMessage(out message);
            }
            finally
            {
                bufferMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// sender is the caller's object for Append(data, sender) and the parser itself for the
        /// other overloads.
        /// </summary>
        private void FindMessages(object sender)
        {
            byte[] rawMessage;
            while (GetMessage(out rawMessage))
            {
                MessageType message = CreateMessage(rawMessage);
                FireMessageReceived(sender, message);
            }
        }

        /// <summary>
        /// Without a sync object, handlers run on the appending thread while the buffer mutex is
        /// still held.
        /// </summary>
        protected void FireMessageReceived(object sender, MessageType message)
        {
            if (MessageReceived != null)
            {
                if (syncObject != null)
                {

                    syncObject.BeginInvoke(MessageReceived, new object[]{ sender,  new GenericEventArgs<MessageType> { Args = message }});
                }
                else
                {
                    MessageReceived(sender, new GenericEventArgs<MessageType> { Args = message });
                }
            }
        }

        protected void FireParseError(Exception e)
        {
            if (ParseError != null)
            {
                if (syncObject == null)
                {
                    ParseError(this, new GenericEventArgs<Exception> { Args = e });
                }
                else
                {
                    syncObject.BeginInvoke(ParseError, new object[]{ this, new GenericEventArgs<Exception> { Args = e }});
                }
            }
        }
    }

    /// <summary>
    /// Treats everything buffered at each Append as one message, so appending "ab" and then "c"
    /// yields two messages rather than "abc".
    /// </summary>
    public class StringMessageHandler : ByteStreamParser<string>
    {
        protected override bool OnGetMessage(out byte[] message)
        {
            if (buffer.Count > 0)
            {
                message = buffer.ToArray();
                buffer.Clear();
                return true;
            }
            message = null;
            return false;
        }

        protected override IList<byte> OnGetBytes(string message)
        {
            // ASCII encoding turns characters outside 0–127 into '?', and decoding does the same
            // to bytes above 127.
            return System.Text.Encoding.ASCII.GetBytes(message);
        }

        protected override string OnCreateMessage(byte[] message)
        {
            return System.Text.Encoding.ASCII.GetString(message);
        }
    }
}
