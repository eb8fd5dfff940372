/*
 * Holds the state of the customer-facing screen and defines the Goods and MemberInfo item models
 * used there. The state covers clock text, QR codes, member details, goods lists, totals, payment
 * state and scale readings. Every settable property stores its value and raises OnPropertyChanged.
 * Read-only properties such as AlwaysShowScale, DiscountVisibility and ShowBalanceDiscount are
 * computed on each read, so the setter of each input also raises their names. OnPropertyChanged
 * accepts several names in one call, which lets a setter refresh a property and its dependents
 * together.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using Com.Garnolix.Pos.Common;
using Com.Garnolix.Pos.Enums;
using Com.Garnolix.Pos.ValueConverter;

namespace Com.Garnolix.Pos.ViewModel
{
    /// <inheritdoc />
    /// <summary>
    /// 顾客屏的视图模型
    /// </summary>
    public class SubScreenViewModel : BaseViewModel
    {
        /// <inheritdoc />
        /// <summary>
        /// 窗口标题
        /// </summary>
        public string WinTitle => "HKPOS_SUB";

        /// <summary>
        /// Defaults to a pack URI for an image compiled into the application. Any string assigned
        /// replaces it and is announced to bindings.
        /// </summary>
        private string _backgroundImage = "pack://application:,,,/Resources/SubScreenAutoImage.jpg";

        public string BackgroundImage
        {
            get => _backgroundImage;
            set
            {
                _backgroundImage = value;
                OnPropertyChanged(nameof(BackgroundImage));
            }
        }

        /// <summary>
        /// DtTime and Day are plain strings that this class never formats, so callers must supply
        /// text that is ready to show.
        /// </summary>
        private string _dtTime;

        public string DtTime
        {
            get => _dtTime;
            set
            {
                _dtTime = value;
                OnPropertyChanged(nameof(DtTime));
            }
        }

        private string _day;

        public string Day
        {
            get => _day;
            set
            {
                _day = value;
                OnPropertyChanged(nameof(Day));
            }
        }

        /// <summary>
        /// ShowQrCode pairs with StrQrCodeString, which holds a raw string. The member-binding pair
        /// below holds a ready ImageSource.
        /// </summary>
        private bool _showQrCode;

        public bool ShowQrCode
        {
            get => _showQrCode;
            set
            {
                _showQrCode = value;
                OnPropertyChanged(nameof(ShowQrCode));
            }
        }

        private string _strQrCodeString;

        public string StrQrCodeString
        {
            get => _strQrCodeString;
            set
            {
                _strQrCodeString = value;
                OnPropertyChanged(nameof(StrQrCodeString));
            }
        }

        private bool _showBindMemberQrCode;

        public bool ShowBindMemberQrCode
        {
            get => _showBindMemberQrCode;
            set
            {
                _showBindMemberQrCode = value;
                OnPropertyChanged(nameof(ShowBindMemberQrCode));
            }
        }

        /// <summary>
        /// Holds an ImageSource rather than text; a null value leaves a bound Image empty.
        /// </summary>
        private ImageSource _strBindMemberQrCodeString;

        public ImageSource StrBindMemberQrCodeString
        {
            get => _strBindMemberQrCodeString;
            set
            {
                _strBindMemberQrCodeString = value;
                OnPropertyChanged(nameof(StrBindMemberQrCodeString));
            }
        }

        /// <summary>
        /// IsMemberChecked is separate from MemberCardInfo; setting one neither changes nor
        /// announces the other.
        /// </summary>
        private bool _isMemberChecked;

        public bool IsMemberChecked
        {
            get => _isMemberChecked;
            set
            {
                _isMemberChecked = value;
                OnPropertyChanged(nameof(IsMemberChecked));
            }
        }

        /// <summary>
        /// Replacing MemberCardInfo announces the whole object. Changes inside it are announced by
        /// MemberInfo itself.
        /// </summary>
        private MemberInfo _memberCardInfo;

        public MemberInfo MemberCardInfo
        {
            get => _memberCardInfo;
            set
            {
                _memberCardInfo = value;
                OnPropertyChanged(nameof(MemberCardInfo));
            }
        }

        /// <summary>
        /// ShowGoods and IsShowGoodsInfo are independent; assigning goods does not change the info
        /// flag.
        /// </summary>
        private Goods _showGoods;

        public Goods ShowGoods
        {
            get => _showGoods;
            set
            {
                _showGoods = value;
                OnPropertyChanged(nameof(ShowGoods));
            }
        }
        /// <summary>
        /// Backing field of RealPayTotalAmount, declared ahead of the other amount fields.
        /// </summary>
        private decimal _realPayTotalAmount;

        /// <summary>
        /// 总金额
        /// </summary>
        public decimal ShouldPayTotalAmount
        {
            get => _shouldPayTotalAmount;
            set
            {
                _shouldPayTotalAmount = value;
                // The three amount setters pass their names as literal strings, so renaming a
                // property means changing the string as well.
                OnPropertyChanged("ShouldPayTotalAmount");
            }
        }

        private decimal _shouldPayTotalAmount;

        /// <summary>
        /// 优惠总金额
        /// </summary>
        public decimal DiscountTotalAmount
        {
            get => _discountTotalAmount;
            set
            {
                _discountTotalAmount = value;
                OnPropertyChanged("DiscountTotalAmount");
            }
        }

        private decimal _discountTotalAmount;

        /// <summary>
        /// 应付总金额
        /// </summary>
        public decimal RealPayTotalAmount
        {
            get => _realPayTotalAmount;
            set
            {
                _realPayTotalAmount = value;
                OnPropertyChanged("RealPayTotalAmount");
            }
        }

        /// <summary>
        /// Assigning a new collection also announces GoodsListCount.
        /// </summary>
        public ObservableCollection<Goods> GoodsList
        {
            get => _goodsList;
            set
            {
                _goodsList = value;
                OnPropertyChanged(nameof(GoodsList), nameof(GoodsListCount));
            }
        }

        /// <summary>
        /// Read from the current collection on each access, but announced only when GoodsList is
        /// replaced. Adding or removing items in place does not refresh it, and a null list makes
        /// this getter throw.
        /// </summary>
        public int GoodsListCount => _goodsList.Count;

        private ObservableCollection<Goods> _goodsList = new ObservableCollection<Goods>();

        /// <summary>
        /// FirstGoodsList and SecondGoodsList start as empty collections and are set separately
        /// from GoodsList. This class does not copy items between them.
        /// </summary>
        public ObservableCollection<Goods> FirstGoodsList
        {
            get => _firstGoodsList;

            set
            {
                _firstGoodsList = value;
                OnPropertyChanged(nameof(FirstGoodsList));
            }
        }

        private ObservableCollection<Goods> _firstGoodsList = new ObservableCollection<Goods>();

        public ObservableCollection<Goods> SecondGoodsList
        {
            get => _secondGoodsList;

            set
            {
                _secondGoodsList = value;
                OnPropertyChanged(nameof(SecondGoodsList));
            }
        }

        private ObservableCollection<Goods> _secondGoodsList = new ObservableCollection<Goods>();

        /// <summary>
        /// A bool, false by default, announced on each assignment.
        /// </summary>
        public bool SecondGoodsListVisibility
        {
            get => _secondGoodsListVisibility;

            set
            {
                _secondGoodsListVisibility = value;
                OnPropertyChanged(nameof(SecondGoodsListVisibility));
            }
        }

        private bool _secondGoodsListVisibility;

        public int FirstGoodsListColumnSpan
        {
            get => _firstGoodsListColumnSpan;
            set
            {
                _firstGoodsListColumnSpan = value;
                OnPropertyChanged(nameof(FirstGoodsListColumnSpan));
            }
        }

        /// <summary>
        /// Starts at 2 and changes only when a caller sets it. This class does not link it to
        /// SecondGoodsListVisibility.
        /// </summary>
        private int _firstGoodsListColumnSpan = 2;

        public bool IsShowGoodsInfo
        {
            get => _isShowGoodsInfo;
            set
            {
                _isShowGoodsInfo = value;
                OnPropertyChanged(nameof(IsShowGoodsInfo));
            }
        }

        private bool _isShowGoodsInfo;

        /// <summary>
        /// 当前支付状态“收银台和客显共用的样式”
        /// </summary>
        public EPayResultType CurrentPayState
        {
            get => _currentPayState;
            set
            {
                _currentPayState = value;
                OnPropertyChanged(nameof(CurrentPayState));
            }
        }

        /// <summary>
        /// Starts at the enum's zero value. EPayResultTypeToVisibleConverter switches on the Ready
        /// and Paying members of this type.
        /// </summary>
        private EPayResultType _currentPayState;

        public decimal DiscountValue
        {
            get => _discountValue;
            set
            {
                _discountValue = value;
                OnPropertyChanged(nameof(DiscountValue));
                // DiscountVisibility is derived from this value, so it is announced in the same
                // setter.
                OnPropertyChanged(nameof(DiscountVisibility));
            }
        }

        /// <summary>
        /// True only for a positive discount: 0 gives false, 0.5 gives true, and a negative value
        /// gives false.
        /// </summary>
        public bool DiscountVisibility => _discountValue > decimal.Zero;

        private decimal _discountValue;

        public string ScaleWeightNumber
        {
            get => _scaleWeightNumber;
            set
            {
                _scaleWeightNumber = value;
                OnPropertyChanged(nameof(ScaleWeightNumber));
            }
        }

        /// <summary>
        /// Kept as text starting at "0", so callers decide how the reading is formatted.
        /// </summary>
        private string _scaleWeightNumber = "0";

        public string ScaleWeightUnit
        {
            get => _scaleWeightUnit;
            set
            {
                _scaleWeightUnit = value;
                OnPropertyChanged(nameof(ScaleWeightUnit));
                // ScaleWeightUnitStr reads this field, so it is announced in the same setter.
                OnPropertyChanged(nameof(ScaleWeightUnitStr));
            }
        }

        /// <summary>
        /// Defaults to 千克, which ScaleWeightUnitStr passes to EnumsHelper.ObjectToEnum.
        /// </summary>
        private string _scaleWeightUnit = "千克";

        /// <summary>
        /// Parses the unit text to EWeightUnit, falling back to Kilogram, then gets that unit's
        /// Chinese name from WeightConverter.
        /// </summary>
        public string ScaleWeightUnitStr =>
            WeightConverter.ConvertToChineseUnit(EnumsHelper.ObjectToEnum(_scaleWeightUnit, EWeightUnit.Kilogram));

        /// <summary>
        /// 显示秤量区域
        /// </summary>
        public bool ShowScaleWeightGrid
        {
            get => _showScaleWeightGrid;
            set
            {
                _showScaleWeightGrid = value;
                // Both derived scale flags read this field, so they are announced together with
                // it.
                OnPropertyChanged(nameof(ShowScaleWeightGrid), nameof(AlwaysShowScale), nameof(GoodsPanelShowScale));
            }
        }

        private bool _showScaleWeightGrid;

        /// <summary>
        /// 是否总是显示Scale
        /// </summary>
        public bool CustomeAlwaysShowScale
        {
            get => _customeAlwaysShowScale;
            set
            {
                _customeAlwaysShowScale = value;
                OnPropertyChanged(
                    nameof(CustomeAlwaysShowScale),
                    nameof(AlwaysShowScale),
                    nameof(GoodsPanelShowScale)
                );
            }
        }

        private bool _customeAlwaysShowScale;

        /// <summary>
        /// AlwaysShowScale and GoodsPanelShowScale are never true together. When the grid is shown,
        /// a true CustomeAlwaysShowScale selects the first and false selects the second. When the
        /// grid is hidden, both are false.
        /// </summary>
        public bool AlwaysShowScale => _showScaleWeightGrid && _customeAlwaysShowScale;

        public bool GoodsPanelShowScale => _showScaleWeightGrid && !_customeAlwaysShowScale;

        public bool StableState
        {
            get => _stableState;
            set
            {
                _stableState = value;
                OnPropertyChanged(nameof(StableState), nameof(StableStateCn));
            }
        }

        /// <summary>
        /// Starts false, so the unstable text is shown until a caller sets the flag.
        /// </summary>
        private bool _stableState = false;
        /// <summary>
        /// Text for the stable flag, announced by the StableState setter: true gives 稳 定 and false
        /// gives 不稳定.
        /// </summary>
        public string StableStateCn => _stableState ? "稳 定" : "不稳定";

        /// <summary>
        /// 设置-授权页-是否显示余额抵扣
        /// </summary>
        public bool SettlementPageShowMemberBalanceDiscout
        {
            get => _settlementPageShowMemberBalanceDiscout;
            set
            {
                _settlementPageShowMemberBalanceDiscout = value;
                OnPropertyChanged(nameof(SettlementPageShowMemberBalanceDiscout));
                // ShowBalanceDiscount reads this flag, so each of its three inputs announces it
                // when changed.
                OnPropertyChanged(nameof(ShowBalanceDiscount));
            }
        }

        private bool _settlementPageShowMemberBalanceDiscout;

        /// <summary>
        /// Selects which balance flag ShowBalanceDiscount uses, so this setter announces that
        /// property too.
        /// </summary>
        public bool IsSettlementPage
        {
            get => _isSettlementPage;
            set
            {
                _isSettlementPage = value;
                OnPropertyChanged(nameof(IsSettlementPage));
                OnPropertyChanged(nameof(ShowBalanceDiscount));
            }
        }

        private bool _isSettlementPage;

        /// <summary>
        /// 收银台-CashierPage的标题区域是否显示实时余额抵扣
        /// </summary>
        public bool CashierPageShowMemberBalanceDiscout
        {
            get => _cashierPageShowMemberBalanceDiscout;
            set
            {
                _cashierPageShowMemberBalanceDiscout = value;
                OnPropertyChanged(nameof(CashierPageShowMemberBalanceDiscout));
                OnPropertyChanged(nameof(ShowBalanceDiscount));
            }
        }

        /// <summary>
        /// ShowBalanceDiscount below uses one flag per page. On the settlement page only
        /// SettlementPageShowMemberBalanceDiscout counts, and elsewhere only
        /// CashierPageShowMemberBalanceDiscout counts. For example, settlement page true,
        /// settlement flag false and cashier flag true gives false.
        /// </summary>
        private bool _cashierPageShowMemberBalanceDiscout;

        /// <summary>
        /// 是否显示余额抵扣（显示收银台和授权页的实时余额抵扣）
        /// </summary>
        public bool ShowBalanceDiscount =>
            (_isSettlementPage && _settlementPageShowMemberBalanceDiscout)
            || (!_isSettlementPage && _cashierPageShowMemberBalanceDiscout);
    }

    /// <summary>
    /// 商品
    /// </summary>
    public class Goods : BaseViewModel
    {
        /// <summary>
        /// Row number as set by the caller; the class does not renumber rows when a list changes.
        /// </summary>
        private int _serialNumber;

        public int SerialNumber
        {
            get => _serialNumber;
            set
            {
                _serialNumber = value;
                OnPropertyChanged(nameof(SerialNumber));
            }
        }

        private string _name;

        /// <summary>
        /// 商品名称
        /// </summary>
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        /// <summary>
        /// GoodsId and SkuGuid are independent strings, and the class does not check them for
        /// duplicates.
        /// </summary>
        private string _goodsId;

        public string GoodsId
        {
            get => _goodsId;
            set
            {
                _goodsId = value;
                OnPropertyChanged(nameof(GoodsId));
            }
        }

        private string _skuGuid;

        public string SkuGuid
        {
            get => _skuGuid;
            set
            {
                _skuGuid = value;
                OnPropertyChanged(nameof(SkuGuid));
            }
        }

        /// <summary>
        /// Unit text, such as 千克, stored as given. StringUnitToEnglishWordConverter turns 千克 and 克
        /// into kg and g.
        /// </summary>
        private string _unit;

        /// <summary>
        /// 单位
        /// </summary>
        public string Unit
        {
            get => _unit;
            set
            {
                _unit = value;
                OnPropertyChanged(nameof(Unit));
            }
        }

        /// <summary>
        /// ValuationTypeToVisibilityConverter hides elements for the ByQuantity value of this type.
        /// </summary>
        private EValuationType _valuationType;

        /// <summary>
        /// 计价方式
        /// </summary>
        public EValuationType ValuationType
        {
            get => _valuationType;
            set
            {
                _valuationType = value;
                OnPropertyChanged(nameof(ValuationType));
            }
        }

        /// <summary>
        /// Kept as a string; the Source attached property of AsyncImageLoader is also a string.
        /// </summary>
        private string _goodsImage;

        /// <summary>
        /// 商品图片
        /// </summary>
        public string GoodsImage
        {
            get => _goodsImage;
            set
            {
                _goodsImage = value;
                OnPropertyChanged(nameof(GoodsImage));
            }
        }

        /// <summary>
        /// SingleShouldSaleAmount, SingleRealSaleAmount and MemberPrice are stored as given; no
        /// setter recalculates the totals from them.
        /// </summary>
        private decimal _singleShouldSaleAmount;

        /// <summary>
        /// 商品原价
        /// </summary>
        public decimal SingleShouldSaleAmount
        {
            get => _singleShouldSaleAmount;
            set
            {
                _singleShouldSaleAmount = value;
                OnPropertyChanged(nameof(SingleShouldSaleAmount));
            }
        }

        private decimal _singleRealSaleAmount;

        /// <summary>
        /// 商品实付的价格-现价
        /// </summary>
        public decimal SingleRealSaleAmount
        {
            get => _singleRealSaleAmount;
            set
            {
                _singleRealSaleAmount = value;
                OnPropertyChanged(nameof(SingleRealSaleAmount));
            }
        }

        /// <summary>
        /// IsMemberPrice is independent of MemberPrice; setting either one does not change the
        /// other.
        /// </summary>
        private bool _isMemberPrice;

        /// <summary>
        /// 是否是会员价
        /// </summary>
        public bool IsMemberPrice
        {
            get => _isMemberPrice;
            set
            {
                _isMemberPrice = value;
                OnPropertyChanged(nameof(IsMemberPrice));
            }
        }

        private decimal _memberPrice;

        /// <summary>
        /// 会员价
        /// </summary>
        public decimal MemberPrice
        {
            get => _memberPrice;
            set
            {
                _memberPrice = value;
                OnPropertyChanged(nameof(MemberPrice));
            }
        }

        /// <summary>
        /// A decimal, so fractional quantities such as 0.35 are kept exactly.
        /// </summary>
        private decimal _number;

        /// <summary>
        /// 商品数量
        /// </summary>
        public decimal Number
        {
            get => _number;
            set
            {
                _number = value;
                OnPropertyChanged(nameof(Number));
            }
        }

        private decimal _realTotalAmount;

        /// <summary>
        /// 交易金额
        /// </summary>
        public decimal RealTotalAmount
        {
            get => _realTotalAmount;
            set
            {
                _realTotalAmount = value;
                // ShowDiscountIcon compares both totals, so each total's setter announces it.
                OnPropertyChanged(nameof(RealTotalAmount), nameof(ShowDiscountIcon));
            }
        }

        private decimal _shouldTotalAmount;

        /// <summary>
        /// 应收金额
        /// </summary>
        public decimal ShouldTotalAmount
        {
            get => _shouldTotalAmount;
            set
            {
                _shouldTotalAmount = value;
                OnPropertyChanged(nameof(ShouldTotalAmount), nameof(ShowDiscountIcon));
            }
        }

        /// <summary>
        /// True whenever the two totals differ, in either direction: should 10 with real 8 gives
        /// true, and equal values give false.
        /// </summary>
        public bool ShowDiscountIcon => _shouldTotalAmount != _realTotalAmount;

        /// <summary>
        /// 标记是否重新排序
        /// </summary>
        public bool IsResort { get; set; }
    }

    /// <summary>
    /// 会员信息
    /// </summary>
    public class MemberInfo : BaseViewModel
    {
        /// <summary>
        /// Each setter in MemberInfo raises its own name, except MemberCardNo, which raises
        /// nothing.
        /// </summary>
        private string _name;

        /// <summary>
        /// 会员姓名
        /// </summary>
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                // Also raises a change under the literal name IsShowName, so bindings to that name
                // refresh when the name changes.
                OnPropertyChanged(nameof(Name), "IsShowName");
            }
        }

        private string _memberPhone;

        /// <summary>
        /// 会员手机号
        /// </summary>
        public string MemberPhone
        {
            get => _memberPhone;
            set
            {
                _memberPhone = value;
                OnPropertyChanged(nameof(MemberPhone));
            }
        }

        /// <summary>
        /// The balance is stored as given; no rounding is applied here.
        /// </summary>
        private decimal _memberBalance;

        /// <summary>
        /// 会员余额
        /// </summary>
        public decimal MemberBalance
        {
            get => _memberBalance;
            set
            {
                _memberBalance = value;
                OnPropertyChanged(nameof(MemberBalance));
            }
        }

        private string _memberCardNo;

        /// <summary>
        /// 会员卡号
        /// </summary>
        public string MemberCardNo
        {
            get => _memberCardNo;
            // Stores the value without raising a change, so a binding that already shows the card
            // number keeps the old value.
            set => _memberCardNo = value;
        }

        private int _memberPoint;

        /// <summary>
        /// 会员积分
        /// </summary>
        public int MemberPoint
        {
            get => _memberPoint;
            set
            {
                _memberPoint = value;
                OnPropertyChanged(nameof(MemberPoint));
            }
        }

        /// <summary>
        /// Stored as a plain int; this class does not interpret its codes.
        /// </summary>
        private int _memberStatus;

        public int MemberStatus
        {
            get => _memberStatus;
            set
            {
                _memberStatus = value;
                OnPropertyChanged(nameof(MemberStatus));
            }
        }
    }
}
