using System.Collections.Generic;

namespace Com.Garnolix.Pos.Entity
{
    /// <summary>
    /// 收银数据domain实体
    /// 原始对应字段 camelcase ：PosCashierReportEntity 
    /// </summary>
    public class PosCashierReportEntity:PosReportBaseEntity
    {
        /// <summary>
        /// 收银所选择的的商品
        /// </summary>
        /// <value>The goods.</value>
        public PosGoods Goods { get; set; }

        /// <summary>
        /// 收银所有选择的购买商品列表
        /// </summary>
        /// <value>The goods list.</value>
        public List<PosGoods> GoodsList { get; set; }

        /// <summary>
        /// 收银真实支付的总金额，会影响结算单价格显示
        /// </summary>
        /// <value>The real pay total amount.</value>
        public decimal? RealPayTotalAmount { get; set; }

        /// <summary>
        ///  收银类型
        /// </summary>
        /// <value>The type of the cashier report.</value>
        public PosCashierReportType CashierReportType { get; set; }

        /// <summary>
        /// 收银盘折扣 （50%写5）
        /// </summary>
        /// <value>The cashier page discount.</value>
        public decimal CashierPageDiscount { get; set; }

        /// <summary>
        /// 收银是否显示会员余额抵扣行  true显示  false不显示
        /// </summary>
        /// <value><c>true</c> if [cashier page show member balance discout]; otherwise, <c>false</c>.</value>
        public bool CashierPageShowMemberBalanceDiscout { get; set; }

        /// <summary>
        /// 假设的价格，订单位展示的总金额
        /// </summary>
        /// <value>The should pay total amount.</value>
        public decimal? ShouldPayTotalAmount { get; set; }
    }

    public class PosGoods
    {
        /// <summary>
        /// sku 商品的名字
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// 商品ID
        /// </summary>
        /// <value>The goods identifier.</value>
        public string GoodsId { get; set; }

        /// <summary>
        /// 用于传递选择时候的规格商品Sku
        /// </summary>
        /// <value>The sku unique identifier.</value>
        public string SkuGuid { get; set; }

        /// <summary>
        /// 单个商品真实价格
        /// </summary>
        /// <value>The single real sale amount.</value>
        public decimal? SingleRealSaleAmount { get; set; }

        /// <summary>
        /// 单个商品应该价格
        /// </summary>
        /// <value>The single should sale amount.</value>
        public decimal? SingleShouldSaleAmount { get; set; }

        /// <summary>
        /// 商品单位
        /// </summary>
        /// <value>The unit.</value>
        public string Unit { get; set; }

        /// <summary>
        /// 商品数量
        /// </summary>
        /// <value>The quantity.</value>
        public decimal? Quantity { get; set; }

        /// <summary>
        /// 总价
        /// </summary>
        /// <value>The total amount.</value>
        public decimal? TotalAmount { get; set; }

        /// <summary>
        /// 会员价格，为null则显示单个真实该价格
        /// </summary>
        /// <value>The member price.</value>
        public decimal? MemberPrice { get; set; }

        /// <summary>
        /// 是否显示会员单规格价格
        /// </summary>
        /// <value><c>true</c> if this instance is member price; otherwise, <c>false</c>.</value>
        public bool IsMemberPrice { get; set; }

        /// <summary>
        /// 商品计价类型，默认为枚举0
        /// </summary>
        /// <value>The type of the valuation.</value>
        public PosMerchandiseValuationType ValuationType { get; set; }

        /// <summary>
        /// 商品图片，商品在PC端没有配置图片，此属性可以为空
        /// </summary>
        /// <value>The goods image.</value>
        public string GoodsImage { get; set; }

        /// <summary>
        /// 是否为加工菜，true为加工菜，false不为加工菜，默认为false
        /// </summary>
        /// <value><c>true</c> if this instance is resort; otherwise, <c>false</c>.</value>
        public bool IsResort { get; set; }

        /// <summary>
        /// 假设的应该价格 string
        /// </summary>
        /// <value>The should sale amount.</value>
        public decimal? ShouldSaleAmount { get; set; }
    }
}
