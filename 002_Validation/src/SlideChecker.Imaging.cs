using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Validation
{
    internal partial class SlideChecker
    {
        /// <summary>The colour of pixel (x, y) of an image, read as 32-bit BGRA.</summary>
        public static Color GetPixel(BitmapSource bitmap, int x, int y)
        {
            BitmapSource source = bitmap.Format == PixelFormats.Bgra32 ? bitmap : new FormatConvertedBitmap(bitmap, PixelFormats.Bgra32, null, 0);
            byte[] pixel = new byte[4];
            source.CopyPixels(new System.Windows.Int32Rect(x, y, 1, 1), pixel, 4, 0);
            return Color.FromArgb(pixel[3], pixel[2], pixel[1], pixel[0]);
        }
    }
}
