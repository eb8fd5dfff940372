/*
 * Builds the absolute URI of the placeholder image for goods without a picture,
 * Resources/GoodsImgNull.png under the program's base directory, once when the type loads.
 */
using System;
using System.IO;

namespace Com.Garnolix.Pos
{
    public static class AppConstants
    {
        /// <summary>
        /// 商品无图时的占位图片，随程序放在Resources目录下
        /// </summary>
        public static readonly Uri GoodsImgNullUri =
            new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "GoodsImgNull.png"));
    }
}
