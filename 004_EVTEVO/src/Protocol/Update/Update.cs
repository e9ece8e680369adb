/*
 * Defines the update service's wire messages and routes them when they arrive. Each message class
 * keeps its fields privately, writes them through a ProtocolStream in BuildData, and reads them
 * back in ParseData in exactly the same order, so the two lists must be kept in step whenever a
 * field is added. Setters mark a message dirty only on a real change. MessageSwitch parses an
 * incoming Message by its type constant, then raises a typed event only when the message class
 * matches the one expected for that type. JUFInfo is a list element serialized inside
 * UpdateFilesResponseMessage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace EVTEVO.Protocol.Update
{
    /// <summary>
    /// The payload is a single string, FileName. MessageSwitch raises RunJUFCommandReceived for
    /// this type only when its class is Command.
    /// </summary>
    public class RunJUFMessage : MessageTypeBase
    {
        private string fileName = "";
        public string FileName
        {
            get { return fileName; }
            set
            {
                // Comparing before assigning keeps dirty unchanged when the same value is set
                // again; for example, setting FileName to its current value leaves the message
                // unmarked.
                if (fileName != value)
                {
                    fileName = value;
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// Builds an outgoing message with the update service number and the RunJUF type; the file
        /// name starts as an empty string.
        /// </summary>
        public RunJUFMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Update.Service.Number, MessageTypes.RunJUF)
        {
        }

        /// <summary>
        /// Wraps received bytes; ParseData below reads the fields back from this data.
        /// </summary>
        public RunJUFMessage(IList<byte> data)
            : base(data)
        {
        }

        /// <summary>
        /// Writes into a fresh list each time, so nothing from an earlier build is carried into
        /// workData before it is passed to SetData.
        /// </summary>
        protected override void BuildData()
        {
            List<byte> workData = new List<byte>();

            ProtocolStream s = new ProtocolStream(workData);

            s.Write(fileName);

            SetData(workData);
        }
        protected override void ParseData()
        {
            // Reads from the data held by the base class and expects one string, matching the
            // single Write in BuildData.
            ProtocolStream s = new ProtocolStream(data);

            s.Read(out fileName);
        }
    }

    /// <summary>
    /// The response to RunJUF carries four strings. MessageSwitch raises RunJUFResponseReceived
    /// only for the Response class.
    /// </summary>
    public class RunJUFResponseMessage : MessageTypeBase
    {
        private string fileName = "";
        public string FileName
        {
            get { return fileName; }
            set
            {
                if (fileName != value)
                {
                    fileName = value;
                    dirty = true;
                }
            }
        }

        private string updateDescription = "";
        public string UpdateDescription
        {
            get { return updateDescription; }
            set
            {
                if (updateDescription != value)
                {
                    updateDescription = value;
                    dirty = true;
                }
            }
        }

        private string updateVersion = "";
        public string UpdateVersion
        {
            get { return updateVersion; }
            set
            {
                if (updateVersion != value)
                {
                    updateVersion = value;
                    dirty = true;
                }
            }
        }

        private string executionStatus = "";
        public string ExecutionStatus
        {
            get { return executionStatus; }
            set
            {
                if (executionStatus != value)
                {
                    executionStatus = value;
                    dirty = true;
                }
            }
        }
        public RunJUFResponseMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Update.Service.Number, MessageTypes.RunJUFResponse)
        {
        }

        public RunJUFResponseMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
            List<byte> workData = new List<byte>();

            ProtocolStream s = new ProtocolStream(workData);

            // Field order here is the wire order: fileName, updateDescription, updateVersion,
            // executionStatus. ParseData must read in this same sequence, or values land in the
            // wrong fields.
            s.Write(fileName);
            s.Write(updateDescription);
            s.Write(updateVersion);
            s.Write(executionStatus);

            SetData(workData);
        }
        protected override void ParseData()
        {
            ProtocolStream s = new ProtocolStream(data);

            s.Read(out fileName);
            s.Read(out updateDescription);
            s.Read(out updateVersion);
            s.Read(out executionStatus);
        }
    }

    /// <summary>
    /// Has no fields, so BuildData and ParseData are empty and nothing is written or read here.
    /// MessageSwitch raises UpdateStatusRequestReceived only for the Request class.
    /// </summary>
    public class UpdateStatusRequestMessage : MessageTypeBase
    {
        public UpdateStatusRequestMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Update.Service.Number, MessageTypes.UpdateStatusRequest)
        {
        }

        public UpdateStatusRequestMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
        }
        protected override void ParseData()
        {
        }
    }

    /// <summary>
    /// Carries the same four strings as RunJUFResponseMessage plus errorMessage. MessageSwitch
    /// raises it as UpdateStatusResponseReceived or as UpdateStatusEventReceived, depending on its
    /// class.
    /// </summary>
    public class UpdateStatusMessage : MessageTypeBase
    {
        private string fileName = "";
        public string FileName
        {
            get { return fileName; }
            set
            {
                if (fileName != value)
                {
                    fileName = value;
                    dirty = true;
                }
            }
        }

        private string updateDescription = "";
        public string UpdateDescription
        {
            get { return updateDescription; }
            set
            {
                if (updateDescription != value)
                {
                    updateDescription = value;
                    dirty = true;
                }
            }
        }

        private string updateVersion = "";
        public string UpdateVersion
        {
            get { return updateVersion; }
            set
            {
                if (updateVersion != value)
                {
                    updateVersion = value;
                    dirty = true;
                }
            }
        }

        private string executionStatus = "";
        public string ExecutionStatus
        {
            get { return executionStatus; }
            set
            {
                if (executionStatus != value)
                {
                    executionStatus = value;
                    dirty = true;
                }
            }
        }

        private string errorMessage = "";
        public string ErrorMessage
        {
            get { return errorMessage; }
            set
            {
                if (errorMessage != value)
                {
                    errorMessage = value;
                    dirty = true;
                }
            }
        }

        public UpdateStatusMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Update.Service.Number, MessageTypes.UpdateStatus)
        {
        }

        public UpdateStatusMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
            List<byte> workData = new List<byte>();

            ProtocolStream s = new ProtocolStream(workData);

            s.Write(fileName);
            s.Write(updateDescription);
            s.Write(updateVersion);
            s.Write(executionStatus);
            // errorMessage is written fifth and is read fifth in ParseData, after the four fields
            // this message shares with RunJUFResponseMessage.
            s.Write(errorMessage);

            SetData(workData);
        }
        protected override void ParseData()
        {
            ProtocolStream s = new ProtocolStream(data);

            s.Read(out fileName);
            s.Read(out updateDescription);
            s.Read(out updateVersion);
            s.Read(out executionStatus);
            s.Read(out errorMessage);
        }
    }

    /// <summary>
    /// Carries a list of JUFInfo entries. Any add, remove or replace in the list marks the message
    /// dirty through the ListChanged handler.
    /// </summary>
    public class UpdateFilesResponseMessage : MessageTypeBase
    {
        private BindingList<JUFInfo> files;
        /// <summary>
        /// Exposed as an IList so callers edit the list in place. There is no setter, so outside
        /// code cannot replace the BindingList and detach its handler.
        /// </summary>
        public IList<JUFInfo> Files
        {
            get { return files; }
        }

        public UpdateFilesResponseMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Update.Service.Number, MessageTypes.UpdateFilesResponse)
        {
            // The handler is wired here for outgoing messages. The byte constructor does not do
            // this; ParseData creates and wires its own list instead.
            files = new BindingList<JUFInfo>();
            files.ListChanged += new ListChangedEventHandler(files_ListChanged);
        }

        public UpdateFilesResponseMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
            List<byte> workData = new List<byte>();

            ProtocolStream s = new ProtocolStream(workData);

            // The entry count is written first as a 16-bit value, and then each entry writes its
            // own four strings through JUFInfo.Write. For example, two entries give one short
            // followed by eight strings.
            short count = (short)files.Count;
            s.Write(count);

            for (int i = 0; i < count; i++)
                s.Write((ICustomType)Files[i]);

            SetData(workData);
        }
        protected override void ParseData()
        {
            // A new list replaces any previous one, so parsing never appends to stale entries.
            // Wiring the handler before the adds below means each Add also sets dirty.
            files = new BindingList<JUFInfo>();
            files.ListChanged += new ListChangedEventHandler(files_ListChanged);
            ProtocolStream s = new ProtocolStream(data);
            short count = 0;
            // The count is read first, matching BuildData; a count of zero or less leaves the list
            // empty.
            s.Read(out count);

            Files.Clear();

            for (int i = 0; i < count; i++)
            {
                JUFInfo t = new JUFInfo();
                // Each JUFInfo reads its four strings in the order its Write method emitted them.
                s.Read((ICustomType)t);
                Files.Add(t);
            }
        }

        /// <summary>
        /// Fires for every list change, including the adds made during ParseData, so parsing a
        /// message that has entries leaves dirty set.
        /// </summary>
        void files_ListChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
        }
    }

    /// <summary>
    /// Has no payload. MessageSwitch raises UpdateFilesRequestReceived only for the Request class.
    /// </summary>
    public class UpdateFilesRequestMessage : MessageTypeBase
    {
        public UpdateFilesRequestMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Update.Service.Number, MessageTypes.UpdateFilesRequest)
        {
        }

        public UpdateFilesRequestMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
        }
        protected override void ParseData()
        {
        }
    }

    /// <summary>
    /// Type numbers within the update service, passed to the base constructor of each message and
    /// switched on in MessageSwitch.HandleMessage.
    /// </summary>
    public class MessageTypes
    {
        public const byte RunJUF = 1;
        public const byte RunJUFResponse = 2;
        public const byte UpdateStatusRequest = 5;
        public const byte UpdateStatus = 6;
        public const byte UpdateFilesResponse = 7;
        public const byte UpdateFilesRequest = 8;
    }
    public class Service
    {
        /// <summary>
        /// The service number given to every message constructor in this file that takes a Classes
        /// value.
        /// </summary>
        public const byte Number = 17;
    }
    /// <summary>
    /// Routes received update-service messages to typed events, first by type and then by class.
    /// </summary>
    public class MessageSwitch : EVTEVO.IO.MessageSwitchBase, IUpdateClientEvents, IUpdateServerEvents
    {
        public event EventHandler<ProtocolMessageArgs<RunJUFMessage>> RunJUFCommandReceived;
        public event EventHandler<ProtocolMessageArgs<RunJUFResponseMessage>> RunJUFResponseReceived;
        public event EventHandler<ProtocolMessageArgs<UpdateStatusRequestMessage>> UpdateStatusRequestReceived;
        public event EventHandler<ProtocolMessageArgs<UpdateStatusMessage>> UpdateStatusResponseReceived;
        public event EventHandler<ProtocolMessageArgs<UpdateStatusMessage>> UpdateStatusEventReceived;
        public event EventHandler<ProtocolMessageArgs<UpdateFilesResponseMessage>> UpdateFilesResponseReceived;
        public event EventHandler<ProtocolMessageArgs<UpdateFilesRequestMessage>> UpdateFilesRequestReceived;
        /// <summary>
        /// Each case parses the payload into its message class before checking the class, so a
        /// message with the wrong class is still parsed and then dropped with no event. Type values
        /// not listed here fall through the switch silently.
        /// </summary>
        public virtual void HandleMessage(object sender, Message message)
        {
            switch (message.MessageType)
            {
                case MessageTypes.RunJUF:
                    {
                        RunJUFMessage runJUFMessage = new RunJUFMessage(message.GetMessage());

                        // RunJUF is delivered only as a Command, whereas the request types below
                        // expect the Request class.
                        if (message.Class == Classes.Command)
                        {
                            FireEvent<ProtocolMessageArgs<RunJUFMessage>>(RunJUFCommandReceived,
                                new ProtocolMessageArgs<RunJUFMessage>(runJUFMessage), sender);
                        }
                        break;
                    }

                case MessageTypes.RunJUFResponse:
                    {
                        RunJUFResponseMessage runJUFResponseMessage = new RunJUFResponseMessage(message.GetMessage());

                        if (message.Class == Classes.Response)
                        {
                            FireEvent<ProtocolMessageArgs<RunJUFResponseMessage>>(RunJUFResponseReceived,
                                new ProtocolMessageArgs<RunJUFResponseMessage>(runJUFResponseMessage), sender);
                        }
                        break;
                    }

                case MessageTypes.UpdateStatusRequest:
                    {
                        UpdateStatusRequestMessage updateStatusRequestMessage = new UpdateStatusRequestMessage(message.GetMessage());

                        if (message.Class == Classes.Request)
                        {
                            FireEvent<ProtocolMessageArgs<UpdateStatusRequestMessage>>(UpdateStatusRequestReceived,
                                new ProtocolMessageArgs<UpdateStatusRequestMessage>(updateStatusRequestMessage), sender);
                        }
                        break;
                    }

                case MessageTypes.UpdateStatus:
                    {
                        UpdateStatusMessage updateStatusMessage = new UpdateStatusMessage(message.GetMessage());

                        // UpdateStatus is the only type here that maps to two events. Response and
                        // Event are separate checks, so at most one event fires for a given
                        // message.
                        if (message.Class == Classes.Response)
                        {
                            FireEvent<ProtocolMessageArgs<UpdateStatusMessage>>(UpdateStatusResponseReceived,
                                new ProtocolMessageArgs<UpdateStatusMessage>(updateStatusMessage), sender);
                        }

                        if (message.Class == Classes.Event)
                        {
                            FireEvent<ProtocolMessageArgs<UpdateStatusMessage>>(UpdateStatusEventReceived,
                                new ProtocolMessageArgs<UpdateStatusMessage>(updateStatusMessage), sender);
                        }
                        break;
                    }


                case MessageTypes.UpdateFilesResponse:
                    {
                        UpdateFilesResponseMessage updateFilesResponseMessage = new UpdateFilesResponseMessage(message.GetMessage());

                        if (message.Class == Classes.Response)
                        {
                            FireEvent<ProtocolMessageArgs<UpdateFilesResponseMessage>>(UpdateFilesResponseReceived,
                                new ProtocolMessageArgs<UpdateFilesResponseMessage>(updateFilesResponseMessage), sender);
                        }
                        break;
                    }

                case MessageTypes.UpdateFilesRequest:
                    {
                        UpdateFilesRequestMessage updateFilesRequestMessage = new UpdateFilesRequestMessage(message.GetMessage());

                        if (message.Class == Classes.Request)
                        {
                            FireEvent<ProtocolMessageArgs<UpdateFilesRequestMessage>>(UpdateFilesRequestReceived,
                                new ProtocolMessageArgs<UpdateFilesRequestMessage>(updateFilesRequestMessage), sender);
                        }
                        break;
                    }


            }
        }
    }

    /// <summary>
    /// A plain element of UpdateFilesResponseMessage.Files, serialized through ICustomType. Unlike
    /// the message classes it has no dirty flag, and its setters raise no notification, so editing
    /// a field of an entry already in the list does not mark the parent message dirty.
    /// </summary>
    public class JUFInfo : ICustomType
    {
        private string fileName = "";
        public string FileName
        {
            get { return fileName; }
            set
            {
                if (fileName != value)
                {
                    fileName = value;
                }
            }
        }

        private string product = "";
        public string Product
        {
            get { return product; }
            set
            {
                if (product != value)
                {
                    product = value;
                }
            }
        }

        private string version = "";
        public string Version
        {
            get { return version; }
            set
            {
                if (version != value)
                {
                    version = value;
                }
            }
        }

        private string description = "";
        public string Description
        {
            get { return description; }
            set
            {
                if (description != value)
                {
                    description = value;
                }
            }
        }

        public JUFInfo()
        {
        }

        #region ICustomType Members

        /// <summary>
        /// Writes fileName, product, version and description in this order. Read must follow the
        /// same order, because entries sit back to back after the count in one stream.
        /// </summary>
        public void Write(IBasicTypeStream stream)
        {
            stream.Write(fileName);
            stream.Write(product);
            stream.Write(version);
            stream.Write(description);
        }

        /// <summary>
        /// Reads straight into the backing fields, skipping the setters.
        /// </summary>
        public void Read(IBasicTypeStream stream)
        {
            stream.Read(out fileName);
            stream.Read(out product);
            stream.Read(out version);
            stream.Read(out description);
        }

        #endregion
    }

}
