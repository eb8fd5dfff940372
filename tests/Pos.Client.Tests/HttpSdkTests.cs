/*
 * Tests the CpWeb HTTP SDK from HkPosSdkFactory against an HttpListener on a free loopback port.
 * The constructor starts the listener and a background thread, and sends the SDK's module logger
 * into _log. Listen reads each request body as a form, Base64-decodes its data field and queues it
 * with the method and path, and Next then decodes those bytes as a Thrift struct. xUnit builds a
 * new instance for every test, so Dispose closes the SDK instance and the listener after each one.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using Com.Garnolix.Pos.Client;
using Com.Garnolix.Pos.Entity;
using Pos.Tests.Shared;
using Xunit;

namespace Pos.Client.Tests
{
    public class HttpSdkTests : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly int _port = Loopback.FreePort();
        /// <summary>
        /// Each entry holds "METHOD /path" and the Base64-decoded payload.
        /// </summary>
        private readonly BlockingCollection<Tuple<string, byte[]>> _posts = new BlockingCollection<Tuple<string, byte[]>>();
        private readonly BlockingCollection<string> _log = new BlockingCollection<string>();

        public HttpSdkTests()
        {
            _listener.Prefixes.Add($"http://127.0.0.1:{_port}/");
            _listener.Start();
            new Thread(Listen) {IsBackground = true}.Start();
            HkPosSdkFactory.SetModuleLogger((level, content) => _log.Add(content));
        }

        private void Listen()
        {
            try
            {
                while (true)
                {
                    // GetContext blocks until a request arrives. It throws once Dispose closes the
                    // listener, which ends the loop through the catch.
                    var context = _listener.GetContext();
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream)) body = reader.ReadToEnd();
                    // A body without a data field makes FromBase64String throw, which also ends
                    // the loop.
                    _posts.Add(Tuple.Create(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath,
                        Convert.FromBase64String(HttpUtility.ParseQueryString(body)["data"])));
                    // Replying 200 and closing lets the SDK's POST complete.
                    context.Response.StatusCode = 200;
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
                // listener stopped
            }
        }

        public void Dispose()
        {
            CpWebSdkClose();
            _listener.Close();
        }

        private static void CpWebSdkClose() => HkPosSdkFactory.GetInstance(HkPosSdkFactory.SrvTypeCpWeb).Close();

        private T Next<T>(string api) where T : Thrift.Protocol.TBase, new()
        {
            // Waits up to 15 s for each post; posts are taken in the order they arrived.
            Assert.True(_posts.TryTake(out var post, 15000), "nothing was posted");
            // Each report type posts to /deliver/ followed by its API name, for example
            // /deliver/PosCashierReport.
            Assert.Equal("POST /deliver/" + api, post.Item1);
            return ThriftTestServer.Decode<T>(post.Item2);
        }

        /// <summary>
        /// Consumes log lines until one matches, waiting up to 5 s for each line.
        /// </summary>
        private bool Logged(string text)
        {
            while (_log.TryTake(out var line, 5000))
            {
                if (line.Contains(text)) return true;
            }
            return false;
        }

        [Fact]
        public void EachReportIsPostedAsBase64ThriftToItsDeliverPath()
        {
            var sdk = HkPosSdkFactory.GetInstance(HkPosSdkFactory.SrvTypeCpWeb);
            sdk.Open($"http://127.0.0.1:{_port}");

            sdk.PosReport(Entities.Add());
            var add = Next<FbPosCashierReportDTO>("PosCashierReport");
            Assert.Equal(FbPosCashierReportType.Add, add.CashierReportType);
            // Decimal entity values arrive as doubles: 2.5m becomes 2.5, and ShouldSaleAmount 6m
            // becomes ShouldTotalAmount 6.0.
            Assert.Equal(("s1", 2.5, 6.0, FbPosMerchandiseValuationType.ByWeight),
                (add.Goods.SkuGuid, add.Goods.SingleRealSaleAmount, add.Goods.ShouldTotalAmount, add.Goods.ValuationType));
            Assert.Equal((5.0, 6.0, 9.0, true), (add.RealPayTotalAmount, add.ShouldPayTotalAmount, add.CashierPageDiscount,
                add.CashierPageShowMemberBalanceDiscout));

            sdk.PosReport(Entities.AddList());
            Assert.Equal(new[] {"s1", "s2"},
                Next<FbPosCashierReportDTO>("PosCashierReport").GoodsList.ConvertAll(g => g.SkuGuid));
            sdk.PosReport(Entities.Clear());
            Assert.Equal(FbPosCashierReportType.Clear, Next<FbPosCashierReportDTO>("PosCashierReport").CashierReportType);

            sdk.PosReport(Entities.Settlement());
            var settlement = Next<FbPosSettlementReportDTO>("PosSettlementReport");
            Assert.Equal((8.5, FbPosSettlementReportType.Paying, 5.0), (settlement.ActuallyAmount,
                settlement.SettlementReportType, settlement.DiscountValue));

            sdk.PosReport(Entities.Member());
            var member = Next<FbPosMemberReportDTO>("PosMemberReport");
            Assert.Equal(("Li", "13800001234", 12.5, FbPosMemberReportType.InputMemberInfo),
                (member.Name, member.MemberPhone, member.Balanbce, member.MemberReportType));

            sdk.PosReport(Entities.Images());
            var images = Next<FbPosDisplayImageReportDTO>("PosDisplayImageReport");
            Assert.Equal(("16:9", 7, 2), (images.Size, images.SwiperSpeed, images.ImgList.Count));

            sdk.PosReport(Entities.Config());
            var config = Next<FbPosConfigReportDTO>("PosConfigReport");
            Assert.Equal((true, "千克", true), (config.ShowScaleWeightNumber, config.ScaleWeightUnit, config.CustomeAlwaysShowScale));

            sdk.PosReport(Entities.Time());
            Assert.Equal(FbPosCurrentTimeReportType.Hidden, Next<FbPosCurrentTimeReportDTO>("PosCurrentTimeReport").CurrentTimeReportType);
            // Exactly one post per report; nothing extra follows.
            Assert.False(_posts.TryTake(out _, 300));
        }

        [Fact]
        public void ReportsBeforeOpenOrAfterCloseAreLoggedAndNotSent()
        {
            var sdk = HkPosSdkFactory.GetInstance(HkPosSdkFactory.SrvTypeCpWeb);
            // Closing first makes the report hit the not-started path whatever state an earlier
            // test left.
            sdk.Close();
            sdk.PosReport(Entities.Config());
            Assert.True(Logged("未启动"));

            sdk.Open($"http://127.0.0.1:{_port}");
            Assert.True(sdk.IsOpen());
            sdk.Close();
            Assert.False(sdk.IsOpen());
            sdk.PosReport(Entities.Config());
            Assert.True(Logged("未启动"));
            // Neither rejected report reached the listener.
            Assert.False(_posts.TryTake(out _, 300));
        }
    }
}
