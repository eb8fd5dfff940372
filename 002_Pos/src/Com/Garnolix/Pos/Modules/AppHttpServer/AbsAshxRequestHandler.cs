/*
 * Base for HTTP handlers. HttpSvrService sends a request to the first handler whose Path prefixes
 * the URL path, ignoring case.
 */
using System.Collections.Specialized;

namespace Com.Garnolix.Pos.Modules.AppHttpServer
{
    /// <summary>
    /// HTTP请求处理器：处理URL路径以Path开头的请求
    /// </summary>
    public abstract class AbsAshxRequestHandler : IAshxResponseHandler
    {
        public abstract string Path { get; }

        public abstract bool HandleRequest(string path, NameValueCollection paramCol, out object resultObj);
    }
}
