/*
 * Turns each POS report entity into its Fb DTO counterpart. Nullable amounts become doubles, with
 * 0 standing in for null. Enum values carry over by their numeric value, and a DateTime becomes
 * whole seconds counted from a local 1970 epoch. Only the cashier mapping uses the private goods
 * mapper, once per item. CpWebSdk.SendReport picks one public method per report type and sends the
 * result.
 */
using System;
using System.Linq;
using Com.Garnolix.Pos.Entity;

namespace Com.Garnolix.Pos.Client.Biz
{
    public static class PojoConverter
    {
        /// <summary>
        /// Computed once, when the class is first used, from the machine's time zone at that
        /// moment. ConvertDateTimeToLong counts seconds from this value.
        /// </summary>
        private static readonly DateTime UnixEpoch =
            TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

        /// <summary>
        /// Converts through Enum.ToObject by number, so each Pos enum and its Fb twin must keep the
        /// same numbering, as they now do (starting at 1, same order). A number with no named
        /// member still converts, giving an unnamed value instead of an error.
        /// </summary>
        private static TR IntToEnum<TR>(int value, TR defaultVal = default(TR))
        {
            return (TR) Enum.ToObject(typeof(TR), value);
        }

        /// <summary>
        /// A null amount maps to 0, so the DTO cannot tell a missing price from a zero one.
        /// ShouldTotalAmount is filled from the entity's ShouldSaleAmount, not from a field of the
        /// same name.
        /// </summary>
        private static FbPosGoodsDTO ConvertToFbPosGoodsDTO(PosGoods goods)
        {
            return new FbPosGoodsDTO
            {
                Name = goods.Name,
                GoodsId = goods.GoodsId,
                SkuGuid = goods.SkuGuid,
                Unit = goods.Unit,
                SingleRealSaleAmount = goods.SingleRealSaleAmount == null
                    ? 0
                    : Convert.ToDouble(goods.SingleRealSaleAmount),
                SingleShouldSaleAmount = goods.SingleShouldSaleAmount == null
                    ? 0
                    : Convert.ToDouble(goods.SingleShouldSaleAmount),
                Quantity = goods.Quantity == null ? 0 : Convert.ToDouble(goods.Quantity),
                TotalAmount = goods.TotalAmount == null ? 0 : Convert.ToDouble(goods.TotalAmount),
                ShouldTotalAmount = goods.ShouldSaleAmount == null
                    ? 0
                    : Convert.ToDouble(goods.ShouldSaleAmount),
                MemberPrice = goods.MemberPrice == null ? 0 : Convert.ToDouble(goods.MemberPrice),
                IsMemberPrice = goods.IsMemberPrice,
                ValuationType = IntToEnum((int) goods.ValuationType, FbPosMerchandiseValuationType.ByQuantity),
                GoodsImage = goods.GoodsImage,
                IsResort = goods.IsResort
            };
        }

        /// <summary>
        /// Which goods field gets filled depends on the report type. AddList fills GoodsList with
        /// every item, Clear fills neither, and Add, Removed and Modify fill the single Goods.
        /// </summary>
        public static FbPosCashierReportDTO ConvertToPosCashierReportDTO(PosCashierReportEntity entity)
        {
            var res = new FbPosCashierReportDTO
            {
                RealPayTotalAmount =
                    entity.RealPayTotalAmount == null ? 0 : Convert.ToDouble(entity.RealPayTotalAmount),
                ShouldPayTotalAmount = entity.ShouldPayTotalAmount == null
                    ? 0
                    : Convert.ToDouble(entity.ShouldPayTotalAmount),
                CashierReportType = IntToEnum((int) entity.CashierReportType, FbPosCashierReportType.Add),
                CashierPageDiscount = Convert.ToDouble(entity.CashierPageDiscount),
                CashierPageShowMemberBalanceDiscout = entity.CashierPageShowMemberBalanceDiscout
            };

            if (entity.CashierReportType == PosCashierReportType.AddList)
            {
                // A null GoodsList makes Select throw ArgumentNullException. When called from
                // CpWebSdk, that exception is caught and logged there.
                res.GoodsList = entity.GoodsList.Select(ConvertToFbPosGoodsDTO).ToList();
            }
            else if (entity.CashierReportType != PosCashierReportType.Clear)
            {
                res.Goods = ConvertToFbPosGoodsDTO(entity.Goods);
            }

            return res;
        }

        /// <summary>
        /// Copies fields one to one, turning null ActuallyAmount or ShouldTotalAmount into 0 and
        /// carrying the settlement type over by number.
        /// </summary>
        public static FbPosSettlementReportDTO ConvertToFbPosSettlementReportDTO(PosSettlementReportEntity entity)
        {
            var res = new FbPosSettlementReportDTO
            {
                IsMemberCharge = entity.IsMemberCharge,
                ActuallyAmount = entity.ActuallyAmount == null ? 0 : Convert.ToDouble(entity.ActuallyAmount),
                ShouldTotalAmount = entity.ShouldTotalAmount == null ? 0 : Convert.ToDouble(entity.ShouldTotalAmount),
                SettlementReportType = IntToEnum((int) entity.SettlementReportType,
                    FbPosSettlementReportType.OverTime),
                DiscountValue = Convert.ToDouble(entity.DiscountValue),
                SettlementPageShowMemberBalanceDiscout = entity.SettlementPageShowMemberBalanceDiscout
            };
            return res;
        }

        /// <summary>
        /// A null Balanbce becomes 0. The text fields are copied as they are, so a null value stays
        /// null.
        /// </summary>
        public static FbPosMemberReportDTO ConvertToFbPosMemberReportDTO(PosMemberReportEntity entity)
        {
            return new FbPosMemberReportDTO
            {
                MemberQrCodeStr = entity.MemberQrCodeStr,
                Name = entity.Name,
                MemberPhone = entity.MemberPhone,
                Balanbce = entity.Balanbce == null ? 0 : Convert.ToDouble(entity.Balanbce),
                MemberReportType = IntToEnum((int) entity.MemberReportType, FbPosMemberReportType.CloseQRCode)
            };
        }

        /// <summary>
        /// Subtracts UnixEpoch and truncates toward zero with the cast. A time 90.7 seconds after
        /// the epoch gives 90, and a time before it gives a negative count.
        /// </summary>
        private static long ConvertDateTimeToLong(DateTime dt)
        {
            var span = dt.Subtract(UnixEpoch).TotalSeconds;
            return (long) span;
        }

        /// <summary>
        /// Time goes out as whole seconds through ConvertDateTimeToLong, so any fraction of a
        /// second is lost.
        /// </summary>
        public static FbPosCurrentTimeReportDTO ConvertToFbPosCurrentTimeReportDTO(PosCurrentTimeReportEntity entity)
        {
            return new FbPosCurrentTimeReportDTO
            {
                CurrentTimeReportType = IntToEnum((int) entity.CurrentTimeReportType,
                    FbPosCurrentTimeReportType.Visible),
                Time = ConvertDateTimeToLong(entity.Time)
            };
        }

        /// <summary>
        /// A null SwiperSpeed becomes 0. ImgList is handed over as the same reference, not a copy
        /// of its items.
        /// </summary>
        public static FbPosDisplayImageReportDTO ConvertToFbPosDisplayImageReportDTO(PosDisplayImageReportEntity entity)
        {
            return new FbPosDisplayImageReportDTO
            {
                Size = entity.Size,
                SwiperSpeed = entity.SwiperSpeed == null ? 0 : Convert.ToInt32(entity.SwiperSpeed),
                ImgList = entity.ImgList,
                UpdateTimeStr = entity.UpdateTimeStr,
                DisplayImageReportType = IntToEnum((int) entity.DisplayImageReportType,
                    FbPosDisplayImageReportType.Open)
            };
        }

        /// <summary>
        /// Copies the three scale settings as they are, with no enum or null handling.
        /// </summary>
        public static FbPosConfigReportDTO ConvertToFbPosConfigReportDTO(PosConfigReportEntity entity)
        {
            return new FbPosConfigReportDTO
            {
                ShowScaleWeightNumber = entity.ShowScaleWeightNumber,
                ScaleWeightUnit = entity.ScaleWeightUnit,
                CustomeAlwaysShowScale = entity.CustomeAlwaysShowScale
            };
        }
    }
}
