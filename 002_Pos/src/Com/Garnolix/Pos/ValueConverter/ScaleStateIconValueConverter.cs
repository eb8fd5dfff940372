/*
 * Maps a scale's stable flag to one of two drawing icons taken from the application resources.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace Com.Garnolix.Pos.ValueConverter
{
    public class ScaleStateIconValueConverter : BaseValueConverter
    {
        private static readonly DrawingImage DrawingImageStabilization;
        private static readonly DrawingImage DrawingImageInstability;

        /// <summary>
        /// Runs once on first use, so Application.Current and its resources must already exist. A
        /// missing entry, or one that is not a DrawingImage, leaves the field null.
        /// </summary>
        static ScaleStateIconValueConverter()
        {
            DrawingImageStabilization =
                Application.Current.Resources["ImgIconScaleStateStabilization"] as DrawingImage;
            DrawingImageInstability =
                Application.Current.Resources["ImgIconScaleStateInstability"] as DrawingImage;
        }

        public override object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            // Anything other than a bool returns UnsetValue, so the binding uses its fallback.
            if (value == null || !(value is bool)) return DependencyProperty.UnsetValue;

            var isStable = (bool)value;
            return isStable ? DrawingImageStabilization : DrawingImageInstability;
        }
    }
}
