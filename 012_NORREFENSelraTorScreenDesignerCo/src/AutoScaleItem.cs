/*
 * Maps a numeric value range onto a drawing length and splits it into evenly spaced ticks for an
 * axis. Setting DrawingRange, Minimum, Maximum or Interval recomputes the tick count and the
 * drawing step through CalculateAxis. DoAutoScale first normalizes the range, then picks a rounded
 * interval, snaps the bounds to it and sets Interval. GetValueOfInterval and GetDrawingInterval
 * read that shared state to give each tick's label and position. The constructors only fill
 * fields, so interval stays zero until a setter or DoAutoScale runs.
 */
using System;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    public class AutoScaleItem
    {
        /// <summary>
        /// Upper bound on the tick count; CalculateAxis widens the interval rather than exceed it.
        /// </summary>
        private const int MinimumIntervals = 1000;

        private double drawingRange;
        private double drawingInterval;

        private double minimum;
        private double maximum;
        private double interval;
        private int intervals;

        public double DrawingRange
        {
            get
            {
                return drawingRange;
            }
            set
            {
                drawingRange = value;
                CalculateAxis();
            }
        }

        public double DrawingInterval
        {
            get
            {
                return drawingInterval;
            }
        }

        public double DrawingIntervalMinimum { get; set; }

        private double factor = 1d;
        public double Factor
        {
            get
            {
                return factor;
            }
            set
            {
                // Factor divides every displayed value, so NaN, infinity and zero fall back to 1.
                if (double.IsNaN(value) || double.IsInfinity(value) || value == 0d)
                    factor = 1d;
                else
                    factor = value;
            }
        }

        public double Minimum
        {
            get
            {
                return minimum;
            }
            set
            {
                minimum = value;
                CalculateAxis();
            }
        }

        public double Maximum
        {
            get
            {
                return maximum;
            }
            set
            {
                maximum = value;
                CalculateAxis();
            }
        }

        public double Range
        {
            get
            {
                return maximum - minimum;
            }
        }

        public double Interval
        {
            get
            {
                return interval;
            }
            set
            {
                interval = value;
                CalculateAxis();
            }
        }

        public int Intervals
        {
            get
            {
                return intervals;
            }
        }

        public int DecimalPlaces { get; set; }


        public AutoScaleItem()
            : this(0d, 100d, 100d, 10d)
        {
        }

        public AutoScaleItem(double minimum, double maximum, double drawingRange)
            : this(minimum, maximum, drawingRange, 10d)
        {
        }

        public AutoScaleItem(double minimum, double maximum, double drawingRange, double drawingInterval)
        {
            this.minimum = minimum;
            this.maximum = maximum;

            this.drawingRange = drawingRange;
            this.DrawingIntervalMinimum = drawingInterval;

            CheckRange();
        }

        /// <summary>
        /// Tick count is Range / interval rounded up, and the drawing step is drawingRange / Range
        /// * interval; 0..100 over 200 units with interval 10 gives 10 ticks 20 units apart.
        /// </summary>
        private void CalculateAxis()
        {
            long d = 0;

            if (!double.IsNaN(Range))
                d = (long)Math.Ceiling(Range / interval);

            drawingInterval = drawingRange / Range * interval;

            if (d > MinimumIntervals)
            {
                // Over the cap, interval and step are scaled by the overflow ratio: range 5000
                // with interval 1 gives d = 5000, factor 5, so 1000 ticks of 5.
                double factor = (double)d / MinimumIntervals;

                intervals = MinimumIntervals;

                drawingInterval *= factor;
                interval *= factor;
            }
            else
            {
                intervals = (int)d;
            }
        }


        /// <summary>
        /// Indices outside 1..intervals-1 return the exact bounds; other values are divided by
        /// Factor and rounded to DecimalPlaces, e.g. minimum 0, interval 2.5, index 3 gives 7.5.
        /// </summary>
        public double GetValueOfInterval(int index)
        {
            double d;

            if (index <= 0)
                d = minimum / Factor;
            else if (index >= intervals)
                d = maximum / Factor;
            else
                d = (minimum + (interval * index)) / Factor;

            d = Math.Round(d, DecimalPlaces);

            return d;
        }

        public double GetDrawingInterval(int index)
        {
            if (index <= 0)
            {
                return 0d;
            }
            else if (index >= intervals)
            {
                // The last tick is pinned to the full drawing length, which intervals *
                // DrawingInterval need not equal when Range is not a whole multiple of the
                // interval.
                return DrawingRange;
            }
            else
            {
                return DrawingInterval * index;
            }
        }

        public void CheckRange()
        {
            if (minimum > maximum)
            {
                var d = minimum;
                minimum = maximum;
                maximum = d;
            }
        }

        /// <summary>
        /// Equal bounds would make the logarithm in DoAutoScale undefined, so they are widened by
        /// half their absolute value, or by 1 at zero: 10 gives 5..15, -4 gives -6..-2, 0 gives
        /// -1..1.
        /// </summary>
        public void CheckScale()
        {
            if (minimum == maximum)
            {
                double d = minimum / 2d;

                if (d < 0d)
                    d = System.Math.Abs(d);
                else if (d == 0d)
                    d = 1d;

                minimum -= d;
                maximum += d;
            }
        }

        public void DoAutoScale()
        {
            CheckScale();
            CheckRange();

            double min = this.Minimum;
            double max = this.Maximum;
            double range = max - min;
            double drawingRange = this.drawingRange;


            // Starts at the largest power of ten not above the range and divides by 10 until the
            // step is under ten DrawingIntervalMinimum; defaults 0..100 over 100 units go from 100
            // at 100 units to 10 at 10 units.
            double interval = Math.Pow(10, Math.Floor(Math.Log10(range)));
            double factor = drawingRange / range * interval;

            //find rough interval
            while (factor >= DrawingIntervalMinimum * 10d)
            {
                interval /= 10;
                factor /= 10;
            }

            //fine tune
            if (factor >= DrawingIntervalMinimum * 5d)
            {
                // Dividing by 4 and/or 2 refines the rough interval to a quarter, half or eighth
                // when the step leaves room.
                interval /= 4;
                factor /= 4;
            }

            if (factor >= DrawingIntervalMinimum * 2d)
            {
                interval /= 2;
                factor /= 2;
            }


            // Bounds snap outward to multiples of the interval: 3..97 with interval 10 becomes
            // 0..100.
            minimum = (Math.Floor(min / interval) * interval);
            maximum = (Math.Ceiling(max / interval) * interval);

            CheckRange();
            // Assigned through the property so CalculateAxis runs on the snapped bounds.
            Interval = interval;

            CalculateDecimalPlaces();
        }

        /// <summary>
        /// Multiplies the displayed interval by 10 until it is whole: 0.25 needs 2 steps; the cap
        /// of 8 ends values like 1/3.
        /// </summary>
        public void CalculateDecimalPlaces()
        {
            double d;

            DecimalPlaces = 0;
            d = interval / Factor;

            if (d <= 0)
                return;

            do
            {
                if ((int)d == d)
                    break;

                DecimalPlaces++;
                d = d * 10;


                if (DecimalPlaces >= 8)
                    break;


            } while (true);
        }
    }
}
