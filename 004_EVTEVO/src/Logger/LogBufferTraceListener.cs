using System;
using System.Diagnostics;
using System.ComponentModel;

namespace EVTEVO.Logger
{
	/// <summary>
	/// Bidirectional-object that can receive logs frm a Logger object
	/// A DataGridView object can bind to it by settings its DataSource property to this
	/// object.
	/// </summary>
	public class LogBufferTraceListener : TraceListener
	{

		/// <summary>
		/// Access to the private condition of bindingList of LogMessages
		/// </summary>
        private BindingList<LogMessage> logBuffer;
        public BindingList<LogMessage> LogBuffer {
			get { return logBuffer; }
            set { logBuffer = value; }
		}

        private int bufferMaximumSize = 20;
        public int BufferMaximumSize
        {
            get { return bufferMaximumSize; }
            // Entries are removed here and after each add in TraceEvent, oldest first. For example,
            // 25 entries and a new size of 20 drops the first five.
            set
            {
                bufferMaximumSize = value;
                // A negative size empties the list, and then RemoveAt(0) throws
                // ArgumentOutOfRangeException.
                TrimBuffer();
            }
        
        }

        private void TrimBuffer()
        {
            while (logBuffer.Count > bufferMaximumSize)
            {
                logBuffer.RemoveAt(0);
            }
        }

		/// <summary>
        /// Constructor for the LogBufferTraceListiner, simple instiates the local
        /// bindingList
		/// </summary>
        public LogBufferTraceListener()
		{
			logBuffer = new BindingList<LogMessage>();			
		}

		/// <summary>
		/// Ignores the message, messages are received through
        /// TraceEvent or TraceEvent(format) instead
		/// </summary>
		/// <param name="message">Message to write</param>
		public override void Write(string message)
		{
		}

		/// <summary>
		/// Ignores the message, messages are received through
        /// TraceEvent or TraceEvent(format) instead
		/// </summary>
		/// <param name="message">Message to write</param>
		public override void WriteLine(string message)
		{
			
		}

        /// <summary>
        /// No Filter check is made here, so the buffer ignores LogLevel. Only Error, Information
        /// and Warning are stored; Critical, Verbose and other types are not. The base call writes
        /// through the empty Write/WriteLine overrides, so it adds no output.
        /// </summary>
        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            if (eventType == TraceEventType.Error)
            {
                LogMessage msg = new LogMessage(LogLevels.error, message);
                msg.Ts = eventCache.DateTime;
                // Add raises ListChanged, which a bound DataGridView reacts to.
                logBuffer.Add(msg);
            }
            else if (eventType == TraceEventType.Information)
            {
                LogMessage msg = new LogMessage(LogLevels.information, message);
                msg.Ts = eventCache.DateTime;
                logBuffer.Add(msg);
            }
            else if (eventType == TraceEventType.Warning)
            {
                LogMessage msg = new LogMessage(LogLevels.warning, message);
                msg.Ts = eventCache.DateTime;
                logBuffer.Add(msg);
            }

            TrimBuffer();

            base.TraceEvent(eventCache, source, eventType, id, message);
        }

        /// <summary>
        /// The format is applied separately for the buffer and for the base call.
        /// </summary>
        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args)
        {
            if (eventType == TraceEventType.Error)
            {
                LogMessage msg = new LogMessage(LogLevels.error, string.Format(format, args));
                msg.Ts = eventCache.DateTime;
                logBuffer.Add(msg);                
            }
            else if (eventType == TraceEventType.Information)
            {
                LogMessage msg = new LogMessage(LogLevels.information, string.Format(format, args));
                msg.Ts = eventCache.DateTime;
                logBuffer.Add(msg);  
            }
            else if (eventType == TraceEventType.Warning)
            {
                LogMessage msg = new LogMessage(LogLevels.warning, string.Format(format, args));
                msg.Ts = eventCache.DateTime;
                logBuffer.Add(msg);  
            }

            TrimBuffer();

            base.TraceEvent(eventCache, source, eventType, id, string.Format(format,args));
        }
	}
}
