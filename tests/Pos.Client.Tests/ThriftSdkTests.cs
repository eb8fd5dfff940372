/*
 * Drives the Thrift-type POS SDK end to end against a ThriftTestServer on loopback and reads back
 * each call the server received from its RecordingHandler, through Next or Calls.TryTake. Each
 * test opens the SDK on the server's URL, sends reports with PosReport and closes it in a finally
 * block, so a failed assert still shuts the link down. QueueThread and FbPosClient are reached
 * through static Instance members, and the assembly disables parallel test runs, so only one test
 * uses them at a time.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using Com.Garnolix.Pos.Client;
using Com.Garnolix.Pos.Client.ThriftLink;
using Com.Garnolix.Pos.Entity;
using Pos.Tests.Shared;
using Xunit;

namespace Pos.Client.Tests
{
    public class ThriftSdkTests
    {
        [Fact]
        public void EachReportReachesTheThriftServerAndThePingKeepsTheLinkState()
        {
            using (var server = new ThriftTestServer())
            {
                var sdk = HkPosSdkFactory.GetInstance(HkPosSdkFactory.SrvTypeThrift);
                sdk.Open($"http://127.0.0.1:{server.Port}/service/pos/v1");
                try
                {
                    // The server records the cashier DTO as the call's second item; the expected
                    // SKUs and total are the ones Entities.AddList builds.
                    sdk.PosReport(Entities.AddList());
                    var list = (FbPosCashierReportDTO) server.Handler.Next().Item2;
                    Assert.Equal(new[] {"s1", "s2"}, list.GoodsList.ConvertAll(g => g.SkuGuid));
                    Assert.Equal(10.0, list.RealPayTotalAmount);

                    sdk.PosReport(Entities.Settlement());
                    Assert.Equal(8.5, ((FbPosSettlementReportDTO) server.Handler.Next().Item2).ActuallyAmount);
                    sdk.PosReport(Entities.Member());
                    Assert.Equal("Li", ((FbPosMemberReportDTO) server.Handler.Next().Item2).Name);
                    sdk.PosReport(Entities.Images());
                    Assert.Equal(2, ((FbPosDisplayImageReportDTO) server.Handler.Next().Item2).ImgList.Count);
                    sdk.PosReport(Entities.Config());
                    Assert.Equal("千克", ((FbPosConfigReportDTO) server.Handler.Next().Item2).ScaleWeightUnit);
                    // A bare entity with only IsOffLine set reaches the server as the PosIsOffLine
                    // call, which carries the flag instead of a DTO.
                    sdk.PosReport(new PosReportBaseEntity {IsOffLine = true});
                    Assert.Equal(Tuple.Create("PosIsOffLine", (object) true), server.Handler.Next());

                    // StartPing is on the concrete PosSdk, so the interface result is cast; the
                    // 6.5 s sleep lets the ping run for a while before the check that the queue
                    // still reports the link open.
                    var ping = ((PosSdk) sdk).StartPing();
                    Thread.Sleep(6500);
                    Assert.True(QueueThread.Instance.IsOpen);

                    // After Close, the ping task must finish within 10 s, the client must report
                    // closed and the queue thread must be marked done.
                    sdk.Close();
                    Assert.True(ping.Wait(10000));
                    Assert.False(FbPosClient.Instance.IsOpen);
                    Assert.True(QueueThread.Instance._isDone);
                }
                finally
                {
                    // On the success path Close runs a second time here, so the test also relies
                    // on a repeated Close not throwing.
                    sdk.Close();
                }
            }
        }

        [Fact]
        public void AReportSentRightAfterOpenIsNotHeldByTheDisplaysClientTimeout()
        {
            // The server keeps an idle client connection for 6000 ms, and TSimpleServer serves one
            // connection at a time, so a connection held since Open would delay the config report
            // past the 3000 ms limit below.
            using (var server = new ThriftTestServer(6000))
            {
                var sdk = HkPosSdkFactory.GetInstance(HkPosSdkFactory.SrvTypeThrift);
                sdk.Open($"http://127.0.0.1:{server.Port}/service/pos/v1");
                try
                {
                    sdk.PosReport(Entities.Config());
                    Assert.True(server.Handler.Calls.TryTake(out var call, 3000), "the report waited for the server");
                    Assert.Equal("PosConfigReport", call.Item1);
                }
                finally
                {
                    sdk.Close();
                }
            }
        }

        [Fact]
        public void ReportsQueuedFromSeveralThreadsAreAllSent()
        {
            using (var server = new ThriftTestServer())
            {
                var sdk = HkPosSdkFactory.GetInstance(HkPosSdkFactory.SrvTypeThrift);
                sdk.Open($"http://127.0.0.1:{server.Port}/service/pos/v1");
                try
                {
                    // The gate releases all four threads together, so their PosReport calls
                    // overlap on the queue.
                    var gate = new ManualResetEventSlim();
                    var errors = new ConcurrentQueue<Exception>();
                    var threads = new Thread[4];
                    for (var t = 0; t < threads.Length; t++)
                    {
                        threads[t] = new Thread(() =>
                        {
                            gate.Wait();
                            try
                            {
                                // a report with no type and no offline flag is taken off the queue and dropped
                                for (var i = 1; i <= 50000; i++)
                                    sdk.PosReport(new PosReportBaseEntity {IsOffLine = i % 50 == 0 ? true : (bool?) null});
                            }
                            catch (Exception e)
                            {
                                // Exceptions are queued here and checked after Join, on the test
                                // thread.
                                errors.Enqueue(e);
                            }
                        });
                        threads[t].Start();
                    }
                    gate.Set();
                    foreach (var thread in threads) thread.Join();
                    Assert.Empty(errors);
                    // Every 50th of each thread's 50000 reports is offline, which gives 4 × 1000 =
                    // 4000 PosIsOffLine calls; each one is taken here with Next's 15 s wait.
                    for (var i = 0; i < 4000; i++) server.Handler.Next();
                }
                finally
                {
                    sdk.Close();
                }
            }
        }

        [Fact]
        public void AServerThatIsDownIsLoggedNotThrownAndLaterReportsStillGo()
        {
            var log = new BlockingCollection<string>();
            // The logger receives each module log line, and the first line after the failed send
            // is expected to be the queue thread's Work error.
            HkPosSdkFactory.SetModuleLogger((level, content) => log.Add(content));
            var sdk = HkPosSdkFactory.GetInstance(HkPosSdkFactory.SrvTypeThrift);
            // No server listens on this free port, so the first report cannot connect.
            var port = Loopback.FreePort();
            sdk.Open($"http://127.0.0.1:{port}/service/pos/v1");
            try
            {
                sdk.PosReport(Entities.Config());
                Assert.True(log.TryTake(out var line, 10000));
                Assert.Contains("QueueThread线程-Work方法 error", line);
                // The failed send leaves the ping state closed.
                Assert.False(QueueThread.Instance.IsPingOpen());

                // A server started later on the same port shows that the queue keeps working after
                // the error and delivers the next report.
                using (var server = new ThriftTestServer(port: port))
                {
                    sdk.PosReport(Entities.Config());
                    Assert.Equal("PosConfigReport", server.Handler.Next().Item1);
                }
            }
            finally
            {
                sdk.Close();
            }
        }
    }
}
