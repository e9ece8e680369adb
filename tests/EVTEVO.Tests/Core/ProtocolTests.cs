/*
 * These xUnit tests cover the message protocol and its I/O helpers. Most of them build a message
 * or a buffer, pass it through a writer and then a reader or parser, and check the bytes or values
 * that come back. The Chat helper gives several tests the same chat event with known addresses and
 * time, so the expected header bytes can be written out by hand. The parser tests feed input in
 * pieces and check which events have been raised after each piece. The threaded tests wait with a
 * five-second limit, so a hang fails the test instead of blocking the run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using EVTEVO.IO;
using EVTEVO.Networking;
using EVTEVO.Protocol;
using EVTEVO.Protocol.Chat;
using Xunit;

namespace EVTEVO.Tests.Core
{
    public class ProtocolTests
    {
        /// <summary>
        /// A record that writes an int and then a string, used to show that ProtocolStream writes
        /// and reads a custom type field by field. Read must take the fields in the same order
        /// Write puts them.
        /// </summary>
        class Pair : ICustomType
        {
            public int Number;
            public string Text;
            public void Write(IBasicTypeStream stream) { stream.Write(Number); stream.Write(Text); }
            public void Read(IBasicTypeStream stream) { stream.Read(out Number); stream.Read(out Text); }
        }

        /// <summary>
        /// The destination is 1,2,3 and the source is 4,5,6, so each address shows up in its own
        /// header bytes. The time includes 600 milliseconds, so the round trip also has to keep the
        /// milliseconds.
        /// </summary>
        static MessageMessage Chat(string text)
        {
            return new MessageMessage(Classes.Event)
            {
                Text = text,
                User = "ann",
                Time = new DateTime(2024, 1, 2, 3, 4, 5, 600),
                Destination = new Address { System = 1, Device = 2, Component = 3 },
                Source = new Address { System = 4, Device = 5, Component = 6 }
            };
        }

        [Fact]
        public void MessageTurnsIntoBytesWithItsHeaderAndBack()
        {
            // Two hundred characters push the payload past 255 bytes, so both length bytes of the
            // header carry a value.
            byte[] bytes = Chat(new string('x', 200)).GetMessageArray();
            int payload = bytes.Length - Message.HeaderLength;
            Assert.True(payload > 255);
            // The expected header is laid out as follows: the 0xFF begin byte, the destination,
            // the source, the class, the payload length high byte first, the service and the
            // message type. For example, a 300-byte payload would give 1 and 44. The array has
            // twelve entries, so HeaderLength is 12.
            Assert.Equal(new byte[] { 0xFF, 1, 2, 3, 4, 5, 6, (byte)Classes.Event, (byte)(payload >> 8), (byte)(payload & 0xFF), Services.Chat, MessageTypes.Message },
                new List<byte>(bytes).GetRange(0, Message.HeaderLength).ToArray());

            MessageMessage back = new MessageMessage(bytes);
            Assert.Equal(new string('x', 200), back.Text);
            Assert.Equal("ann", back.User);
            Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5, 600), back.Time);
            Assert.Equal(new Address { System = 4, Device = 5, Component = 6 }, back.Source);
            // A new payload, and a new message read before its bytes, give their real length.
            Assert.Equal(Chat("hi").GetMessageArray().Length, Chat("hi").Length);
            // Replacing Data on a message that was parsed from bytes must update the length bytes
            // when it is written out again. The next check reads those two bytes back from the new
            // array.
            back.Data = Chat("hi").Data;
            byte[] again = back.GetMessageArray();
            Assert.Equal(again.Length - Message.HeaderLength, (again[(int)Message.HeaderIndex.MsgLength1] << 8) | again[(int)Message.HeaderIndex.MsgLength2]);
            Assert.Equal("hi", back.Text);
            // Five bytes are fewer than the twelve-byte header, so the constructor refuses them.
            Assert.Throws<MessageFormatException>(() => new Message(new byte[5]));
        }

        [Fact]
        public void AddressEqualityComparesTheThreeBytes()
        {
            Address a = new Address { System = 1, Device = 2, Component = 3 };
            // The clone must be a separate copy: changing its Component leaves the original at 3.
            Address clone = (Address)a.Clone();
            Assert.True(a == clone);
            clone.Component = 4;
            Assert.True(a != clone);
            Assert.Equal(3, a.Component);
            // The operator handles null on either side. Comparing with null gives false, and null
            // against null gives true.
            Assert.False(a == null);
            Assert.True((Address)null == null);
        }

        [Fact]
        public void ProtocolStreamWritesAndReadsEachBasicTypeAndARecord()
        {
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);
            Guid guid = Guid.NewGuid();
            DateTime when = new DateTime(2023, 12, 31, 23, 59, 58, 7);
            stream.Write((byte)9); stream.Write((short)-2); stream.Write(-3); stream.Write(-4L);
            // "ab" is padded to four characters with '.', and it reads back as "ab.." with the
            // padding kept.
            stream.Write("héllo"); stream.Write("ab", 4, '.'); stream.Write(true); stream.Write(guid); stream.Write(when);
            stream.Write(new Pair { Number = 77, Text = "pair" });
            // The first 15 bytes are the byte (1), short (2), int (4) and long (8). The string
            // follows as a two-byte length of 10, the byte count of its 5 characters, and then two
            // bytes per character, high byte first: 'h' is 0,0x68 and 'é' is 0,0xE9.
            Assert.Equal(new byte[] { 0, 10, 0, (byte)'h', 0, 0xE9 }, data.GetRange(1 + 2 + 4 + 8, 6).ToArray());

            byte b; short s; int i; long l; string text, padded; bool flag; Guid g; DateTime dt; Pair pair = new Pair();
            stream.Read(out b); stream.Read(out s); stream.Read(out i); stream.Read(out l);
            stream.Read(out text); stream.Read(out padded); stream.Read(out flag); stream.Read(out g); stream.Read(out dt); stream.Read(pair);
            Assert.Equal(new object[] { (byte)9, (short)-2, -3, -4L, "héllo", "ab..", true, guid, when, 77, "pair" },
                new object[] { b, s, i, l, text, padded, flag, g, dt, pair.Number, pair.Text });
            // Reading starts from the front even though the writes came first. Position ending at
            // the byte count shows that the reads used up exactly the bytes the writes produced.
            Assert.Equal(data.Count, stream.Position);
        }

        [Fact]
        public void StringWithALengthPastTheDataIsRefused()
        {
            // The length field says 10 bytes, but only 2 follow. Read must throw rather than run
            // past the end of the list.
            List<byte> data = new List<byte> { 0, 10, 0, 65 };
            string s;
            Assert.Throws<MessageFormatException>(() => new ProtocolStream(data).Read(out s));
        }

        [Fact]
        public void ClientMessageSwitchHandsAMessageToTheSwitchOfItsService()
        {
            ClientMessageSwitch client = new ClientMessageSwitch();
            string received = null;
            client.Time.TimeResponseReceived += (sender, e) => received = e.Message.CurrentTime.ToString("yyyy");
            EVTEVO.Protocol.Time.TimeMessage time = new EVTEVO.Protocol.Time.TimeMessage(Classes.Response) { CurrentTime = new DateTime(2031, 1, 1) };
            // The switch routes the message by its service byte, so a Time response reaches
            // client.Time and raises TimeResponseReceived.
            client.HandleMessage(new Message(time.GetMessage()), this);
            Assert.Equal("2031", received);

            bool raised = false;
            client.Time.TimeResponseReceived += (sender, e) => raised = true;
            // The first handler is still attached. Once the same message carries the Chat service,
            // neither handler may see it, because it no longer reaches the Time switch.
            time.Service = Services.Chat;
            client.HandleMessage(new Message(time.GetMessage()), this);
            Assert.False(raised);
        }

        [Fact]
        public void ParsersCutWholeMessagesOutOfPieces()
        {
            SystemMessageHandler system = new SystemMessageHandler();
            List<Message> messages = new List<Message>();
            system.MessageReceived += (sender, e) => messages.Add(e.Args);
            byte[] one = Chat("one").GetMessageArray(), two = Chat("two").GetMessageArray();
            byte[] stream = new byte[one.Length + two.Length + 2];
            // Two noise bytes are followed by two whole messages.
            stream[0] = 0x12; stream[1] = 0x34; // noise before the begin byte is dropped
            one.CopyTo(stream, 2);
            two.CopyTo(stream, 2 + one.Length);
            // Seven bytes are the noise plus the first five header bytes, which is not yet a whole
            // message, so nothing is raised.
            system.Append(stream, 0, 7);
            Assert.Empty(messages);
            // This covers everything except the last byte: the first message completes and the
            // second is held back.
            system.Append(stream, 7, stream.Length - 8);
            Assert.Single(messages);
            // The final byte completes the second message, so both are now raised in order.
            system.Append(stream, stream.Length - 1, 1);
            Assert.Equal(new[] { "one", "two" }, messages.ConvertAll(m => new MessageMessage(m.GetMessage()).Text));

            StringMessageHandler text = new StringMessageHandler();
            string got = null;
            text.MessageReceived += (sender, e) => got = e.Args;
            // Only the first two of the three bytes are passed, so the event carries "hi" and not
            // "hi!".
            text.Append(new byte[] { 0x68, 0x69, 0x21 }, 0, 2);
            Assert.Equal("hi", got);
            Assert.Equal(new byte[] { 0x6F, 0x6B }, text.GetBytes("ok"));

            ByteMessageHandler raw = new ByteMessageHandler();
            byte[] rawGot = null;
            raw.MessageReceived += (sender, e) => rawGot = e.Args;
            // The handler passes on just the slice it is given: offset 1 and count 2 of {1,2,3}
            // give {2,3}.
            raw.Append(new byte[] { 1, 2, 3 }, 1, 2);
            Assert.Equal(new byte[] { 2, 3 }, rawGot);
        }

        [Fact]
        public void MalformedMessageRaisesParseError()
        {
            SystemMessageHandler system = new SystemMessageHandler();
            Exception error = null;
            system.ParseError += (sender, e) => error = e.Args;
            // The header length is untouched, so the parser still cuts out the whole message. Only
            // the People decode in this handler can notice the bad user length. The test expects
            // the exception thrown there to come back through ParseError instead of escaping
            // Append.
            system.MessageReceived += (sender, e) => new PeopleResponseMessage(e.Args.GetMessage());
            byte[] bytes = new PeopleResponseMessage(Classes.Response) { User = "bob" }.GetMessageArray();
            bytes[Message.HeaderLength + 1] = 50; // the user string claims 50 bytes
            system.Append(bytes, 0, bytes.Length);
            Assert.IsType<MessageFormatException>(error);
        }

        [Fact]
        public void AsyncStreamIOReadsAndWritesAStream()
        {
            MemoryStream memory = new MemoryStream();
            memory.Write(new byte[] { 1, 2, 3 }, 0, 3);
            memory.Position = 0;
            AsyncStreamIO io = new AsyncStreamIO();
            List<byte> read = new List<byte>();
            ManualResetEvent end = new ManualResetEvent(false);
            // A read of zero length marks the end of the stream, and only then is end set.
            io.DataRead += (sender, e) => { for (int i = 0; i < e.length; i++) read.Add(e.data[i]); if (e.length == 0) end.Set(); };
            io.Open(memory);
            Assert.True(end.WaitOne(5000));
            Assert.Equal(new byte[] { 1, 2, 3 }, read);

            ManualResetEvent written = new ManualResetEvent(false);
            io.DataWritten += (sender, e) => written.Set();
            io.Write(new byte[] { 4 });
            Assert.True(written.WaitOne(5000));
            // Reading left the stream position at 3, so the written byte lands after the three
            // bytes that were read.
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, memory.ToArray());
        }

        [Fact]
        public void TaskQueueRunsQueuedWorkInOrder()
        {
            TaskQueue queue = new TaskQueue();
            Thread runner = new Thread(queue.Run);
            runner.Start();
            List<int> done = new List<int>();
            for (int i = 0; i < 5; i++)
            {
                int n = i;
                // Item 2 throws. The queue must keep running, so the later items still run in
                // order and done ends as 0,1,3,4.
                queue.Enqueue(() => { if (n == 2) throw new InvalidOperationException(); done.Add(n); });
            }
            ManualResetEvent last = new ManualResetEvent(false);
            // The queue runs items in order, so this last item setting the event shows that every
            // earlier item has run.
            queue.Enqueue(() => last.Set());
            Assert.True(last.WaitOne(5000));
            queue.Stop();
            // Join succeeding shows that Stop makes Run return on the runner thread.
            Assert.True(runner.Join(5000));
            Assert.Equal(new[] { 0, 1, 3, 4 }, done);
        }

        [Fact]
        public void WaitTimerTimesOutOrIsCancelled()
        {
            WaitTimer timer = new WaitTimer { Timeout = 50 };
            timer.Start();
            // The 5000 passed to Wait is well above the 50 ms Timeout, so the timer's own timeout
            // is what ends the wait.
            Assert.Equal(WaitTimer.WaitStatus.Timeout, timer.Wait(5000));

            timer.Timeout = 10000;
            timer.Start();
            // The cancel comes after about 20 ms, long before the 10-second Timeout or the
            // 5-second wait limit, so only Cancel can end this wait.
            new Thread(() => { Thread.Sleep(20); timer.Cancel(); }).Start();
            Assert.Equal(WaitTimer.WaitStatus.Cancelled, timer.Wait(5000));
        }
    }
}
