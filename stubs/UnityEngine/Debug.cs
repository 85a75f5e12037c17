// Stand-in for Unity's Debug: writes to the console as Unity's log does, and keeps what it
// logged so that the example and the tests can ask whether the game threw.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>Every exception logged, in order (the stand-in's own call).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Every message Debug.Log wrote, in order (the stand-in's own call).</summary>
        public static readonly List<string> Messages = new List<string>();

        public static void Log(object message)
        {
            Messages.Add(Convert.ToString(message));
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Log(message);
        }

        public static void LogException(Exception exception)
        {
            if (exception is System.Reflection.TargetInvocationException && exception.InnerException != null)
            {
                exception = exception.InnerException;
            }
            Exceptions.Add(exception);
            Console.WriteLine("{0}: {1}\n{2}", exception.GetType().Name, exception.Message, exception.StackTrace);
        }
    }
}
