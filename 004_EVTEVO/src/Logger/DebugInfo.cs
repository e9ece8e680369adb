using System;
using System.Diagnostics;
using System.Reflection;

namespace EVTEVO.Logger
{
	public class DebugInfo
	{

        /// <summary>
        /// Returns the current method name.
        /// </summary>
        public static string CurrentMethodName()
        {
            MethodBase methodBase = GetMethod();
            return methodBase.Name;
        }

        /// <summary>
        /// Returns current class name.
        /// </summary>
        public static string CurrentClassName()
        {
            MethodBase methodBase = GetMethod();
            return methodBase.DeclaringType.Name;
        }

        public static string CurrentClassAndMethod()
        {
            MethodBase methodBase = GetMethod();
            return string.Format("{0}.{1}", methodBase.DeclaringType.Name, methodBase.Name);
        }

        /// <summary>
        /// Walks the stack from the top and returns the first frame whose assembly name starts with
        /// "EVTEVO" and does not end with Logger, IO, BitMangling, Services, Networking or
        /// Protocol. This reports the application method rather than the logging or library code.
        /// If no frame matches, the last frame examined is returned.
        /// </summary>
        private static MethodBase GetMethod()
        {
            StackTrace stackTrace = new StackTrace();
            int i = 0;
            string frameAssemblyName = "";
            MethodBase methodBase = null;

            do
            {
                StackFrame frame = stackTrace.GetFrame(i++);
                methodBase = frame.GetMethod();
                frameAssemblyName = methodBase.DeclaringType.Assembly.GetName().Name;
            }
            while (i < stackTrace.FrameCount && (frameAssemblyName.EndsWith("Logger") || !frameAssemblyName.StartsWith("EVTEVO") || frameAssemblyName.EndsWith("IO") || frameAssemblyName.EndsWith("BitMangling") || frameAssemblyName.EndsWith("Services") || frameAssemblyName.EndsWith("Networking") || frameAssemblyName.EndsWith("Protocol")));               

            return methodBase;

        }

	}
}
