/*
 * Exercises the shared FbPosClient instance against ThriftTestServer, whose Handler.Next returns
 * each received call as its method name and argument. CreateClient opens the link, and each report
 * call sends one DTO. Dispose tears the link down. A failed connect or ping logs an error line and
 * then a teardown line through ClientLoggerEvent, after which IsOpen is false. The instance
 * outlives each test, so every test detaches its logger in finally and leaves the client disposed.
 */
using System.Collections.Concurrent;
using System.Threading;
using Com.Garnolix.Pos.Client.ThriftLink;
using Pos.Tests.Shared;
using Xunit;

namespace Pos.Client.Tests
{
    public class FbPosClientTests
    {
        [Fact]
        public void SendsEveryReportOverOneLinkAndAnswersThePing()
        {
            using (var server = new ThriftTestServer(5000))
            {
                var client = FbPosClient.Instance;
                client.CreateClient("127.0.0.1", server.Port);
                try
                {
                    client.PosCashierReport(Entities.Add());
                    // Item2 is the argument the server received, cast to the DTO type the call
                    // should send.
                    var add = (FbPosCashierReportDTO) server.Handler.Next().Item2;
                    Assert.Equal(("s1", FbPosCashierReportType.Add), (add.Goods.SkuGuid, add.CashierReportType));
                    client.PosCurrentTimeReport(Entities.Time());
                    var time = (FbPosCurrentTimeReportDTO) server.Handler.Next().Item2;
                    Assert.Equal(FbPosCurrentTimeReportType.Hidden, time.CurrentTimeReportType);
                    client.PosSettlementReport(Entities.Settlement());
                    Assert.Equal(FbPosSettlementReportType.Paying,
                        ((FbPosSettlementReportDTO) server.Handler.Next().Item2).SettlementReportType);
                    client.PosMemberReport(Entities.Member());
                    Assert.Equal("qr://m", ((FbPosMemberReportDTO) server.Handler.Next().Item2).MemberQrCodeStr);
                    client.PosDisplayImageReport(Entities.Images());
                    Assert.Equal(7, ((FbPosDisplayImageReportDTO) server.Handler.Next().Item2).SwiperSpeed);
                    client.PosConfigReport(Entities.Config());
                    Assert.True(((FbPosConfigReportDTO) server.Handler.Next().Item2).CustomeAlwaysShowScale);
                    client.PosIsOffLine(false);
                    // PosIsOffLine sends a plain bool rather than a DTO.
                    Assert.Equal(false, server.Handler.Next().Item2);

                    // The ping answer echoes the value sent: true comes back true and false comes
                    // back false.
                    Assert.True(client.PosPingReport(true));
                    Assert.False(client.PosPingReport(false));
                }
                finally
                {
                    client.Dispose();
                }
                // Dispose must leave the client closed.
                Assert.False(client.IsOpen);
            }
        }

        [Fact]
        public void AFailedCallIsReportedAndTearsTheLinkDownUntilCreateClient()
        {
            var log = new BlockingCollection<string>();
            var client = FbPosClient.Instance;
            client.ClientLoggerEvent += log.Add;
            try
            {
                // FreePort returns a port with nothing listening, so the connect fails and logs an
                // error followed by a teardown.
                client.CreateClient("127.0.0.1", Loopback.FreePort());
                Assert.True(log.TryTake(out var line, 5000));
                Assert.Contains("FbPosClient-CreateClient error", line);
                Assert.True(log.TryTake(out line, 5000));
                Assert.Contains("销毁客户端", line);
                Assert.False(client.IsOpen);
                // Once the link is down, a report is neither sent nor logged within 300 ms.
                client.PosConfigReport(Entities.Config());
                Assert.False(log.TryTake(out _, 300));

                using (var server = new ThriftTestServer(5000))
                {
                    // CreateClient alone brings the link back, and the next report arrives.
                    client.CreateClient("127.0.0.1", server.Port);
                    client.PosConfigReport(Entities.Config());
                    Assert.Equal("PosConfigReport", server.Handler.Next().Item1);
                    server.Dispose();
                    client.Dispose();
                }
            }
            finally
            {
                client.ClientLoggerEvent -= log.Add;
            }
        }

        [Fact]
        public void APingPastItsWaitKeepsTheLinkUntilItEndsAndAFailedPingIsLoggedAndTearsTheLinkDown()
        {
            var log = new BlockingCollection<string>();
            var client = FbPosClient.Instance;
            client.ClientLoggerEvent += log.Add;
            try
            {
                using (var server = new ThriftTestServer(5000))
                {
                    // A 700 ms server delay makes the ping return false. Only the teardown from
                    // the explicit Dispose is logged, with no error line within the next second,
                    // so the slow ping alone does not drop the link.
                    server.Handler.PingDelay = 700;
                    client.CreateClient("127.0.0.1", server.Port);
                    Assert.False(client.PosPingReport(true));
                    client.Dispose();
                    Assert.True(log.TryTake(out var line, 5000));
                    Assert.Contains("销毁客户端", line);
                    Assert.False(log.TryTake(out line, 1000), line);
                }

                using (var server = new ThriftTestServer())
                {
                    client.CreateClient("127.0.0.1", server.Port);
                    // With the server gone, the 300 ms pause lets the close take effect. The next
                    // ping fails, logs an error, then tears the link down.
                    server.Dispose();
                    Thread.Sleep(300);
                    Assert.False(client.PosPingReport(true));
                    Assert.True(log.TryTake(out var line, 5000));
                    Assert.Contains("FbPosClient-PosPingReport error", line);
                    Assert.True(log.TryTake(out line, 5000));
                    Assert.Contains("销毁客户端", line);
                    Assert.False(client.IsOpen);
                }
            }
            finally
            {
                client.ClientLoggerEvent -= log.Add;
                // Runs even on failure so later tests find the client closed.
                client.Dispose();
            }
        }
    }
}
