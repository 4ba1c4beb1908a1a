//--------------------------------------------------------------------------
//Class: GifImage
//Purpose: This class is used to Animate the currently animatable images.
//Param grp: Image.
//--------------------------------------------------------------------------

using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    /// <summary>
    /// This class is used to loop through fames in Images.
    /// </summary>
    public class GifImage
    {
        #region ! PRIVATE MEMBER !

        readonly Image[] _frames;
        #endregion

        #region ! PUBLIC MEMBER !

		/// <summary>
		/// Gets the total frames in the animation.
		/// </summary>
        public int Frames { get; private set; }

		#endregion

		#region ! PUBLIC CONSTRUCTORS !
		/// <summary>
		/// Initializes a new instance of <see cref="GifImage"/> class.
		/// </summary>
		/// <param name="image">The image wich frames to be enumerated.</param>
		public GifImage(Image image)
        {
            // For null or frameless input the object stays empty: Frames is 0, the frame array is
            // null and GetFrame always returns null.
            if (image == null || image.FrameDimensionsList == null || image.FrameDimensionsList.Length == 0) return;

            // Only the first frame dimension is enumerated; frames in any other dimension are
            // ignored.
            var di = new FrameDimension(image.FrameDimensionsList[0]);
            Frames = image.GetFrameCount(di);

            _frames = new Image[Frames];
            for (int i = 0; i < Frames; i++)
            {
                image.SelectActiveFrame(di, i);
                // Each frame is copied into its own Bitmap because SelectActiveFrame changes the
                // shared source image.
                _frames[i] = new Bitmap(image);
            }
        }

        #endregion

        #region ! PRIVATE / PROTECTED MEMBERS !
		/// <summary>
		/// Step assistant for animation of the sheet
		/// </summary>
		private readonly int _step = 1;
		/// <summary>
		/// Starting at -1 makes the first GetNextFrame call step to 0.
		/// </summary>
		private int _activeFrame = -1;
        #endregion

        #region ! PUBLIC METHODS !

        /// <summary>
        /// Gets the next image frame.
        /// </summary>
        /// <returns></returns>
        public Image GetNextFrame()
        {
            Interlocked.Add(ref _activeFrame, _step);

            // Any index outside 1 to Frames-1 wraps to 0; for a 3-frame image the sequence is 0,
            // 1, 2, 0. With a single frame it always returns frame 0.
            if (_activeFrame >= Frames || _activeFrame < 1)
                Interlocked.Exchange(ref _activeFrame, 0);

            var newFrame = GetFrame(_activeFrame);
			
            return newFrame;
        }
		/// <summary>
		/// Gets the image frame by index or frame.
		/// </summary>
		/// <param name="index">The index of a frame to get.</param>
		/// <returns>The image with the frame by specified frame index.</returns>
		public Image GetFrame(int index)
        {
            return _frames == null || _frames.Length == 0 || (index < 0 || index >= _frames.Length) ? null : _frames[index];
        }

        #endregion
    }
}
