/*
 * Feeds DeliverRequestHandler request paths and form data the way the HTTP server would, then
 * checks its result and what reaches the RecordingHandler service. Data builds the form body: a
 * DTO written in Thrift binary, base64-encoded, under the "data" key. Reports pairs each report
 * name with a sample DTO, and DTOs are compared through ToString.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using Com.Garnolix.Pos.Modules.AppHttpServer.Handlers;
using Thrift.Protocol;
using Thrift.Transport;
using Pos.Tests.Shared;
using Xunit;

namespace Pos.Display.Tests
{
    public class DeliverRequestHandlerTests
    {
        private readonly RecordingHandler _service = new RecordingHandler();
        private readonly DeliverRequestHandler _handler;

        public DeliverRequestHandlerTests()
        {
            // The handler gets its service through this factory.
            _handler = new DeliverRequestHandler(() => _service);
        }

        private static NameValueCollection Data(TAbstractBase dto)
        {
            var stream = new MemoryStream();
            dto.Write(new TBinaryProtocol(new TStreamTransport(null, stream)));
            return new NameValueCollection {{"data", Convert.ToBase64String(stream.ToArray())}};
        }

        /// <summary>
        /// The lowercase posconfigreport case shows that report names are matched without regard to
        /// case.
        /// </summary>
        public static IEnumerable<object[]> Reports()
        {
            yield return new object[] {"PosSettlementReport", new FbPosSettlementReportDTO
                {SettlementReportType = FbPosSettlementReportType.OverTime, ActuallyAmount = 3.5}};
            yield return new object[] {"PosCurrentTimeReport", new FbPosCurrentTimeReportDTO {Time = 1766059200}};
            yield return new object[] {"PosDisplayImageReport", new FbPosDisplayImageReportDTO
                {ImgList = new List<string> {"http://a/1.jpg"}, SwiperSpeed = 5}};
            yield return new object[] {"posconfigreport", new FbPosConfigReportDTO {ScaleWeightUnit = "克", ShowScaleWeightNumber = true}};
        }

        [Theory]
        [MemberData(nameof(Reports))]
        public void EachReportIsDecodedAndHandedToTheService(string name, TAbstractBase dto)
        {
            Assert.True(_handler.HandleRequest("/deliver/" + name, Data(dto), out var result));

            Assert.Equal(dto.ToString(), result.ToString());
            // The test waits up to 5 s for the service call instead of reading it at once, so the
            // hand-off to the service need not finish inside HandleRequest.
            Assert.True(_service.Calls.TryTake(out var call, 5000));
            Assert.Equal(name.ToLowerInvariant(), call.Item1.ToLowerInvariant());
            Assert.Equal(dto.ToString(), call.Item2.ToString());
        }

        [Fact]
        public void PingAnswersAtOnceAndOffLineAnswersNothing()
        {
            Assert.True(_handler.HandleRequest("/deliver/PosPing", new NameValueCollection(), out var ping));
            Assert.Equal(true, ping);
            // The capital D in /Deliver shows that the path prefix is matched ignoring case; the
            // offline call returns no result.
            Assert.True(_handler.HandleRequest("/Deliver/PosIsOffLine", new NameValueCollection(), out var offLine));
            Assert.Null(offLine);
        }

        [Fact]
        public void UnknownNamesMissingNamesAndBadDataAreErrors()
        {
            // An unknown name and an empty name both throw ArgumentException. Bad base64 fails
            // before Thrift decoding starts, and base64 that is not a whole Thrift struct fails in
            // the Thrift transport.
            Assert.Throws<ArgumentException>(() => _handler.HandleRequest("/deliver/PosUnknown", new NameValueCollection(), out _));
            Assert.Throws<ArgumentException>(() => _handler.HandleRequest("/deliver/", new NameValueCollection(), out _));
            Assert.Throws<FormatException>(() => _handler.HandleRequest("/deliver/PosMemberReport",
                new NameValueCollection {{"data", "not base64!"}}, out _));
            Assert.ThrowsAny<TTransportException>(() => _handler.HandleRequest("/deliver/PosMemberReport",
                new NameValueCollection {{"data", "CwAB"}}, out _));
            // None of the failing requests may reach the service.
            Assert.False(_service.Calls.TryTake(out _, 300));
        }
    }
}
