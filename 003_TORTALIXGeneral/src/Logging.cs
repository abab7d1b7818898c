/*
 * Keeps a registry of named Logger instances behind one lock, and routes text lines to them by log
 * id, with an optional trace-name filter applied first. A line that carries a trace name is
 * written only when that name is in the lower-cased TraceNames set, and it is prefixed with
 * "TraceName: ". A line with no trace name is always written. The "Event" log is created during
 * type initialisation, so the overloads without a log id can be used straight away. Exceptions,
 * lists, key/value pairs and NameValueCollections are first flattened into one multi-line string
 * and then written as a single entry through the same path.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace TORTALIX.General
{
    public static class Logging
    {
        /// <summary>
        /// Holds lower-cased trace names only; WantTraceName lower-cases its argument before
        /// looking it up, so matching ignores case.
        /// </summary>
        private static HashSet<string> _TraceNames = new HashSet<string>();
        private static object _LockToken = new object();
        private static Dictionary<string, Logger> _Loggers = new Dictionary<string, Logger>();
        private static string _LastExceptionText = null;

        static Logging()
        {
            // For example, a SubProductName of "Admin" gives "EventLog_Admin.txt"; a blank or
            // whitespace-only name keeps "EventLog.txt".
            string FileName = "EventLog.txt";
            if (!string.IsNullOrWhiteSpace(ProgramInfo.SubProductName))
                FileName = "EventLog_" + ProgramInfo.SubProductName + ".txt";

            CreateLogger("Event", SettingsStoreLocation.AllUsersProductLevel, SystemInfo.ProductName, FileName); // must be created before might want to be used
            // Lets the trace filter be set from the command line, for example a LogTraceNames
            // value of "Net, DB".
            if (CommandLine.SwitchExists("LogTraceNames"))
                TraceNamesString = CommandLine.SwitchValue("LogTraceNames");
        }

        public static string TraceNamesString
        {
            get { return StrTools.ListToString(Logging.TraceNames, ", "); }

            // Replaces the whole filter rather than adding to it; "Net, DB" becomes {"net", "db"},
            // and repeated names are stored once.
            set
            {
                Logging.TraceNames.Clear();
                foreach (string Name in StrTools.Split(value, ",", true, true))
                {
                    string LowerName = Name.ToLower();
                    if (!Logging.TraceNames.Contains(LowerName))
                        Logging.TraceNames.Add(LowerName);
                }
            }
        }

        public static HashSet<string> TraceNames
        {
            get { return _TraceNames; }
        }

        /// <summary>
        /// Dictionary.Add throws if LogId is already registered, so each id can be created only
        /// once until RemoveLogger is called.
        /// </summary>
        public static Logger CreateLogger(string LogId, SettingsStoreLocation Location, string ProductName, string FileName)
        {
            Logger Log = new Logger(Location, ProductName, FileName);
            lock (_LockToken)
                _Loggers.Add(LogId, Log);
            return Log;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unregistered id, as do the other methods that take a
        /// LogId.
        /// </summary>
        public static Logger Logger(string LogId)
        {
            lock (_LockToken)
                return _Loggers[LogId];
        }

        /// <summary>
        /// Closes the logger before removing it from the registry; both steps run under the same
        /// lock.
        /// </summary>
        public static void RemoveLogger(string LogId)
        {
            lock (_LockToken)
            {
                CloseLog(LogId);
                _Loggers.Remove(LogId);
            }
        }

        /// <summary>
        /// A line filtered out by its trace name still returns true, so callers cannot tell it
        /// apart from a successful write. For example, with the filter {"net"}, calling
        /// WriteLine(id, "x", "NET") writes "NET: x".
        /// </summary>
        public static bool WriteLine(string LogId, string Line, string TraceName, DateTime? OverrideTimeStamp = null)
        {
            if (!WantTraceName(TraceName))
                return true;
            if (!string.IsNullOrEmpty(TraceName))
                Line = TraceName + ": " + Line;
            lock (_LockToken)
                return _Loggers[LogId].WriteLine(Line, OverrideTimeStamp);
        }

        /// <summary>
        /// A null or empty trace name always passes the filter.
        /// </summary>
        public static bool WantTraceName(string TraceName)
        {
            if (string.IsNullOrEmpty(TraceName))
                return true;
            return Logging.TraceNames.Contains(TraceName.ToLower());
        }

        public static bool OpenLog(string LogId)
        {
            lock (_LockToken)
                return _Loggers[LogId].Open();
        }

        public static void CloseLog(string LogId)
        {
            lock (_LockToken)
                _Loggers[LogId].Close();
        }

        /// <summary>
        /// Closes every logger but keeps them registered, so they can still be reopened or written
        /// to by id.
        /// </summary>
        public static void CloseLogs()
        {
            lock (_LockToken)
            {
                foreach (Logger Log in _Loggers.Values)
                    Log.Close();
            }
        }

        /// <summary>
        /// Writes to the "Event" log created in the static constructor.
        /// </summary>
        public static void WriteLine(string Line, string TraceName = null, DateTime? OverrideTimeStamp = null)
        {
            WriteLine("Event", Line, TraceName, OverrideTimeStamp);
        }

        public static void AppStarted()
        {
            WriteLine("Application started" + Environment.NewLine + SystemInfo.ToString());
        }

        public static void AppFinished()
        {
            WriteLine("Application finished");
            // The finishing line is written before the logs are closed.
            CloseLogs();
        }

        /// <summary>
        /// Repeated identical exceptions are written in short form. The full text, exceptions plus
        /// call stack, is compared with the last full text that was logged. On a match, only
        /// "Exception: " and the message is written.
        /// </summary>
        public static void WriteException(Exception Ex, string TraceName = null)
        {
            if (!Logging.WantTraceName(TraceName))
                return;
            string ExceptionText = ExceptionHandler.ExceptionsAndCallStack(Ex);
            bool IsDuplicateException;
            lock (_LockToken)
                IsDuplicateException = (ExceptionText == _LastExceptionText);
            if (IsDuplicateException)
                // don't log same exception twice, since likely the same path got taken again (e.g. exception had updating a screen grid list in it and refresh was called)
                Logging.WriteLine("Exception: " + Ex.Message, TraceName);
            else
            {
                // _LastExceptionText is updated only after a full write, so a short-form repeat
                // does not change what later exceptions are compared with.
                Logging.WriteLine(ExceptionText, TraceName);
                lock (_LockToken)
                    _LastExceptionText = ExceptionText;
            }
        }

        /// <summary>
        /// A null list is shown as "&lt;null&gt;" under the header. Each item goes on its own line,
        /// and the whole block is written as one entry.
        /// </summary>
        public static void WriteList<T>(string Header, IList<T> List, string TraceName = null)
        {
            if (!WantTraceName(TraceName))
                return;

            StringBuilder Text = new StringBuilder();
            Text.AppendLine(Header);
            if (List == null)
                Text.AppendLine("<null>");
            else
            {
                foreach (T Item in List)
                    Text.AppendLine(Item.ToString());
            }

            WriteLine(Text.ToString(), TraceName);
        }

        public static void WriteKeyValuePairs<TKey, TValue>(string Header, ICollection<KeyValuePair<TKey, TValue>> Pairs, string TraceName = null)
        {
            if (!WantTraceName(TraceName))
                return;

            StringBuilder Text = new StringBuilder();
            Text.AppendLine(Header);
            if (Pairs == null)
                Text.AppendLine("<null>");
            else
            {
                // Uses ?. so that a null key or value shows as empty text, for example "a=".
                foreach (KeyValuePair<TKey, TValue> Pair in Pairs)
                    Text.AppendLine(Pair.Key?.ToString() + "=" + Pair.Value?.ToString());
            }

            WriteLine(Text.ToString(), TraceName);
        }

        public static void WriteNameValueCollection(string Header, System.Collections.Specialized.NameValueCollection Collection, string TraceName = null)
        {
            if (!WantTraceName(TraceName))
                return;

            StringBuilder Text = new StringBuilder();
            Text.AppendLine(Header);
            if (Collection == null)
                Text.AppendLine("<null>");
            else
            {
                foreach (string Key in Collection.Keys)
                    Text.AppendLine(Key + "=" + Collection[Key]);
            }

            WriteLine(Text.ToString(), TraceName);
        }
        public static void ViewEventLog()
        {
            FileTools.RunFile(Logger("Event").FileName);
        }
    }
}
