/*
 * Sends point-of-sale reports to the server over one Thrift binary-protocol connection. The
 * constructor builds a pool from the config, borrows one transport from it and puts the service
 * client on that transport. Every report method first reopens the transport if it is closed, then
 * converts the entity through PojoConverter and sends it. Any exception is logged rather than
 * thrown, so callers see no failure. Dispose hands the transport back to the pool, and it does so
 * at most once.
 */
using System;
using Com.Garnolix.Pos.Client;
using Com.Garnolix.Pos.Client.Logger;
using Com.Garnolix.Pos.Entity;
using Thrift.Protocol;
using Thrift.Transport;
using Com.Garnolix.Pos.Client.Biz;

namespace Com.Garnolix.Pos.Client.ThriftLink
{
    public class ClientManager : IDisposable
    {
        /// <summary>
        /// Each ClientManager creates its own pool in the constructor, so pools are not shared
        /// between managers.
        /// </summary>
        private readonly ThriftClientPool _pool;
        private readonly TTransport _transport;
        private FbPosReportService.Client _client;

        private bool _disposed;

        private readonly ThriftClientConfig _clientConfig;

        public ClientManager(ThriftClientConfig clientConfig)
        {
            _clientConfig = clientConfig;
            _disposed = false;

            _pool = new ThriftClientPool(_clientConfig);
            // This one transport is held for the whole life of the object and used by every report
            // call. It goes back to the pool only through Dispose(true).
            _transport = _pool.BorrowInstance();

            TProtocol protocol = new TBinaryProtocol(_transport);
            _client = new FbPosReportService.Client(protocol);
        }

        /// <summary>
        /// The finalizer passes false, so the pool is not touched from the finalizer thread; the
        /// object is only marked as disposed.
        /// </summary>
        ~ClientManager()
        {
            Dispose(false);
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing">是否调用由用代码直接或间接引发</param>
        private void Dispose(bool disposing)
        {
            // This guard makes repeated Dispose calls do nothing, which keeps the transport from
            // being returned to the pool twice.
            if (_disposed) return;

            if (disposing)
            {
                _pool.ReturnInstance(_transport);
            }

            _disposed = true;
        }
        /// <summary>
        /// 释放资源（供使用者直接调用）
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Cleanup has already run at this point, so the finalizer call is skipped.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 检查连接是否可用
        /// </summary>
        /// <returns></returns>
        private bool CheckTransportOpen()
        {
            // This returns false only when there is no transport. Otherwise it opens a closed
            // transport and returns true. An exception thrown by Open reaches the caller's catch
            // block.
            if (null == _transport) return false;
            if (!_transport.IsOpen)
            {
                _transport.Open();
            }
            return true;
        }


        public void PosCashierReport(PosCashierReportEntity entity)
        {
            // Exceptions from opening the connection, converting the entity or making the remote
            // call all end up in the catch block below.
            try
            {
                if (CheckTransportOpen())
                {
                    // The null-conditional skips the send without any message if the client is
                    // null.
                    _client?.PosCashierReport(PojoConverter.ConvertToPosCashierReportDTO(entity));    
                }
            }
            catch (Exception e)
            {
                CatchExceptionLogger(nameof(PosCashierReport), e);
            }
        }

        public void PosCurrentTimeReport(PosCurrentTimeReportEntity entity)
        {
            try
            {
                if (CheckTransportOpen())
                {
                    _client?.PosCurrentTimeReport(PojoConverter.ConvertToFbPosCurrentTimeReportDTO(entity));    
                }
            }
            catch (Exception e)
            {
                CatchExceptionLogger(nameof(PosCurrentTimeReport), e);
            }
        }

        public void PosSettlementReport(PosSettlementReportEntity entity)
        {
            try
            {
                if (CheckTransportOpen())
                {
                    _client?.PosSettlementReport(PojoConverter.ConvertToFbPosSettlementReportDTO(entity));
                }
            }
            catch (Exception e)
            {
                CatchExceptionLogger(nameof(PosSettlementReport), e);
            }
        }

        public void PosMemberReport(PosMemberReportEntity entity)
        {
            try
            {
                if (CheckTransportOpen())
                {
                    _client?.PosMemberReport(PojoConverter.ConvertToFbPosMemberReportDTO(entity));
                }
            }
            catch (Exception e)
            {
                CatchExceptionLogger(nameof(PosMemberReport), e);
            }
        }

        public void PosDisplayImageReport(PosDisplayImageReportEntity entity)
        {
            try
            {
                if (CheckTransportOpen())
                {
                    _client?.PosDisplayImageReport(PojoConverter.ConvertToFbPosDisplayImageReportDTO(entity));
                }
            }
            catch (Exception e)
            {
                CatchExceptionLogger(nameof(PosDisplayImageReport), e);
            }
        }

        /// <summary>
        /// The flag is sent as it is, with no entity conversion.
        /// </summary>
        public void PosIsOffLine(bool isOffLine)
        {
            try
            {
                if (CheckTransportOpen())
                {
                    _client?.PosIsOffLine(isOffLine);
                }
            }
            catch (Exception e)
            {
                CatchExceptionLogger(nameof(PosIsOffLine), e);
            }
        }

        /// <summary>
        /// Logs only the method name and the exception message, for example
        /// "ClientManager-PosIsOffLine error：&lt;message&gt;", with no stack trace.
        /// </summary>
        private void CatchExceptionLogger(string method, Exception ex)
        {
            this.Error($"ClientManager-{method} error：{ex.Message}");
        }

        public void PosConfigReport(PosConfigReportEntity entity)
        {
            try
            {
                if (CheckTransportOpen())
                {
                    _client?.PosConfigReport(PojoConverter.ConvertToFbPosConfigReportDTO(entity));
                }
            }
            catch (Exception e)
            {
                CatchExceptionLogger(nameof(PosConfigReport), e);
            }
        }
    }
}
