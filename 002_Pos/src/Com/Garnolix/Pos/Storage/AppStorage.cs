/*
 * Holds the display's settings in one shared instance: the server type and service URLs read once
 * from IniConfiguration, store identifiers, image path settings and window bounds that callers
 * set. It also builds the on-disk cache folders and creates each directory on demand every time
 * its path is read.
 */
using System;
using System.IO;
using Com.Garnolix.Pos.Config;

namespace Com.Garnolix.Pos.Storage
{
    public class AppStorage
    {
        public static readonly AppStorage Instance = new AppStorage();

        private AppStorage()
        {
            // Each value comes from IniConfiguration with the default shown and is read once here,
            // so later configuration changes are not picked up.
            ServerType = IniConfiguration.GetSubApplicationConfig("ServerType", 2);
            ThriftSrvUrl = IniConfiguration.GetSubApplicationConfig("Srv.Thrift.Url", "tcp://127.0.0.1:7911");
            HttpWebSrvUrl = IniConfiguration.GetSubApplicationConfig("Srv.CpWeb.Url", "http://+:18080/");
        }

        /// <summary>
        /// 服务器类型
        /// 0--微信
        /// 1--官方服务器
        /// 2--自定义
        /// </summary>
        public int ServerType { get; private set; }

        public string GsUid { get; set; } = "DEFAULT_GS_UID";

        public string GsStoreId { get; set; } = "DEFAULT_STORE_ID";

        /// <summary>
        /// 当前图片路径存储目录
        /// </summary>
        public string ImagePath { get; set; } = @"Image\SubScreenImage";

        public string ImageSuffixName { get; } = @".jpg";

        public string HttpWebSrvUrl { get; }

        public string ThriftSrvUrl { get; }

        public int Left { get; set; }

        public int Top { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        /// <summary>
        /// 本地存储Url资源的目录
        /// </summary>
        public string CustomerScreenCacheDirectory => GetSubCacheRoot("imgCustomerScreen");

        public DateTime LastTickDateTime { get; set; } = DateTime.MinValue;

        private static string GetSubCacheRoot(string subPathName)
        {
            var directoryName = Path.Combine(CacheRoot, subPathName);
            if (!Directory.Exists(directoryName))
            {
                Directory.CreateDirectory(directoryName);
            }

            return directoryName;
        }

        private static string CacheRoot
        {
            get
            {
                // The root is the application base directory, then .hkdata, then GS followed by
                // GsStoreId, e.g. GSDEFAULT_STORE_ID until the id is set; changing GsStoreId moves
                // every later cache path, so files cached under the old id are no longer found.
                var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".hkdata", "GS" + Instance.GsStoreId);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                return path;
            }
        }
    }
}
