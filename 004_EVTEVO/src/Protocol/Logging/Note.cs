/*
 * Note attached to a logged Event, serialized as an ICustomType. Write emits the note Guid, text,
 * owner Guid, owner string and privacy flag in that order, and Read consumes them in the same
 * order. Event writes its notes back to back after a count, so a field added here must be added to
 * both methods.
 */
using System;

namespace EVTEVO.Protocol.Logging
{
    public class Note : ICustomType
    {
        private Guid noteDBID;
        public Guid NoteDBID
        {
            get { return noteDBID; }
            set { if (noteDBID != value) { noteDBID = value; } }
        }

        private string noteText = "";
        public string NoteText
        {
            get { return noteText; }
            set { if (noteText != value) { noteText = value; } }
        }

        private Guid ownerUserDBID;
        public Guid OwnerUserDBID
        {
            get { return ownerUserDBID; }
            set { if (ownerUserDBID != value) { ownerUserDBID = value; } }
        }

        private string ownerUserID = "";
        public string OwnerUserID
        {
            get { return ownerUserID; }
            set { if (ownerUserID != value) { ownerUserID = value; } }
        }

        private bool isPrivate;
        public bool IsPrivate
        {
            get { return isPrivate; }
            set { if (isPrivate != value) { isPrivate = value; } }
        }

        public void Write(IBasicTypeStream stream)
        {
            stream.Write(noteDBID);
            stream.Write(noteText);
            stream.Write(ownerUserDBID);
            stream.Write(ownerUserID);
            stream.Write(isPrivate);

        }

        /// <summary>
        /// Read assigns straight into the fields, bypassing the property setters.
        /// </summary>
        public void Read(IBasicTypeStream stream)
        {
            stream.Read(out noteDBID);
            stream.Read(out noteText);
            stream.Read(out ownerUserDBID);
            stream.Read(out ownerUserID);
            stream.Read(out isPrivate);
        }
    }
}
