using System;

namespace EVTEVO.Logger
{
	/// <summary>
	/// Holder for LogMessageEventArg objects
	/// </summary>
	public class LogMessageEventArgs : EventArgs
	{
		/// <summary>
		/// Event payload holding a single LogMessage. It is settable after construction.
		/// </summary>
		private LogMessage _logMessage;
		public LogMessage LogMessage 
		{ 
			get { return _logMessage; } 
			set { _logMessage = value; } 		
		}

		/// <summary>
		/// Inits a LogMessageEventArg holding the logMessage
		/// </summary>
		/// <param name="logMessage">LogMessage to host</param>
		public LogMessageEventArgs(LogMessage logMessage)
		{
			this._logMessage = logMessage;		
		}
             
	}
}
