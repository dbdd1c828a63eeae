using System;
using System.IO;
using System.Reflection;
using System.Text;
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;
using PrineRo.Common.Constants;

#pragma warning disable 1591
namespace PrineRo.Common.Global.Logging
{
    /// <summary>
    /// Process-wide NLog setup. Configure may run only once; LogsPath throws until it has run.
    /// </summary>
    public static class AppLogger
    {
        private static readonly object _sync = new object();
        private static bool _init = false;
        private static string _logsPath;

        public static string LogsPath
        {
            get
            {
                EnsureInit();
                return _logsPath;
            }

            private set
            {
                _logsPath = value;
            }
        }

        public static void Configure(string logsPath, string app, bool isAddWinEventLogTarget = true)
        {
            lock (_sync)
            {
                if (_init)
                {
                    // A second call fails even when the first one only found an nlog.config file.
                    throw new InvalidOperationException("already initialized");
                }

                LogsPath = logsPath;

                // If nlog.config sits next to this assembly, NLog reads it itself and everything
                // below is skipped. LogsPath is still recorded.
                if (File.Exists(Path.Combine(Path.GetDirectoryName(typeof(AppLogger).Assembly.Location), "nlog.config")))
                {
                    _init = true;
                    return;
                }

                LoggingConfiguration config = new LoggingConfiguration();

                FileTarget fileTarget = new FileTarget();
                config.AddTarget("file", fileTarget);

                string loggerLayout = "${newline}[${processid}] ${logger} ${longdate} - ${level}${newline}Message: ${message}${newline}${exception:format=tostring}";

                fileTarget.FileName = logsPath;
                fileTarget.Layout = loggerLayout;
                fileTarget.Encoding = Encoding.UTF8;

                // Archieves, 100 Mb 
                fileTarget.ArchiveAboveSize = 104857600;
                // Archiving happens daily or when the file passes 100 MB, whichever comes first.
                // Archives are zipped and numbered by date.
                fileTarget.ArchiveEvery = FileArchivePeriod.Day;
                fileTarget.EnableArchiveFileCompression = true;
                fileTarget.ArchiveNumbering = ArchiveNumberingMode.Date;
                fileTarget.ArchiveFileName = Path.Combine(Path.GetDirectoryName(logsPath), "archive", Path.GetFileNameWithoutExtension(logsPath), "_{#}.zip");

                // The file receives Info and above; the event log target below receives only Error
                // and above.
                var logFileRule = new LoggingRule("*", LogLevel.Info, fileTarget);
                config.LoggingRules.Add(logFileRule);

                if (isAddWinEventLogTarget)
                {
                    AddEventLogTarget(app, config, loggerLayout);
                }


                // Assigning the configuration replaces any earlier targets;
                // ReconfigExistingLoggers updates loggers that were created before this point.
                LogManager.Configuration = config;
                LogManager.ReconfigExistingLoggers();

                _init = true;
            }
        }

        private static void AddEventLogTarget(
                   string app,
                   LoggingConfiguration config,
                   string layout)
        {
            var eventLogTarget = new EventLogTarget();
            config.AddTarget("eventlog", eventLogTarget);
            eventLogTarget.Layout = layout;
            eventLogTarget.Source = app;
            eventLogTarget.Log = EventLogConstants.LOG_NAME;
            eventLogTarget.EventId = EventLogConstants.EVENT_ID.ToString();

            var eventLogRule = new LoggingRule("*", LogLevel.Error, eventLogTarget);
            config.LoggingRules.Add(eventLogRule);
        }

        /// <summary>
        /// Replaces the whole NLog configuration, including any file targets that Configure set up.
        /// </summary>
        public static void ConfigureConsoleTarget()
        {
            LoggingConfiguration config = new LoggingConfiguration();

            ColoredConsoleTarget consoleTarget = new ColoredConsoleTarget();
            config.AddTarget("console", consoleTarget);

            string loggerLayout = "${newline}[${processid}] ${logger} ${longdate} - ${level}${newline}Message: ${message}${newline}${exception:format=tostring}";

            consoleTarget.Layout = loggerLayout;
            consoleTarget.Encoding = Encoding.UTF8;

            var logFileRule = new LoggingRule("*", LogLevel.Info, consoleTarget);
            config.LoggingRules.Add(logFileRule);

            LogManager.Configuration = config;
            LogManager.ReconfigExistingLoggers();
        }

        /// <summary>
        /// Sends output to the attached debugger and likewise replaces the whole configuration.
        /// </summary>
        public static void ConfigureVSOutputTarget()
        {
            LoggingConfiguration config = new LoggingConfiguration();

            DebuggerTarget consoleTarget = new DebuggerTarget();
            config.AddTarget("console", consoleTarget);

            string loggerLayout = "${newline}[${processid}] ${logger} ${longdate} - ${level}${newline}Message: ${message}${newline}${exception:format=tostring}";

            consoleTarget.Layout = loggerLayout;

            var logFileRule = new LoggingRule("*", LogLevel.Info, consoleTarget);
            config.LoggingRules.Add(logFileRule);

            LogManager.Configuration = config;
            LogManager.ReconfigExistingLoggers();
        }

        public static ILog GetForCurrentClass()
        {
            // Frame 1 is the caller, so the logger takes the caller's class name. Inlining of the
            // caller could change that frame.
            var currentMethodFrame = new System.Diagnostics.StackTrace().GetFrame(1).GetMethod();
            return Get(currentMethodFrame.ReflectedType.FullName);
        }

        public static ILog Get(string name)
        {
            return new Log(NLog.LogManager.GetLogger(name));
        }

        private static void EnsureInit()
        {
            if (!_init)
            {
                throw new InvalidOperationException("not initialized");
            }
        }

        /// <summary>
        /// Thin adapter that passes each ILog call on to an NLog Logger.
        /// </summary>
        private sealed class Log : ILog
        {
            private readonly Logger _logger;

            public Log(Logger logger)
            {
                _logger = logger;
            }

            void ILog.Debug(string message)
            {
                _logger.Debug(message);
            }

            void ILog.Debug(Exception exception, string message)
            {
                _logger.Debug(exception, message);
            }

            void ILog.Info(string message)
            {
                _logger.Info(message);
            }

            void ILog.Info(Exception exception, string message)
            {
                _logger.Info(exception, message);
            }

            void ILog.Warn(string message)
            {
                _logger.Warn(message);
            }

            void ILog.Warn(Exception exception, string message)
            {
                _logger.Warn(exception, message);
            }

            void ILog.Error(string message)
            {
                _logger.Error(message);
            }

            void ILog.Error(Exception exception, string message)
            {
                _logger.Error(exception, message);
            }

            void ILog.Fatal(string message)
            {
                _logger.Fatal(message);
            }

            void ILog.Fatal(Exception exception, string message)
            {
                _logger.Fatal(exception, message);
            }
        }
    }
}
