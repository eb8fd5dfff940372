/*
 * Gives Image and Border elements an attached Source string, hands each new value to
 * ImageLoaderBackgroundExecutor, and applies the bitmap when the executor reports the load is
 * done. OnSourceChanged queues the element with its new string. The static constructor subscribes
 * the completion handler once, so every finished load returns here. A result is applied only if
 * the element's Source still equals the loaded name, and the element then fades in.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Com.Garnolix.Pos.Logger;

namespace Com.Garnolix.Pos.Utils.ImageAsync
{
    public static class AsyncImageLoader
    {
        /// <summary>
        /// Passed as the first argument to AppLogger.OutputDebugString when a load is queued.
        /// </summary>
        public static object Logger = new object();

        /// <summary>
        /// Runs once before the class is first used, including the first read of SourceProperty, so
        /// the handler is attached before any load can be queued.
        /// </summary>
        static AsyncImageLoader()
        {
            // 监听后台执行完成事件
            ImageLoaderBackgroundExecutor.Instance.OnImgLoadCompleted += ImageQueueOnImgLoadCompleted;
        }

        public static readonly DependencyProperty SourceProperty = DependencyProperty.RegisterAttached("Source",
            typeof(string),
            typeof(AsyncImageLoader), new PropertyMetadata(OnSourceChanged));

        public static string GetSource(FrameworkElement image)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }

            return (string)image.GetValue(SourceProperty);
        }

        public static void SetSource(FrameworkElement image, string value)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }

            image.SetValue(SourceProperty, value);
        }

        /// <summary>
        /// If Source changed while the load was running, the result is dropped: a request for a.jpg
        /// that finishes after Source became b.jpg does not overwrite b.jpg.
        /// </summary>
        private static void ImageQueueOnImgLoadCompleted(FrameworkElement element, string sourceName,
            BitmapImage bitmapImage)
        {
            var dpSourceVal = GetSource(element);
            if (dpSourceVal != sourceName)
            {
                return;
            }

            switch (element)
            {
                case Image image:
                    image.Source = bitmapImage;
                    break;
                case Border border:
                    border.Background = new ImageBrush(bitmapImage);
                    break;
            }

            // Animates Opacity from 0.5 to 1.0 over 250 ms so the new image fades in.
            var storyboard = new Storyboard();
            var fadeIn = new DoubleAnimation(0.5, 1.0, new Duration(TimeSpan.FromMilliseconds(250)));
            Storyboard.SetTarget(fadeIn, element);
            Storyboard.SetTargetProperty(fadeIn, new PropertyPath("Opacity"));
            storyboard.Children.Add(fadeIn);
            storyboard.Begin();
        }

        private static void SetDefaultImage(FrameworkElement o)
        {
            var defaultImage = new BitmapImage();
            defaultImage.BeginInit();
            // OnLoad reads the whole image into memory at EndInit, so the bitmap does not depend
            // on its source afterwards.
            defaultImage.CacheOption = BitmapCacheOption.OnLoad;
            defaultImage.UriSource =
                AppConstants.GoodsImgNullUri;
            defaultImage.EndInit();

            switch (o)
            {
                case Image image:
                    image.Source = defaultImage;
                    break;
                case Border border:
                    border.Background = new ImageBrush(defaultImage);
                    break;
            }
        }

        private static void OnSourceChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            // Other element types are ignored, and a non-string new value is forwarded as null.
            if (o is Image || o is Border)
            {
                var newSource = e.NewValue as string;
                AppLogger.OutputDebugString(Logger, "AsyncLoad Image: " + newSource);
                ImageLoaderBackgroundExecutor.Instance.AsyncLoadImage(o as FrameworkElement, newSource);
            }
        }
    }
}
