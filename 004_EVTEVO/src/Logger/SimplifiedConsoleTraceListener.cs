using System;
using System.Diagnostics;

namespace EVTEVO.Logger
{
	/// <summary>
	/// Writes message to Console application
	/// </summary>
	public class SimplifiedConsoleTraceListener : TraceListener
	{
		/// <summary>
		/// Ignores the message, only trace events are written to the console
		/// </summary>
		/// <param name="message">Message to write</param>
		public override void WriteLine(string message)
		{
		}

		/// <summary>
		/// Ignores the object, only trace events are written to the console
		/// </summary>
		/// <param name="o">Object to write</param>
		public override void Write(object o)
		{
		}

		/// <summary>
		/// Ignores the message, only trace events are written to the console
		/// </summary>
		/// <param name="message">Message to write</param>
		public override void Write(string message)
		{
		}

		/// <summary>
		/// No Filter check is made here, so every Error, Information and Warning event is printed
		/// whatever the LogLevel. Other event types print nothing. The base call applies Filter but
		/// only reaches the empty Write/WriteLine overrides.
		/// </summary>
		public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
		{
			if (eventType == TraceEventType.Error)
			{								   
                Console.WriteLine(Logger.FormatMessage(message, eventCache.DateTime, eventType));
			}
			else if (eventType == TraceEventType.Information)
			{
                Console.WriteLine(Logger.FormatMessage(message, eventCache.DateTime, eventType));								
			}
			else if (eventType == TraceEventType.Warning)
			{                
                Console.WriteLine(Logger.FormatMessage(message, eventCache.DateTime, eventType));								
			}						

			base.TraceEvent(eventCache, source, eventType, id, message);
		}

		/// <summary>
		/// The format is applied once for the console line and again for the base call. A
		/// mismatched format throws FormatException to the Trace caller.
		/// </summary>
		public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args)
		{
			if (eventType == TraceEventType.Error)
			{
                Console.WriteLine(Logger.FormatMessage(string.Format(format, args), eventCache.DateTime, eventType));								
			}
			else if (eventType == TraceEventType.Information)
			{
                Console.WriteLine(Logger.FormatMessage(string.Format(format, args), eventCache.DateTime, eventType));								
			}
			else if (eventType == TraceEventType.Warning)
			{
                Console.WriteLine(Logger.FormatMessage(string.Format(format, args), eventCache.DateTime, eventType));								
			}

			base.TraceEvent(eventCache, source, eventType, id, string.Format(format, args));
		}
	}
}
