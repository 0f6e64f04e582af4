// Stands in for Data.Wrapper.Teams.Common.ImageHelper: image files, sizes and thumbnails, on SkiaSharp instead of System.Drawing (Windows only).
using System;
using System.Collections.Generic;
using System.IO;
using RalmeNo.GCommon.Utility;
using SkiaSharp;

namespace Data.Wrapper.Teams.Common
{
    public static class ImageHelper
    {
        private const int MaxThumbnailSide = 400;

        private static readonly HashSet<string> imageExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { ".png", ".jpg", ".jpeg", ".gif", ".bmp", ".tif", ".tiff", ".webp", ".heic", ".ico" };

        public static bool IsImageFile(string fileName)
        {
            return !string.IsNullOrEmpty(fileName) && imageExtensions.Contains(Path.GetExtension(fileName));
        }

        public static Image Base64StringToImage(string base64)
        {
            SKBitmap bitmap = SKBitmap.Decode(Convert.FromBase64String(base64));
            if (bitmap == null)
            {
                throw new ArgumentException("The content is not an image that can be decoded.");
            }
            return new Image(bitmap);
        }

        public static (double, double) GetSuitableSize(int width, int height)
        {
            if (width <= 0 || height <= 0)
            {
                return (MaxThumbnailSide, MaxThumbnailSide);
            }
            double scale = Math.Min(1.0, (double)MaxThumbnailSide / Math.Max(width, height));
            return (Math.Round(width * scale), Math.Round(height * scale));
        }

        public static string GetThumbnailBase64String(Image image, string format)
        {
            (double width, double height) = GetSuitableSize(image.Width, image.Height);
            SKEncodedImageFormat encoding = string.Equals(format, "jpeg", StringComparison.OrdinalIgnoreCase) || string.Equals(format, "jpg", StringComparison.OrdinalIgnoreCase) ? SKEncodedImageFormat.Jpeg : SKEncodedImageFormat.Png;
            using (SKBitmap resized = image.Bitmap.Resize(new SKImageInfo((int)width, (int)height), new SKSamplingOptions(SKFilterMode.Linear, SKMipmapMode.None)))
            using (SKData data = resized.Encode(encoding, 80))
            {
                return Convert.ToBase64String(data.ToArray());
            }
        }
    }
}
