/*
 * A popup dialog that lets the user pick a date and confirm with OK or Cancel. The constructor
 * builds the embedded month calendar through InitializeComponent, then sets a merged calendar
 * header icon and the buttons. SelectedDateTime holds no value of its own and reads and writes the
 * calendar directly, so it works only after construction and before Dispose releases the calendar.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    using System;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Imaging;
    using System.Windows.Forms;

    using NORREFEN.SelraTor.Controls;
    using NORREFEN.SelraTor.ScreenDesigner.Controls;

    public partial class PopupMonthCalendar
        : PopupForm
    {
        /// <summary>
        /// Created in InitializeComponent; Dispose disposes it and sets it to null.
        /// </summary>
        private MonthCalendar monthCalendar1;

        /// <summary>
        /// Initializes a new instance of the <see cref="PopupMonthCalendar" /> class.
        /// </summary>
        public PopupMonthCalendar()
        {
            // Must run first, because SelectedDateTime reads and writes monthCalendar1.
            this.InitializeComponent();

            this.HeaderImage = NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.GetMergedImage(
                NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Popup_Calendar_Background,
                NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Popup_Calendar_Color,
                NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.General.Replace,
                NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.InactiveIcon,
                NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.General.Active1,
                Point.Empty,
                false
                );

            this.MessageBoxButtons = MessageBoxButtons.OKCancel;
        }

        public Control Owner { get; set; }

        /// <summary>
        /// Gets or sets the date time.
        /// </summary>
        /// <value>
        /// The date time.
        /// </value>
        public DateTime SelectedDateTime
        {
            get
            {
                // The value lives only in the calendar control.
                return this.monthCalendar1.SelectedDateTime;
            }

            set
            {
                this.monthCalendar1.SelectedDateTime = value;
            }
        }
    }
}
