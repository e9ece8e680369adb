/*
 * Runs delegates one at a time on whichever thread calls Run. Enqueue from other threads adds to a
 * locked queue and signals queueEvent; Run's loop then wakes, drains the queue and waits again
 * until Stop signals stopEvent. An Enqueue made on the Run thread itself skips the queue and
 * executes at once, before the calling task returns.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace EVTEVO.IO
{
public class TaskQueue
{
    private Queue<TaskDelegate> tasks;
    private AutoResetEvent queueEvent;
    private AutoResetEvent stopEvent;
    private bool running;
    private int runningThreadID;

    public TaskQueue()
    {
        tasks = new Queue<TaskDelegate>();
        queueEvent = new AutoResetEvent(false);
        stopEvent = new AutoResetEvent(false);
    }

    public int ThreadID
    {
        get { return runningThreadID; }
    }

    public bool Running
    {
        get { return running; }
    }

    public void Run()
    {
        bool keepRunning = true;

        runningThreadID = Thread.CurrentThread.ManagedThreadId;
        while (keepRunning)
        {
            running = true;
            // Several Enqueue calls before the thread wakes collapse into one auto-reset signal,
            // which is why case 0 drains every queued task. When both events are set, WaitAny
            // returns the lower index, so pending work runs before stopping.
            int actionIndex = WaitHandle.WaitAny(new WaitHandle[] { queueEvent, stopEvent });
            switch (actionIndex)
            {
                case 0:
                    while (tasks.Count > 0)
                    {
                        TaskDelegate task;
                         lock (tasks)
                        {
                            task = tasks.Dequeue();
                        }
                        ExecuteTask(task);
                    }
                    break;
                case 1:
                    keepRunning = false;
                    break;
            }
        }
        running = false;
    }

    public void Stop()
    {
        stopEvent.Set();
    }

    public void Enqueue(TaskDelegate task)
    {
        if (Thread.CurrentThread.ManagedThreadId == ThreadID)
        {
            // If we're in the queue thread, call the delegate immediately
            ExecuteTask(task);
        }
        else
        {
                lock (tasks)
                {
                    tasks.Enqueue(task);
                    queueEvent.Set();
                }
        }
    }

    /// <summary>
    /// Exceptions are traced and swallowed so one failing task does not end the Run loop.
    /// </summary>
    private void ExecuteTask(TaskDelegate taskToExecute)
    {
        try
        {
            taskToExecute();
        }
        catch (Exception e)
        {
            System.Diagnostics.Trace.TraceError(string.Format("Exception executing task {0}: {1} ", taskToExecute.Method.Name, e.Message));
        }
    }
}
}
