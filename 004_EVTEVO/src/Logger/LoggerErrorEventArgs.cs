/*
 * Carries an exception that the logger caught while setting up its listeners to LogError
 * subscribers.
 */
using System;

namespace EVTEVO.Logger
{
    public class LoggerErrorEventArgs : EventArgs
    {

        private Exception _excpetion;

        public Exception Exception
        {
            get { return _excpetion; }
        }

        public LoggerErrorEventArgs(Exception exception)
        {
            _excpetion = exception; 
        }
    }
}
