/*
 * Static front end over System.Diagnostics.Trace that sets up event-log, file and console
 * listeners and formats their lines. InitLog clears Trace.Listeners, then adds an event-log
 * listener and, if asked, a file listener, both given one EventTypeFilter that the LogLevel setter
 * changes in place, so a later level change reaches listeners already added. Failures during
 * set-up are caught and passed to LogError subscribers. The file and console listeners call back
 * into FormatMessage to build each line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.IO;

namespace EVTEVO.Logger
{
	public class Logger
	{
		private static LogLevels logLevel = LogLevels.information;

        /// <summary>
        /// Created by SetFilter, so it stays null until InitLog or the LogLevel setter has run, and
        /// a file listener added before then gets no filter.
        /// </summary>
        private static EventTypeFilter traceFilter;

        public static LogLevels LogLevel
		{
			get { return Logger.logLevel; }
			set { 
				Logger.logLevel = value;
				SetFilter(); 
			}
		}

        public static bool IncludeMethodNameOnError
        {
            get;
            set;
        }

        private static void SetFilter()
        {
            if (traceFilter == null)
            {
				traceFilter = new EventTypeFilter(SourceLevels.Information);
            }
            // The filter passes an event whose type lies within the SourceLevels value: Error
            // passes Error and Critical, Warning adds Warning, Information adds Information, and
            // Verbose events pass at none of these levels.
            switch (Logger.logLevel) 
			{
				case LogLevels.error:				
					traceFilter.EventType = SourceLevels.Error;					
					return;
				case LogLevels.warning:				
					traceFilter.EventType = SourceLevels.Warning;
					return;
				case LogLevels.information:				
					traceFilter.EventType = SourceLevels.Information;
					return;
                default:
					traceFilter.EventType = SourceLevels.Information;
					return;
			}
        }

        /// <summary>
        /// Raised with a null sender for exceptions caught in InitLog; with no subscriber they are
        /// dropped, so subscribe before calling InitLog.
        /// </summary>
        public static event EventHandler<LoggerErrorEventArgs> LogError;

		private static EventLogTraceListener eventLog;

        /// <summary>
        /// If read before InitLog sets the field, this creates a listener with no configured event
        /// log.
        /// </summary>
        public static EventLogTraceListener EventLog
		{
			get
			{
                if (eventLog == null)
                {
                    eventLog = new EventLogTraceListener();                    
                }

				return Logger.eventLog;
			}
		}

		private static SimplifiedConsoleTraceListener consoleLog;
		
		public static SimplifiedConsoleTraceListener ConsoleLog
		{
			get 
			{ 
				if (consoleLog == null)
				{
					consoleLog = new SimplifiedConsoleTraceListener();
				}
				return Logger.consoleLog; 
			}
		}

		private static FormattedTextWriterTraceListener fileLog;

		public static FormattedTextWriterTraceListener FileLog
		{
			get { return Logger.fileLog; }
		}

		private static LogBufferTraceListener bufferLog;

		/// <summary>
		/// Created on first read; this class never adds it to Trace.Listeners, so callers add it
		/// themselves.
		/// </summary>
		public static LogBufferTraceListener BufferLog
		{
            get 
            {
                if (bufferLog == null)
                {
                    bufferLog = new LogBufferTraceListener();
                }

                return Logger.bufferLog;
            }
		}

        public static void InitLog(string applicationName)
        {
            InitLog(applicationName, null, false);
        }

        public static void InitLog(string applicationName, string logPath, bool writeFile)
        {
            InitLog(applicationName, logPath, writeFile, applicationName);
        }

        public static void InitLog(string applicationName, string logPath, bool writeFile, string fileName)
        {
            SetFilter();
            // Clearing removes listeners from an earlier call, so calling InitLog again does not
            // write each entry twice.
            Trace.Listeners.Clear();
            // Clear removed the console listener; without this reset AddConsoleWriter would see a
            // non-null field and not add it back.
            Logger.consoleLog = null;
            
            // set Eventlog
            try
            {
                if (System.Diagnostics.EventLog.SourceExists(applicationName))
                {
                    // quick check to ensure that the source belongs to EVTEVO (Delete it if not). 
                    if(System.Diagnostics.EventLog.LogNameFromSourceName(applicationName, ".") != "EVTEVO")
                    {
                        // Must have permission to delete it.
                        System.Diagnostics.EventLog.DeleteEventSource(applicationName);
                    }
                }
                else
                {
                    // Must have permission to create it.
                    System.Diagnostics.EventLog.CreateEventSource(applicationName, "EVTEVO");
                }

                System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();
                myLog.Log = "EVTEVO";
                myLog.Source = applicationName;

                // Overwrite old entries as needed
                myLog.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 7);

                // Setting the field first makes the EventLog getter below return this listener
                // instead of creating another.
                Logger.eventLog = new EventLogTraceListener(myLog);
                // The same filter object goes to the file listener, so LogLevel changes reach
                // both.
                EventLog.Filter = traceFilter;
                Trace.Listeners.Add(EventLog);
            }
            catch (Exception ex)
            {
                if (LogError != null)
                {
                    LogError(null, new LoggerErrorEventArgs(ex));
                }
            }

            // set File logging
            // In a try block of its own, so a failure of the event log, for example without
            // permission to create the event source, does not skip the file listener.
            try
            {
                if (writeFile && logPath != null)
                {
                    AddFileWriter(logPath, fileName);
                }
            }
            catch (Exception ex)
            {
                if (LogError != null)
                {
                    LogError(null, new LoggerErrorEventArgs(ex));
                }
            }
            // Each listener is flushed after every write, so file entries are not held in a
            // buffer.
            Trace.AutoFlush = true;
        }

        public static void RemoveEventLogListener()
        {
            if (Logger.eventLog != null)
            {
                Trace.Listeners.Remove(EventLog);
            }
        }

        public static void AddConsoleWriter()
        {
            // The null check stops repeated calls from adding a second console listener; it gets
            // no filter, so it shows errors, warnings and information whatever LogLevel is.
            if (Logger.consoleLog == null)
            {
                Logger.consoleLog = new SimplifiedConsoleTraceListener();            

                Trace.Listeners.Add(Logger.consoleLog);
            }
        }

        public static void AddFileWriter(string logPath, string fileName)
        {

            // With logPath "logs" and fileName "app" the file is logs\app.log on Windows; each
            // call adds another file listener, and fileLog keeps only the latest.
            if (Directory.Exists(logPath))
            {
                // Set file write
                FileStreamWithBackup fileStream = new FileStreamWithBackup(Path.Combine(logPath, fileName + ".log"), (50 * 1024), 5, FileMode.Append);
                fileLog = new FormattedTextWriterTraceListener(fileStream);
                fileLog.Filter = traceFilter;
                Trace.Listeners.Add(fileLog);
            }
            else
            {
            	// Goes to listeners already registered, such as the event log, not to a file.
            	Trace.TraceError("Log folder " + logPath + " does not exist");
            }
        }

        /// <summary>
        /// The listeners pass TraceEventCache.DateTime, which is UTC; ToLocalTime converts it
        /// before it is written in the current culture's default form.
        /// </summary>
        public static string FormatMessage(string message, DateTime timeStamp, TraceEventType eventType)
        {
            // format the message
            try
            {
                string formattedMessage = string.Format("{0}|{1}", timeStamp.ToLocalTime(), message);

                // With IncludeMethodNameOnError set, DebugInfo walks the stack to the first EVTEVO
                // application frame, so an error "disk full" becomes "time|disk
                // full|Class.Method".
                if (eventType == TraceEventType.Error)
                {
                    if (IncludeMethodNameOnError)
                    {
                        // include the current activated method.
                        formattedMessage += "|" + DebugInfo.CurrentClassAndMethod();
                    }
                }

                return formattedMessage;
            }
            catch (Exception ex)
            {
                // if an error happens here we can do nothing else then return the raw fault message.
                // Throwing the fault could eventually cause an endless loop
                return ex.Message;
            }
        }

              
	
	}
}
