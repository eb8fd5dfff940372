/*
 * Configures NLog in code and forwards level calls to it as the single ILogger instance.
 * Construction replaces the global NLog configuration with one file target and a Debug-and-above
 * rule for all loggers, then takes a logger named after the application domain. Each write tags
 * the event with a filename property that the target path uses, so the plain level methods all
 * land in daily files under the Logger folder of the base directory.
 */
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;
using System;

namespace Com.Garnolix.Pos.Logger
{
    class NLoggerImpl : ILogger
    {
#region -- singleton --

        /// <summary>
        /// Built when the class is first used; the private constructor keeps this the only
        /// instance.
        /// </summary>
        public static readonly ILogger Instance = new NLoggerImpl();

        private NLoggerImpl()
        {
            Init();
        }

        #endregion

        NLog.Logger _logger;

        private const string LogFileName = "HKCustomer";

        /// <summary> 初始化日志记录器 </summary>
        private void Init()
        {
            // If setup throws, the error is swallowed and _logger stays null, which turns every
            // write below into a silent no-op through the ?. calls.
            try
            {
                var config = new LoggingConfiguration();
                var fileTarget = new FileTarget
                {
                    FileName = "${basedir}/Logger/${event-properties:filename}_${date:format=yyyy-MM-dd}.log",
                    Layout = Layout.FromString("${longdate}|[${threadid}]|${level:uppercase=true}|${logger}|${message}")
                };

                config.AddTarget("DailyRollAppender", fileTarget);
                config.LoggingRules.Add(new LoggingRule("*", LogLevel.Debug, fileTarget));

                // Assigning the configuration replaces any NLog setup made elsewhere in the
                // process.
                LogManager.Configuration = config;
                _logger = LogManager.GetLogger(AppDomain.CurrentDomain.FriendlyName);
            }
            catch
            {
            }
        }

        public void Debug(string logContent)
        {
            DebugEx(LogFileName, logContent);
        }

        public void Info(string logContent)
        {
            InfoEx(LogFileName, logContent);
        }

        public void Warn(string logContent)
        {
            WarnEx(LogFileName, logContent);
        }

        public void Error(string logContent)
        {
            ErrorEx(LogFileName, logContent);
        }

        public void Fatal(string logContent)
        {
            FatalEx(LogFileName, logContent);
        }

        public void DebugEx(string fileName, string log)
        {
            // WithProperty gives a logger carrying the filename property, which
            // ${event-properties:filename} puts into the path, so the plain methods write to
            // Logger/HKCustomer_ followed by the day's date.
            _logger?.WithProperty("filename", fileName).Debug(log);
        }

        public void InfoEx(string fileName, string logContent)
        {
            _logger?.WithProperty("filename", fileName).Info(logContent);
        }

        public void WarnEx(string fileName, string logContent)
        {
            _logger?.WithProperty("filename", fileName).Warn(logContent);
        }

        public void ErrorEx(string fileName, string logContent)
        {
            _logger?.WithProperty("filename", fileName).Error(logContent);
        }

        public void FatalEx(string fileName, string logContent)
        {
            _logger?.WithProperty("filename", fileName).Fatal(logContent);
        }
    }
}
