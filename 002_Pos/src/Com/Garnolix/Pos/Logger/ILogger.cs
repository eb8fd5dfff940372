/*
 * Logging contract with five severities. Each severity has a plain form and an Ex form that also
 * takes a file name as its first argument.
 */
namespace Com.Garnolix.Pos.Logger
{
    public interface ILogger
    {
        void Debug(string logContent);
        void Info(string logContent);
        void Warn(string logContent);
        void Error(string logContent);
        void Fatal(string logContent);

        /* 以下方法为扩展Ex打头的方法！在后续开发中，请使用Ex方法，以方便快速定位Log所在位置！ */
        void DebugEx(string fileName, string log);
        void InfoEx(string fileName, string logContent);
        void WarnEx(string fileName, string logContent);
        void ErrorEx(string fileName, string logContent);
        void FatalEx(string fileName, string logContent);
    }
}
