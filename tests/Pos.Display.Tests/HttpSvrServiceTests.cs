/*
 * Starts the display's HttpSvrService once for the class, on a free loopback port written into
 * pos-config.ini, and talks to it through the client SDK and plain WebClient requests. The client
 * assembly comes in under the extern alias Client, with its entity namespace as Sent, so sent
 * entities and received DTOs can be named side by side. Received calls land in one static
 * RecordingHandler, which tests read in order.
 */
extern alias Client;

using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using Client::Com.Garnolix.Pos.Client;
using Com.Garnolix.Pos.Modules.AppHttpServer;
using Com.Garnolix.Pos.Storage;
using Pos.Tests.Shared;
using Xunit;
using Sent = Client::Com.Garnolix.Pos.Entity;

namespace Pos.Display.Tests
{
    /// <summary>
    /// The display's HTTP service, set up as SubScreenPresenter sets it up, on the address that
    /// pos-config.ini beside the tests gives it.
    /// </summary>
    public class HttpSvrServiceTests
    {
        private static readonly RecordingHandler Processor = new RecordingHandler();
        private static readonly int Port = Loopback.FreePort();
        private static readonly string Url = $"http://127.0.0.1:{Port}/";

        /// <summary>
        /// The config file has to exist before Start, because the service takes its address from
        /// it; the static constructor does this once, before any test runs.
        /// </summary>
        static HttpSvrServiceTests()
        {
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pos-config.ini"),
                $"[sub-application]\nServerType=2\nSrv.CpWeb.Url={Url}\n");
            HttpSvrService.Instance.SetProcessor(Processor);
            HttpSvrService.Instance.Start();
        }

        [Fact]
        public void ReportsTheSdkSendsOverHttpReachTheProcessorDecoded()
        {
            var sdk = HkPosSdkFactory.GetInstance(HkPosSdkFactory.SrvTypeCpWeb);
            sdk.Open(Url);
            try
            {
                // The decimal amounts and quantity travel as doubles, so 9m, 8m and 1.5m are
                // checked as 9.0, 8.0 and 1.5.
                sdk.PosReport(new Sent.PosCashierReportEntity
                {
                    CashierReportType = Sent.PosCashierReportType.Add, RealPayTotalAmount = 9m, CashierPageDiscount = 8m,
                    Goods = new Sent.PosGoods {Name = "Apple", SkuGuid = "sku-1", Quantity = 1.5m, TotalAmount = 9m}
                });
                var cashier = Processor.Next();
                Assert.Equal("PosCashierReport", cashier.Item1);
                var report = (FbPosCashierReportDTO) cashier.Item2;
                Assert.Equal((FbPosCashierReportType.Add, 9.0, 8.0, "Apple", "sku-1", 1.5), (report.CashierReportType,
                    report.RealPayTotalAmount, report.CashierPageDiscount, report.Goods.Name, report.Goods.SkuGuid, report.Goods.Quantity));

                // Balanbce is the property name on both the entity and the DTO.
                sdk.PosReport(new Sent.PosMemberReportEntity
                    {MemberReportType = Sent.PosMemberReportType.InputMemberInfo, Name = "Li", MemberPhone = "13800001234", Balanbce = 50m});
                var member = Processor.Next();
                Assert.Equal("PosMemberReport", member.Item1);
                var info = (FbPosMemberReportDTO) member.Item2;
                Assert.Equal((FbPosMemberReportType.InputMemberInfo, "Li", "13800001234", 50.0),
                    (info.MemberReportType, info.Name, info.MemberPhone, info.Balanbce));
            }
            finally
            {
                sdk.Close();
            }
        }

        [Fact]
        public void RegisterSetsTheStoreAndUserIds()
        {
            using (var client = new WebClient())
            {
                // The ids are posted as form fields to the register path and then read back from
                // the display's storage.
                client.UploadValues(Url + "register", new NameValueCollection {{"gsStoreId", "S-42"}, {"gsUid", "U-7"}});
            }
            Assert.Equal(("S-42", "U-7"), (AppStorage.Instance.GsStoreId, AppStorage.Instance.GsUid));
        }

        [Fact]
        public void APathThatNoHandlerTakesAnswers404()
        {
            using (var client = new WebClient())
            {
                // WebClient throws on a non-success status, and the response inside the exception
                // carries the 404.
                var error = Assert.Throws<WebException>(() => client.DownloadString(Url + "unknown"));
                Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse) error.Response).StatusCode);
            }
        }
    }
}
