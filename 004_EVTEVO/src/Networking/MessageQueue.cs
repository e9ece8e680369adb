/*
 * Hands messages from producers to one consumer thread. Enqueue, called directly or from a
 * SystemServer's MessageReceived, adds entries under a lock on the queue and signals enqueueEvent;
 * a background thread started by Start drains them in order and raises MessageAvailable with the
 * source connection as sender. The loop sleeps on enqueueEvent or stopEvent only when the queue is
 * empty, and Stop clears pending entries, sets shouldStop and wakes the thread. Handlers therefore
 * run one at a time on the dequeue thread, not on the producer's thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using EVTEVO.Protocol;
using EVTEVO.IO;

namespace EVTEVO.Networking
{
    public class MessageQueue
    {
        /// <summary>
        /// Shared between producers and the dequeue thread; every change to it happens under
        /// lock(queue).
        /// </summary>
        Queue<MessageQueueEntry> queue;
        /// <summary>
        /// Auto-reset, so several enqueues may leave a single signal; the loop still drains them
        /// all because it only waits when the queue is empty.
        /// </summary>
        AutoResetEvent enqueueEvent;
        AutoResetEvent stopEvent;
        /// <summary>
        /// Checked at the top of each loop pass; stopEvent only wakes a sleeping loop so it sees
        /// the flag.
        /// </summary>
        bool shouldStop;
        Thread dequeueThread;

        EventHandler<GenericEventArgs<Message>> ev;
        public event EventHandler<GenericEventArgs<Message>> MessageAvailable
        {
            add
            {
                EventHandler<GenericEventArgs<Message>> h = ev;
                EventHandler<GenericEventArgs<Message>> c;
                do
                {
                    c = h;
                    EventHandler<GenericEventArgs<Message>> h2 = (EventHandler<GenericEventArgs<Message>>)Delegate.Combine(c, value);
                    h = System.Threading.Interlocked.CompareExchange(ref ev, h2, c);
                } while (h != c);
            }
            remove
            {
                EventHandler<GenericEventArgs<Message>> h = ev;
                EventHandler<GenericEventArgs<Message>> c;
                do
                {
                    c = h;
                    EventHandler<GenericEventArgs<Message>> h2 = (EventHandler<GenericEventArgs<Message>>)Delegate.Remove(c, value);
                    h = System.Threading.Interlocked.CompareExchange(ref ev, h2, c);
                } while (h != c);
            }
        }

        public MessageQueue()
        {
            queue = new Queue<MessageQueueEntry>();
            enqueueEvent = new AutoResetEvent(false);
            stopEvent = new AutoResetEvent(false);
        }
        /// <summary>
        /// Also hooks the server so each message it receives is queued together with its
        /// connection.
        /// </summary>
        public MessageQueue(SystemServer server)
        {
            queue = new Queue<MessageQueueEntry>();
            enqueueEvent = new AutoResetEvent(false);
            stopEvent = new AutoResetEvent(false);

            server.MessageReceived += new EventHandler<GenericEventArgs<Message>>(server_MessageReceived);
        }

        /// <summary>
        /// Restarting first stops any previous thread, which also drops entries still queued. The
        /// flag is cleared before the new thread starts so its first check sees false, and
        /// IsBackground keeps the thread from holding the process open.
        /// </summary>
        public void Start()
        {
            if (dequeueThread != null)
                Stop();

            dequeueThread = new Thread(new ThreadStart(DequeueLoop));
            dequeueThread.IsBackground = true;
            shouldStop = false;
            dequeueThread.Start();
        }
        /// <summary>
        /// Pending entries are discarded, not delivered. Join waits at most 5000 ms, so Stop can
        /// return while a long-running handler still holds the thread.
        /// </summary>
        public void Stop()
        {
            lock (queue)
            {
                queue.Clear();
            }
            if (dequeueThread != null && dequeueThread.IsAlive)
            {
                shouldStop = true;
                stopEvent.Set();
                dequeueThread.Join(5000);
            }
        }

        /// <summary>
        /// The signal is set inside the lock, after the entry is already queued; a null entry
        /// throws ArgumentException.
        /// </summary>
        public void Enqueue(MessageQueueEntry entry)
        {
            if (entry != null)
            {
                lock (queue)
                {
                    queue.Enqueue(entry);
                    enqueueEvent.Set();
                }
            }
            else
                throw new ArgumentException("entry cannot be null.");
        }
        public void Enqueue(SystemConnection connection, Message message)
        {
            Enqueue(new MessageQueueEntry() { MessageSource = connection, Message = message });
        }

        // Events
        void server_MessageReceived(object sender, GenericEventArgs<Message> e)
        {
            // The sender must be a SystemConnection, or the cast throws.
            Enqueue((SystemConnection)sender, e.Args);
        }

        // Loop

        void DequeueLoop()
        {
            // Count is read without the lock as a quick test and read again under the lock before
            // Dequeue, so an entry is never taken from an empty queue. While no handler is
            // subscribed, entries stay queued instead of being dropped.
            while (!shouldStop)
            {
                if (queue.Count > 0)
                {
                    if (ev != null)
                    {
                        MessageQueueEntry entry = null;
                        lock (queue)
                        {
                            if (queue.Count > 0)
                                entry = queue.Dequeue();
                        }

                        if (entry != null)
                        {
                            try
                            {
                                // The handler runs outside the lock, so producers are not blocked
                                // while it works; an exception it throws is traced by message only
                                // and the loop goes on to the next entry.
                                ev(entry.MessageSource, new GenericEventArgs<Message>() { Args = entry.Message });
                            }
                            catch (Exception ex)
                            {
                                System.Diagnostics.Trace.TraceError("MessageQueue: error processing event: " + ex.Message);
                               
                            }
                        }
                    }
                }
                else
                {
                    lock (queue)
                    {
                        // Releases spare capacity left by a burst before sleeping until the next
                        // enqueue or stop.
                        queue.TrimExcess();
                    }
                    WaitHandle.WaitAny(new WaitHandle[] { enqueueEvent, stopEvent });
                }
            }
        }
    }
    public class MessageQueueEntry
    {
        public SystemConnection MessageSource { get; set; }
        public Message Message { get; set; }
    }
}
