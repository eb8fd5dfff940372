/*
 * Maps an image URL to a file in AppStorage's customer-screen cache directory, named by
 * HashingUtil.Md5 of the lower-cased host, path and query plus the URL's extension or .jpg; an
 * empty URL yields an empty string.
 */
using System;
using System.IO;
using Com.Obberex.Prometheus.Foundation.Utils;

namespace Com.Garnolix.Pos.Storage
{
    /// <summary>
    /// 本地缓存文件操作类
    /// </summary>
    public static class LocalCacheFileManager
    {
        public static string GetPicCacheFile(string url)
        {
            if (string.IsNullOrEmpty(url))
                return string.Empty;
            var uri = new Uri(url);

            //用url的Host和PathAndQuery的md5作为缓存文件名
            var strMd5String = (uri.Host + uri.PathAndQuery).ToLower();
            var strMd5 = HashingUtil.Md5(strMd5String, false);
            var extension = Path.GetExtension(uri.LocalPath);
            if (string.IsNullOrEmpty(extension)) extension = AppStorage.Instance.ImageSuffixName;
            return Path.Combine(AppStorage.Instance.CustomerScreenCacheDirectory, strMd5 + extension);
        }
    }
}
