/*
 * Extension methods let any object log through the NLog-backed logger created once in the static
 * constructor. Each message is prefixed with the caller's runtime type name minus the base
 * namespace. Exception overloads log only the innermost exception's type, message and stack trace.
 * Separate helpers write straight to an attached debugger, flatten dictionaries into one line, and
 * report stopwatch timings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Com.Garnolix.Pos.Logger
{
    
    public static class AppLogger
    {
#region -- DEBUGING FIELDS --

        public static bool OutputDebugView { get; set; }

        #endregion

        private static readonly ILogger Logger;

        private const string BasePackage = "Com.Garnolix.Pos";

        static AppLogger()
        {
            Logger = NLoggerImpl.Instance;
        }

        /// <summary>
        /// Uses the runtime type, so a.GetType() throws on a null caller;
        /// Com.Garnolix.Pos.Presenter.SubScreenPresenter becomes '.Presenter.SubScreenPresenter',
        /// while types outside the base namespace keep their full name.
        /// </summary>
        private static string GetAdditional<T>(this T a)
        {
            return a.GetType().FullName?.Replace(BasePackage, "") ?? "";
        }

        public static void Debug<T>(this T a, string content)
        {
            Logger.Debug($"{a.GetAdditional()}|{content}");
        }

        public static void Info<T>(this T a, string content)
        {
            Logger.Info($"{a.GetAdditional()}|{content}");
        }

        public static void Warn<T>(this T a, string content)
        {
            Logger.Warn($"{a.GetAdditional()}|{content}");
        }

        public static void Error<T>(this T a, string content)
        {
            Logger.Error($"{a.GetAdditional()}|{content}");
        }

        public static void Fatal<T>(this T a, string content)
        {
            Logger.Fatal($"{a.GetAdditional()}|{content}");
        }

        public static void Error<T>(this T a, Exception e)
        {
            var sb = new StringBuilder();
            GetExceptionDetail(e, ref sb);
            Logger.Error($"{a.GetAdditional()}|{sb}");
        }

        public static void Error<T>(this T a, string content, Exception ex)
        {
            var sb = new StringBuilder();
            GetExceptionDetail(ex, ref sb);
            Logger.Error($"{a.GetAdditional()}|{content} => {sb}");
        }

        /// <summary>
        /// Walks down to the innermost exception and records only that one; the messages of the
        /// outer wrapping exceptions are not included.
        /// </summary>
        private static void GetExceptionDetail(Exception e, ref StringBuilder sb)
        {
            if (e.InnerException != null)
            {
                GetExceptionDetail(e.InnerException, ref sb);
            }
            else
            {
                sb.Append(e.GetType().FullName).Append(": ").Append(e.Message);
                if (e.StackTrace != null) sb.AppendLine().Append(e.StackTrace);
            }
        }

        /// <summary>
        /// Goes to an attached debugger through Debugger.Log, not to the log file; the extension
        /// target is ignored.
        /// </summary>
        public static void OutputDebugString<T>(this T a, string content)
        {
            Debugger.Log(0, null, $"[HKCustomer] - {content}\n");
        }

        public static void OutputDebugString(string content)
        {
            Debugger.Log(0, null, $"[HKCustomer] - {content}\n");
        }

        /// <summary>
        /// Joins entries as key=value separated by '^', with null values written empty: {a:1,
        /// b:null} gives 'a=1^b='.
        /// </summary>
        public static string ToLogContent(Dictionary<string, object> dict)
        {
            var sb = new StringBuilder();
            foreach (var d in dict)
            {
                if (sb.Length != 0)
                {
                    sb.Append("^");
                }

                sb.Append($"{d.Key}={d.Value ?? ""}");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Reads the elapsed time without stopping the watch, so repeated calls report cumulative
        /// times; when logged, the line carries the Stopwatch type name as its prefix.
        /// </summary>
        public static void SpanCount(this Stopwatch a, string tag = "", bool toLogger = false)
        {
            var str = $"#span #{tag} - {a.ElapsedMilliseconds} ms";
            OutputDebugString(str);
            if (toLogger)
            {
                a.Info(str);
            }
        }
    }
}
