/*
 * Sets up log4net once, when the Log class is first used, to append to SQLjm.log under the user's
 * application data folder, and passes each call on to that logger. InfoCall writes an Enter line,
 * and the object it returns writes the matching Leave line when disposed, so a using block
 * brackets a method's work. SQLjm.SQLjmLog.Log only inherits these static members.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

namespace Utility.SQLjmLog
{
    /// <summary>
    /// The program's log: every call is written to SQLjm.log in the user's application data folder
    /// through log4net.
    /// </summary>
    public class Log
    {
        /// <summary>
        /// Built once by Create before the field is first used.
        /// </summary>
        private static readonly ILog m_log = Create();

        private static ILog Create()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SQLjm");
            // CreateDirectory does nothing when the folder already exists, so each start can call
            // it.
            Directory.CreateDirectory(folder);
            PatternLayout layout = new PatternLayout("%date [%thread] %-5level %message%newline");
            layout.ActivateOptions();
            FileAppender appender = new FileAppender();
            appender.File = Path.Combine(folder, "SQLjm.log");
            appender.AppendToFile = true;
            // MinimalLock opens the file only for each write, so it is not held open between
            // writes.
            appender.LockingModel = new FileAppender.MinimalLock();
            appender.Layout = layout;
            appender.ActivateOptions();
            BasicConfigurator.Configure(LogManager.GetRepository(typeof(Log).Assembly), appender);
            return LogManager.GetLogger(typeof(Log));
        }

        public static void Info(object message)
        {
            m_log.Info(message);
        }

        public static void InfoFormat(string format, params object[] args)
        {
            m_log.InfoFormat(format, args);
        }

        public static void Error(object message)
        {
            m_log.Error(message);
        }

        public static void Error(object message, Exception exception)
        {
            m_log.Error(message, exception);
        }

        /// <summary>
        /// Logs the entry to the calling method, and its exit when the result is disposed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IDisposable InfoCall()
        {
            // Frame 1 is the caller of InfoCall; NoInlining keeps InfoCall its own frame, so that
            // frame is the right one.
            return new Call(new StackFrame(1).GetMethod().Name);
        }

        private class Call : IDisposable
        {
            private readonly string m_name;

            public Call(string name)
            {
                m_name = name;
                m_log.Info("Enter " + m_name);
            }

            public void Dispose()
            {
                m_log.Info("Leave " + m_name);
            }
        }
    }
}

namespace SQLjm.SQLjmLog
{
    /// <summary>Lets the files of namespace SQLjm write SQLjmLog.Log.</summary>
    public class Log : Utility.SQLjmLog.Log { }
}
