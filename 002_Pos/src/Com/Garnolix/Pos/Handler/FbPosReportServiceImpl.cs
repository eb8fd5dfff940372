/*
 * Receives reports from the cashier side and turns them into changes on the sub-screen's view
 * model and presenter. The report methods apply their changes through RunOnUiThread, so bound
 * properties and collections are changed on the WPF dispatcher thread. Cashier reports drive the
 * goods list and the totals. Settlement reports switch to the settlement page and set the pay
 * state. Member reports show or hide member info and QR codes, config reports set the scale
 * display, and time, image and offline reports go straight to the presenter.
 */
using System;
using System.Linq;
using System.Windows;
using Com.Garnolix.Pos.Common;
using Com.Garnolix.Pos.Enums;
using Com.Garnolix.Pos.Logger;
using Com.Garnolix.Pos.Presenter;
using Com.Garnolix.Pos.ViewModel;

namespace Com.Garnolix.Pos.Handler
{
    /// <summary>
    /// 副屏一侧的报告服务：把收银端发来的报告交给SubScreenPresenter，改变副屏显示的内容
    /// </summary>
    public class FbPosReportServiceImpl : FbPosReportService.Iface
    {
        private readonly SubScreenPresenter _presenter;

        public FbPosReportServiceImpl(SubScreenPresenter presenter)
        {
            _presenter = presenter;
        }

        /// <summary>
        /// This reads the presenter's view model on each use, so the class keeps no view model
        /// reference of its own.
        /// </summary>
        private SubScreenViewModel ViewModel => _presenter.ViewModel;

        /// <summary>
        /// 修改视图模型集合的调用在UI线程上执行
        /// </summary>
        private static void RunOnUiThread(Action action)
        {
            // With no running WPF application there is no dispatcher, so the action runs inline,
            // as it also does when the caller is already on the UI thread. Otherwise
            // Dispatcher.Invoke runs the action on the UI thread and blocks the caller until it
            // finishes, so a report method returns only after the view model has changed.
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.Invoke(action);
            }
        }

        /// <summary>
        /// Amounts and quantity are converted to decimal. Quantity becomes Number, TotalAmount
        /// becomes RealTotalAmount, and the valuation type is cast by its numeric value onto
        /// EValuationType.
        /// </summary>
        private static Goods ToGoods(FbPosGoodsDTO dto)
        {
            return new Goods
            {
                Name = dto.Name,
                GoodsId = dto.GoodsId,
                SkuGuid = dto.SkuGuid,
                Unit = dto.Unit,
                SingleRealSaleAmount = (decimal) dto.SingleRealSaleAmount,
                SingleShouldSaleAmount = (decimal) dto.SingleShouldSaleAmount,
                Number = (decimal) dto.Quantity,
                RealTotalAmount = (decimal) dto.TotalAmount,
                ShouldTotalAmount = (decimal) dto.ShouldTotalAmount,
                MemberPrice = (decimal) dto.MemberPrice,
                IsMemberPrice = dto.IsMemberPrice,
                ValuationType = (EValuationType) dto.ValuationType,
                GoodsImage = dto.GoodsImage,
                IsResort = dto.IsResort
            };
        }

        public void PosCashierReport(FbPosCashierReportDTO report)
        {
            this.Info($"PosCashierReport: {report}");
            // Totals are converted and the discount is worked out before the thread switch, so the
            // UI lambda only assigns values. The discount is should minus real, floored at zero:
            // should 20 and real 16 give 4, while should 16 and real 18 give 0.
            var real = (decimal) report.RealPayTotalAmount;
            var should = (decimal) report.ShouldPayTotalAmount;
            var discount = should > real ? should - real : decimal.Zero;
            RunOnUiThread(() =>
            {
                // Every cashier report leaves the settlement page and updates these cashier-page
                // discount fields. A report type not listed in the switch changes only these three
                // values.
                ViewModel.IsSettlementPage = false;
                ViewModel.CashierPageShowMemberBalanceDiscout = report.CashierPageShowMemberBalanceDiscout;
                ViewModel.DiscountValue = (decimal) report.CashierPageDiscount;
                switch (report.CashierReportType)
                {
                    case FbPosCashierReportType.Add:
                        // The presenter updates the list and receives the new totals and discount.
                        // A Removed report identifies the item only by its SkuGuid.
                        _presenter.AddGoods(ToGoods(report.Goods), real, should, discount);
                        break;
                    case FbPosCashierReportType.Removed:
                        _presenter.RemoveGoods(report.Goods.SkuGuid, real, should, discount);
                        break;
                    case FbPosCashierReportType.Modify:
                        _presenter.ModifyGoods(ToGoods(report.Goods), real, should, discount);
                        break;
                    case FbPosCashierReportType.Clear:
                        // 清空购物车即开始新的一单，合计、优惠和应付取本次报告的值
                        ViewModel.CurrentPayState = EPayResultType.Undetermined;
                        _presenter.ClearGoodsList();
                        ViewModel.RealPayTotalAmount = real;
                        ViewModel.ShouldPayTotalAmount = should;
                        ViewModel.DiscountTotalAmount = discount;
                        break;
                    case FbPosCashierReportType.AddList:
                        // The whole list is converted first and then handed over in one call.
                        _presenter.AddGoodsList(report.GoodsList.Select(ToGoods).ToList(), real, should, discount);
                        break;
                }
            });
        }

        public void PosSettlementReport(FbPosSettlementReportDTO report)
        {
            this.Info($"PosSettlementReport: {report}");
            // Each settlement type maps to one pay state, and OverTime becomes TimeOut. Any value
            // not listed shows as Ready.
            EPayResultType state;
            switch (report.SettlementReportType)
            {
                case FbPosSettlementReportType.Success:
                    state = EPayResultType.Success;
                    break;
                case FbPosSettlementReportType.Fail:
                    state = EPayResultType.Fail;
                    break;
                case FbPosSettlementReportType.OverTime:
                    state = EPayResultType.TimeOut;
                    break;
                case FbPosSettlementReportType.Paying:
                    state = EPayResultType.Paying;
                    break;
                default:
                    state = EPayResultType.Ready;
                    break;
            }

            RunOnUiThread(() =>
            {
                ViewModel.CurrentPayState = state;
                // Unlike cashier reports, these amounts come straight from the report.
                // DiscountTotalAmount keeps whatever the last cashier report set.
                ViewModel.IsSettlementPage = true;
                ViewModel.SettlementPageShowMemberBalanceDiscout = report.SettlementPageShowMemberBalanceDiscout;
                ViewModel.DiscountValue = (decimal) report.DiscountValue;
                ViewModel.RealPayTotalAmount = (decimal) report.ActuallyAmount;
                ViewModel.ShouldPayTotalAmount = (decimal) report.ShouldTotalAmount;
                // The loading overlay is visible only while the state is Paying and is hidden for
                // every other state. The step is skipped while no loading presenter is set.
                if (_presenter.LoadingPresenter != null)
                {
                    _presenter.LoadingPresenter.IsVisible = state == EPayResultType.Paying;
                }
            });
        }

        public void PosMemberReport(FbPosMemberReportDTO report)
        {
            this.Info($"PosMemberReport: {report}");
            RunOnUiThread(() =>
            {
                switch (report.MemberReportType)
                {
                    case FbPosMemberReportType.InputMemberInfo:
                        // The phone number is masked by PhoneDesensitization before it reaches the
                        // view model. The balance comes from the report's Balanbce field.
                        ViewModel.MemberCardInfo = new MemberInfo
                        {
                            Name = report.Name,
                            MemberPhone = PhoneNumberConvertUtil.PhoneDesensitization(report.MemberPhone),
                            MemberBalance = (decimal) report.Balanbce
                        };
                        ViewModel.IsMemberChecked = true;
                        break;
                    case FbPosMemberReportType.CancelMemberInfo:
                        ViewModel.MemberCardInfo = null;
                        ViewModel.IsMemberChecked = false;
                        break;
                    case FbPosMemberReportType.ShowQRCode:
                        // The QR string is assigned before the flag that shows it.
                        ViewModel.StrQrCodeString = report.MemberQrCodeStr;
                        ViewModel.ShowQrCode = true;
                        break;
                    case FbPosMemberReportType.CloseQRCode:
                        // Closing hides both the member QR code and the bind-member QR code.
                        ViewModel.ShowQrCode = false;
                        ViewModel.ShowBindMemberQrCode = false;
                        break;
                    case FbPosMemberReportType.ShowBindMemberQRCode:
                        _presenter.ShowBindMemberQrCode(report.MemberQrCodeStr);
                        ViewModel.ShowBindMemberQrCode = true;
                        break;
                }
            });
        }

        public void PosCurrentTimeReport(FbPosCurrentTimeReportDTO report)
        {
            // This method neither logs nor uses RunOnUiThread, so the time reaches the presenter
            // on the caller's thread.
            _presenter.GetCurrentTime(report.Time);
        }

        public void PosDisplayImageReport(FbPosDisplayImageReportDTO report)
        {
            this.Info($"PosDisplayImageReport: {report}");
            _presenter.DisplayImage(report);
        }

        public void PosConfigReport(FbPosConfigReportDTO report)
        {
            this.Info($"PosConfigReport: {report}");
            RunOnUiThread(() =>
            {
                ViewModel.ShowScaleWeightGrid = report.ShowScaleWeightNumber;
                // A null or empty unit keeps the current ScaleWeightUnit, while the two flags are
                // always overwritten.
                if (!string.IsNullOrEmpty(report.ScaleWeightUnit))
                {
                    ViewModel.ScaleWeightUnit = report.ScaleWeightUnit;
                }
                ViewModel.CustomeAlwaysShowScale = report.CustomeAlwaysShowScale;
            });
        }

        public bool PosPing()
        {
            // Returns true whenever the call reaches this object, so a successful call shows the
            // link to the display works.
            return true;
        }

        public void PosIsOffLine(bool isOffLine)
        {
            _presenter.IsOffLineMode(isOffLine);
        }
    }
}
