/*
 * Runs an embedded HTTP server for the sub-screen. Start opens an HttpListener on the configured
 * URL, and a background thread accepts requests and queues each one to the thread pool. Handle
 * picks a handler by path prefix, gathers the query and form parameters, and replies with the
 * handler's result as JSON. An unmatched path gets a 404 and an exception gets a 500, both with an
 * error object.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Com.Garnolix.Pos.Logger;
using Com.Garnolix.Pos.Modules.AppHttpServer.Handlers;
using Com.Garnolix.Pos.Storage;
using Com.Garnolix.Pos.Utils;
using Newtonsoft.Json;

namespace Com.Garnolix.Pos.Modules.AppHttpServer
{
    /// <summary>
    /// 副屏HTTP服务：监听AppStorage.HttpWebSrvUrl，把请求交给路径匹配的处理器，结果以JSON返回
    /// </summary>
    public class HttpSvrService : IModuleService
    {
        public static HttpSvrService Instance => InstanceHelper<HttpSvrService>.Instance;

        private readonly List<IAshxResponseHandler> _handlers;
        private FbPosReportService.ISync _processor;
        private HttpListener _listener;

        private HttpSvrService()
        {
            // The deliver handler gets a lambda instead of the processor, so it sees whatever
            // SetProcessor stored last, even after Start. Order matters, because the first prefix
            // match wins.
            _handlers = new List<IAshxResponseHandler>
            {
                new DeliverRequestHandler(() => _processor),
                new RegisterHandler()
            };
        }

        public void SetProcessor(FbPosReportService.ISync processor)
        {
            _processor = processor;
        }

        public void Start()
        {
            // A second Start while running does nothing. After Stop the field is null, so Start
            // builds a fresh listener.
            if (_listener != null) return;
            _listener = new HttpListener();
            _listener.Prefixes.Add(AppStorage.Instance.HttpWebSrvUrl);
            _listener.Start();
            this.Info($"Http service listening on {AppStorage.Instance.HttpWebSrvUrl}");
            // The listener is passed as thread state so the loop keeps its own reference after
            // Stop clears the field. A background thread does not keep the process alive.
            new Thread(Listen) {IsBackground = true, Name = "HttpSvrService"}.Start(_listener);
        }

        public void Stop()
        {
            // Closing the listener makes the pending GetContext throw, which ends the accept loop
            // through its catch.
            _listener?.Close();
            _listener = null;
        }

        private void Listen(object state)
        {
            var listener = (HttpListener) state;
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    break;
                }

                // Each request runs on the thread pool, so a slow handler does not hold up
                // accepting the next request.
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                var path = context.Request.Url.AbsolutePath;
                // The match ignores case: a handler with Path "/api" also takes "/API/send".
                var handler = _handlers.FirstOrDefault(h =>
                    path.StartsWith(h.Path, StringComparison.OrdinalIgnoreCase));
                if (handler == null)
                {
                    Reply(response, HttpStatusCode.NotFound, new {error = $"No handler for path: {path}"});
                    return;
                }

                handler.HandleRequest(path, ReadParameters(context.Request), out var result);
                Reply(response, HttpStatusCode.OK, result);
            }
            catch (Exception e)
            {
                this.Error($"Http request {context.Request.Url} failed", e);
                Reply(response, HttpStatusCode.InternalServerError, new {error = e.Message});
            }
        }

        /// <summary>
        /// 查询参数和表单字段；两处都有的字段只取表单的值
        /// </summary>
        private static NameValueCollection ReadParameters(HttpListenerRequest request)
        {
            // Query values are copied first and form values are assigned over them by key. With
            // a=1 in the query and a=2 in the body, the handler sees a=2. The body is read only
            // when one exists and the content type is form-urlencoded.
            var parameters = new NameValueCollection(request.QueryString);
            if (request.HasEntityBody && (request.ContentType ?? "").StartsWith("application/x-www-form-urlencoded"))
            {
                using (var reader = new StreamReader(request.InputStream, request.ContentEncoding))
                {
                    var form = HttpUtility.ParseQueryString(reader.ReadToEnd());
                    foreach (var key in form.AllKeys)
                    {
                        parameters[key] = form[key];
                    }
                }
            }

            return parameters;
        }

        private static void Reply(HttpListenerResponse response, HttpStatusCode status, object result)
        {
            try
            {
                // Status, content type and length are set before the body is written. The finally
                // block closes the response even when serialization or writing throws.
                var body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(result));
                response.StatusCode = (int) status;
                response.ContentType = "application/json; charset=utf-8";
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
            }
            finally
            {
                response.Close();
            }
        }
    }
}
