/*
 * Wraps a Stream for asynchronous use. Open stores the stream and, by default, starts a chain of
 * 1024-byte reads. Each ReadEnd completion reports its bytes through DataRead and OnDataReceived,
 * then posts the next read until the stream returns zero bytes. Write posts one BeginWrite per
 * call, and WriteEnd reports completion through DataWritten and OnDataSent. Failures in starting
 * or ending an operation are raised as ReadError or WriteError rather than thrown, and every event
 * passes through FireEvent.
 */
using System;
using System.ComponentModel;
using System.IO;

namespace EVTEVO.IO
{
public class AsyncStreamIO
{
    protected Stream stream;

    public AsyncStreamIO()
    { }

    public AsyncStreamIO(Stream stream)
    {
        this.stream = stream;
    }

    /// <summary>
    /// Setting this routes all later events through its BeginInvoke and then notifies subclasses
    /// via OnSyncObjectChanged.
    /// </summary>
    public ISynchronizeInvoke SyncObject
    {
        get { return syncObject; }
        set 
        { 
            syncObject = value; 
            OnSyncObjectChanged(); 
        }
    }
    /// <summary>
    /// Carries the stream and buffer of one pending operation as the async state. DataCount is the
    /// full length for writes; for reads it starts at 0 until ReadEnd fills it in.
    /// </summary>
    protected class IOState
    {
        public Stream Stream { get; set; }
        public byte[] Data { get; set; }
        public int DataCount { get; set; }
        public object Tag { get; set; }

        public IOState(Stream stream, byte[] data, int dataCount)
        {
            Stream = stream;
            Data = data;
            DataCount = dataCount;
        }

        public IOState(Stream stream, byte[] data, int dataCount, object tag)
        {
            Stream = stream;
            Data = data;
            DataCount = dataCount;
            Tag = tag;
        }
    }

    public event EventHandler<DataArgs> DataWritten;
    public event EventHandler<DataArgs> DataRead;
    public event EventHandler<GenericEventArgs<Exception>> WriteError;
    public event EventHandler<GenericEventArgs<Exception>> ReadError;

    /// <summary>
    /// Always starts the read loop; use the two-argument overload to open without reading.
    /// </summary>
    public void Open(Stream stream)
    {
        this.stream = stream;
        BeginRead();
        OnOpened();
    }

    public void Open(Stream stream, bool beginRead)
    {
        this.stream = stream;
        if (beginRead)
        {
            BeginRead();
        }
        OnOpened();
    }

    /// <summary>
    /// Exceptions from closing are swallowed, and OnClosed runs only when Close returned normally.
    /// </summary>
    public void Close()
    {
        if (stream != null)
        {
            try
            {
                stream.Close();
                OnClosed();
            }
            catch
            { }
        }
    }
    /// <summary>
    /// Starts one read into a fresh 1024-byte buffer; all later reads are posted from ReadEnd, not
    /// from here.
    /// </summary>
    public void BeginRead()
    {
        if (stream != null)
        {
            byte[] data = new byte[1024];
            try
            {
                stream.BeginRead(data, 0, data.Length, new AsyncCallback(ReadEnd), new IOState(stream, data, 0));
            }
            catch (Exception e)
            {
                FireEvent(ReadError, new GenericEventArgs<Exception> { Args = e });
            }
        }
    }

    public void Write(byte[] data)
    {
        Write(data, null);
    }

    /// <summary>
    /// The tag travels in IOState so OnDataSent can tell which write completed. Nothing is sent,
    /// and no error is raised, when the stream is missing or not writable.
    /// </summary>
    public void Write(byte[] data, object tag)
    {
        if (stream != null && stream.CanWrite)
        {
            try
            {
                stream.BeginWrite(data, 0, data.Length, new AsyncCallback(WriteEnd), new IOState(stream, data, data.Length, tag));
            }
            catch (Exception e)
            {
                FireEvent(WriteError, new GenericEventArgs<Exception> { Args = e });
            }
        }
    }
    protected virtual void OnDataSent(IOState data)
    { }
    protected virtual void OnDataReceived(IOState data)
    { }
    protected virtual void OnSyncObjectChanged()
    { }
    protected virtual void OnOpened()
    { }
    protected virtual void OnClosed()
    { }
    private ISynchronizeInvoke syncObject = null;

    /// <summary>
    /// With a sync object the handlers are posted by BeginInvoke and this returns without waiting.
    /// Without one they run inline, so their exceptions reach this method's caller.
    /// </summary>
    protected void FireEvent<ArgsType>(EventHandler<ArgsType> evt, ArgsType args) where ArgsType : EventArgs
    {
        if (evt != null)
        {
            if (syncObject != null)
            {
                syncObject.BeginInvoke(evt, new object[] { this, args });
            }
            else
            {
                evt(this, args);
            }
        }
    }
    /// <summary>
    /// A failing EndWrite is reported as WriteError, while exceptions from inline DataWritten
    /// handlers or OnDataSent are only traced.
    /// </summary>
    private void WriteEnd(IAsyncResult ar)
    {
        try
        {
            IOState state = ar.AsyncState as IOState;
            if (state != null)
            {
                state.Stream.EndWrite(ar);
                try
                {
                    FireEvent(DataWritten, new DataArgs(state.Data, state.DataCount));
                    OnDataSent(state);
                }
                catch (Exception e)
                {
                    System.Diagnostics.Trace.TraceError("OnDataSent/DataWritten exception: " + e.Message);
                }
            }
        }
        catch (Exception e)
        {
            FireEvent(WriteError, new GenericEventArgs<Exception> { Args = e });
        }
    }
    private void ReadEnd(IAsyncResult ar)
    {
        try
        {
            IOState state = (IOState)ar.AsyncState;
            // EndRead returns 0 at end of stream; DataRead still fires with that count before the
            // loop stops.
            int dataCount = state.Stream.EndRead(ar);
            state.DataCount = dataCount;
            // An exception from an inline DataRead handler lands in the outer catch, so ReadError
            // is raised and no further read is posted.
            FireEvent(DataRead, new DataArgs(state.Data, dataCount));
            try
            {
                OnDataReceived(state);
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.TraceError("OnDataReceived exception: " + e.Message + e.StackTrace, "AsyncStreamIO.ReadEnd");
            }
            if (dataCount != 0) // if 0, no more data is available, otherwise, keep reading
            {
                byte[] data = new byte[1024];
                stream.BeginRead(data, 0, data.Length, new AsyncCallback(ReadEnd), new IOState(state.Stream, data, 0));
            }
        }
        catch (Exception e)
        {
            FireEvent(ReadError, new GenericEventArgs<Exception> { Args = e });
        }
    }

    /// <summary>
    /// The base class clears all four public events only when the argument is false; with true it
    /// does nothing.
    /// </summary>
    public virtual void ResetEvents(bool OnlyInternalEventHandlers)
    {
        if (!OnlyInternalEventHandlers)
        {
            DataRead = null;
            DataWritten = null;
            ReadError = null;
            WriteError = null;
        }
    }
}

/// <summary>
/// Here data is the whole buffer and length is the count of valid bytes. A 1024-byte read buffer
/// with length 10 holds 10 meaningful bytes.
/// </summary>
public class DataArgs : EventArgs
{
    public readonly byte[] data;
    public readonly int length;
    public DataArgs(byte[] data, int length)
    {
        this.data = data;
        this.length = length;
    }
}
}
