/*
 * Runs as a process-wide background consumer for report entities. EnqueueTask adds an entity and
 * signals an AutoResetEvent. Work, running on its own thread, takes one item at a time and routes
 * it by runtime type to a fresh ClientManager built from the settings stored by InitClient. When
 * the queue is empty, Work blocks on the event. InitClient must therefore run before Work.
 * IsPingOpen probes the link through FbPosClient and caches the answer in IsOpen, and CloseClient
 * stops the loop and disposes the FbPosClient instance.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using Com.Garnolix.Pos.Client.Logger;
using Com.Garnolix.Pos.Entity;

namespace Com.Garnolix.Pos.Client.ThriftLink
{
    public class QueueThread
    {
        private static QueueThread _queueThread;
        private readonly ConcurrentQueue<PosReportBaseEntity> _tasks = new ConcurrentQueue<PosReportBaseEntity>();
        /// <summary>
        /// Auto-reset, so a Set that arrives while Work is busy stays signaled. The next WaitOne
        /// then returns at once and no wake-up is lost.
        /// </summary>
        private readonly EventWaitHandle _wh = new AutoResetEvent(false);
        private static readonly object _syncRoot = new object();
        private ThriftClientConfig _clientConfig;
        /// <summary>
        /// Stops the Work loop while true; it starts true, so Work does nothing until PosSdk clears
        /// it.
        /// </summary>
        public bool _isDone = true;
        public bool IsOpen;
        private static readonly object _locker = new object();

        private QueueThread()
        {
        }

        /// <summary>
        /// Double-checked locking, so only one instance is created even when several threads reach
        /// this getter first at the same moment.
        /// </summary>
        public static QueueThread Instance
        {
            get
            {
                if (_queueThread == null)
                {
                    lock (_syncRoot)
                    {
                        if (_queueThread == null)
                        {
                            _queueThread = new QueueThread();
                        }
                    }

                }
                return _queueThread;
            }
        }
        /// <summary>
        /// Only stores the connection settings; each queued item later builds its own ClientManager
        /// from them.
        /// </summary>
        public void InitClient(string ip, int port)
        {
            _clientConfig = new ThriftClientConfig
                            {
                                Host = ip,
                                Port = port,
                                MaxActive = 3,
                                MaxIdle = 2,
                                MinIdle = 1,
                                //socket临时借阅时间，超过时间释放掉允许其他线程，单位：秒
                                MaxWait = 1,
                                //是否开启验证，测试socket是否可用
                                ValidateOnBorrow = true,
                                ValidateOnReturn = true
                            };
        }

        /// <summary>
        /// Stores the ping result in IsOpen as well as returning it, so other code can read the
        /// last known link state without pinging again.
        /// </summary>
        public bool IsPingOpen(bool isPing = true)
        {
            try
            {
                IsOpen = FbPosClient.Instance.PosPingReport(isPing);
                return IsOpen;
            }
            catch (Exception ex)
            {
                this.Info("QueueThread线程-IsPingOpen方法 error：" + ex.Message);
                return false;
            }

        }
        /// <summary>
        /// Sends one item per pass. Each send uses a ClientManager that is created and disposed
        /// around that single call. The try and catch sit inside the loop, so an exception logs
        /// an error, drops that item and the loop goes on with the next.
        /// </summary>
        public void Work()
        {
            while (!this._isDone)
            {
                try
                {
                    PosReportBaseEntity item = null;
                    lock (_locker)
                    {
                        if (_tasks.TryDequeue(out item))
                        {
                            // Checks five report types in order. Any other item type is sent only
                            // as an offline flag, and only when IsOffLine has a value; otherwise
                            // it is dropped.
                            if (item is PosCashierReportEntity)
                            {
                                using (var clientManager = new ClientManager(_clientConfig))
                                {
                                    clientManager.PosCashierReport(item as PosCashierReportEntity);
                                }
                            }
                            else if (item is PosSettlementReportEntity)
                            {
                                using (var clientManager = new ClientManager(_clientConfig))
                                {
                                    clientManager.PosSettlementReport(item as PosSettlementReportEntity);
                                }
                            }
                            else if (item is PosMemberReportEntity)
                            {
                                using (var clientManager = new ClientManager(_clientConfig))
                                {
                                    clientManager.PosMemberReport(item as PosMemberReportEntity);
                                }
                            }
                            else if (item is PosDisplayImageReportEntity)
                            {
                                using (var clientManager = new ClientManager(_clientConfig))
                                {
                                    clientManager.PosDisplayImageReport(item as PosDisplayImageReportEntity);
                                }
                            }else if (item is PosConfigReportEntity)
                            {
                                using (var clientManager = new ClientManager(_clientConfig))
                                {
                                    clientManager.PosConfigReport(item as PosConfigReportEntity);
                                }
                            }
                            else
                            {
                                if (item.IsOffLine.HasValue)
                                {
                                    var isOffline = item.IsOffLine.Value;
                                    using (var clientManager = new ClientManager(_clientConfig))
                                    {
                                        clientManager.PosIsOffLine(isOffline);
                                    }
                                }
                            }
                        }
                    }
                    // Waits only when nothing was taken on this pass, so a backlog drains without
                    // stopping between items.
                    if (item == null)
                    {
                        _wh.WaitOne();
                    }
                }
                catch (Exception ex)
                {
                    this.Error("QueueThread线程-Work方法 error：" + ex.Message);
                }
            }
        }
        /// <summary>
        /// Set wakes Work if it is blocked on an empty queue.
        /// </summary>
        public void EnqueueTask(PosReportBaseEntity task)
        {
            _tasks.Enqueue(task);
            _wh.Set();
        }
        public void Dispose()
        {
            _isDone = true;
            _wh?.Close();
        }

        /// <summary>
        /// _isDone is set before Set, so the woken loop sees the flag and exits instead of waiting
        /// again. The shared Thrift connection is then disposed.
        /// </summary>
        public void CloseClient()
        {
            _isDone = true;
            _wh?.Set();
            FbPosClient.Instance.Dispose();
        }
    }
}
