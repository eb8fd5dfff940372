/*
 * A single shared logger that writes warnings to standard error, each prefixed with local time and
 * WARN, joined by '|'.
 */
using System;

namespace Com.Obberex.Prometheus.Foundation.Logger
{
    /// <summary>
    /// 共享日志器，输出到控制台错误流
    /// </summary>
    public class ProLogger
    {
        public static readonly ProLogger Instance = new ProLogger();

        private ProLogger()
        {
        }

        public void Warning(string text)
        {
            Console.Error.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss}|WARN|{text}");
        }
    }
}
