/*
 * Renders SensorBarEx as stacked, cached 32-bit premultiplied-alpha bitmaps. CreateImages builds
 * the static frame (titled bracket, type icon, unit label), CreateValueImage the current reading,
 * CreateInfoImage the ranking strip and description text, and CreateChartGrid and CreateChart the
 * history grid, y-axis labels and plotted line. Each builder releases or replaces its previous
 * bitmap. When the control is disabled, each builder except the grid swaps its result for the
 * Drawing.GetImageDisabled variant. The static helpers at the end supply the per-type scale range,
 * value clamping and value rectangle that both the drawing code and the data parsing in
 * SensorBarEx rely on.
 */
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using DrawingSettings = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    public partial class SensorBarEx
    {
        /// <summary>
        /// Rebuilds bmValue, the layer holding only the current reading (plus, at run time for
        /// Temperature, the thermometer). It is sized to the full 360×180 segment so OnPaint can
        /// draw it at the origin over the other layers. OnPaint calls it when bValueChanged is set
        /// or no bitmap exists yet.
        /// </summary>
        private void CreateValueImage()
        {
            // The previous bitmap is released before being replaced, because every value change
            // creates a new one.
            if (this.bmValue != null)
            {
                this.bmValue.Dispose();
            }

            this.bmValue = new Bitmap(SegmentWidth, SegmentHeight, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

            using (Graphics graphics = Graphics.FromImage(this.bmValue))
            {
                graphics.SmoothingMode = this.DrawingMode;
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                // Decimal places depend on the type: AirQuality, Brightness, Humidity and Pressure
                // show whole numbers, and DewPoint, Movement and Temperature show one decimal. A
                // type outside these cases draws no number. The rectangle comes from
                // GetActualValueRectangle, the same one WebRectangleActualValue reports.
                switch (mSensorType)
                {
                    case SensorBarTypes.AirQuality:
                    case SensorBarTypes.Brightness:
                    case SensorBarTypes.Humidity:
                    case SensorBarTypes.Pressure:

                        Drawing.DrawNumberWithSubscriptDecimalPlaces(graphics, fValue, 0, string.Empty, this.WebFontActualValue, this.ForeColor, this.ForeColorOutline, GetActualValueRectangle(this.mSensorType), this.ShowGlow);

                        break;

                    case SensorBarTypes.DewPoint:
                    case SensorBarTypes.Movement:
                    case SensorBarTypes.Temperature:

                        Drawing.DrawNumberWithSubscriptDecimalPlaces(graphics, fValue, 1, string.Empty, this.WebFontActualValue, this.ForeColor, this.ForeColorOutline, GetActualValueRectangle(this.mSensorType), this.ShowGlow);

                        break;
                }

                // At run time the thermometer fill follows fValue across the fixed 10–30
                // Temperature range from GetMinimum/GetMaximum. In design mode CreateImages draws
                // a sample thermometer into bmCache instead, so only one of the two layers ever
                // carries it.
                if (!this.DesignMode && (this.mSensorType == SensorBarTypes.Temperature))
                {
                    this.DrawThermometer(graphics, fValue, GetMinimum(this.mSensorType), GetMaximum(this.mSensorType), DrawingSettings.SensorBarEx.IconColorActive, DrawingSettings.SensorBarEx.IconColorInactive);
                }
            }

            // A disabled control gets the variant returned by Drawing.GetImageDisabled in place of
            // the finished bitmap. CreateImages, CreateInfoImage and CreateChart end the same way,
            // so these layers follow the same Enabled state.
            if (!this.Enabled)
            {
                this.bmValue = Drawing.GetImageDisabled(this.bmValue);
            }
        }

        /// <summary>
        /// Rebuilds two bitmaps for the history chart: bmScale with the y-axis labels, and bmChart
        /// with the line, optional filled area and optional markers. Both use the vertical range
        /// taken from autoScaleItem, so labels and plotted points share one scale. OnPaint calls it
        /// when bChartChanged is set or bmChart is null, and draws bmScale at (220,104) and bmChart
        /// at (14,108).
        /// </summary>
        private void CreateChart()
        {
            // The try/finally makes the disabled conversion run on every exit, including the early
            // returns when there is no history or only one point.
            try
            {
                if (this.bmChart != null)
                {
                    this.bmChart.Dispose();
                    this.bmChart = null;
                }

                // The height comes from RectChartElement (54 px) while the width is fixed at 217.
                // With the 3 px margins, this leaves a 211×48 plotting area.
                Rectangle rectChart = RectChartElement;
                Int32 chartHeight = rectChart.Height;
                Int32 chartWidth = 217;
                float marginLeft = 3f;
                float marginRight = 3f;
                float marginTop = 3f;
                float marginBottom = 3f;

                float minimum = GetMinimum(this.mSensorType);
                float maximum = GetMaximum(this.mSensorType);

                // autoScaleItem is built once and then reused. Only the SensorType setter clears
                // it, so a change of type recomputes the scale from the new GetMinimum/GetMaximum
                // range. DrawingRange is given the chart height in pixels.
                if (this.autoScaleItem == null)
                {
                    this.autoScaleItem = new AutoScaleItem();
                    this.autoScaleItem.Minimum = minimum;
                    this.autoScaleItem.Maximum = maximum;
                    this.autoScaleItem.DrawingRange = chartHeight;
                    this.autoScaleItem.DrawingIntervalMinimum = 10d;
                    this.autoScaleItem.DecimalPlaces = 1;
                    this.autoScaleItem.DoAutoScale();
                }

                // The plotted range is replaced by the first and last interval values of the
                // scale, so points are positioned against the labelled axis rather than against
                // the raw per-type range.
                minimum = (float)this.autoScaleItem.GetValueOfInterval(0);
                maximum = (float)this.autoScaleItem.GetValueOfInterval(this.autoScaleItem.Intervals);

                // scaling of y axis
                if (this.bmScale != null)
                {
                    this.bmScale.Dispose();
                }

                this.bmScale = new Bitmap(45, 100, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

                using (Graphics graphics = Graphics.FromImage(this.bmScale))
                {
                    graphics.SmoothingMode = this.DrawingMode;
                    graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                    graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                    Int32 top = 2;
                    // WebFontYAxisLabel returns a new 8-point clone on each read, so it is
                    // disposed here after use.
                    using (Font font = this.WebFontYAxisLabel)
                    {
                        // Labels run from the highest interval down, starting at y 2 and stepping
                        // 12 px, each right-aligned across the 45 px bitmap width. Labels placed
                        // below the bitmap's 100 px height fall outside it.
                        for (Int32 interval = this.autoScaleItem.Intervals; interval >= 0; interval--)
                        {
                            double value = this.autoScaleItem.GetValueOfInterval(interval);
                            // Labels are formatted with CurrentCulture, so the decimal separator
                            // follows the user's locale, unlike the invariant parsing of incoming
                            // data in SetEvent.
                            Drawing.DrawStringOutline(graphics, value.ToString(CultureInfo.CurrentCulture), font, this.ForeColor, this.ForeColorOutline, ContentAlignment.MiddleRight, new RectangleF(0f, top, this.bmScale.Width, font.SizeInPoints), false);
                            top += 12;
                        }
                    }
                }

                // history
                this.bmChart = new Bitmap(chartWidth, chartHeight, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

                // bmChart is created before this check, so an empty chart bitmap still exists when
                // there is no history. Because it is then non-null, OnPaint does not rebuild it
                // until bChartChanged is set again.
                if ((this.cHistories == null) || (this.cHistories.Length == 0))
                {
                    return;
                }

                using (Graphics graphics = Graphics.FromImage(this.bmChart))
                {
                    graphics.SmoothingMode = this.DrawingMode;

                    PointF[] points = new PointF[this.cHistories.Length];

                    // A single point cannot form a line and would make the step below divide by
                    // zero (Length − 1 = 0), so one-sample histories leave the chart empty.
                    if (points.Length <= 1)
                    {
                        return;
                    }

                    // Example: with 5 history values, drawWidth is 211 and step is 211 / 4 =
                    // 52.75, so x runs 3, 55.75, 108.5, 161.25 and 214.
                    float drawWidth = chartWidth - marginLeft - marginRight;
                    float drawHeight = chartHeight - marginTop - marginBottom;
                    float step = drawWidth / (this.cHistories.Length - 1);

                    Int32 index = 0;
                    foreach (float history in this.cHistories)
                    {
                        // Each sample is clamped by GetValueWithMinMax, then measured from the
                        // scale minimum and inverted because GDI+ y grows downward. Example: if
                        // the scale spans 10–30 and a sample is 20, value is 10 and y = 48 −
                        // 48/20·10 + 3 = 27, the middle of the plotting area.
                        float value = GetValueWithMinMax(history, this.mSensorType) - minimum;
                        points[index] = new PointF(marginLeft + index * step, drawHeight - drawHeight / (maximum - minimum) * value + marginBottom);
                        index++;
                    }

                    if (this.bShowArea)
                    {
                        using (GraphicsPath areaPath = new GraphicsPath())
                        {
                            // The area is filled on a separate bitmap as wide as the plotting area
                            // and as tall as the chart, then drawn offset by the margins. The
                            // gradient brush rectangle matches that bitmap.
                            using (Image areaImage = new Bitmap((int)drawWidth, chartHeight, System.Drawing.Imaging.PixelFormat.Format32bppPArgb))
                            {
                                // Two extra vertices close the polygon: the first and last lie 50
                                // px below the bitmap's bottom edge at its left and right sides,
                                // so the fill runs from the line down past the visible area.
                                // Sample points are shifted back by the margins into the bitmap's
                                // own coordinates.
                                PointF[] areaPoints = new PointF[points.Length + 2];
                                areaPoints[0] = new PointF(0f, areaImage.Height + 50);
                                areaPoints[areaPoints.Length - 1] = new PointF(areaImage.Width, areaImage.Height + 50);

                                index = 1;
                                foreach (PointF point in points)
                                {
                                    areaPoints[index].X = point.X - marginLeft;
                                    areaPoints[index].Y = point.Y - marginTop;
                                    index++;
                                }

                                areaPath.AddLines(areaPoints);
                                areaPath.CloseAllFigures();

                                using (Graphics areaGraphics = Graphics.FromImage(areaImage))
                                {
                                    // The 90° angle makes the gradient vertical, running from
                                    // WebColorChartArea1 at the top toward WebColorChartArea2 at
                                    // the bottom.
                                    using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(0, 0, areaImage.Width, areaImage.Height), this.WebColorChartArea1, this.WebColorChartArea2, 90f))
                                    {
                                        areaGraphics.FillPath(brush, areaPath);
                                    }
                                }

                                graphics.DrawImage(areaImage, marginLeft, marginTop, areaImage.Width, areaImage.Height);
                            }
                        }
                    }

                    // The line is drawn after the area so it sits on top of the fill, 2 px wide
                    // through all points in history order.
                    using (GraphicsPath linePath = new GraphicsPath())
                    {
                        using (Pen linePen = new Pen(this.WebColorChartLine, 2f))
                        {
                            linePath.AddLines(points);
                            graphics.DrawPath(linePen, linePath);
                        }
                    }

                    if (this.bShowMarker)
                    {
                        using (SolidBrush markerBrush = new SolidBrush(this.WebColorChartMarker))
                        {
                            using (Pen markerPen = new Pen(this.WebColorChartMarkerBorder, 1f))
                            {
                                foreach (PointF point in points)
                                {
                                    // A zero-span scale makes drawHeight / (maximum − minimum)
                                    // infinite. A sample equal to the minimum then yields infinity
                                    // × 0 = NaN, and such points are skipped rather than passed to
                                    // FillEllipse.
                                    if (double.IsNaN(point.X) || double.IsNaN(point.Y))
                                    {
                                        continue;
                                    }

                                    // Each marker is a MarkerSize (6 px) circle centred on its
                                    // point, filled first and then outlined.
                                    graphics.FillEllipse(markerBrush, point.X - MarkerSize / 2f, point.Y - MarkerSize / 2f, MarkerSize, MarkerSize);
                                    graphics.DrawEllipse(markerPen, point.X - MarkerSize / 2f, point.Y - MarkerSize / 2f, MarkerSize, MarkerSize);
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                if (!this.Enabled)
                {
                    this.bmScale = Drawing.GetImageDisabled(this.bmScale);
                    this.bmChart = Drawing.GetImageDisabled(this.bmChart);
                }
            }
        }

        /// <summary>
        /// Rebuilds the grid layer. The old bitmap is always released, and a new one is made only
        /// when ShowGrid is on, so the field stays null while the grid is hidden. The grid has 9
        /// horizontal and 24 vertical lines over RectChartElement, drawn on a full-segment bitmap.
        /// </summary>
        private void CreateChartGrid()
        {
            if (this.bmchart_grid != null)
            {
                this.bmchart_grid.Dispose();
                this.bmchart_grid = null;
            }

            if (this.bShowGrid)
            {
                this.bmchart_grid = CreateGridImage(SegmentWidth, SegmentHeight, this.cGridColor, RectChartElement, 9, 24);
            }
        }

        /// <summary>
        /// Draws evenly spaced grid lines inside rect on a new transparent bitmap of the given size
        /// and returns it; the caller owns and disposes the image. A non-positive size or an empty
        /// rect returns null. A rows or columns value of 1 or less draws no lines in that
        /// direction.
        /// </summary>
        internal static Image CreateGridImage(int width, int height, Color color, Rectangle rect, int rows, int columns)
        {
            if ((width <= 0) || (height <= 0) || rect.IsEmpty)
            {
                return null;
            }

            Image image = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

            using (Graphics graphics = Graphics.FromImage(image))
            {
                using (Pen pen = new Pen(color, 1f))
                {
                    float distance;

                    if (rows > 1)
                    {
                        // Example: a rect height of 54 with 9 rows gives (54 − 3) / 8 = 6.375 px
                        // spacing. Lines then run from y 110 to 161, so the last stops 3 px above
                        // the rect's bottom.
                        distance = (float)(rect.Height - 3) / (float)(rows - 1);

                        for (int row = 0; row < rows; row++)
                        {
                            graphics.DrawLine(pen, rect.Left, rect.Top + row * distance, rect.Left + rect.Width, rect.Top + row * distance);
                        }
                    }

                    if (columns > 1)
                    {
                        // Columns start 3 px in from rect.Left and are spread over the width minus
                        // 3. With 214 px and 24 columns the spacing is 211 / 23 ≈ 9.17 px, so the
                        // last line falls on the right edge at x 14 + 3 + 211 = 228.
                        distance = (float)(rect.Width - 3) / (float)(columns - 1);

                        for (int column = 0; column < columns; column++)
                        {
                            graphics.DrawLine(pen, rect.Left + 3 + column * distance, rect.Top, rect.Left + 3 + column * distance, rect.Top + rect.Height);
                        }
                    }
                }
            }

            return image;
        }

        /// <summary>
        /// Rebuilds bmCache, the frame for the current type: a titled bracket, the type's icon
        /// recoloured to the inactive icon color, and the unit label. Its content depends on type
        /// and appearance settings, not on incoming data. OnPaint rebuilds it only when bChanged is
        /// set or it is missing, and WebImage returns this same bitmap.
        /// </summary>
        private void CreateImages()
        {
            if (this.bmCache != null)
            {
                this.bmCache.Dispose();
            }

            this.bmCache = new Bitmap(SegmentWidth, SegmentHeight, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            using (Graphics graphics = Graphics.FromImage(this.bmCache))
            {
                graphics.SmoothingMode = this.DrawingMode;
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                // The icon position is one fixed point from DrawingSettings, shared by every type
                // that has an icon. Pressure draws no icon.
                Point locationImage = DrawingSettings.SensorBarEx.LocationImage;

                switch (mSensorType)
                {
                    case SensorBarTypes.AirQuality:

                        // Each case draws the bracket over the top 148 px with the type's title
                        // resource. If DrawingSettings supplies an icon, the case replaces the
                        // DrawingSettings.General.Replace color with the inactive icon color
                        // before drawing it. Both the icon and its recoloured copy are disposed
                        // after use.
                        Drawing.DrawBracket(graphics, NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.SensorBarExAirQuality, this.Font, this.ForeColor, this.ForeColorOutline, new Rectangle(0, 0, SegmentWidth, 148), cLineColor, 9, false);

                        using (Image bmbackground = DrawingSettings.GeneralImages.SensorAirQuality)
                        {
                            if (bmbackground != null)
                            {
                                using (Image bmbackgroundsubstituted = Drawing.GetColorSubstitution(bmbackground, DrawingSettings.General.Replace, DrawingSettings.SensorBarEx.IconColorInactive, false))
                                {
                                    if (bmbackgroundsubstituted != null)
                                    {
                                        graphics.DrawImage(bmbackgroundsubstituted, locationImage);
                                    }
                                }
                            }
                        }

                        break;
                    case SensorBarTypes.Brightness:

                        Drawing.DrawBracket(graphics, NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.SensorBarExBrightness, this.Font, this.ForeColor, this.ForeColorOutline, new Rectangle(0, 0, SegmentWidth, 148), cLineColor, 9, false);

                        using (Image bmbackground = DrawingSettings.GeneralImages.SensorBrightness)
                        {
                            if (bmbackground != null)
                            {
                                using (Image bmbackgroundsubstituted = Drawing.GetColorSubstitution(bmbackground, DrawingSettings.General.Replace, DrawingSettings.SensorBarEx.IconColorInactive, false))
                                {
                                    if (bmbackgroundsubstituted != null)
                                    {
                                        graphics.DrawImage(bmbackgroundsubstituted, locationImage);
                                    }
                                }
                            }
                        }
                        break;

                    case SensorBarTypes.DewPoint:

                        Drawing.DrawBracket(graphics, NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.SensorBarExDewPoint, this.Font, this.ForeColor, this.ForeColorOutline, new Rectangle(0, 0, SegmentWidth, 148), cLineColor, 9, false);

                        using (Image bmbackground = DrawingSettings.GeneralImages.SensorDewPoint)
                        {
                            if (bmbackground != null)
                            {
                                using (Image bmbackgroundsubstituted = Drawing.GetColorSubstitution(bmbackground, DrawingSettings.General.Replace, DrawingSettings.SensorBarEx.IconColorInactive, false))
                                {
                                    if (bmbackgroundsubstituted != null)
                                    {
                                        graphics.DrawImage(bmbackgroundsubstituted, locationImage);
                                    }
                                }
                            }
                        }
                        break;

                    case SensorBarTypes.Humidity:

                        Drawing.DrawBracket(graphics, NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.SensorBarExHumidity, this.Font, this.ForeColor, this.ForeColorOutline, new Rectangle(0, 0, SegmentWidth, 148), cLineColor, 9, false);

                        using (Image bmbackground = DrawingSettings.GeneralImages.SensorHumidity)
                        {
                            if (bmbackground != null)
                            {
                                using (Image bmbackgroundsubstituted = Drawing.GetColorSubstitution(bmbackground, DrawingSettings.General.Replace, DrawingSettings.SensorBarEx.IconColorInactive, false))
                                {
                                    if (bmbackgroundsubstituted != null)
                                    {
                                        graphics.DrawImage(bmbackgroundsubstituted, locationImage);
                                    }
                                }
                            }
                        }
                        break;

                    case SensorBarTypes.Movement:

                        Drawing.DrawBracket(graphics, NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.SensorBarExMovement, this.Font, this.ForeColor, this.ForeColorOutline, new Rectangle(0, 0, SegmentWidth, 148), cLineColor, 9, false);

                        using (Image bmbackground = DrawingSettings.GeneralImages.SensorMovement)
                        {
                            if (bmbackground != null)
                            {
                                using (Image bmbackgroundsubstituted = Drawing.GetColorSubstitution(bmbackground, DrawingSettings.General.Replace, DrawingSettings.SensorBarEx.IconColorInactive, false))
                                {
                                    if (bmbackgroundsubstituted != null)
                                    {
                                        graphics.DrawImage(bmbackgroundsubstituted, locationImage);
                                    }
                                }
                            }
                        }
                        break;

                    case SensorBarTypes.Pressure:

                        Drawing.DrawBracket(graphics, NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.SensorBarExPressure, this.Font, this.ForeColor, this.ForeColorOutline, new Rectangle(0, 0, SegmentWidth, 148), cLineColor, 9, false);

                        break;

                    case SensorBarTypes.Temperature:

                        Drawing.DrawBracket(graphics, NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.SensorBarExTemperature, this.Font, this.ForeColor, this.ForeColorOutline, new Rectangle(0, 0, SegmentWidth, 148), cLineColor, 9, false);

                        // In design mode a sample thermometer at 22 on a 0–50 scale is drawn into
                        // the frame, because CreateValueImage draws the live thermometer only
                        // outside design mode.
                        if (this.DesignMode)
                        {
                            this.DrawThermometer(graphics, 22.0, 0f, 50f, DrawingSettings.SensorBarEx.IconColorActive, DrawingSettings.SensorBarEx.IconColorInactive);
                        }

                        break;
                }

                // A 14-point clone of the DrawingSettings font is used for most unit labels and
                // disposed after use. DewPoint and Temperature use WebFontActualValue and
                // Drawing.NumberRectangle instead.
                using (Font font = Functions.Clone(DrawingSettings.SensorBarEx.Font, 14.0f))
                {
                    switch (mSensorType)
                    {
                        case SensorBarTypes.AirQuality:
                        case SensorBarTypes.Brightness:
                        case SensorBarTypes.Humidity:

                            // No reading is passed here (Double.NaN). The current number is drawn
                            // by CreateValueImage into bmValue, which OnPaint layers above this
                            // frame.
                            Drawing.DrawNumberWithSubscriptDecimalPlaces(graphics, Double.NaN, 1, "%", font, this.ForeColor, this.ForeColorOutline, new RectangleF(72f, 41f, 20f, 50f), false);

                            break;

                        case SensorBarTypes.DewPoint:
                        case SensorBarTypes.Temperature:

                            Drawing.DrawNumberWithSubscriptDecimalPlaces(graphics, Double.NaN, 1, "°C", this.WebFontActualValue, this.ForeColor, this.ForeColorOutline, Drawing.NumberRectangle, false);

                            break;

                        case SensorBarTypes.Movement:

                            // Movement's unit rectangle starts further right (x 95, width 23) than
                            // the AirQuality/Brightness/Humidity one (x 72, width 20). Pressure
                            // uses a 123 px wide rectangle for its longer unit text.
                            Drawing.DrawNumberWithSubscriptDecimalPlaces(graphics, Double.NaN, 1, "%", font, this.ForeColor, this.ForeColorOutline, new RectangleF(95f, 41f, 23f, 50f), false);

                            break;

                        case SensorBarTypes.Pressure:

                            Drawing.DrawNumberWithSubscriptDecimalPlaces(graphics, Double.NaN, 1, "hPa", font, this.ForeColor, this.ForeColorOutline, new RectangleF(38f, 41f, 123f, 50f), false);

                            break;
                    }
                }
            }

            // disabled

            if (!this.Enabled)
            {
                this.bmCache = Drawing.GetImageDisabled(this.bmCache);
            }
        }

        /// <summary>
        /// Passes the call to Drawing.DrawThermometer with the fixed thermometer location from
        /// DrawingSettings. A null Graphics returns without drawing.
        /// </summary>
        private void DrawThermometer(Graphics graphics, Double fVal, float fMin, float fMax, Color clColorActive, Color clColorInactive)
        {
            if (graphics == null)
            {
                return;
            }

            Drawing.DrawThermometer(graphics, fVal, fMin, fMax, clColorActive, clColorInactive, DrawingSettings.SensorBarEx.LocationThermometer);
        }

        /// <summary>
        /// Builds a strip of RankingElements (4) copies of the ranking icon, with the inactive
        /// color underneath and the active color covering the left intval percent of the strip's
        /// width. intval is first clamped to 0–100. The returned bitmap is new and owned by the
        /// caller.
        /// </summary>
        private Image CreateRankingImage(Int32 intval)
        {
            if (intval < 0)
            {
                intval = 0;
            }
            else if (intval > 100)
            {
                intval = 100;
            }

            using (Image bminactive = Drawing.GetColorSubstitution(DrawingSettings.GeneralImages.Ranking, DrawingSettings.General.Replace, DrawingSettings.SensorBarEx.RankingColorInactive, false))
            {
                using (Image bmactive = Drawing.GetColorSubstitution(DrawingSettings.GeneralImages.Ranking, DrawingSettings.General.Replace, DrawingSettings.SensorBarEx.RankingColorActive, false))
                {
                    Image bmRankingImage = new System.Drawing.Bitmap(bminactive.Width * RankingElements, bminactive.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

                    using (Graphics graph = Graphics.FromImage(bmRankingImage))
                    {
                        // Integer arithmetic multiplies before dividing, so little precision is
                        // lost. Example: with a 20 px icon and intval 75, the active width is 20 ×
                        // 4 × 75 / 100 = 60 px, which is three full elements.
                        int intNumber = bminactive.Width * RankingElements * intval / 100;

                        for (Int32 intIndex = 0; intIndex < RankingElements; intIndex++)
                        {
                            graph.DrawImage(bminactive, intIndex * bminactive.Width, 0, bminactive.Width, bminactive.Height);
                        }

                        if (intNumber > 0)
                        {
                            // All four active icons are drawn into a bitmap only intNumber pixels
                            // wide, so anything past that width is cut off; this produces the
                            // partial coverage. At 0 percent the step is skipped, because a
                            // zero-width Bitmap cannot be constructed.
                            using (Image image = new System.Drawing.Bitmap(intNumber, bmactive.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb))
                            {
                                using (Graphics imageGraphics = Graphics.FromImage(image))
                                {
                                    for (Int32 intIndex = 0; intIndex < RankingElements; intIndex++)
                                    {
                                        imageGraphics.DrawImage(bmactive, intIndex * bmactive.Width, 0, bmactive.Width, bmactive.Height);
                                    }
                                }

                                graph.DrawImage(image, 0, 0, image.Width, image.Height);
                            }
                        }
                    }

                    return bmRankingImage;
                }
            }
        }

        /// <summary>
        /// Rebuilds bmInfo: the ranking strip at WebRankingLocation sized from fRanking, plus the
        /// description text looked up in resources. OnPaint calls it when bRankingChanged is set.
        /// fRanking starts at −1, which CreateRankingImage clamps to 0, so an unranked control
        /// shows every element inactive.
        /// </summary>
        private void CreateInfoImage()
        {
            if (this.bmInfo != null)
            {
                this.bmInfo.Dispose();
            }

            this.bmInfo = new Bitmap(SegmentWidth, SegmentHeight, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

            using (Graphics graph = Graphics.FromImage(this.bmInfo))
            {
                graph.SmoothingMode = this.DrawingMode;
                graph.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                graph.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                Point rankingLocation = this.WebRankingLocation;

                // fRanking holds 25 per ranked element, set by SetEvent or to 75 in design mode by
                // OnLoad; the cast drops any fraction.
                using (Image rankingImage = this.CreateRankingImage((Int32)this.fRanking))
                {
                    if (rankingImage != null)
                    {
                        graph.DrawImage(rankingImage, rankingLocation.X, rankingLocation.Y, rankingImage.Width, rankingImage.Height);
                    }
                }

                // The resource key is built from the sensor type and strDescription. When no
                // string resource exists for it, no text is drawn.
                string strText = this.FindResource(strDescription);
                if (!string.IsNullOrEmpty(strText))
                {
                    using (Font fontRanking = WebFontRanking)
                    {
                        Drawing.DrawStringOutline(graph, strText, fontRanking, this.ForeColor, this.ForeColorOutline, ContentAlignment.TopLeft, RectRankingText, false);
                    }
                }
            }

            if (!this.Enabled)
            {
                this.bmInfo = Drawing.GetImageDisabled(this.bmInfo);
            }
        }

        /// <summary>
        /// Looks up a string resource named "SensorBarEx" + type name + resId. For example,
        /// Temperature with resId "3" gives "SensorBarExTemperature3". A missing resource or a
        /// non-string object yields null, and a null resId adds nothing to the key.
        /// </summary>
        private String FindResource(string resId)
        {
            return NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.ResourceManager.GetObject("SensorBarEx" + this.mSensorType.ToString() + resId) as String;
        }

        /// <summary>
        /// Gives the scale range per type, used by the chart scale, the run-time thermometer,
        /// test-mode scaling, fallback history values and WebScaleMinimum/WebScaleMaximum.
        /// AirQuality, Brightness and any unlisted type get the 0–100 default.
        /// </summary>
        private static float GetMinimum(SensorBarTypes sensorType)
        {
            switch (sensorType)
            {
                case SensorBarTypes.DewPoint:
                    return -10f;
                case SensorBarTypes.Humidity:
                    return 0f;
                case SensorBarTypes.Movement:
                    return 0f;
                case SensorBarTypes.Pressure:
                    return 900f;
                case SensorBarTypes.Temperature:
                    return 10f;
            }
            return 0f;
        }

        private static float GetMaximum(SensorBarTypes sensorType)
        {
            switch (sensorType)
            {
                case SensorBarTypes.DewPoint:
                    return 30f;
                case SensorBarTypes.Humidity:
                    return 100f;
                case SensorBarTypes.Movement:
                    return 100f;
                case SensorBarTypes.Pressure:
                    return 1100f;
                case SensorBarTypes.Temperature:
                    return 30f;
            }
            return 100f;
        }


        /// <summary>
        /// This Method restricts a value to the Min/Maxcharacteristics of the bar
        /// </summary>
        /// <param name="val">Value</param>
        /// <param name="sensorType">SensorBarType</param>
        /// <returns></returns>
        private static float GetValueWithMinMax(float val, SensorBarTypes sensorType)
        {
            // The clamp ranges are not the same as the scale ranges: DewPoint is held to −9.9…99.9
            // while its scale is −10…30, and AirQuality, Brightness and Humidity stop at 99.
            // Example: a Pressure reading of 1200 becomes 1100, and a Temperature of 5 becomes 10.
            // Unlisted types pass through unchanged.
            SensorBarTypes mType = sensorType;

            switch (mType)
            {
                case SensorBarTypes.DewPoint:
                    return Math.Min(99.9f, Math.Max(val, -9.9f));
                case SensorBarTypes.Movement:
                    return Math.Min(99.9f, Math.Max(val, 0));
                case SensorBarTypes.Pressure:
                    return Math.Min(1100, Math.Max(val, 900));
                case SensorBarTypes.Temperature:
                    return Math.Min(30, Math.Max(val, 10));
                case SensorBarTypes.AirQuality: 
                case SensorBarTypes.Brightness:
                case SensorBarTypes.Humidity:
                    return Math.Min(99, Math.Max(val, 0));
                default:
                    return val;
            }
        }
        
        /// <summary>
        /// this Method Returns the rectangle of the actual value for each type of bar.
        /// </summary>
        /// <param name="sensorType">SensorBarType</param>
        /// <returns></returns>
        private static Rectangle GetActualValueRectangle(SensorBarTypes sensorType)
        {
            // X and width vary by type, while top and height always come from
            // Drawing.NumberRectangle. Unlisted types fall to the default and share the
            // DewPoint/Movement/Temperature rectangle.
            SensorBarTypes mType = sensorType;

            switch (mType)
            {
                case SensorBarTypes.AirQuality:
                case SensorBarTypes.Brightness:
                case SensorBarTypes.Humidity: return new  Rectangle(4, Drawing.NumberRectangle.Top, 90, Drawing.NumberRectangle.Height);
                case SensorBarTypes.Pressure: return new  Rectangle(5, Drawing.NumberRectangle.Top, 144, Drawing.NumberRectangle.Height);
                case SensorBarTypes.DewPoint:
                case SensorBarTypes.Movement:
                case SensorBarTypes.Temperature:
                default: return new Rectangle(5, Drawing.NumberRectangle.Top, 98, Drawing.NumberRectangle.Height);
            }
        }
    }
}
