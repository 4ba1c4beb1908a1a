// Stand-in for the AForge.Imaging.Filters that 012's MotionDetector calls (not served by any
// registry): grayscale conversion, pixellation, difference, threshold, move-towards and a filter
// sequence, working on 8-bit grayscale pixels.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

namespace AForge.Imaging.Filters
{
    /// <summary>A filter that gives a new image.</summary>
    public interface IFilter
    {
        Bitmap Apply(Bitmap image);
    }

    /// <summary>Grayscale with the BT.709 weights 0.2125 R + 0.7154 G + 0.0721 B.</summary>
    public class GrayscaleBT709 : IFilter
    {
        public Bitmap Apply(Bitmap image)
        {
            int width = image.Width, height = image.Height;
            var gray = new byte[width * height];
            using (var argb = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            {
                using (Graphics g = Graphics.FromImage(argb))
                    g.DrawImage(image, new Rectangle(0, 0, width, height));
                BitmapData data = argb.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                try
                {
                    var row = new byte[width * 4];
                    for (int y = 0; y < height; y++)
                    {
                        System.Runtime.InteropServices.Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, row.Length);
                        for (int x = 0; x < width; x++)
                        {
                            byte b = row[x * 4], gr = row[x * 4 + 1], r = row[x * 4 + 2];
                            gray[y * width + x] = (byte)Math.Min(255, Math.Round(0.2125 * r + 0.7154 * gr + 0.0721 * b));
                        }
                    }
                }
                finally
                {
                    argb.UnlockBits(data);
                }
            }
            return GrayImage.FromPixels(width, height, gray);
        }
    }

    /// <summary>Replaces each PixelSize x PixelSize cell with the mean of its pixels.</summary>
    public class Pixellate : IFilter
    {
        public int PixelSize { get; set; } = 8;

        public Bitmap Apply(Bitmap image)
        {
            int width = image.Width, height = image.Height;
            byte[] pixels = GrayImage.Read(image);
            int size = Math.Max(1, PixelSize);
            for (int cy = 0; cy < height; cy += size)
            {
                for (int cx = 0; cx < width; cx += size)
                {
                    int ex = Math.Min(width, cx + size), ey = Math.Min(height, cy + size);
                    int sum = 0, count = 0;
                    for (int y = cy; y < ey; y++)
                        for (int x = cx; x < ex; x++) { sum += pixels[y * width + x]; count++; }
                    byte mean = (byte)(sum / count);
                    for (int y = cy; y < ey; y++)
                        for (int x = cx; x < ex; x++) pixels[y * width + x] = mean;
                }
            }
            return GrayImage.FromPixels(width, height, pixels);
        }
    }

    /// <summary>Applies the filters one after another.</summary>
    public class FiltersSequence : List<IFilter>, IFilter
    {
        public Bitmap Apply(Bitmap image)
        {
            Bitmap current = image;
            foreach (IFilter filter in this)
            {
                Bitmap next = filter.Apply(current);
                if (!ReferenceEquals(current, image))
                    current.Dispose();
                current = next;
            }
            return ReferenceEquals(current, image) ? new Bitmap(image) : current;
        }
    }

    /// <summary>Absolute difference between the image and OverlayImage, pixel by pixel.</summary>
    public class Difference
    {
        public Bitmap OverlayImage { get; set; }

        public void ApplyInPlace(BitmapData imageData)
        {
            byte[] pixels = GrayImage.Read(imageData);
            byte[] overlay = GrayImage.Read(OverlayImage);
            if (overlay.Length != pixels.Length)
                throw new ArgumentException("Overlay image size must be equal to source image size.");
            for (int i = 0; i < pixels.Length; i++)
                pixels[i] = (byte)Math.Abs(pixels[i] - overlay[i]);
            GrayImage.Write(imageData, pixels);
        }
    }

    /// <summary>Pixels at or above ThresholdValue become white, the others black.</summary>
    public class Threshold
    {
        public int ThresholdValue { get; set; }

        public Threshold(int threshold)
        {
            ThresholdValue = threshold;
        }

        public void ApplyInPlace(BitmapData imageData)
        {
            byte[] pixels = GrayImage.Read(imageData);
            for (int i = 0; i < pixels.Length; i++)
                pixels[i] = pixels[i] >= ThresholdValue ? (byte)255 : (byte)0;
            GrayImage.Write(imageData, pixels);
        }
    }

    /// <summary>Moves every pixel of the image toward OverlayImage by at most StepSize levels.</summary>
    public class MoveTowards
    {
        public Bitmap OverlayImage { get; set; }

        public int StepSize { get; set; } = 1;

        public void ApplyInPlace(Bitmap image)
        {
            byte[] pixels = GrayImage.Read(image);
            byte[] overlay = GrayImage.Read(OverlayImage);
            if (overlay.Length != pixels.Length)
                throw new ArgumentException("Overlay image size must be equal to source image size.");
            for (int i = 0; i < pixels.Length; i++)
            {
                int diff = overlay[i] - pixels[i];
                if (diff > 0)
                    pixels[i] = (byte)(pixels[i] + Math.Min(diff, StepSize));
                else if (diff < 0)
                    pixels[i] = (byte)(pixels[i] - Math.Min(-diff, StepSize));
            }
            GrayImage.Write(image, pixels);
        }
    }
}
