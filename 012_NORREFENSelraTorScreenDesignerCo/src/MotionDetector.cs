/*
 * Detects motion between successive video frames and marks it on the caller's bitmap. Each frame
 * is made grayscale and pixellated. The first result becomes the background, and later results are
 * differenced against it, thresholded at 50 and split into blobs. Blob bounding boxes are filled,
 * outlined and numbered on the original frame. The background is moved toward recent frames, so
 * slow changes fade from the difference. ResetMotionState drops the background, so the next
 * ProcessFrame call reseeds it.
 */
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using AForge.Imaging;
using AForge.Imaging.Filters;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Windows.Forms;

internal class MotionDetector
{
	/// <summary>
	/// Processed (grayscale, pixellated) reference frame, owned and disposed by this class.
	/// </summary>
	private Bitmap _backgroundFrame;

	private int _frameCounter;

	/// <summary>
	/// Frame size taken from the seeding frame and reused for LockBits and the alarm area, so later
	/// frames are expected to keep it.
	/// </summary>
	private int _width;

	private int _height;

	private bool _motionAlarmActivate;

	public Color AlarmColor
	{
		set
		{
			if (_alarmColor == value)
			{
				return;
			}
			_alarmColor = value;
		}
	}

	public bool MotionAlarmActivate
	{
		set
		{
			if (_motionAlarmActivate == value)
			{
				return;
			}
			_motionAlarmActivate = value;
		}
	}

	public double MotionAlarmLevel
	{
		set
		{
			if (_motionAlarmLevel == value)
			{
				return;
			}
			// Clamped to 0–100. At 0, the alarm threshold 1/0 is +Infinity, so the alarm never
			// fires.
			if (value < 0.0)
			{
				value = 0.0;
			}
			else if (value > 100.0)
			{
				value = 100.0;
			}
			_motionAlarmLevel = value;
		}
	}

	public Color MotionDetectionFillColor
	{
		set
		{
			if (_motionDetectionFillColor == value)
			{
				return;
			}
			_motionDetectionFillColor = value;
		}
	}

	private readonly IFilter _grayscaleFilter = new GrayscaleBT709();

	private readonly IFilter _pixellateFilter = new Pixellate();

	private readonly Difference _differenceFilter = new Difference();

	private readonly Threshold _thresholdFilter = new Threshold(50);

	private MoveTowards _moveTowardsFilter = new MoveTowards();

	private FiltersSequence _processingFilter = new FiltersSequence();

	private BlobCounter _blobCounter = new BlobCounter();

	private Color _alarmColor = Color.Red;

	private double _motionAlarmLevel = 5.0;

	private Color _motionDetectionFillColor = Color.DodgerBlue;

	public MotionDetector()
	{
		_processingFilter.Add(_grayscaleFilter);
		_processingFilter.Add(_pixellateFilter);
	}

	public void ResetMotionState()
	{
		if (_backgroundFrame != null)
		{
			_backgroundFrame.Dispose();
			_backgroundFrame = null;
		}
		_frameCounter = 0;
	}

	public void ProcessFrame(ref Bitmap currentBitmap)
	{
		// The first frame only seeds the background and the frame size, so nothing is drawn on it.
		if (_backgroundFrame == null)
		{
			_backgroundFrame = _processingFilter.Apply(currentBitmap);
			_width = currentBitmap.Width;
			_height = currentBitmap.Height;
			return;
		}

		Rectangle[] rectangleArr;
		Bitmap bitmap = _processingFilter.Apply(currentBitmap);
		try
		{
			_frameCounter++;
			// Every second compared frame, the background steps toward the current processed
			// frame.
			if (_frameCounter == 2)
			{
				_frameCounter = 0;
				_moveTowardsFilter.OverlayImage = bitmap;
				_moveTowardsFilter.ApplyInPlace(_backgroundFrame);
			}
			_differenceFilter.OverlayImage = _backgroundFrame;
			// The grayscale filter outputs 8-bit images, so the locked format matches the
			// processed frame.
			BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, _width, _height), ImageLockMode.ReadWrite, PixelFormat.Format8bppIndexed);
			_differenceFilter.ApplyInPlace(bitmapData);
			_thresholdFilter.ApplyInPlace(bitmapData);
			_blobCounter.ProcessImage(bitmapData);
			rectangleArr = _blobCounter.GetObjectRectangles();
			bitmap.UnlockBits(bitmapData);
		}
		finally
		{
			// The processed copy is always released, even if a filter throws.
			bitmap.Dispose();
		}

		if (rectangleArr == null || rectangleArr.Length == 0)
		{
			return;
		}

		using (Graphics graphics = Graphics.FromImage(currentBitmap))
		{
			using (Pen pen = new Pen(Color.FromArgb(_motionDetectionFillColor.A, ControlPaint.Dark(_motionDetectionFillColor))))
			{
				int number = 1;
				int motionArea = 0;
				using (SolidBrush areaBrush = new SolidBrush(Color.FromArgb(100, _motionDetectionFillColor)))
				using (SolidBrush numberBrush = new SolidBrush(ColorHelper.GetInvertColor(pen.Color)))
				using (SolidBrush numberBackBrush = new SolidBrush(pen.Color))
				{
					foreach (Rectangle rectangle in rectangleArr)
					{
						// Boxes 15 pixels or smaller on either side are skipped and take no
						// number.
						if (rectangle.Width <= 15 || rectangle.Height <= 15)
						{
							continue;
						}
						graphics.FillRectangle(areaBrush, rectangle);
						graphics.DrawRectangle(pen, rectangle);
						string text = number.ToString(CultureInfo.InvariantCulture);
						SizeF sizeF = graphics.MeasureString(text, LabelFont);
						Size size = sizeF.ToSize();
						// The label background is 4 pixels larger than the text, which is drawn at
						// a 2-pixel inset.
						graphics.FillRectangle(numberBackBrush, rectangle.Left, rectangle.Top, size.Width + 4, size.Height + 4);
						graphics.DrawString(text, LabelFont, numberBrush, (float)(rectangle.Left + 2), (float)(rectangle.Top + 2));
						if (_motionAlarmActivate)
						{
							motionArea += rectangle.Width * rectangle.Height;
						}
						number++;
					}
				}
				// Alarm when the covered fraction reaches 1/level. For example, level 5 gives 0.2,
				// so a 640×480 frame needs at least 61440 pixels of counted boxes. Overlapping
				// boxes are counted twice.
				if (_motionAlarmActivate && (double)motionArea / (double)(_width * _height) >= 1.0 / _motionAlarmLevel)
				{
					using (SolidBrush backBrush = new SolidBrush(_alarmColor))
					{
						graphics.FillRectangle(backBrush, new Rectangle(0, 0, _width, _height));
					}
				}
			}
		}
	}

	private static readonly Font LabelFont = new Font(Module.ao<string>(3132094236u), 10f, FontStyle.Bold);
}
