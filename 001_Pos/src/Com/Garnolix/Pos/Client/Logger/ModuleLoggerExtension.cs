/*
 * Adds extension methods that let any object call this.Info or this.Error. The receiver is
 * ignored, and each method passes the text to the shared HkPosClientLogger instance at its level.
 */
namespace Com.Garnolix.Pos.Client.Logger
{
    internal static class ModuleLoggerExtension
    {
        public static void Info<T>(this T a, string content)
        {
            HkPosClientLogger.Instance.Info(content);
        }

        public static void Error<T>(this T a, string content)
        {
            HkPosClientLogger.Instance.Error(content);
        }
    }
}
