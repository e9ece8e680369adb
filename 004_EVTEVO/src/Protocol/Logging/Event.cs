/*
 * Logged event record with ids, names, a privacy flag, a timestamp and a list of notes, serialized
 * field by field as an ICustomType. Write emits the scalar fields in a fixed order, then a short
 * note count, then each Note. Read consumes the same sequence, so the two methods must change
 * together. The setters only store values, and nothing here tracks changes the way the message
 * classes do.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace EVTEVO.Protocol.Logging
{
    public class Event : ICustomType
    {
        private Guid eventDBID;
        public Guid EventDBID
        {
            get { return eventDBID; }
            set { if (eventDBID != value) { eventDBID = value; } }
        }
        private Guid sessionId;
        public Guid SessionId
        {
            get { return sessionId; }
            set { if (sessionId != value) { sessionId = value; } }
        }

        private string eventName = "";
        public string EventName
        {
            get { return eventName; }
            set { if (eventName != value) { eventName = value; } }
        }

        private Guid eventTypeDBID;
        public Guid EventTypeDBID
        {
            get { return eventTypeDBID; }
            set { if (eventTypeDBID != value) { eventTypeDBID = value; } }
        }

        private string eventType = "";
        public string EventType
        {
            get { return eventType; }
            set { if (eventType != value) { eventType = value; } }
        }

        private Guid identifier;
        public Guid Identifier
        {
            get { return identifier; }
            set { if (identifier != value) { identifier = value; } }
        }

        private bool isPrivate;
        public bool IsPrivate
        {
            get { return isPrivate; }
            set { if (isPrivate != value) { isPrivate = value; } }
        }

        private DateTime eventDateTime;
        public DateTime EventDateTime
        {
            get { return eventDateTime; }
            set { if (eventDateTime != value) { eventDateTime = value; } }
        }

        /// <summary>
        /// Held as a BindingList but exposed as IList with no setter, so callers change the notes
        /// in place rather than replace the list.
        /// </summary>
        private BindingList<Note> notes;
        public IList<Note> Notes
        {
            get { return notes; }
        }

        public Event()
        {
            notes = new BindingList<Note>();
        }

        public void Write(IBasicTypeStream stream)
        {
            stream.Write(eventDBID);
            stream.Write(sessionId);
            stream.Write(eventName);
            stream.Write(eventTypeDBID);
            stream.Write(eventType);
            stream.Write(identifier);
            stream.Write(isPrivate);
            stream.Write(eventDateTime);

            // The count goes out as a short ahead of the notes so Read knows how many Note records
            // follow; with three notes the stream holds 3 and then three Note records.
            short noteCount = (short)notes.Count;
            stream.Write(noteCount);
            for (int i = 0; i < noteCount; i++)
            {
                stream.Write(Notes[i]);
            }
        }

        public void Read(IBasicTypeStream stream)
        {
            stream.Read(out eventDBID);
            stream.Read(out sessionId);
            stream.Read(out eventName);
            stream.Read(out eventTypeDBID);
            stream.Read(out eventType);
            stream.Read(out identifier);
            stream.Read(out isPrivate);
            stream.Read(out eventDateTime);

            short noteCount = 0;
            // The count is read first, then the list is cleared, so a reused Event ends up holding
            // only the notes from the stream; a count of zero or less adds none.
            stream.Read(out noteCount);
            Notes.Clear();
            for (int i = 0; i < noteCount; i++)
            {
                // Each note gets its own new instance, filled from the stream before it is added.
                Note note = new Note();
                stream.Read(note);
                Notes.Add(note);
            }
        }
    }
}
