namespace EVTEVO.Logger
{
    /// <summary>
    /// Log levels, most severe first; LogMessage stores the number.
    /// </summary>
    public enum LogLevels
    {
        error,
        warning,
        information
    }
}
