/*
 * A WebClient that sets a millisecond timeout on each WebRequest it creates.
 */
using System;
using System.Net;

namespace Com.Obberex.Prometheus.Foundation.Utils.Web
{
    /// <summary>
    /// 带超时的WebClient
    /// </summary>
    public class ProWebClient : WebClient
    {
        private readonly int _timeoutMs;

        public ProWebClient(int timeoutMs)
        {
            _timeoutMs = timeoutMs;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            var request = base.GetWebRequest(address);
            // The timeout is applied only when the base class returns a request.
            if (request != null)
            {
                request.Timeout = _timeoutMs;
            }
            return request;
        }
    }
}
