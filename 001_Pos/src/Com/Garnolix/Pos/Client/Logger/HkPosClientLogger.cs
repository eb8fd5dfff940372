/*
 * The SDK's logger. Every log line goes to the procs added to Logger (HkPosSdkFactory.SetModuleLogger);
 * while none is added, lines are printed to the console.
 */
using System;

namespace Com.Garnolix.Pos.Client.Logger
{
    public class HkPosClientLogger
    {
        public delegate void LoggerProc(string level, string content);

        public static HkPosClientLogger Instance { get; } = new HkPosClientLogger();

        public event LoggerProc Logger;

        private HkPosClientLogger()
        {
        }

        public void Info(string content)
        {
            Log("INFO", content);
        }

        public void Warning(string content)
        {
            Log("WARN", content);
        }

        public void Error(string content)
        {
            Log("ERROR", content);
        }

        private void Log(string level, string content)
        {
            var logger = Logger;
            if (logger == null)
            {
                Console.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss}|{level}|{content}");
                return;
            }

            logger(level, content);
        }
    }
}
