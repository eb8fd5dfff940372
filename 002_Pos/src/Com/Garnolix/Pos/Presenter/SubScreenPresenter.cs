/*
 * Drives the customer-facing second screen of the point of sale. On load it starts either a Thrift
 * or an HTTP server whose handler, built around this presenter, calls the public methods here to
 * push cart items, totals, posters, scale weight and QR codes. Those calls arrive on server
 * threads, so UI updates go through RunOnUiThread. A thread-pool poster timer keeps asking the POS
 * window for posters until DisplayImage delivers them, then rotates them, while a dispatcher timer
 * refreshes the clock on each minute boundary. Unloading stops both timers and the Thrift server,
 * then exits the process.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Threading;
using Com.Obberex.Prometheus.Foundation.Utils;
using Com.Garnolix.Pos.Config;
using Com.Garnolix.Pos.Enums;
using Com.Garnolix.Pos.Handler;
using Com.Garnolix.Pos.Logger;
using Com.Garnolix.Pos.Modules;
using Com.Garnolix.Pos.Modules.AppHttpServer;
using Com.Garnolix.Pos.Modules.Win;
using Com.Garnolix.Pos.Storage;
using Com.Garnolix.Pos.Utils;
using Com.Garnolix.Pos.ViewModel;
using Thrift.Server;
using Thrift.Transport;
using Timer = System.Timers.Timer;

namespace Com.Garnolix.Pos.Presenter
{
    public class SubScreenPresenter : BasePresenter<SubScreenViewModel>
    {
#region -- variables --

        /// <summary>
        /// Set by LoadingInit; holds the overlay whose text reads as a payment-in-progress notice,
        /// hidden at first.
        /// </summary>
        public LoadingControlPresenter LoadingPresenter;

        /// <summary>
        /// Built with this presenter, so every remote call served by the Thrift or HTTP server
        /// lands in the public methods of this class.
        /// </summary>
        private readonly FbPosReportService.Iface _posReportSvc;

        private volatile bool _isDone = true;

        private bool _isSwiper;

        [Obsolete]
        private bool _stopSwiper;

        [Obsolete]
        private int _swiperSpeed = 5;

        private const string DefaultImage = "/Resources/SubScreenAutoImage.jpg";

        private readonly string _imagePath =
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory ?? "", AppStorage.Instance.ImagePath);


        /// <summary>
        /// Chooses the fallback poster in GetDefaultPosterImageUrl; DisplayImage replaces it when a
        /// size is sent.
        /// </summary>
        private string _imageRatio = "16:9";

        private string _image = DefaultImage;

        private const int SleepSecond = 5;

        private readonly Dictionary<string, string> _imageDic = new Dictionary<string, string>();

        /// <summary>
        /// Besides the synchronized wrapper, callers lock this object so that the
        /// dequeue-and-requeue rotation and the clear-and-refill in DisplayImage never interleave.
        /// </summary>
        private readonly Queue _posterQueue = Queue.Synchronized(new Queue());

        private string _currentPosterUri;

        /// <summary>
        /// Written by the server thread in DisplayImage and read on the timer thread, hence
        /// volatile; while false, the timer requests posters instead of rotating them.
        /// </summary>
        private volatile bool _readyAck = false;

        /// <summary>
        /// A DispatcherTimer ticks on the dispatcher of the thread that created it, so the
        /// presenter must be built on the UI thread for ResetNextTime to set the view model from
        /// that thread.
        /// </summary>
        private readonly DispatcherTimer _clockTimer;

        private Thread _servThread;

        private TServer _server;

        private readonly Timer _posterTimer;

        #endregion

        public SubScreenPresenter(SubScreenViewModel viewModel) : base(viewModel)
        {
            _clockTimer = new DispatcherTimer(DispatcherPriority.Normal);
            _clockTimer.Tick += ClockTimerOnTick;

            _posReportSvc = new FbPosReportServiceImpl(this);

            // Starts at five seconds (5000 ms); AutoReset stays on, but the handler disables the
            // timer while it runs, so ticks never overlap.
            _posterTimer = new Timer
            {
                Interval = TimeSpan.FromSeconds(SleepSecond).TotalMilliseconds,
                AutoReset = true
            };
            _posterTimer.Elapsed += PosterTimerOnElapsed;
        }

        private void PosterTimerOnElapsed(object sender, ElapsedEventArgs e)
        {
            // Disabling first stops a new tick from starting while this one runs; the finally
            // re-enables it, including after the early returns.
            _posterTimer.Enabled = false;
            try
            {
                if (!_readyAck)
                {
                    // Until DisplayImage acknowledges, each tick sends another request to the POS
                    // window instead of rotating.
                    NotifyReadyToPos();
                    return;
                }

                lock (_posterQueue)
                {
                    // 获取海报并自动加入队尾
                    if (_posterQueue.Count == 0)
                    {
                        return;
                    }

                    try
                    {
                        // Rotation: the head is shown and put back at the tail, so [A, B, C] shows
                        // A and leaves [B, C, A]; a null or empty entry is requeued but not shown.
                        var obj = _posterQueue.Dequeue();
                        if (obj is string uri && !string.IsNullOrEmpty(uri))
                        {
                            // RunOnUiThread waits for the UI thread, so the queue lock stays held
                            // until the background is set.
                            RunOnUiThread(() => ViewModel.BackgroundImage = uri);
                        }

                        _posterQueue.Enqueue(obj);
                    }
                    catch (Exception exception)
                    {
                        this.Error("Loading poster pic error: ", exception);
                        // A failure during rotation falls back to the built-in poster for the
                        // current ratio.
                        RunOnUiThread(() => ViewModel.BackgroundImage = GetDefaultPosterImageUrl());
                    }
                }
            }
            catch (Exception exception)
            {
                this.Error("Poster timer occurs a runtime exception: ", exception);
            }
            finally
            {
                _posterTimer.Enabled = true;
            }
        }

        protected override void OnLoad()
        {
            base.OnLoad();

            // Order: enable the poster timer, start the server, then show the clock and arm the
            // minute timer.
            this.SafeRun(() =>
            {
                _isDone = false;
                _posterTimer.Enabled = true;

                StartService();
                ResetNextTime();
            }, ex => this.Error("SubScreenPresenter Load Error. ", ex));
        }

        private void NotifyReadyToPos()
        {
            // If no window with that caption exists, nothing is sent and the next tick tries
            // again; PostMessage queues the message without waiting for it to be handled.
            if (WindowsApi.FindWindowByCaption("HKPOS_CORE", out IntPtr posHWnd))
            {
                this.Info($"HkPos Window: 0x{posHWnd.ToInt32():X8} existed，request sending posters..");
                WindowsApi.PostMessage(new HandleRef(null, posHWnd), 0x524, IntPtr.Zero, IntPtr.Zero);
            }
        }

        protected override void OnUnload()
        {
            base.OnUnload();

            _isDone = true;
            _clockTimer.IsEnabled = false;
            _posterTimer.Enabled = false;

            // _server exists only in Thrift mode; the exit that follows ends the whole process
            // with code 1, whichever service is running.
            this.SafeRun(() => { _server?.Stop(); });

            Environment.Exit(1);
        }

        private void StartService()
        {
            // ServerType 1 selects Thrift and 2 selects HTTP; any other value starts no server, so
            // no data reaches the screen.
            switch (AppStorage.Instance.ServerType)
            {
                case 1:
                    StartThriftService();
                    break;
                case 2:
                    StartHttpWebService();
                    break;
            }
        }

        private void StartThriftService()
        {
            this.SafeRun(() =>
            {
                var uri = new Uri(AppStorage.Instance.ThriftSrvUrl);
                this.Info($"Start Thrift Service. endpoint={uri.Host}:{uri.Port}");

                // A literal IP is used as is; a host name is resolved and its first IPv4 address
                // is bound, and First throws when it has none.
                if (!IPAddress.TryParse(uri.Host, out var ipAddress))
                {
                    // a host name binds the IPv4 address it resolves to
                    ipAddress = Dns.GetHostAddresses(uri.Host)
                        .First(a => a.AddressFamily == AddressFamily.InterNetwork);
                }
                CreateThriftService(ipAddress, uri.Port);
            }, ex => { this.Error("Start Thrift Service failed. ", ex); });
        }

        private void CreateThriftService(IPAddress ipAddress, int port)
        {
            this.SafeRun(() =>
            {
                var serverTransport = new TServerSocket(ipAddress, port, 6000);

                var processor = new FbPosReportService.Processor(_posReportSvc);
                var protFactory = new Thrift.Protocol.TBinaryProtocol.Factory();
                // TSimpleServer serves one client connection at a time using the binary protocol;
                // the transport factory argument is null.
                _server = new TSimpleServer(processor, serverTransport, null, protFactory);
                // Serve blocks until the server stops, so it runs on its own background thread,
                // which does not keep the process alive.
                _servThread = new Thread(() =>
                    this.SafeRun(() =>
                    {
                        this.Info($"Start Thrift Serve: {ipAddress}:{port}");
                        _server?.Serve();
                    }, ex => this.Error("Thrift Server serve failed", ex)));
                _servThread.IsBackground = true;
                _servThread.Start();
            }, ex => this.Error("Create Thrift Service failed. ", ex));
        }

        private void StartHttpWebService()
        {
            this.SafeRun(() =>
            {
                // The HTTP service gets the same handler as Thrift, so both modes reach the same
                // methods.
                HttpSvrService.Instance.SetProcessor(_posReportSvc);
                HttpSvrService.Instance.Start();
            }, ex => this.Error("Create Http Web Service failed. ", ex));
        }

        /// <summary>
        /// The argument is ignored; the time shown is the local clock, with the weekday name in
        /// Chinese.
        /// </summary>
        public void GetCurrentTime(long longTime)
        {
            RunOnUiThread(() =>
            {
                ViewModel.DtTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                ViewModel.Day = DateTime.Now.ToString("dddd", new CultureInfo("zh-cn"));
            });
        }

        public void LoadingInit(LoadingControlPresenter presenter)
        {
            LoadingPresenter = presenter;
            LoadingPresenter.Content = "支付中，请稍候";
            LoadingPresenter.IsVisible = false;
        }

        /// <summary>
        /// Appends the item and makes it the highlighted one through ShowData; the totals are
        /// treated as a non-member charge.
        /// </summary>
        public void AddGoods(Goods goods, decimal realPayTotalAmount, decimal shouldPayTotalAmount,
            decimal discountTotalAmount)
        {
            ViewModel.GoodsList.Add(goods);
            ShowData(realPayTotalAmount, shouldPayTotalAmount, discountTotalAmount, false, goods);
        }

        public void ModifyGoods(Goods goods, decimal realPayTotalAmount, decimal shouldPayTotalAmount,
            decimal discountTotalAmount, bool isMemberCharge = false)
        {
            // 查找到该商品
            Goods g = ViewModel.GoodsList.FirstOrDefault(s => s.SkuGuid.Equals(goods.SkuGuid));
            // A resort removes the existing entry with this SKU (Remove ignores a null match) and
            // appends the new one, moving it to the end of the list.
            if (goods.IsResort)
            {
                ViewModel.GoodsList.Remove(g);
                ViewModel.GoodsList.Add(goods);
                ShowData(realPayTotalAmount, shouldPayTotalAmount, discountTotalAmount, isMemberCharge, goods);
            }
            else if (g != null)
            {
                // Otherwise the found instance is updated in place so its list position stays; an
                // unknown SKU without resort changes nothing, and the totals are not refreshed
                // either.
                g.Name = goods.Name;
                g.GoodsId = goods.GoodsId;
                g.Unit = goods.Unit;
                g.SingleRealSaleAmount = goods.SingleRealSaleAmount;
                g.SingleShouldSaleAmount = goods.SingleShouldSaleAmount;
                g.Number = goods.Number;
                g.RealTotalAmount = goods.RealTotalAmount;
                g.ShouldTotalAmount = goods.ShouldTotalAmount;
                g.MemberPrice = goods.MemberPrice;
                g.IsMemberPrice = goods.IsMemberPrice;
                g.ValuationType = goods.ValuationType;
                g.GoodsImage = goods.GoodsImage;
                ShowData(realPayTotalAmount, shouldPayTotalAmount, discountTotalAmount, isMemberCharge, goods);
            }
        }

        public void ClearGoodsList()
        {
            RunOnUiThread(() =>
            {
                ViewModel.GoodsList.Clear();
                ViewModel.FirstGoodsList.Clear();
                ViewModel.SecondGoodsList.Clear();
                // Only the lists are emptied; the totals and the highlighted item keep their
                // values, and the goods panel is hidden because the count is now zero.
                ViewModel.IsShowGoodsInfo = ViewModel.GoodsList.Count > 0;
            });
        }

        public void RemoveGoods(string skuGuid, decimal realPayTotalAmount, decimal shouldPayTotalAmount,
            decimal discountTotalAmount)
        {
            Goods g = ViewModel.GoodsList.FirstOrDefault(s => s.SkuGuid.Equals(skuGuid));
            // An unknown SKU makes this a no-op removal, yet the totals are still refreshed; with
            // no item passed, ShowData highlights the last one.
            ViewModel.GoodsList.Remove(g);
            ShowData(realPayTotalAmount, shouldPayTotalAmount, discountTotalAmount);
        }

        public void AddGoodsList(List<Goods> goodsList, decimal realPayTotalAmount, decimal shouldPayTotalAmount,
            decimal discountTotalAmount)
        {
            // Replaces the whole cart with the given list, in its order.
            ViewModel.GoodsList.Clear();
            goodsList.ForEach(s => ViewModel.GoodsList.Add(s));
            ShowData(realPayTotalAmount, shouldPayTotalAmount, discountTotalAmount);
        }

        public void DisplayImage(FbPosDisplayImageReportDTO displayImageReport)
        {
            // Set before anything else, so the timer stops requesting posters even if the rest
            // fails.
            _readyAck = true;

            lock (_posterQueue)
            {
                _posterQueue.Clear();
                foreach (string s in displayImageReport.ImgList)
                {
                    _posterQueue.Enqueue(s);
                }
            }

            // SwiperSpeed is in seconds, so 8 gives an 8000 ms interval; zero or less keeps the
            // current interval.
            if (displayImageReport.SwiperSpeed > 0)
            {
                _posterTimer.Enabled = false;
                _posterTimer.Interval = TimeSpan.FromSeconds(displayImageReport.SwiperSpeed).TotalMilliseconds;
                _posterTimer.Enabled = true;
            }

            if (!string.IsNullOrEmpty(displayImageReport.Size))
            {
                _imageRatio = displayImageReport.Size;
            }

            // Shows the first poster at once instead of waiting for the next tick; this call also
            // turns the timer off and back on.
            PosterTimerOnElapsed(_posterTimer, null);
        }

        private string GetDefaultPosterImageUrl()
        {
            string image;
            switch (_imageRatio)
            {
                case "16:9":
                    image = "SubScreen169.jpg";
                    break;
                case "4:3":
                    image = "SubScreen43.jpg";
                    break;
                case "1:1":
                    image = "SubScreen11.jpg";
                    break;
                default:
                    image = "SubScreenAutoImage.jpg";
                    break;
            }

            // Pack URI into the application's embedded Resources; an unrecognized ratio uses the
            // auto image.
            return $"pack://application:,,,/Resources/{image}";
        }

        public void IsOffLineMode(bool isOffLine)
        {
            if (isOffLine)
            {
            }
            else
            {
            }
        }

        private void ClearImage()
        {
            if (!Directory.Exists(_imagePath))
            {
                return;
            }

            var folder = new DirectoryInfo(_imagePath);
            // Delete(true) removes the folder and everything in it; a missing folder returns
            // quietly above.
            folder.Delete(true);
        }

        private void ShowData(decimal realPayTotalAmount, decimal shouldPayTotalAmount, decimal discountTotalAmount,
            bool isMemberCharge = false, Goods goods = null)
        {
            RunOnUiThread(() =>
            {
                // Totals change only for non-member charges while the payment result is still
                // undetermined, so a settled or member payment keeps its amounts on screen.
                if (!isMemberCharge && ViewModel.CurrentPayState == EPayResultType.Undetermined)
                {
                    ViewModel.RealPayTotalAmount = realPayTotalAmount;
                    ViewModel.ShouldPayTotalAmount = shouldPayTotalAmount;
                    ViewModel.DiscountTotalAmount = discountTotalAmount;
                }

                var count = ViewModel.GoodsList.Count;
                ViewModel.IsShowGoodsInfo = count > 0;
                if (count == 0)
                {
                    ViewModel.ShowGoods = null;
                    ViewModel.FirstGoodsList.Clear();
                    ViewModel.SecondGoodsList.Clear();
                    ViewModel.SecondGoodsListVisibility = false;
                    ViewModel.FirstGoodsListColumnSpan = 2;
                }
                else
                {
                    // More than nine items split the display into two one-column lists; nine or
                    // fewer use a single list spanning both columns.
                    if (count > 9)
                    {
                        if (!ViewModel.SecondGoodsListVisibility)
                        {
                            ViewModel.SecondGoodsListVisibility = true;
                        }

                        if (ViewModel.FirstGoodsListColumnSpan == 2)
                        {
                            ViewModel.FirstGoodsListColumnSpan = 1;
                        }
                    }
                    else
                    {
                        if (ViewModel.SecondGoodsListVisibility)
                        {
                            ViewModel.SecondGoodsListVisibility = false;
                        }

                        if (ViewModel.FirstGoodsListColumnSpan == 1)
                        {
                            ViewModel.FirstGoodsListColumnSpan = 2;
                        }
                    }

                    // The passed item is highlighted only when one is already highlighted; in
                    // every other case the last item of the cart is.
                    if (ViewModel.ShowGoods != null && goods != null)
                    {
                        ViewModel.ShowGoods = goods;
                    }
                    else
                    {
                        if (ViewModel.ShowGoods == null || goods == null)
                        {
                            ViewModel.ShowGoods = ViewModel.GoodsList[count - 1];
                        }
                    }

                    ViewModel.FirstGoodsList.Clear();
                    ViewModel.SecondGoodsList.Clear();
                    // Lists are rebuilt newest first with 1-based serial numbers: the newest nine
                    // go to the first list, the next nine to the second, and older items are not
                    // listed. With 20 items the first list shows 20 to 12, the second 11 to 3, and
                    // items 1 and 2 are left out.
                    for (int i = count; i > 0; i--)
                    {
                        Goods good = ViewModel.GoodsList[i - 1];
                        good.SerialNumber = i;
                        if (i > (count - 9))
                        {
                            ViewModel.FirstGoodsList.Add(good);
                        }
                        else if (i > (count - 18))
                        {
                            ViewModel.SecondGoodsList.Add(good);
                        }
                    }
                }
            });
        }

        private void ClockTimerOnTick(object sender, EventArgs e)
        {
            ResetNextTime();
        }

        private void ResetNextTime()
        {
            // The timer is stopped because its interval is recomputed on every run.
            _clockTimer.Stop();
            var cur = DateTime.Now;

            // 记录时间
            AppStorage.Instance.LastTickDateTime = cur;
            ViewModel.DtTime = cur.ToString("yyyy-MM-dd HH:mm");
            ViewModel.Day = cur.ToString("dddd", new CultureInfo("zh-cn"));
            // Truncates to the current minute and adds one, so the tick lands on the next minute
            // boundary: at 10:15:42.3 the next tick comes after 17.7 seconds.
            var dateTime = new DateTime(cur.Year, cur.Month, cur.Day, cur.Hour, cur.Minute, 0).AddMinutes(1);

            var timeSpan = dateTime - cur;
            var interval = timeSpan.TotalMilliseconds;
            _clockTimer.Interval = TimeSpan.FromMilliseconds(interval);
            _clockTimer.Start();
        }

        public void SetScaleWeight(int weight, int stableState)
        {
            RunOnUiThread(() =>
            {
                ViewModel.ScaleWeightNumber = weight.ToString();
                // Only a state of 1 counts as stable; any other value clears it.
                ViewModel.StableState = stableState == 1;
            });
        }

        public void ShowBindMemberQrCode(string url)
        {
            RunOnUiThread(() =>
            {
                // The QR image is built from the URL on the UI thread.
                ViewModel.StrBindMemberQrCodeString = QrCodeUtil.CreateQrCode(url);
            });
        }
    }
}
