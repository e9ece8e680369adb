/*
 * Holds one log entry's level, text and time, and turns it into, and back from, a pipe-separated
 * line of time, numeric level and text.
 */
using System;

namespace EVTEVO.Logger
{
	/// <summary>
	/// Holds the information of a log message
	/// </summary>
	public class LogMessage
	{
        /// <summary>
        /// ToString and Parse both read this mutable format, so it must not change between writing
        /// a line and parsing it back.
        /// </summary>
        public static string TimeFormat = "yyyy-MM-dd HH:mm:ss.fff";

		private LogLevels _level;
		private string _message = "";
		private DateTime _ts;

		public static LogMessage Parse(string messageString)
		{
			// Empty pieces are dropped and only the third piece becomes the message, so text
			// holding a '|' is cut short and an empty message leaves too few pieces to index.
			string[] messageParts = messageString.Split(new string[]{"|"}, StringSplitOptions.RemoveEmptyEntries);
            DateTime ts = DateTime.ParseExact(messageParts[0], TimeFormat, System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat); 
            LogLevels level = (LogLevels)Convert.ToInt32(messageParts[1]);
			string message = messageParts[2];
			LogMessage logMessage = new LogMessage(level, message);
			logMessage.Ts = ts;
            return logMessage;
		}

		public LogMessage(LogLevels level, string message)
		{
			this._level = level;
			this._message = message;
            this._ts = DateTime.Now;
		}

		public LogLevels Level 
		{
			get { return _level; }
			set { _level = value; }
		}

		public string Message 
		{
			get { return _message; }
			set { _message = value;}
		}

		public DateTime Ts
		{
			get { return _ts; }
			set { _ts = value; }
		}

		public override string ToString()
		{
            return string.Format("{0}|{1}|{2}", _ts.ToString(TimeFormat), (int)_level, _message);						
		}
	}
}
