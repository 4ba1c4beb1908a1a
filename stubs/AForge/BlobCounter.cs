// Stand-in for AForge.Imaging.BlobCounter (not served by any registry): labels the connected
// non-black areas of an 8-bit image (8-connectivity) and gives their bounding rectangles.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

namespace AForge.Imaging
{
    public class BlobCounter
    {
        private Rectangle[] rectangles = new Rectangle[0];

        public void ProcessImage(BitmapData imageData)
        {
            byte[] pixels = GrayImage.Read(imageData);
            int width = imageData.Width, height = imageData.Height;
            var visited = new bool[pixels.Length];
            var result = new List<Rectangle>();
            var stack = new Stack<int>();

            for (int start = 0; start < pixels.Length; start++)
            {
                if (pixels[start] == 0 || visited[start])
                    continue;

                int minX = width, minY = height, maxX = -1, maxY = -1;
                visited[start] = true;
                stack.Push(start);
                while (stack.Count > 0)
                {
                    int p = stack.Pop();
                    int x = p % width, y = p / width;
                    if (x < minX) minX = x;
                    if (x > maxX) maxX = x;
                    if (y < minY) minY = y;
                    if (y > maxY) maxY = y;
                    for (int dy = -1; dy <= 1; dy++)
                    {
                        int ny = y + dy;
                        if (ny < 0 || ny >= height)
                            continue;
                        for (int dx = -1; dx <= 1; dx++)
                        {
                            int nx = x + dx;
                            if (nx < 0 || nx >= width)
                                continue;
                            int n = ny * width + nx;
                            if (pixels[n] != 0 && !visited[n])
                            {
                                visited[n] = true;
                                stack.Push(n);
                            }
                        }
                    }
                }
                result.Add(new Rectangle(minX, minY, maxX - minX + 1, maxY - minY + 1));
            }

            rectangles = result.ToArray();
        }

        /// <summary>
        /// Before any ProcessImage call this stub returns an empty array, unlike AForge, which
        /// throws an ApplicationException when no image has been processed.
        /// </summary>
        public Rectangle[] GetObjectRectangles()
        {
            return rectangles;
        }
    }
}
