/*
 * Picks which IHkPosSdk implementation talks to the server and manages the logger handlers the
 * client module writes to; both members are static and share no state here.
 */
using Com.Garnolix.Pos.Client.Logger;

namespace Com.Garnolix.Pos.Client
{
    /// <summary>
    /// SDK工厂，选择以什么方式去和服务端通讯，可在次扩展其他模式
    /// </summary>
    public class HkPosSdkFactory
    {
        public const int SrvTypeThrift = 1;
        public const int SrvTypeCpWeb = 2;


        public static IHkPosSdk GetInstance(int serverType) 
        {
            // Only SrvTypeThrift gets the Thrift SDK; SrvTypeCpWeb and any unknown value, such as
            // 0 or 99, fall through to the CpWeb SDK.
            switch (serverType)
            {
                case SrvTypeThrift:
                    return ThriftLink.PosSdk.Instance;
                default:
                    return CpWebLink.CpWebSdk.Instance;
            }
        }


        /// <summary>
        /// 设置SDK日志打印器，默认将日志打印到控制台
        /// </summary>
        /// <param name="logger"></param>
        public static void SetModuleLogger(HkPosClientLogger.LoggerProc logger)
        {
            // 防止重复添加。
            HkPosClientLogger.Instance.Logger -= logger;
            // Calling this twice with the same handler still leaves exactly one subscription.
            HkPosClientLogger.Instance.Logger += logger;
        }
    }
}
