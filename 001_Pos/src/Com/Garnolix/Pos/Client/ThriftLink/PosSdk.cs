/*
 * Serves as the public entry point of the second-screen SDK, built on QueueThread. Open reads only
 * the host and port from the endpoint URL and starts the background queue worker. PosReport hands
 * each entity to that queue instead of sending it on the caller's thread. StartPing polls link
 * health on a timer. Close stops the ping loop first and then the queue and the connection.
 * StartPing also creates the FbPosClient link, which only the ping uses.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Com.Garnolix.Pos.Client.Utils;
using Com.Garnolix.Pos.Entity;

namespace Com.Garnolix.Pos.Client.ThriftLink
{
    
    public class PosSdk : IHkPosSdk
    {
        private PosSdk(){}
        private static object _lock = new object();
        public static PosSdk Instance => InstanceHelper<PosSdk>.Instance;
        private bool _isPing;
        private Task _pingTask;
        private int _timeInterval=5;
        private string _ip;
        private int _port;
        /// <summary>
        /// 开启线程，创建一个客户端
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        private void StartThreadToClient(string ip, int port)
        {
            var qthread = new Thread(QueueThread.Instance.Work);
            QueueThread.Instance.InitClient(ip,port);
            // Work keeps looping only while _isDone is false; this line clears it before the thread
            // starts, and QueueThread.CloseClient sets it again.
            QueueThread.Instance._isDone = false;
            qthread.Start();
            _ip = ip;
            _port = port;
        }
        public void PosReport(PosReportBaseEntity entity)
        {
                QueueThread.Instance.EnqueueTask(entity);
        }
        /// <summary>
        /// 打开连接
        /// </summary>
        /// <param name="endpoint">http://127.0.0.1:9527/service/pos/v1</param>
        public void Open(string endpoint)
        {
            // The path of the endpoint is ignored; only Uri.Host and Uri.Port reach the client.
            var uri = new Uri(endpoint);
            StartThreadToClient(uri.Host,uri.Port);
        }

        public void Close()
        {
            CloseClient();
        }
        /// <summary>
        /// Always returns true, whatever the link state.
        /// </summary>
        public bool IsOpen()
        {
            return true;
        }

        public void CloseClient()
        {
            _isPing = false;
            // Clears _isPing so the ping loop ends after its current sleep, then waits up to 10 s
            // for it before the queue and connection are closed.
            _pingTask?.Wait(10000);
            QueueThread.Instance.CloseClient();
        }
        /// <summary>
        /// Every _timeInterval seconds, 5 by default, asks QueueThread to ping. The loop checks
        /// _isPing before each sleep, so when _isPing is false the task ends at once.
        /// </summary>
        public Task StartPing()
        {
            _isPing = true;
            FbPosClient.Instance.CreateClient(_ip, _port);
            var task = Task.Factory.StartNew(() =>
            {
                while (_isPing)
                {
                    Thread.Sleep(_timeInterval * 1000);
                    QueueThread.Instance.IsPingOpen(_isPing);
                }
            });
            _pingTask = task;
            return task;
        }
    }
}
