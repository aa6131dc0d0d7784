// Stand-in for Unity's Debug: lines go to the host's output; errors are also kept in Engine.errors.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.output(message == null ? "Null" : message.ToString());
        }

        public static void LogError(object message)
        {
            Engine.errors.Add(message.ToString());
            Engine.output("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Engine.errors.Add(exception.ToString());
            Engine.output("Exception: " + exception);
        }
    }
}
