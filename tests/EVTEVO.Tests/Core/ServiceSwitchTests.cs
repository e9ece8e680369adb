/*
 * Runs every protocol service's message switch against all the messages that service can build.
 * For each namespace that holds a MessageSwitch, the test subscribes Record to every switch event
 * and fills each message type's writable properties with values from Sample. It then turns each
 * message into bytes, wraps them in a new Message and hands that to HandleMessage. Record collects
 * the raised messages in the shared raised list, which is cleared before each call, and Same
 * compares them with the built message property by property. Fields and Lists choose which
 * properties take part, and they leave out any type for which Sample returns null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EVTEVO.Protocol;
using Xunit;

namespace EVTEVO.Tests.Core
{
    /// <summary>
    /// For each service, every message its classes build is turned into bytes, parsed back through
    /// the service's MessageSwitch, and must raise an event carrying the values it was built with.
    /// </summary>
    public class ServiceSwitchTests
    {
        /// <summary>
        /// Holds the args type name and the message of each event the switch raised during the
        /// latest HandleMessage call.
        /// </summary>
        readonly List<Tuple<string, Message>> raised = new List<Tuple<string, Message>>();

        /// <summary>
        /// Bound once per switch event with TArgs set to that event's args type, it reads the args'
        /// Message property by reflection, so every args type must expose one that holds a Message.
        /// </summary>
        void Record<TArgs>(object sender, TArgs e)
        {
            object message = typeof(TArgs).GetProperty("Message").GetValue(e, null);
            raised.Add(Tuple.Create(typeof(TArgs).Name, (Message)message));
        }

        /// <summary>
        /// Gives a fixed value per type that shifts with seed, so neighbouring properties get
        /// different values and a swap between them shows up; for example an int at seed 2 is
        /// 70002. It returns null for a type it cannot fill, which Fields and Lists read as leaving
        /// that property out.
        /// </summary>
        static object Sample(Type type, int seed)
        {
            if (type == typeof(string)) return "s" + seed;
            if (type == typeof(byte)) return (byte)(seed + 1);
            if (type == typeof(short)) return (short)(300 + seed);
            if (type == typeof(int)) return 70000 + seed;
            if (type == typeof(long)) return 5000000000L + seed;
            if (type == typeof(bool)) return true;
            if (type == typeof(Guid)) return new Guid(seed + 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11);
            if (type == typeof(DateTime)) return new DateTime(2024, 5, 6, 7, 8, 9, 123).AddMinutes(seed);
            // Takes the second declared value when there is one, so the sample differs from the
            // first value.
            if (type.IsEnum)
            {
                Array values = Enum.GetValues(type);
                return values.GetValue(values.Length > 1 ? 1 : 0);
            }
            // A custom record is filled field by field with increasing seeds; seed is a local copy
            // here, so the caller's count does not move on.
            if (typeof(ICustomType).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                object record = Activator.CreateInstance(type);
                foreach (PropertyInfo p in Fields(type))
                    p.SetValue(record, Sample(p.PropertyType, ++seed), null);
                return record;
            }
            return null;
        }

        /// <summary>
        /// Picks properties typed exactly as IList&lt;T&gt; whose element type Sample can produce;
        /// other list types are left out of the check.
        /// </summary>
        static IEnumerable<PropertyInfo> Lists(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(IList<>)
                    && Sample(p.PropertyType.GetGenericArguments()[0], 0) != null);
        }

        /// <summary>
        /// Lists match when their counts match and every pair of elements matches recursively, and
        /// custom records match field by field. Anything else falls back to object.Equals, so two
        /// nulls match.
        /// </summary>
        static bool Same(object a, object b)
        {
            if (a is IList)
                return ((IList)a).Count == ((IList)b).Count && ((IList)a).Cast<object>().Zip(((IList)b).Cast<object>(), Same).All(x => x);
            if (a is ICustomType)
                return Fields(a.GetType()).All(p => Same(p.GetValue(a, null), p.GetValue(b, null)));
            return Equals(a, b);
        }

        /// <summary>
        /// Picks readable, writable, non-indexed properties outside the Message and MessageTypeBase
        /// base types that Sample can fill or that are custom records. A property typed as its own
        /// declaring type is dropped, so Sample cannot recurse without end.
        /// </summary>
        static IEnumerable<PropertyInfo> Fields(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.DeclaringType != typeof(Message) && p.DeclaringType != typeof(MessageTypeBase)
                    && p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && p.PropertyType != type
                && (typeof(ICustomType).IsAssignableFrom(p.PropertyType) || Sample(p.PropertyType, 0) != null));
        }

        /// <summary>
        /// Yields one theory case per namespace under EVTEVO.Protocol that holds a MessageSwitch,
        /// named by the rest of the namespace; EVTEVO.Protocol.X gives X. Sorting keeps the cases
        /// in a stable order.
        /// </summary>
        public static IEnumerable<object[]> ServiceNames()
        {
            return typeof(Message).Assembly.GetTypes()
                .Where(t => t.Name == "MessageSwitch" && t.Namespace.StartsWith("EVTEVO.Protocol."))
                .Select(t => new object[] { t.Namespace.Substring("EVTEVO.Protocol.".Length) })
                .OrderBy(o => (string)o[0]);
        }

        [Theory]
        [MemberData(nameof(ServiceNames))]
        public void EachMessageOfTheServiceRaisesItsEventWithItsValues(string service)
        {
            Assembly core = typeof(Message).Assembly;
            Type switchType = core.GetType("EVTEVO.Protocol." + service + ".MessageSwitch");
            object messageSwitch = Activator.CreateInstance(switchType);
            // Each event handler type is taken to be generic, and its first type argument closes
            // Record, so one method serves every event.
            foreach (EventInfo evt in switchType.GetEvents())
            {
                Type argsType = evt.EventHandlerType.GetGenericArguments()[0];
                MethodInfo record = GetType().GetMethod("Record", BindingFlags.NonPublic | BindingFlags.Instance).MakeGenericMethod(argsType);
                evt.AddEventHandler(messageSwitch, Delegate.CreateDelegate(evt.EventHandlerType, this, record));
            }
            // This is the switch's entry point that takes a sender and a Message and raises the
            // matching event.
            MethodInfo handle = switchType.GetMethod("HandleMessage", new[] { typeof(object), typeof(Message) });

            // Only concrete message types of this service with a constructor taking a Classes
            // value can be built here; the NotEmpty check makes a service with none fail instead
            // of passing with nothing tested.
            Type[] messageTypes = core.GetTypes()
                .Where(t => t.Namespace == "EVTEVO.Protocol." + service && typeof(MessageTypeBase).IsAssignableFrom(t) && !t.IsAbstract
                    && t.GetConstructor(new[] { typeof(Classes) }) != null)
                .ToArray();
            Assert.NotEmpty(messageTypes);

            // Failures are collected across all types and classes and reported together in the
            // final assertion, so one run names every silent type and every wrong property.
            List<string> silent = new List<string>();
            List<string> wrong = new List<string>();
            foreach (Type messageType in messageTypes)
            {
                bool heard = false;
                // Each type is built once per Classes value, and it counts as heard if any of them
                // raises an event carrying that exact type.
                foreach (Classes messageClass in Enum.GetValues(typeof(Classes)))
                {
                    MessageTypeBase built = (MessageTypeBase)Activator.CreateInstance(messageType, messageClass);
                    int seed = 0;
                    foreach (PropertyInfo p in Fields(messageType))
                        p.SetValue(built, Sample(p.PropertyType, seed++), null);
                    // One sampled element is appended to each list the new instance already holds,
                    // with seeds going on from where the scalar fields stopped.
                    foreach (PropertyInfo p in Lists(messageType))
                        ((IList)p.GetValue(built, null)).Add(Sample(p.PropertyType.GetGenericArguments()[0], seed++));

                    raised.Clear();
                    // The switch gets a new Message made from GetMessage's output, so what it
                    // raises has been decoded again rather than handed over as the built object.
                    handle.Invoke(messageSwitch, new object[] { this, new Message(built.GetMessage()) });
                    // Events carrying a message of another type are ignored; only those of exactly
                    // the built type are compared.
                    foreach (Tuple<string, Message> e in raised.Where(r => r.Item2.GetType() == messageType))
                    {
                        heard = true;
                        Assert.Equal(messageClass, e.Item2.Class);
                        foreach (PropertyInfo p in Fields(messageType).Concat(Lists(messageType)))
                        {
                            if (!Same(p.GetValue(built, null), p.GetValue(e.Item2, null)))
                                wrong.Add(messageType.Name + "." + p.Name + " " + p.GetValue(built, null) + " != " + p.GetValue(e.Item2, null));
                        }
                    }
                }
                if (!heard) silent.Add(messageType.Name);
            }
            // Distinct drops repeats of the same mismatch reported under several Classes values.
            Assert.True(silent.Count == 0 && wrong.Count == 0, "silent: " + string.Join(", ", silent) + "; wrong: " + string.Join(", ", wrong.Distinct()));
        }
    }
}
