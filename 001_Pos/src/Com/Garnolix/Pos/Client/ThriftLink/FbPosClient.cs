/*
 * Keeps one Thrift binary-protocol TCP connection to the second-screen report service and pushes
 * cart, clock, payment, member, advertising-image, scale-config and offline-state updates over it.
 * Each public report method turns a POS entity into the matching Thrift DTO using the private
 * converters, reopens the socket if it has dropped, and makes one service call. CreateClient must
 * run before anything is sent. Every exception is logged through ClientLoggerEvent and then tears
 * the connection down with Dispose. After that, sends are skipped quietly until CreateClient runs
 * again. The public IsOpen flag is set by CreateClient, cleared by Dispose, and combined with the
 * ping result.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Resources;
using Com.Garnolix.Pos.Entity;
using Thrift.Protocol;
using Thrift.Transport;

namespace Com.Garnolix.Pos.Client.ThriftLink
{
    public class FbPosClient
    {
        /// <summary>
        /// Backing field for the process-wide instance, created on the first read of Instance.
        /// </summary>
        private static FbPosClient _instance;

        public static FbPosClient Instance => _instance ?? (_instance = new FbPosClient());

        /// <summary>
        /// The socket and the Thrift client built on it are replaced together by CreateClient and
        /// nulled together by Dispose; every sending method checks _transport for null and skips
        /// the call when it is null.
        /// </summary>
        private TSocket _transport;
        private FbPosReportService.Client _client;
        /// <summary>
        /// Held by every use of _transport and _client (each send, the ping delegate, CreateClient
        /// and Dispose), so a ping still running after its wait never shares the socket.
        /// </summary>
        private readonly object _sync = new object();
        /// <summary>
        /// Receives every diagnostic line from this class, including error messages and the
        /// teardown notice; when nobody subscribes, messages are dropped.
        /// </summary>
        public event Action<string> ClientLoggerEvent;

        /// <summary>
        /// Starts true, is set back to true by CreateClient and is cleared by Dispose;
        /// PosPingReport reports the link as up only while this is true.
        /// </summary>
        public bool IsOpen = true;
        private FbPosClient()
        {
        }

        /// <summary>
        /// Builds a new socket and client and tries to connect at once. The TSocket timeout is 1000
        /// ms. Send is limited to 500 ms and receive to 1000 ms, set on both the TcpClient and its
        /// underlying Socket. If Open throws, CatchExceptionLogger runs Dispose, so the method
        /// returns with IsOpen false and no transport.
        /// </summary>
        public void CreateClient(string ip, int port)
        {
            lock (_sync)
            {
                // Set before connecting so that a successful open leaves the flag true; a failed open
                // clears it again through Dispose.
                IsOpen = true;
                // a link made by an earlier call is closed, not left open
                _transport?.Close();
                _client?.Dispose();
                _transport = new TSocket(ip, port, 1 * 1000);
                _transport.TcpClient.SendTimeout = 500;
                _transport.TcpClient.ReceiveTimeout = 1000;
                _transport.TcpClient.Client.SendTimeout = 500;
                _transport.TcpClient.Client.ReceiveTimeout = 1000;
                TProtocol protocol = new TBinaryProtocol(_transport);
                _client = new FbPosReportService.Client(protocol);
                try
                {
                    _transport.Open();
                }
                catch (Exception ex)
                {
                    CatchExceptionLogger("CreateClient", ex);
                }
            }
        }

        /// <summary>
        /// Closes the socket before disposing it, then nulls both fields so that later report calls
        /// see _transport as null and send nothing. Calling it twice does no harm because every
        /// access is null-conditional.
        /// </summary>
        public void Dispose()
        {
            lock (_sync)
            {
                IsOpen = false;
                _transport?.Close();
                _transport?.Dispose();
                _transport = null;
                _client?.Dispose();
                _client = null;
            }
            ClientLoggerEvent?.Invoke("***销毁客户端，释放资源(内存回收)***");
        }

        /// <summary>
        /// Maps the entity enum to the Thrift enum one value at a time; any value not listed falls
        /// back to Add. The other converters work the same way, each with its own default value.
        /// </summary>
        private FbPosCashierReportType ConvertToFbPosCashierReport(PosCashierReportType report)
        {
            FbPosCashierReportType fbPosCashierReportType = FbPosCashierReportType.Add;
            switch (report)
            {
                case PosCashierReportType.Add:
                    fbPosCashierReportType = FbPosCashierReportType.Add;
                    break;
                case PosCashierReportType.Removed:
                    fbPosCashierReportType = FbPosCashierReportType.Removed;
                    break;
                case PosCashierReportType.Clear:
                    fbPosCashierReportType = FbPosCashierReportType.Clear;
                    break;
                case PosCashierReportType.Modify:
                    fbPosCashierReportType = FbPosCashierReportType.Modify;
                    break;
                case PosCashierReportType.AddList:
                    fbPosCashierReportType = FbPosCashierReportType.AddList;
                    break;
            }
            return fbPosCashierReportType;
        }
        /// <summary>
        /// Values other than ByQuantity and ByWeight fall back to ByQuantity.
        /// </summary>
        private FbPosMerchandiseValuationType ConvertToFbPosMerchandiseValuationType(PosMerchandiseValuationType valuationType)
        {
            FbPosMerchandiseValuationType fbPosMerchandiseValuationType = FbPosMerchandiseValuationType.ByQuantity;
            switch (valuationType)
            {
                case PosMerchandiseValuationType.ByQuantity:
                    fbPosMerchandiseValuationType = FbPosMerchandiseValuationType.ByQuantity;
                    break;
                case PosMerchandiseValuationType.ByWeight:
                    fbPosMerchandiseValuationType = FbPosMerchandiseValuationType.ByWeight;
                    break;
            }
            return fbPosMerchandiseValuationType;
        }
        private FbPosGoodsDTO ConvertToFbPosGoodsDto(PosGoods goods)
        {
            return new FbPosGoodsDTO()
            {
                Name = goods.Name,
                GoodsId = goods.GoodsId,
                SkuGuid = goods.SkuGuid,
                SingleRealSaleAmount = goods.SingleRealSaleAmount == null ? 0 : Convert.ToDouble(goods.SingleRealSaleAmount),
                SingleShouldSaleAmount = goods.SingleShouldSaleAmount == null ? 0 : Convert.ToDouble(goods.SingleShouldSaleAmount),
                Unit = goods.Unit,
                Quantity = goods.Quantity == null ? 0 : Convert.ToDouble(goods.Quantity),
                TotalAmount = goods.TotalAmount == null ? 0 : Convert.ToDouble(goods.TotalAmount),
                MemberPrice = goods.MemberPrice == null ? 0 : Convert.ToDouble(goods.MemberPrice),
                IsMemberPrice = goods.IsMemberPrice,
                ValuationType = ConvertToFbPosMerchandiseValuationType(goods.ValuationType),
                GoodsImage = goods.GoodsImage,
                IsResort = goods.IsResort
            };
        }

        /// <summary>
        /// Sends one cart change. The DTO carries the amount actually paid plus the goods payload
        /// that fits the change type.
        /// </summary>
        public void PosCashierReport(PosCashierReportEntity entity)
        {
            try
            {
                var dto = new FbPosCashierReportDTO()
                {
                    RealPayTotalAmount = entity.RealPayTotalAmount == null ? 0 : Convert.ToDouble(entity.RealPayTotalAmount),
                    CashierReportType = ConvertToFbPosCashierReport(entity.CashierReportType)
                };
                // AddList sends the whole entity.GoodsList, which must be non-null. Clear sends no
                // goods. Add, Removed and Modify send the single entity.Goods. For example, a
                // Clear entity goes out with only RealPayTotalAmount and the type set.
                if (entity.CashierReportType == PosCashierReportType.AddList)
                {
                    dto.GoodsList = new List<FbPosGoodsDTO>();
                    entity.GoodsList.ForEach(s => dto.GoodsList.Add(ConvertToFbPosGoodsDto(s)));
                }
                else if(entity.CashierReportType != PosCashierReportType.Clear)
                {
                    dto.Goods = ConvertToFbPosGoodsDto(entity.Goods);
                }

                // Same send pattern as every other report method: hold _sync, skip when there is no
                // client, reopen a closed socket, then call. Any failure here also runs Dispose.
                lock (_sync)
                {
                    if (_transport != null)
                    {
                        if (!_transport.IsOpen)
                        {
                            _transport.Open();
                        }
                        _client?.PosCashierReport(dto);
                    }
                }
            }
            catch (Exception ex)
            {
                CatchExceptionLogger("PosCashierReport", ex);
            }
        }
        /// <summary>
        /// Unlisted values fall back to Visible.
        /// </summary>
        private FbPosCurrentTimeReportType ConvertToFbPosCurrentTimeReport(PosCurrentTimeReportType report)
        {
            FbPosCurrentTimeReportType fbPosCurrentTimeReportType = FbPosCurrentTimeReportType.Visible;
            switch (report)
            {
                case PosCurrentTimeReportType.Visible:
                    fbPosCurrentTimeReportType = FbPosCurrentTimeReportType.Visible;
                    break;
                case PosCurrentTimeReportType.Hidden:
                    fbPosCurrentTimeReportType = FbPosCurrentTimeReportType.Hidden;
                    break;
            }
            return fbPosCurrentTimeReportType;
        }
        /// <summary>
        /// Sends whether the clock is shown, together with the time as a millisecond count from
        /// ConvertDateTimeToLong.
        /// </summary>
        public void PosCurrentTimeReport(PosCurrentTimeReportEntity entity)
        {
            try
            {
                var dto = new FbPosCurrentTimeReportDTO
                {
                    CurrentTimeReportType = ConvertToFbPosCurrentTimeReport(entity.CurrentTimeReportType),
                    Time = ConvertDateTimeToLong(entity.Time)
                };
                // Logs the local time next to the number actually sent, so the conversion can be
                // checked in the log.
                ClientLoggerEvent?.Invoke($"{entity.Time:yyyy-MM-dd HH:mm:ss}--{dto.Time}");
                lock (_sync)
                {
                    if (_transport != null)
                    {
                        if (!_transport.IsOpen)
                        {
                            _transport.Open();
                        }
                        _client?.PosCurrentTimeReport(dto);
                    }
                }
            }
            catch (Exception ex)
            {
                CatchExceptionLogger("PosCurrentTimeReport", ex);
            }
        }

        /// <summary>
        /// Produces milliseconds since 1970-01-01 taken as local time. The elapsed ticks are
        /// counted in 100 ns units, and cutting the last four decimal digits equals integer
        /// division by 10000. Example: one second after the epoch is 10000000 ticks, which becomes
        /// "1000", meaning 1000 ms.
        /// </summary>
        private long ConvertDateTimeToLong(DateTime dt)
        {
            DateTime timeStampStartTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            TimeSpan toNow = dt.Subtract(timeStampStartTime);
            long timeStamp = toNow.Ticks;
            timeStamp = long.Parse(timeStamp.ToString().Substring(0, timeStamp.ToString().Length -4));
            return timeStamp;
        }
        /// <summary>
        /// Unlisted values fall back to OverTime.
        /// </summary>
        private FbPosSettlementReportType ConvertToFbPosSettlementReport(PosSettlementReportType report)
        {
            FbPosSettlementReportType fbPosSettlementReportType = FbPosSettlementReportType.OverTime;
            switch (report)
            {
                case PosSettlementReportType.Success:
                    fbPosSettlementReportType = FbPosSettlementReportType.Success;
                    break;
                case PosSettlementReportType.Fail:
                    fbPosSettlementReportType = FbPosSettlementReportType.Fail;
                    break;
                case PosSettlementReportType.OverTime:
                    fbPosSettlementReportType = FbPosSettlementReportType.OverTime;
                    break;
                case PosSettlementReportType.Paying:
                    fbPosSettlementReportType = FbPosSettlementReportType.Paying;
                    break;
                case PosSettlementReportType.WaitingForSettlement:
                    fbPosSettlementReportType = FbPosSettlementReportType.WaitingForSettlement;
                    break;
            }
            return fbPosSettlementReportType;
        }
        public void PosSettlementReport(PosSettlementReportEntity entity)
        {
            try
            {
                var dto = new FbPosSettlementReportDTO()
                {
                    IsMemberCharge = entity.IsMemberCharge,
                    ActuallyAmount = entity.ActuallyAmount == null ? 0 : Convert.ToDouble(entity.ActuallyAmount),
                    ShouldTotalAmount = entity.ShouldTotalAmount == null ? 0 : Convert.ToDouble(entity.ShouldTotalAmount),
                    SettlementReportType = ConvertToFbPosSettlementReport(entity.SettlementReportType),
                    DiscountValue = Convert.ToDouble(entity.DiscountValue),
                    SettlementPageShowMemberBalanceDiscout = entity.SettlementPageShowMemberBalanceDiscout
                };
                lock (_sync)
                {
                    if (_transport != null)
                    {
                        if (!_transport.IsOpen)
                        {
                            _transport.Open();
                        }
                        _client?.PosSettlementReport(dto);
                    }
                }
            }
            catch (Exception ex)
            {
                CatchExceptionLogger("PosSettlementReport", ex);
            }
        }
        /// <summary>
        /// Unlisted values fall back to CloseQRCode.
        /// </summary>
        private FbPosMemberReportType ConvertToFbPosMemberReport(PosMemberReportType report)
        {
            FbPosMemberReportType fbPosMemberReportType = FbPosMemberReportType.CloseQRCode;
            switch (report)
            {
                case PosMemberReportType.InputMemberInfo:
                    fbPosMemberReportType = FbPosMemberReportType.InputMemberInfo;
                    break;
                case PosMemberReportType.CancelMemberInfo:
                    fbPosMemberReportType = FbPosMemberReportType.CancelMemberInfo;
                    break;
                case PosMemberReportType.CloseQRCode:
                    fbPosMemberReportType = FbPosMemberReportType.CloseQRCode;
                    break;
                case PosMemberReportType.ShowQRCode:
                    fbPosMemberReportType = FbPosMemberReportType.ShowQRCode;
                    break;
            }
            return fbPosMemberReportType;
        }
        /// <summary>
        /// Sends the member's QR string, name, phone and balance; a null balance is sent as 0.
        /// </summary>
        public void PosMemberReport(PosMemberReportEntity entity)
        {
            try
            {
                var dto = new FbPosMemberReportDTO()
                {
                    MemberQrCodeStr = entity.MemberQrCodeStr,
                    Name = entity.Name,
                    MemberPhone = entity.MemberPhone,
                    Balanbce = entity.Balanbce == null ? 0 : Convert.ToDouble(entity.Balanbce),
                    MemberReportType = ConvertToFbPosMemberReport(entity.MemberReportType),
                };
                lock (_sync)
                {
                    if (_transport != null)
                    {
                        if (!_transport.IsOpen)
                        {
                            _transport.Open();
                        }
                        _client?.PosMemberReport(dto);
                    }
                }
            }
            catch (Exception ex)
            {
                CatchExceptionLogger("PosMemberReport", ex);
            }

        }
        /// <summary>
        /// Unlisted values fall back to Open.
        /// </summary>
        private FbPosDisplayImageReportType ConvertToFbPosDisplayImageReportType(PosDisplayImageReportType report)
        {
            FbPosDisplayImageReportType fbPosDisplayImageReportType = FbPosDisplayImageReportType.Open;
            switch (report)
            {
                case PosDisplayImageReportType.Close:
                    fbPosDisplayImageReportType = FbPosDisplayImageReportType.Close;
                    break;
                case PosDisplayImageReportType.Open:
                    fbPosDisplayImageReportType = FbPosDisplayImageReportType.Open;
                    break;
            }
            return fbPosDisplayImageReportType;
        }
        /// <summary>
        /// Sends the advertising image list and carousel settings; a null SwiperSpeed becomes 0 and
        /// any other value is converted with Convert.ToInt32.
        /// </summary>
        public void PosDisplayImageReport(PosDisplayImageReportEntity entity)
        {
            try
            {
                var dto = new FbPosDisplayImageReportDTO()
                {
                    Size = entity.Size,
                    SwiperSpeed = entity.SwiperSpeed == null ? 0 : Convert.ToInt32(entity.SwiperSpeed),
                    ImgList = entity.ImgList,
                    UpdateTimeStr = entity.UpdateTimeStr,
                    DisplayImageReportType = ConvertToFbPosDisplayImageReportType(entity.DisplayImageReportType),
                };
                lock (_sync)
                {
                    if (_transport != null)
                    {
                        if (!_transport.IsOpen)
                        {
                            _transport.Open();
                        }
                        _client?.PosDisplayImageReport(dto);
                    }
                }
            }
            catch (Exception ex)
            {
                CatchExceptionLogger("PosDisplayImageReport", ex);
            }

        }
        /// <summary>
        /// Checks whether the link is alive. When isPing is false it returns false without touching
        /// the socket.
        /// </summary>
        public bool PosPingReport(bool isPing)
        {
            try
            {
                bool isOpen = false;
                if (isPing)
                {
                    // The reopen and the PosPing call run on a thread-pool delegate, so a socket
                    // that hangs cannot block the caller for longer than the 500 ms wait below.
                    Action action = () =>
                    {
                        lock (_sync)
                        {
                            if (_transport != null)
                            {
                                if (!_transport.IsOpen)
                                {
                                    _transport.Open();
                                }
                                if (_client != null)
                                {
                                    isOpen = _client.PosPing();
                                }
                            }
                        }
                    };
                    // The callback ends the call, so a failed reopen or ping is logged and tears the
                    // link down like any other failure.
                    var asyncResult = action.BeginInvoke(ar =>
                    {
                        try
                        {
                            action.EndInvoke(ar);
                        }
                        catch (Exception ex)
                        {
                            CatchExceptionLogger("PosPingReport", ex);
                        }
                    }, null);
                    // Waits at most 500 ms; if the ping has not finished by then, isOpen is still
                    // false and the link is reported as down. The wait handle is closed once the
                    // call has finished, as nothing sets it after that.
                    if (asyncResult.AsyncWaitHandle.WaitOne(500))
                    {
                        asyncResult.AsyncWaitHandle.Close();
                    }
                }
                // The link counts as up only if the service answered true in time and Dispose has
                // not run since the last CreateClient.
                return isOpen && IsOpen;
            }
            catch (Exception ex)
            {
                CatchExceptionLogger("PosPingReport", ex);
                return false;
            }
        }

        /// <summary>
        /// Sends only the offline flag, with no DTO.
        /// </summary>
        public void PosIsOffLine(bool isOffLine)
        {
            try
            {
                lock (_sync)
                {
                    if (_transport != null)
                    {
                        if (!_transport.IsOpen)
                        {
                            _transport.Open();
                        }
                        _client?.PosIsOffLine(isOffLine);
                    }
                }
            }
            catch (Exception ex)
            {
                CatchExceptionLogger("PosIsOffLine", ex);
            }
        }

        /// <summary>
        /// Shared by every method: it logs the method name and exception message, then disposes the
        /// whole connection. Any single failed call therefore cuts off all later sends until
        /// CreateClient runs again.
        /// </summary>
        private void CatchExceptionLogger(string method, Exception ex)
        {
            ClientLoggerEvent?.Invoke($"FbPosClient-{method} error：{ex.Message}");
            Dispose();
        }

        /// <summary>
        /// Sends the scale display settings, copying three fields without changing them.
        /// </summary>
        public void PosConfigReport(PosConfigReportEntity entity)
        {
            try
            {
                var dto = new FbPosConfigReportDTO()
                {
                    ShowScaleWeightNumber = entity.ShowScaleWeightNumber,
                    ScaleWeightUnit = entity.ScaleWeightUnit,
                    CustomeAlwaysShowScale = entity.CustomeAlwaysShowScale
                };
                lock (_sync)
                {
                    if (_transport != null)
                    {
                        if (!_transport.IsOpen)
                        {
                            _transport.Open();
                        }
                        _client?.PosConfigReport(dto);
                    }
                }
            }
            catch (Exception ex)
            {
                CatchExceptionLogger("PosConfigReport", ex);
            }
        }
    }
}
