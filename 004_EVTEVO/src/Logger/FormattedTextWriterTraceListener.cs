using System;
using System.IO;
using System.Diagnostics;

namespace EVTEVO.Logger
{
	/// <summary>
	/// A TextWriterTraceListener that logs the message with the configured format
	/// </summary>
	public class FormattedTextWriterTraceListener : TextWriterTraceListener
	{

        public FormattedTextWriterTraceListener(string file) : base(file)
        { }

        public FormattedTextWriterTraceListener(Stream stream) : base(stream)
        { }

        public override void WriteLine(string message)
        {
            base.WriteLine(message);
        }

        /// <summary>
        /// The Write overloads are empty, so only TraceEvent output reaches the stream.
        /// </summary>
        public override void Write(object o)
        {
            // don't natively write anything
            // May break other applications but to day we don't want to write
            // native messages.
            // If no other listener is used it will only write explisitly
            // though trace writing methods
        }

        public override void Write(object o, string category)
        {
            // don't natively write anything
            // May break other applications but to day we don't want to write
            // native messages.
            // If no other listener is used it will only write explisitly
            // though trace writing methods
        }

        public override void Write(string message)
        {
            // don't natively write anything
            // May break other applications but to day we don't want to write
            // native messages.
            // If no other listener is used it will only write explisitly
            // though trace writing methods
        }

        public override void Write(string message, string category)
        {
            // don't natively write anything
            // May break other applications but to day we don't want to write
            // native messages.
            // If no other listener is used it will only write explisitly
            // though trace writing methods
        }

        /// <summary>
        /// Filter must be set before events arrive, because this override reads it directly.
        /// Logger.AddFileWriter assigns the shared traceFilter.
        /// </summary>
        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            if (Filter.ShouldTrace(eventCache, source, eventType, id, string.Empty, null, message, null))
            {
                // TraceEventCache.DateTime is UTC. FormatMessage converts it to local time.
                WriteLine(Logger.FormatMessage(message, eventCache.DateTime, eventType));
            }
        }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args)
        {
            // The unformatted format string is what the filter sees. The args are applied only
            // after the event passes the filter.
            if (Filter.ShouldTrace(eventCache, source, eventType, id, string.Empty, null, format, null))
            {
                // A format string that does not match args throws FormatException back to the
                // Trace caller.
                WriteLine(Logger.FormatMessage(string.Format(format, args), eventCache.DateTime, eventType));
            }
        }
	}
}
