/*
 * Delivers Thrift objects to the second screen over HTTP. Each object is serialized with the
 * Thrift binary protocol, Base64-encoded and posted as the form field "data" to /deliver/{apiName}
 * under the endpoint. The post is asynchronous and returns nothing to the caller; success or
 * failure only shows in the log. The connect timeout is 5 s and the read/write timeout is 10 s.
 */
using System;
using Com.Garnolix.Pos.Client.Utils;
using RestSharp;
using RestSharp.Serializers;

using Thrift;
using Thrift.Protocol;
using Thrift.Transport;
using Com.Garnolix.Pos.Client.Logger;

namespace Com.Garnolix.Pos.Client.CpWebLink
{
    public class CpWebClient
    {
        private const string Data = "data";
        private const string ResourceRoot = "/deliver";
        private Uri _cpWebUri;
        private RestClient _client;

        public CpWebClient(String endpointUri)
        {
            _cpWebUri = new Uri(endpointUri);
            _client = new RestClient(endpointUri) { 
                Timeout = (int)TimeSpan.FromSeconds(5.0).TotalMilliseconds, 
                ReadWriteTimeout = (int)TimeSpan.FromSeconds(10.0).TotalMilliseconds
            };
        }

        /// <summary>
        /// Returns as soon as the request is queued. For example, an apiName of x posts to
        /// /deliver/x, and the response body or the error is logged later from the callback.
        /// </summary>
        public void Send(string apiName, TAbstractBase param)
        {
            var request = new RestRequest(ResourceLocation(apiName));
            string base64 = Convert.ToBase64String(Serialize(param));
            request.AddParameter(Data, base64);

            _client.PostAsync(request, (response, handle) => {
                handle.Abort();
                if (response.ErrorException != null)
                {
                    this.Error($"请求错误, {response.ErrorException}");
                }
                else if (!response.IsSuccessful)
                {
                    this.Error($"请求错误, {(int) response.StatusCode} {response.StatusDescription}");
                }
                else
                {
                    this.Info($"副屏发送数据成功，返回结果 => {response.Content }");
                }

            });
        }

        private static string ResourceLocation(string apiName)
        {
            return $"{ResourceRoot}/{apiName}";
        }

        /// <summary>
        /// The transport is given only an output stream, so it can write but not read. The bytes
        /// are copied out with ToArray before the MemoryStream is disposed.
        /// </summary>
        private static byte[] Serialize(TAbstractBase data)
        {
            using (var memoryStream = new System.IO.MemoryStream())
            {
                var transport = new TStreamTransport(null, memoryStream); //can't read
                data.Write(new TBinaryProtocol(transport));
                return memoryStream.ToArray();
            }
        }
    }
}
