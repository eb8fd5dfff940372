/*
 * Builds sample POS report entities that HttpSdkTests, FbPosClientTests and RulesTests send or
 * convert, and then check field by field on the receiving side. Each call returns a new object, so
 * a test may change what it gets without affecting others.
 */
using System;
using System.Collections.Generic;
using Com.Garnolix.Pos.Entity;

namespace Pos.Client.Tests
{
    public static class Entities
    {
        /// <summary>
        /// Name, GoodsId and SkuGuid all derive from sku, so the items in a list can be told apart
        /// by SkuGuid. ShouldSaleAmount 6 comes back as ShouldTotalAmount 6.0 in HttpSdkTests.
        /// </summary>
        public static PosGoods Goods(string sku) => new PosGoods
        {
            Name = "apple " + sku, GoodsId = "g-" + sku, SkuGuid = sku, Unit = "kg", SingleRealSaleAmount = 2.5m,
            SingleShouldSaleAmount = 3m, Quantity = 2m, TotalAmount = 5m, ShouldSaleAmount = 6m, MemberPrice = 2m,
            IsMemberPrice = true, ValuationType = PosMerchandiseValuationType.ByWeight, GoodsImage = "http://img/1.jpg",
            IsResort = true
        };

        /// <summary>
        /// A single-item report: Goods is set and GoodsList is not.
        /// </summary>
        public static PosCashierReportEntity Add() => new PosCashierReportEntity
        {
            CashierReportType = PosCashierReportType.Add, Goods = Goods("s1"), RealPayTotalAmount = 5m,
            ShouldPayTotalAmount = 6m, CashierPageDiscount = 9m, CashierPageShowMemberBalanceDiscout = true
        };

        /// <summary>
        /// RulesTests also sets Goods on this entity to show that the AddList type sends only the
        /// list.
        /// </summary>
        public static PosCashierReportEntity AddList() => new PosCashierReportEntity
        {
            CashierReportType = PosCashierReportType.AddList, GoodsList = new List<PosGoods> {Goods("s1"), Goods("s2")},
            RealPayTotalAmount = 10m
        };

        /// <summary>
        /// Carries no goods and no amounts; the converter must still produce a DTO.
        /// </summary>
        public static PosCashierReportEntity Clear() => new PosCashierReportEntity {CashierReportType = PosCashierReportType.Clear};

        public static PosSettlementReportEntity Settlement() => new PosSettlementReportEntity
        {
            ActuallyAmount = 8.5m, IsMemberCharge = true, DiscountValue = 5m, ShouldTotalAmount = 10m,
            SettlementReportType = PosSettlementReportType.Paying, SettlementPageShowMemberBalanceDiscout = true
        };

        public static PosMemberReportEntity Member() => new PosMemberReportEntity
        {
            MemberQrCodeStr = "qr://m", Name = "Li", MemberPhone = "13800001234", Balanbce = 12.5m,
            MemberReportType = PosMemberReportType.InputMemberInfo
        };

        public static PosDisplayImageReportEntity Images() => new PosDisplayImageReportEntity
        {
            Size = "16:9", SwiperSpeed = 7, ImgList = new List<string> {"http://a/1.jpg", "http://a/2.jpg"},
            UpdateTimeStr = "2026-12-18", DisplayImageReportType = PosDisplayImageReportType.Open
        };

        /// <summary>
        /// HttpSdkTests compares ScaleWeightUnit verbatim against the value received.
        /// </summary>
        public static PosConfigReportEntity Config() => new PosConfigReportEntity
        {
            ShowScaleWeightNumber = true, ScaleWeightUnit = "千克", CustomeAlwaysShowScale = true
        };

        /// <summary>
        /// A fixed local time; HttpSdkTests checks only the report type.
        /// </summary>
        public static PosCurrentTimeReportEntity Time() => new PosCurrentTimeReportEntity
        {
            Time = new DateTime(2026, 12, 18, 12, 0, 0), CurrentTimeReportType = PosCurrentTimeReportType.Hidden
        };
    }
}
