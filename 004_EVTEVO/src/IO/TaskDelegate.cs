namespace EVTEVO.IO
{
    /// <summary>
    /// A unit of work for TaskQueue.
    /// </summary>
    public delegate void TaskDelegate();
}
