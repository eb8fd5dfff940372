/*
 * Loads product images for WPF controls off the UI thread and hands them back on each control's
 * dispatcher. AsyncLoadImage queues LoadImageByScheme on the loader worker, and LoadImageByScheme
 * picks a loader by URI scheme. The web path looks in the in-memory cache, then in the disk cache
 * file, and only then downloads on the download worker, with disk writes queued on a third worker.
 * Memory and disk entries share one key, the path from LocalCacheFileManager.GetPicCacheFile, and
 * _fileOperationsSync orders the file reads and writes that take it. Each result is frozen, then
 * passed to the caller's callback and then to OnImgLoadCompleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Resources;
using System.Runtime.Caching;
using System.Windows;
using System.Windows.Media.Imaging;
using Com.Obberex.Prometheus.Foundation.Utils;
using Com.Obberex.Prometheus.Foundation.Utils.Web;
using Com.Garnolix.Pos.Concurrency;
using Com.Garnolix.Pos.Logger;
using Com.Garnolix.Pos.Storage;
using RSG;

namespace Com.Garnolix.Pos.Utils.ImageAsync
{
    /// <summary>
    /// 多线程异步加载图片后台执行器
    /// </summary>
    internal sealed class ImageLoaderBackgroundExecutor
    {
        /// <summary>
        /// The constructor is private, so instances come only through this property; InstanceHelper
        /// receives a factory that calls it.
        /// </summary>
        public static ImageLoaderBackgroundExecutor Instance =>
            InstanceHelper<ImageLoaderBackgroundExecutor>.GetInstance(() => new ImageLoaderBackgroundExecutor());

        /// <summary>
        /// Runs the LoadImageByScheme tasks queued by AsyncLoadImage; ClearPendingTasks empties
        /// only this worker's queue, so downloads and cache writes already queued still run.
        /// </summary>
        private readonly BackgroundConcurrencyWorker _imageLoaderWorker;
        /// <summary>
        /// Runs the tasks that start web downloads; each task only calls DownloadDataAsync and
        /// returns, so the download finishes later in the WebClient's completion handler.
        /// </summary>
        private readonly BackgroundConcurrencyWorker _imageDownloadWorker;
        /// <summary>
        /// Runs PersistentToDisk writes, so a download's promise resolves without waiting for the
        /// file to be written.
        /// </summary>
        private readonly BackgroundConcurrencyWorker _asyncWriteCacheWorker;
        /// <summary>
        /// Holds image bytes (byte arrays, not decoded bitmaps), keyed by the local cache file path
        /// from GetPicCacheFile, so a memory hit and a disk hit for one URL use the same key.
        /// </summary>
        private readonly MemoryCache _imgCache = new MemoryCache("HANS", null); //缓存加载好的图片 bitmapimage
        
        /// <summary>
        /// One policy is shared by every entry: an entry not read for 10 minutes is dropped, and
        /// each Get restarts that window.
        /// </summary>
        private readonly CacheItemPolicy _imageCachePolicy = new CacheItemPolicy
        {
            Priority = CacheItemPriority.Default,
            SlidingExpiration = TimeSpan.FromMinutes(10)
        };
        
        private const string ImageLoaderCacheName = "ImageLoaderCache";

        /// <summary>
        /// MemoryCache does not support regions and throws NotSupportedException for a non-null
        /// region name, so every Add and Get passes this null.
        /// </summary>
        private string CacheRegion => null;

        /// <summary>
        /// 下载任务中的Image
        /// </summary>
        private HashSet<string> _downloadTaskImages = new HashSet<string>();
        /// <summary>
        /// LoadImageFromFile's and LoadImageFromInternet's reads, CheckFileExisted, PersistentToDisk's
        /// write and LoadImage's reads and writes all take this lock, so such a read never overlaps
        /// a write that is truncating or filling the same file.
        /// </summary>
        private readonly object _fileOperationsSync = new object();

        private delegate void ImageDownloadCompleteDelegate(string imageUrl);

        /// <summary>
        /// Signature shared by the per-call callback and OnImgLoadCompleted; both receive the
        /// requesting control, the URL string as the caller passed it (not the rewritten pack URI)
        /// and a frozen bitmap, on the control's dispatcher.
        /// </summary>
        public delegate void ImageLoadCompleteDelegate(FrameworkElement image, string imageUrl,
            BitmapImage bitmapImage);

        /// <summary>
        /// 图像加载完毕事件
        /// </summary>
        public event ImageLoadCompleteDelegate OnImgLoadCompleted;

        /// <summary>
        /// Each stage gets its own worker, so a slow download or file write does not hold back
        /// queued loads of images that are already cached.
        /// </summary>
        private ImageLoaderBackgroundExecutor()
        {
            _imageLoaderWorker =
                new BackgroundConcurrencyWorker(1, true, "异步图像加载线程", true);
            _imageDownloadWorker =
                new BackgroundConcurrencyWorker(1, true, "图像下载线程", true);
            _asyncWriteCacheWorker =
                new BackgroundConcurrencyWorker(1, true, "异步图像缓存写入", true);
        }



        /// <summary>
        /// 异步加载图像
        /// </summary>
        /// <param name="image">请求加载图像的控件</param>
        /// <param name="imageUrl">图书URL</param>
        /// <param name="callback"></param>
        public void AsyncLoadImage(FrameworkElement image, string imageUrl, ImageLoadCompleteDelegate callback = null)
        {
            // A null or empty URL is dropped here, with no callback and no event.
            if (string.IsNullOrEmpty(imageUrl)) return;

            // Only queues the work; failures inside LoadImageByScheme are logged and never reach
            // the callback.
            _imageLoaderWorker.EnqueueTask(() => LoadImageByScheme(image, imageUrl, callback));
        }

        /// <summary>
        /// 异步下载图片
        /// </summary>
        /// <param name="imageUrl">图片URL</param>
        /// <param name="autoCache">是否自动加入到MemoryCache中</param>
        /// <param name="persistentToDisk">是否持久化到磁盘</param>
        /// <param name="filePath">图片当前已存储路径</param>
        /// <returns></returns>
        public Promise<byte[]> AsyncDownloadImage(string imageUrl,
            bool autoCache = false,
            bool persistentToDisk = false,
            string filePath = "")
        {
            // RSG runs this resolver at construction, so the task is queued as soon as the method
            // is called; the promise settles when the download completes, not when the queued task
            // ends.
            return new Promise<byte[]>((resolve, reject) =>
            {
                _imageDownloadWorker.EnqueueTask(() =>
                {
                    try
                    {
                        // An invalid or relative URL throws UriFormatException here, and the catch
                        // below turns it into a rejection.
                        var uri = new Uri(imageUrl);

                        var webClient = new ProWebClient((int) TimeSpan.FromSeconds(20).TotalMilliseconds);

                        // The handler is attached before DownloadDataAsync starts, so completion
                        // cannot be missed; any transport or HTTP error rejects, and otherwise the
                        // bytes are cached and resolved.
                        webClient.DownloadDataCompleted +=
                            (s, e) =>
                            {
                                webClient.Dispose();
                                if (e.Error != null)
                                {
                                    reject(e.Error);
                                }
                                else
                                {
                                    var localCache = LocalCacheFileManager.GetPicCacheFile(imageUrl);
                                    
                                    byte[] data = e.Result;
                                    if (autoCache)
                                    {
                                        // Uses the same key that LoadImageFromInternet reads;
                                        // MemoryCache.Add leaves an existing entry for that key in
                                        // place rather than replacing it.
                                        _imgCache.Add(localCache, data, _imageCachePolicy, CacheRegion);
                                    }

                                    if (persistentToDisk)
                                    {
                                        // The write is queued, not awaited, so resolve below runs
                                        // first and a caller can hold the data before the cache
                                        // file exists.
                                        _asyncWriteCacheWorker.EnqueueTask(() =>
                                        {
                                            PersistentToDisk(imageUrl, data, filePath);
                                        });
                                    }

                                    // Resolving here runs any already attached Then handlers on
                                    // the thread that raised DownloadDataCompleted.
                                    resolve(data);
                                }
                            };

                        webClient.DownloadDataAsync(uri);
                    }
                    catch (Exception ex)
                    {
                        reject(ex);
                    }
                });
            });
        }

        /// <summary>
        /// 异步下载图片
        /// </summary>
        /// <param name="imageUrl">图片URL</param>
        /// <param name="filePath">文件存储路径,用于重复检验Url指向的文件不变(一般按商品指定属性ImgUrlChanged)</param>
        /// <param name="carrier"></param>
        /// <returns></returns>
        public Promise<AsyncDownloadImageResult<T>> AsyncDownloadImage<T>(string imageUrl, string filePath = "",
            T carrier = default(T))
        {
            // This overload never rejects: success and failure both resolve with a result, and the
            // reject argument is ignored.
            return new Promise<AsyncDownloadImageResult<T>>((resolve, _) =>
            {
                // Skips the memory cache but persists to disk, passing filePath on so
                // PersistentToDisk can skip the write when that file already sits at the cache
                // path.
                AsyncDownloadImage(imageUrl, false, true, filePath)
                    .Then(p =>
                    {
                        // A zero-length body still resolves the inner promise, but it is reported
                        // with IsSuccess false and an empty ErrorMsg.
                        resolve(new AsyncDownloadImageResult<T>
                        {
                            Carrier = carrier,
                            ImageUrl = imageUrl,
                            IsSuccess = p != null && p.Length > 0,
                            ErrorMsg = ""
                        });
                    }).Catch(ex =>
                    {
                        // Any rejection, from a bad URL to an HTTP error, becomes IsSuccess false
                        // with the exception message; Carrier comes back unchanged so the caller
                        // can match the result to its item.
                        resolve(new AsyncDownloadImageResult<T>
                        {
                            Carrier = carrier,
                            ImageUrl = imageUrl,
                            IsSuccess = false,
                            ErrorMsg = ex.Message
                        });
                    });
            });
        }


        /// <summary>
        /// Carrier holds whatever object the caller passed to the generic AsyncDownloadImage and is
        /// returned as is.
        /// </summary>
        [Serializable]
        internal class AsyncDownloadImageResult<T>
        {
            public string ImageUrl { get; set; }
            public string ErrorMsg { get; set; }
            public bool IsSuccess { get; set; }
            public T Carrier { get; set; }
        }

        /// <summary>
        /// Writes downloaded bytes to the cache file derived from originUrl, replacing any existing
        /// file; errors are logged and swallowed, so after a failed write the next load finds no
        /// file and downloads again.
        /// </summary>
        private void PersistentToDisk(string originUrl, byte[] data, string currentFile)
        {
            try
            {
                var localCache = LocalCacheFileManager.GetPicCacheFile(originUrl);
                // Ordinal, case-sensitive match: when the caller's current file already is the
                // cache path, nothing is written. The empty default that LoadImageFromInternet
                // leaves in place never matches a non-empty cache path, so that path always
                // writes.
                if (String.CompareOrdinal(localCache, currentFile) == 0)
                { //当前文件与缓存文件一致，本地缓存不用处理
                    return;
                }

                var fileInfo = new FileInfo(localCache);
                // GetPicCacheFile already created the folder through AppStorage; this recreates it
                // if it was removed in between.
                if (!Directory.Exists(fileInfo.DirectoryName))
                {
                    Directory.CreateDirectory(fileInfo.DirectoryName);
                }

                // FileMode.Create truncates any existing file, so the whole write is held under
                // the lock that LoadImageFromFile takes before reading.
                lock (_fileOperationsSync)
                {
                    var fileStream = new FileStream(localCache, FileMode.Create, FileAccess.Write);
                    fileStream.Write(data, 0, data.Length);
                    fileStream.Close();
                }
            }
            catch (Exception ex)
            {
                AppLogger.OutputDebugString(ex.ToString());
            }
        }

        /// <summary>
        /// 清空所有等待执行的任务
        /// </summary>
        public void ClearPendingTasks()
        {
            // Drops only loads not yet started; a load already running, along with its download
            // and disk write, still completes and still invokes the callbacks.
            _imageLoaderWorker.ClearAllTasks();
        }

        /// <summary>
        /// Reads a file: URI into memory and decodes it; rejects for any other scheme or for a
        /// missing file.
        /// </summary>
        private Promise<BitmapImage> LoadImageFromFile(Uri uri)
        {
            return new Promise<BitmapImage>((resolve, reject) =>
            {
                try
                {
                    if (!"file".Equals(uri.Scheme, StringComparison.InvariantCultureIgnoreCase))
                    {
                        reject(new ArgumentException($"LoadImageFromResource.uri={uri.Scheme}参数类型错误，必须是file"));
                        return;
                    }

                    string filePath = uri.LocalPath;
                    if (CheckFileExisted(filePath))
                    {
                        // The file is copied into memory under the lock and decoded after the lock
                        // is released, so a slow decode does not block cache writes.
                        using (MemoryStream outStream = new MemoryStream())
                        {
                            lock (_fileOperationsSync)
                            {
                                using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                                {
                                    var fileData = new byte[fileStream.Length];
                                    fileStream.Read(fileData, 0, fileData.Length);
                                    outStream.Write(fileData, 0, fileData.Length);
                                }
                            }

                            // The copy leaves Position at the end, so without this rewind the
                            // decoder would read nothing.
                            outStream.Position = 0;
                            var bitmapImage = new BitmapImage();
                            bitmapImage.BeginInit();
                            // OnLoad decodes the whole image inside EndInit, so the bitmap no
                            // longer needs the stream once the using block disposes it.
                            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                            bitmapImage.StreamSource = outStream;
                            bitmapImage.EndInit();
                            resolve(bitmapImage);
                        }
                    }
                    else
                    {
                        reject(new FileNotFoundException($"文件未找到: {uri}"));
                    }
                }
                catch (Exception ex)
                {
                    reject(ex);
                }
            });
        }

        /// <summary>
        /// 检验文件是否存在
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <returns></returns>
        private bool CheckFileExisted(string path)
        {
            // Taking the shared lock makes this check wait for any write that holds it to finish.
            lock (_fileOperationsSync)
            {
                return File.Exists(path);
            }
        }

        /// <summary>
        /// Looks in memory, then on disk, then downloads; each tier fills the ones above it, since
        /// a disk hit is added to memory and a download goes both into memory and to the cache
        /// file.
        /// </summary>
        private Promise<BitmapImage> LoadImageFromInternet(Uri uri)
        {
            return new Promise<BitmapImage>((resolve, reject) =>
            {
                // A lower-cased prefix test, so both http and https pass and every other scheme
                // rejects.
                if (!uri.Scheme.ToLower().StartsWith("http"))
                {
                    reject(new ArgumentException($"LoadImageFromResource.uri={uri.Scheme}参数类型错误，必须是pack"));
                    return;
                }

                try
                {
                    // The cache file path doubles as the memory-cache key, so this one value
                    // serves both lookups.
                    string localCacheFile = LocalCacheFileManager.GetPicCacheFile(uri.ToString());
                
                    using (var dataAvailable = new MemoryStream())
                    {
                        //1.从内存Cache中尝试加载
                        var imageData = (byte[]) _imgCache.Get(localCacheFile, CacheRegion);
                        
                        //2.从磁盘Cache中尝试加载
                        if (imageData == null && File.Exists(localCacheFile))
                        {
                            try
                            {
                                // A disk hit is also put in memory, so later loads within the
                                // sliding window skip the file read; a read error is logged and
                                // the lookup falls through to the download. The read takes the
                                // file lock, so a file that the write worker is filling is never
                                // read half written.
                                lock (_fileOperationsSync)
                                {
                                    imageData = File.ReadAllBytes(localCacheFile);
                                }
                                _imgCache.Add(localCacheFile, imageData, _imageCachePolicy, CacheRegion);
                            }
                            catch (Exception e)
                            {
                                AppLogger.Error(this, $"本地图片缓存文件{localCacheFile}读取失败，{e.Message}");
                            }
                        }

                        if (imageData != null)
                        {
                            dataAvailable.Write(imageData, 0, imageData.Length);
                            dataAvailable.Position = 0;
                        }
                        
                        // Only a non-empty hit is decoded; an empty cached array leaves the stream
                        // empty and falls through to the download.
                        if (dataAvailable.Length > 0)
                        {
                            try
                            {
                                var bitmapImage = new BitmapImage();
                                bitmapImage.BeginInit();
                                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                                bitmapImage.StreamSource = dataAvailable;
                                bitmapImage.EndInit();
                                resolve(bitmapImage);
                                // Returning here means a cache hit never downloads; if decoding
                                // throws instead, the error is logged and control falls through to
                                // the download below.
                                return;
                            }
                            catch (Exception e)
                            {
                                AppLogger.Error(this, $"本地图片缓存错误，文件{localCacheFile}可能不是一个图片，{e.Message}");
                            }
                        }
                    }

                    
                    // Turns on both autoCache and persistence with no current file, so the bytes
                    // go into memory and are always written to the cache path.
                    AsyncDownloadImage(uri.ToString(), true, true)
                        .Then(p =>
                        {
                            // Disposing the stream after EndInit is allowed by OnLoad; an
                            // exception thrown in this handler rejects the promise returned by
                            // Then, so the chained Catch passes it to reject.
                            using (MemoryStream memoryStream = new MemoryStream(p))
                            {
                                var bitmapImage = new BitmapImage();
                                bitmapImage.BeginInit();
                                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                                bitmapImage.StreamSource = memoryStream;
                                bitmapImage.EndInit();
                                resolve(bitmapImage);
                            }
                        }).Catch(reject);
                }
                catch (Exception ex)
                {
                    reject(ex);
                }
            });
        }

        /// <summary>
        /// Decodes a pack: application resource straight from its URI; OnLoad makes EndInit read it
        /// fully, so a missing or bad resource rejects here rather than later.
        /// </summary>
        private Promise<BitmapImage> LoadImageFromResource(Uri uri)
        {
            return new Promise<BitmapImage>((resolve, reject) =>
            {
                try
                {
                    if (!"pack".Equals(uri.Scheme, StringComparison.InvariantCultureIgnoreCase))
                    {
                        reject(new ArgumentException($"LoadImageFromResource.uri={uri.Scheme}参数类型错误，必须是pack"));
                        return;
                    }

                    var bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();
                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapImage.UriSource = uri;
                    bitmapImage.EndInit();
                    resolve(bitmapImage);
                }
                catch (Exception ex)
                {
                    reject(ex);
                }
            });
        }

        /// <summary>
        /// Picks a loader from the URI scheme; on success it freezes the bitmap and invokes the
        /// callback and then OnImgLoadCompleted on the control's dispatcher, and on failure it only
        /// logs.
        /// </summary>
        private void LoadImageByScheme(FrameworkElement image, string imageUrl, ImageLoadCompleteDelegate callback)
        {
            var uri = GenericUtil.SafeSupply(this, () => imageUrl.StartsWith("/Resources/")
                ? new Uri($"pack://application:,,,{imageUrl}")
                : new Uri(imageUrl), AppConstants.GoodsImgNullUri);

            // The http and https branches run identical code.
            switch (uri.Scheme.ToLower())
            {
                case "http":
                    LoadImageFromInternet(uri)
                        .Then((p) =>
                        {
                            if (p == null) return;

                            // WPF throws when another thread touches an unfrozen Freezable, so
                            // freezing is what lets the UI thread use a bitmap created on a worker
                            // thread.
                            if (p.CanFreeze) p.Freeze();

                            // A null Dispatcher means nothing is invoked; the object array fills
                            // img, url and bmp in that order, and the per-call callback runs
                            // before the event.
                            image.Dispatcher?.BeginInvoke(new Action<FrameworkElement, string, BitmapImage>(
                                (img, url, bmp) =>
                                {
                                    callback?.Invoke(img, url, bmp);
                                    OnImgLoadCompleted?.Invoke(img, url, bmp);
                                }), new object[] {image, imageUrl, p});
                        })
                        .Catch((ex) => { AppLogger.Error(this, $@"Loading {imageUrl} failed, {ex}"); });
                    break;

                case "https":
                    LoadImageFromInternet(uri)
                        .Then((p) =>
                        {
                            if (p == null) return;

                            if (p.CanFreeze) p.Freeze();

                            image.Dispatcher?.BeginInvoke(new Action<FrameworkElement, string, BitmapImage>(
                                (img, url, bmp) =>
                                {
                                    callback?.Invoke(img, url, bmp);
                                    OnImgLoadCompleted?.Invoke(img, url, bmp);
                                }), new object[] {image, imageUrl, p});
                        })
                        .Catch((ex) => { AppLogger.Error(this, $@"Loading {imageUrl} failed, {ex}"); });
                    break;
                case "pack":
                    LoadImageFromResource(uri)
                        .Then((p) =>
                        {
                            if (p == null) return;

                            if (p.CanFreeze) p.Freeze();

                            image.Dispatcher?.BeginInvoke(new Action<FrameworkElement, string, BitmapImage>(
                                (img, url, bmp) =>
                                {
                                    callback?.Invoke(img, url, bmp);
                                    OnImgLoadCompleted?.Invoke(img, url, bmp);
                                }), new object[] {image, imageUrl, p});
                        }).Catch((ex) => { AppLogger.Error(this, $@"Loading {imageUrl} failed, {ex}"); });
                    break;
                case "file":
                    LoadImageFromFile(uri)
                        .Then((p) =>
                        {
                            if (p == null) return;

                            if (p.CanFreeze) p.Freeze();

                            image.Dispatcher?.BeginInvoke(new Action<FrameworkElement, string, BitmapImage>(
                                (img, url, bmp) =>
                                {
                                    callback?.Invoke(img, url, bmp);
                                    OnImgLoadCompleted?.Invoke(img, url, bmp);
                                }), new object[] {image, imageUrl, p});
                        }).Catch((ex) => { AppLogger.Error(this, $@"Loading {imageUrl} failed, {ex}"); });
                    break;
                default:
                    // Any other scheme loads AppConstants.GoodsImgNullUri through
                    // LoadImageFromFile, which rejects non-file URIs, so this branch yields an
                    // image only when that constant is a file: URI.
                    LoadImageFromFile(AppConstants.GoodsImgNullUri)
                        .Then((p) =>
                        {
                            if (p == null) return;

                            if (p.CanFreeze) p.Freeze();

                            image.Dispatcher?.BeginInvoke(new Action<FrameworkElement, string, BitmapImage>(
                                (img, url, bmp) =>
                                {
                                    callback?.Invoke(img, url, bmp);
                                    OnImgLoadCompleted?.Invoke(img, url, bmp);
                                }), new object[] {image, imageUrl, p});
                        }).Catch((ex) => { AppLogger.Error(this, $@"Loading {imageUrl} failed, {ex}"); });
                    break;
            }
        }

        /// <summary>
        /// Synchronous loader that does all its work on the calling thread: http and https read the
        /// disk cache file or block on DownloadData and write the file, file: URLs are read
        /// directly, and pack URIs decode from the resource.
        /// </summary>
        private void LoadImage(FrameworkElement image, string imageUrl, ImageLoadCompleteDelegate callback)
        {
            try
            {
                var uri = new Uri(imageUrl);
                BitmapImage localBitmapImage = null;
                switch (uri.Scheme.ToLower())
                {
                    case "http":
                    case "https":
                        var localCacheFile = LocalCacheFileManager.GetPicCacheFile(uri.ToString());
                        if (File.Exists(localCacheFile))
                        {
                            lock (_fileOperationsSync)
                            {
                                using (FileStream filestream = new FileStream(localCacheFile, FileMode.Open))
                                {
                                    localBitmapImage = new BitmapImage();
                                    localBitmapImage.BeginInit();
                                    localBitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                                    localBitmapImage.StreamSource = filestream;
                                    localBitmapImage.EndInit();
                                }
                            }
                        }
                        else
                        {
                            // Passes 30000 to ProWebClient and blocks until the whole body
                            // arrives; a failure throws to the outer catch, which logs it.
                            WebClient webClient = new ProWebClient(30000);
                            var data = webClient.DownloadData(uri);
                            // The cache write runs inside GenericUtil.SafeRun before decoding, so
                            // the bytes reach disk even if they turn out not to decode.
                            GenericUtil.SafeRun(this,
                                () =>
                                {
                                    lock (_fileOperationsSync)
                                    {
                                        using (var filestream = new FileStream(localCacheFile, FileMode.Create,
                                            FileAccess.Write))
                                        {
                                            filestream.Write(data, 0, data.Length);
                                        }
                                    }
                                });
                            using (var stream = new MemoryStream(data))
                            {
                                localBitmapImage = new BitmapImage();
                                localBitmapImage.BeginInit();
                                localBitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                                localBitmapImage.StreamSource = stream;
                                localBitmapImage.EndInit();
                            }
                        }

                        break;

                    case "file":
                        if (File.Exists(imageUrl))
                        {
                            lock (_fileOperationsSync)
                            {
                                using (FileStream filestream = new FileStream(imageUrl, FileMode.Open))
                                {
                                    localBitmapImage = new BitmapImage();
                                    localBitmapImage.BeginInit();
                                    localBitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                                    localBitmapImage.StreamSource = filestream;
                                    localBitmapImage.EndInit();
                                }
                            }
                        }

                        break;

                    case "pack":
                        localBitmapImage = new BitmapImage();
                        localBitmapImage.BeginInit();
                        localBitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                        localBitmapImage.UriSource = uri;
                        localBitmapImage.EndInit();
                        break;

                    default:
                        // An unknown scheme leaves the bitmap null, so the early return below
                        // skips both the callback and the event.
                        AppLogger.OutputDebugString(this, "Unknown Scheme: " + uri.Scheme);
                        break;
                }

                if (localBitmapImage == null)
                    return;

                if (localBitmapImage.CanFreeze) localBitmapImage.Freeze();

                image.Dispatcher?.BeginInvoke(new Action<FrameworkElement, string, BitmapImage>(
                    (img, url, bmp) =>
                    {
                        callback?.Invoke(img, url, bmp);
                        OnImgLoadCompleted?.Invoke(img, url, bmp);
                    }), new object[] {image, imageUrl, localBitmapImage});
            }
            catch (Exception ex)
            {
                AppLogger.Error(this, $@"Loading {imageUrl} failed, {ex}");
            }
        }
    }
}
