/*
 * Contract for a routed HTTP handler: Path selects the handler, and HandleRequest produces the
 * result object.
 */
using System.Collections.Specialized;

namespace Com.Garnolix.Pos.Modules.AppHttpServer
{
    public interface IAshxResponseHandler
    {
        string Path { get; }
        bool HandleRequest(string pathKey, NameValueCollection paramCol, out object resultObj);
    }
}
