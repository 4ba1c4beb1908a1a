using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
   public static partial class Drawing
   {
      public const int StringOffsetLeft = 16;

      public static readonly Point StringOffset = new Point(Drawing.StringOffsetLeft, 4);

      public static readonly Rectangle NumberRectangle = new Rectangle(-10, 31, 130, 55);

      public static readonly Size ThermometerSize = Properties.Resources.ThermometerFrame.Size;

      public static readonly Rectangle ThermometerBar = new Rectangle(11, 7, 3, 38);

      public static readonly Rectangle ThermometerBarFixed = new Rectangle(8, 44, 9, 9);

      private static readonly System.Drawing.Imaging.ColorMatrix matrixRemoveBlue = new System.Drawing.Imaging.ColorMatrix(new float[][]
      {
         new float[] { 1,0,0,0,0},
         new float[] { 0,1,0,0,0},
         new float[] { 0,0,0,0,0},
         new float[] { 0,0,0,1,0},
         new float[] { 0,0,0,0,0},
         new float[] { 0,0,0,0,0}
      });

      private static readonly System.Drawing.Imaging.ColorMatrix matrixRemoveGreen = new System.Drawing.Imaging.ColorMatrix(new float[][]
      {
         new float[] { 1,0,0,0,0},
         new float[] { 0,0,0,0,0},
         new float[] { 0,0,1,0,0},
         new float[] { 0,0,0,1,0},
         new float[] { 0,0,0,0,1}
      });

      private static readonly System.Drawing.Imaging.ColorMatrix matrixRemoveRed = new System.Drawing.Imaging.ColorMatrix(new float[][]
      {
         new float[] { 0,0,0,0,0},
         new float[] { 0,1,0,0,0},
         new float[] { 0,0,1,0,0},
         new float[] { 0,0,0,1,0},
         new float[] { 0,0,0,0,1}
      });

      private static readonly System.Drawing.Imaging.ColorMatrix matrixNegative = new System.Drawing.Imaging.ColorMatrix(new float[][]
      {
         new float[] { -1,0,0,0,0},
         new float[] { 0,-1,0,0,0},
         new float[] { 0,0,-1,0,0},
         new float[] { 0,0,0,1,0},
         new float[] {0.0f,0.0f,0.0f,0.0f,0.0f}
      });

      /// <summary>
      ///     Get the region of an image whose pixels differ from a specific color.
      /// </summary>
      /// <param name="original">The image.</param>
      /// <param name="matchColor">The color to leave out.</param>
      /// <returns>The desired region.</returns>
      public static Region GetRegion(this Image original, Color matchColor)
      {
         if (original == null) throw new System.ArgumentException(nameof(original));

         Bitmap image = original as Bitmap;
         Rectangle rectangle = Rectangle.Empty;
         bool found = false;
         Region finalRegion;

         Color pixelColor;
         int y = 0, x;

         bool test = false;

         matchColor = Color.FromArgb(matchColor.R, matchColor.G, matchColor.B);
         finalRegion = new System.Drawing.Region();
         finalRegion.MakeEmpty();

         while (y < image.Height)
         {
            x = 0;
            while (x < image.Width)
            {
               pixelColor = image.GetPixel(x, y);
               pixelColor = Color.FromArgb(pixelColor.R, pixelColor.G, pixelColor.B);

               if (!found)
               {
                  // Find the first pixel that differs from the color to leave out.
                  if (!pixelColor.Equals(matchColor))
                  {
                     rectangle.X = x;
                     rectangle.Y = y;
                     rectangle.Height = 1;
                     found = true;
                  }
               }
               else if (pixelColor.Equals(matchColor))
               {
                  // The pixel has the color to leave out, so the run ends here.
                  found = false;
                  rectangle.Width = x - rectangle.X;
                                  
                  finalRegion.Union(rectangle);
               }

               x++;
            }

            test = found;
            // A run still open at the end of the row ends at the row's edge.

            if (test)
            {
               found = false;
               rectangle.Width = image.Width - rectangle.X;

               finalRegion.Union(rectangle);
            }

            y++;
         }

         return finalRegion;
      }

      /// <summary>
      ///     Get the inverse of a region within its bounding rectangle.
      /// </summary>
      /// <param name="region">The region.</param>
      /// <returns>The inverted region, or null if the region is null or empty.</returns>
      public static Region GetRegionInverted(this Region region)
      {
         if (region == null) return null;

         Rectangle windowRectangle = Rectangle.Empty;
         using (Bitmap b = new Bitmap(1, 1, System.Drawing.Imaging.PixelFormat.Format32bppPArgb))
         using (Graphics g = Graphics.FromImage(b))
         {
            while (true)
            {
               if (region.IsEmpty(g))
               {
                  return null;
               }

               windowRectangle = Rectangle.Round(region.GetBounds(g));
               break;
            }
         }

         Region finalRegion = new Region();
         finalRegion.MakeEmpty();

         using (Bitmap image = new Bitmap(windowRectangle.Width, windowRectangle.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb))
         {
            using (Graphics g = Graphics.FromImage(image))
            {
               g.TranslateTransform(-windowRectangle.X, -windowRectangle.Y);
               g.FillRegion(Brushes.Black, region);
            }

            Rectangle rectangle = Rectangle.Empty;
            bool found = false;

            int y = 0, x;

            Color color = Color.Black;
            int colorARGB = color.ToArgb();
            bool test;

            while (y < image.Height)
            {
               x = 0;
               while (x < image.Width)
               {
                  color = image.GetPixel(x, y);

                  test = color.ToArgb() == colorARGB;

                  if (!found)
                  {
                     if (!test)
                     {
                        rectangle.X = x;
                        rectangle.Y = y;
                        rectangle.Height = 1;
                        found = true;
                     }
                  }
                  else if (test)
                  {
                     found = false;
                     rectangle.Width = x - rectangle.X;
                     finalRegion.Union(rectangle);
                  }

                  x++;
               }

               if (found)
               {
                  found = false;
                  rectangle.Width = image.Width - rectangle.X;
                  finalRegion.Union(rectangle);
               }

               y++;
            }
         }

         finalRegion.Translate(windowRectangle.X, windowRectangle.Y);
         return finalRegion;
      }
   }
   ///<summary>General helper functions</summary>
   public static class Functions
   {
      public static bool TimeBetween(DateTime now, TimeSpan start, TimeSpan end)
      {
         // convert datetime to a TimeSpan
         var nowTime = now.TimeOfDay;
         // see if start comes before end
         if (start <= end)
            return nowTime >= start && nowTime <= end;
         // start is after end, so do the inverse comparison
         return nowTime >= start || nowTime <= end;
      }

      /// <summary>
      ///     Determines the number of decimal places of a double
      ///     Used to create a number with no decimals from single/double
      /// </summary>
      /// <param name="self">The double.</param>
      /// <returns>Actual number of decimals</returns>
      public static int GetDecimalPlaces(this double self)
      {
         if (double.IsNaN(self)) return 0;
         if (double.IsInfinity(self)) return 0;
         string s = self.ToString("R", CultureInfo.InvariantCulture);
         int expPos = s.IndexOf('E');
         int exponent = expPos < 0 ? 0 : int.Parse(s.Substring(expPos + 1), CultureInfo.InvariantCulture);
         if (expPos >= 0) s = s.Substring(0, expPos);
         int decPos = s.IndexOf(CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator, StringComparison.Ordinal);
         if (decPos < 0) decPos = s.Length - 1;
         int decCount = s.Length - decPos - 1;
         return Math.Max(0, decCount - exponent);
      }

      public static Point GetMousePosition(Control control, Message mouseMessage)
      {
         if (control == null) throw new ArgumentException(nameof(control));

         IntPtr mouseLParam = mouseMessage.LParam;
         int mouseValue = mouseLParam.ToInt32();
         int left = (short)(mouseValue & 0xffff);
         int top = (short)((mouseValue >> 16) & 0xffff);
         return control.PointToClient(new Point(left, top));
      }

      /// <summary>
      ///     Retrieve a property of a given object
      /// </summary>
      /// <param name="obj">The object</param>
      /// <param name="propertyName">The name of the property.</param>
      public static object GetProperty(object obj, string propertyName)
      {
         PropertyDescriptor property = TypeDescriptor.GetProperties(obj)[propertyName];
         if (property == null)
         {
            MessageBox.Show("Can't find " + propertyName + " property!");
            return null;
         }
         return property.GetValue(obj);
      }

      /// <summary>
      ///     Set the value of a property of a given object
      /// </summary>
      /// <param name="obj">The object</param>
      /// <param name="propertyName">The name of the property.</param>
      /// <param name="value">The value for the property.</param>
      public static void SetProperty(object obj, string propertyName, object value)
      {
         PropertyDescriptor property = TypeDescriptor.GetProperties(obj)[propertyName];
         if (property != null) property.SetValue(obj, value);
      }
     
      /// <summary>
      /// Get the name of a day of the week, localized per the current culture
      /// </summary>
      /// <param name="weekday">The day of the week.</param>
      /// <returns>The localized name of the day.</returns>
      public static string GetLocalizedWeekdayName(DayOfWeek weekday)
      {
         return CultureInfo.CurrentCulture.DateTimeFormat.DayNames[(int)weekday];
      }

      /// <summary>
      /// Get the abbreviated name of a day of the week, localized per the current culture
      /// </summary>
      /// <param name="weekday">The day of the week.</param>
      /// <returns>The localized abbreviated name of the day.</returns>
      public static string GetLocalizedWeekdayShortName(DayOfWeek weekday)
      {
         return CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames[(int)weekday];
      }

      public static Font Clone(Font font, float emSize) => new Font(font.FontFamily, emSize, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
   }
   /// <summary>
   ///    Helper class for Binary deserialization
   /// </summary>
   public class ElementSerialzationBinder : System.Runtime.Serialization.SerializationBinder
   {
      /// <summary>
      ///    Deserialize a specific type.
      /// </summary>
      /// <param name="assemblyName">The assembly the requested type is in.</param>
      /// <param name="typeName">The type name.</param>
      /// <returns>The requested object type</returns>
      public override Type BindToType(string assemblyName, string typeName)
      {
         if (string.IsNullOrWhiteSpace(assemblyName)) throw new ArgumentException("Assembly name cannot be null or empty");
         if (string.IsNullOrWhiteSpace(typeName)) throw new ArgumentException("Type name cannot be null or empty");

         bool soApproach = typeName.Contains("ApproachSalesAppControl");
         if (soApproach)
         {
            typeName = typeName.Replace("ApproachSalesAppControl", "BeatBox");
            assemblyName = System.Reflection.Assembly.GetExecutingAssembly().ToString();
         }
         else if (typeName.Contains("ApproachDispControl"))
         {
            typeName = typeName.Replace("ApproachDispControl", "PhoneBox");
            assemblyName = System.Reflection.Assembly.GetExecutingAssembly().ToString();
         }
         return Type.GetType(String.Format(CultureInfo.InvariantCulture, "{0}, {1}", typeName, assemblyName));
      }
   }
}
