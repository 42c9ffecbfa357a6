using System;
using System.Configuration;
using System.Diagnostics;

namespace FENVIVIA.Core
{
    // The framework's logger: one line a call, "time level module.method: message", written through
    // System.Diagnostics.Trace to the file that appSettings LOG_FILE names (no file: the trace listeners configured).
    public class Logger
    {
        public enum LOGLEVEL
        {
            TRACE, DEBUG, DEBUGINF, Debug, INFO, ERROR, EXCEPTION, LL_ERROR, LOGALL,
            LOGLEVEL_DEBUG, LOGLEVEL_ERROR, SOLUTION_DEBUG, SOLUTION_ERROR, SOLUTION_INFORMATIONAL
        }

        private static readonly object initLock = new object();
        private static bool initialized;

        public static void InitializeLogger()
        {
            lock (initLock)
            {
                if (initialized) return;
                initialized = true;
                string logFile = ConfigurationManager.AppSettings["LOG_FILE"];
                if (!string.IsNullOrEmpty(logFile))
                {
                    Trace.Listeners.Add(new TextWriterTraceListener(logFile));
                    Trace.AutoFlush = true;
                }
            }
        }

        public static void logDebug(string module, string method, string message, LOGLEVEL level = LOGLEVEL.DEBUG)
        {
            Trace.WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}.{3}: {4}", DateTime.Now, level, module, method, message));
        }
    }
}
