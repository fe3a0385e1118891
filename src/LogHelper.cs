/*
 * Static logging helpers that cast the message to string and pass it, with a level, to
 * Logger.Invoke; exceptions go to StateHolder024, or for errors through ValueExtractor and
 * Holder0032.
 */
using System;

#pragma warning restore

namespace App.Ui
{

    internal abstract class LogHelper
    {
        internal static LogHelper Instance;

        internal static void LogInfo(object message, ConsoleColor color = ConsoleColor.White)
        {
            Logger.Invoke((string)message, Obsatia.SDK.LType.Info, Logger.Instance);
        }

        internal static void LogException(object exception, object message)
        {
            StateHolder024.Invoke((string)message, (Exception)exception, StateHolder024.Current);
        }

        internal static void LogError(object message, Exception exception = null)
		{
            // Without an exception, details stays null and only the message goes to Holder0032.
            string details = exception == null ? null : ValueExtractor.Invoke(exception, ValueExtractor.Item01);
            Logger.Invoke(Holder0032.Invoke((string)message, details, Holder0032.Instance02), Obsatia.SDK.LType.Error, Logger.Instance);
		}

        internal static bool IsInstanceMissing() => Instance == null;
        internal static LogHelper GetInstance() => Instance;
    }


}
#pragma warning restore
