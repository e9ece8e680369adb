using System;

namespace EVTEVO.P306Tool.SupportFiles
{
    /// <summary>
    /// Raises an event only when it has handlers.
    /// </summary>
    public class FireEvents
    {
        public void FireEvent<T>(EventHandler<T> handler, T args) where T : EventArgs
        {
            handler?.Invoke(this, args);
        }
    }
}
