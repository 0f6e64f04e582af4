// Stands in for RalmeNo.GCommon.Utility's Image and ImageHelper: the image type, and the helper and the string extension IsImageFile under the name the callers importing RalmeNo.GCommon.Utility use (both forward to Data.Wrapper.Teams.Common.ImageHelper).
using SkiaSharp;

namespace RalmeNo.GCommon.Utility
{
    public class Image
    {
        public Image(SKBitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public SKBitmap Bitmap { get; }

        public int Width
        {
            get
            {
                return Bitmap.Width;
            }
        }

        public int Height
        {
            get
            {
                return Bitmap.Height;
            }
        }
    }

    public static class ImageHelper
    {
        public static bool IsImageFile(this string fileName)
        {
            return Data.Wrapper.Teams.Common.ImageHelper.IsImageFile(fileName);
        }

        public static Image Base64StringToImage(string base64)
        {
            return Data.Wrapper.Teams.Common.ImageHelper.Base64StringToImage(base64);
        }

        public static (double, double) GetSuitableSize(int width, int height)
        {
            return Data.Wrapper.Teams.Common.ImageHelper.GetSuitableSize(width, height);
        }

        public static string GetThumbnailBase64String(Image image, string format)
        {
            return Data.Wrapper.Teams.Common.ImageHelper.GetThumbnailBase64String(image, format);
        }
    }
}
