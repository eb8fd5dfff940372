/*
 * Checks the rules beneath the POS client. It covers PojoConverter's entity-to-DTO mapping and
 * which goods fields each cashier report type sets. It also covers how the generated
 * FbPosReportService.Processor answers an unknown method, and how ThriftClientPool handles
 * borrowing, returning and validation. The only network used is a bare TCP listener.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Com.Garnolix.Pos.Client.Biz;
using Com.Garnolix.Pos.Client.ThriftLink;
using Com.Garnolix.Pos.Entity;
using Thrift;
using Thrift.Protocol;
using Thrift.Transport;
using Pos.Tests.Shared;
using Xunit;

namespace Pos.Client.Tests
{
    public class RulesTests
    {
        [Fact]
        public void ConverterMapsEnumsByValueAndNullAmountsToZero()
        {
            var goods = new PosGoods {SkuGuid = "s", ValuationType = PosMerchandiseValuationType.ByWeight};
            var dto = PojoConverter.ConvertToPosCashierReportDTO(new PosCashierReportEntity
                {CashierReportType = PosCashierReportType.Modify, Goods = goods});
            Assert.Equal(FbPosCashierReportType.Modify, dto.CashierReportType);
            // Amounts the entity never set come through as 0.0.
            Assert.Equal((0.0, 0.0, 0.0, 0.0), (dto.RealPayTotalAmount, dto.ShouldPayTotalAmount, dto.Goods.Quantity, dto.Goods.MemberPrice));
            Assert.Equal(FbPosMerchandiseValuationType.ByWeight, dto.Goods.ValuationType);

            Assert.Equal(FbPosMemberReportType.ShowBindMemberQRCode, PojoConverter.ConvertToFbPosMemberReportDTO(
                new PosMemberReportEntity {MemberReportType = PosMemberReportType.ShowBindMemberQRCode}).MemberReportType);
            Assert.Equal(0.0, PojoConverter.ConvertToFbPosSettlementReportDTO(new PosSettlementReportEntity()).ActuallyAmount);
            Assert.Equal(0, PojoConverter.ConvertToFbPosDisplayImageReportDTO(new PosDisplayImageReportEntity()).SwiperSpeed);
            var time = new DateTime(2026, 1, 1, 0, 0, 1);
            // The expected value is the seconds since the Unix epoch taken as local time. In a
            // UTC+8 zone the epoch maps to 08:00 local, so the result is 28800 s below the plain
            // UTC count.
            Assert.Equal((long) (time - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1))).TotalSeconds,
                PojoConverter.ConvertToFbPosCurrentTimeReportDTO(new PosCurrentTimeReportEntity {Time = time}).Time);
        }

        [Theory]
        [InlineData(PosCashierReportType.Add, true, false)]
        [InlineData(PosCashierReportType.Removed, true, false)]
        [InlineData(PosCashierReportType.Modify, true, false)]
        [InlineData(PosCashierReportType.Clear, false, false)]
        [InlineData(PosCashierReportType.AddList, false, true)]
        public void CashierTypesCarryTheirGoodsPayload(PosCashierReportType type, bool goods, bool list)
        {
            // The entity starts with both Goods and GoodsList filled, and the isset flags show
            // which one the converter copied. Single-item types keep goods, Clear keeps neither,
            // and AddList keeps only the list.
            var entity = Entities.AddList();
            entity.Goods = Entities.Goods("one");
            entity.CashierReportType = type;
            var dto = PojoConverter.ConvertToPosCashierReportDTO(entity);
            Assert.Equal((goods, list), (dto.__isset.goods, dto.__isset.goodsList));
        }

        [Fact]
        public void ProcessorAnswersAnUnknownMethodWithAnApplicationException()
        {
            // Writes a Call for a method name the service lacks, with sequence id 7 and a struct
            // as its arguments.
            var request = new MemoryStream();
            var oprot = new TBinaryProtocol(new TStreamTransport(null, request));
            oprot.WriteMessageBegin(new TMessage("PosMissing", TMessageType.Call, 7));
            new FbPosConfigReportDTO {ScaleWeightUnit = "g"}.Write(oprot);
            oprot.WriteMessageEnd();

            var reply = new MemoryStream();
            var processor = new FbPosReportService.Processor(new RecordingHandler());
            // Process still returns true. The reply must be an Exception message with the same id
            // 7 and an UnknownMethod error.
            Assert.True(processor.Process(new TBinaryProtocol(new TStreamTransport(new MemoryStream(request.ToArray()), null)),
                new TBinaryProtocol(new TStreamTransport(null, reply))));

            var iprot = new TBinaryProtocol(new TStreamTransport(new MemoryStream(reply.ToArray()), null));
            var message = iprot.ReadMessageBegin();
            Assert.Equal((TMessageType.Exception, 7), (message.Type, message.SeqID));
            var error = TApplicationException.Read(iprot);
            Assert.Equal(TApplicationException.ExceptionType.UnknownMethod, error.Type);
        }

        [Fact]
        public void PoolHonoursItsLimitsAndValidation()
        {
            // Port 0 takes any free port. Pooled clients can open against the listener even though
            // it never accepts connections.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                // MaxActive 1 with MaxWait 1 means that while first is borrowed, a borrow from a
                // second pool on this config throws TimeoutException.
                var config = new ThriftClientConfig
                {
                    Host = "127.0.0.1", Port = ((IPEndPoint) listener.LocalEndpoint).Port, MaxActive = 1, MaxIdle = 1,
                    MinIdle = 0, MaxWait = 1, ValidateOnBorrow = true, ValidateOnReturn = true
                };
                var pool = new ThriftClientPool(config);
                var first = pool.BorrowInstance();
                Assert.True(first.IsOpen);
                Assert.Throws<TimeoutException>(() => new ThriftClientPool(config).BorrowInstance());

                pool.ReturnInstance(first);
                // A returned client that is still open is handed out again as the same object.
                var again = pool.BorrowInstance();
                Assert.Same(first, again);

                // A closed client fails validation, so the next borrow builds a new open one.
                again.Close();
                pool.ReturnInstance(again);
                var fresh = pool.BorrowInstance();
                Assert.NotSame(again, fresh);
                Assert.True(fresh.IsOpen);

                // The pool reads the changed MaxIdle when the client is returned, and with no idle
                // slots it closes that client.
                config.MaxIdle = 0;
                pool.ReturnInstance(fresh);
                Assert.False(fresh.IsOpen);
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
