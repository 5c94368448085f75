/*
 * Sends the process's Trace output to a dated log file beside the program, with helpers that add a
 * timestamp or an exception chain. Only the first instance registers with Trace. Each later
 * instance still opens its own file stream through the base constructor, then returns without
 * registering.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace GeneralClass
{
    /// <summary>
    /// Trace listener that, once built, sends every Trace output of the process to
    /// Log\&lt;name&gt;_yyyyMMdd.log beside the program. The instance need not be kept.
    /// </summary>
    public class TraceTextWriter : TextWriterTraceListener
    {
        static readonly object sync = new object();
        static TraceTextWriter current;

        public TraceTextWriter(string name)
            : base(new StreamWriter(OpenLog(name), new UTF8Encoding(false)) { AutoFlush = true }, name)
        {
            lock (sync)
            {
                if (current != null) return;
                current = this;
                Trace.AutoFlush = true;
                Trace.Listeners.Add(this);
            }
        }

        static Stream OpenLog(string name)
        {
            try
            {
                var dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
                Directory.CreateDirectory(dir);
                // Appending with read/write sharing lets other writers use the same file. The date
                // is fixed when the listener is built, so a run that crosses midnight keeps
                // writing the earlier file.
                return new FileStream(Path.Combine(dir, $"{name}_{DateTime.Now:yyyyMMdd}.log"), FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
            }
            catch { return Stream.Null; }
        }

        public static void TraceWithTimeStamp(string message)
        {
            try
            {
                // The lock keeps concurrent callers' lines whole, and any write error is
                // swallowed.
                lock (sync) Trace.WriteLine($"[{DateTime.Now:yyyy/MM/dd HH:mm:ss.fff}] {message}");
            }
            catch { }
        }

        public static void TraceWithExStack(Exception ex, string message)
        {
            var sb = new StringBuilder(message);
            // Each level of the InnerException chain adds its own type, message and stack trace.
            for (var e = ex; e != null; e = e.InnerException)
                sb.AppendLine().Append($"{e.GetType().FullName}: {e.Message}").AppendLine().Append(e.StackTrace);
            TraceWithTimeStamp(sb.ToString());
        }
    }
}
