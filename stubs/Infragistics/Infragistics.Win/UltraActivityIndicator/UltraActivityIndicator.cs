// Stand-in for the Infragistics WinForms controls: UltraActivityIndicator
// (Infragistics.Win.UltraActivityIndicator), the framework's ProgressBar in marquee style, animated while
// AnimationEnabled is set.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraActivityIndicator
{
    /// <summary>
    /// Imitated with the framework's ProgressBar: the marquee runs only while AnimationEnabled is
    /// set, and switching it off resets Value to Minimum.
    /// </summary>
    public class UltraActivityIndicator : ProgressBar, ISupportInitialize
    {
        bool animationEnabled;
        int animationSpeed = 100;

        public UltraActivityIndicator()
        {
            Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            MarqueeAnimationSpeed = 0;
        }

        public bool AnimationEnabled
        {
            get => animationEnabled;
            set
            {
                animationEnabled = value;
                Style = value ? System.Windows.Forms.ProgressBarStyle.Marquee : System.Windows.Forms.ProgressBarStyle.Continuous;
                MarqueeAnimationSpeed = value ? animationSpeed : 0;
                if (!value) Value = Minimum;
            }
        }

        /// <summary>Milliseconds between animation steps.</summary>
        public int AnimationSpeed
        {
            get => animationSpeed;
            set { animationSpeed = value; if (animationEnabled) MarqueeAnimationSpeed = value; }
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }
}
