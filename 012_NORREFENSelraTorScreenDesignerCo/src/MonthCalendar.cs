/*
 * Draws a calendar control that switches between a day grid, a 4×3 month grid, the ten years of a
 * decade and the ten decades of a century, with two child buttons paging the shown date back and
 * forward. OnResize derives the header height and cell sizes that OnPaint draws with and
 * OnMouseDown hit-tests against, so both depend on it having run. Two dates are kept:
 * selectedDate, changed only by picking a day, and displayedDate, which paging and picking a
 * month, year or decade move. In the Calendar type, pressing the header steps to the next coarser
 * view. In any coarser view, pressing a cell sets displayedDate on mouse down and returns one view
 * finer on mouse up. The DateSelector type shows no year in its title, counts every February as 29
 * days and puts day 1 in the first column.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    using NORREFEN.SelraTor.ScreenDesigner.Controls;
    using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;

    using NORREFEN.SelraTor.Controls.ResourceManager;
    using NORREFEN.SelraTor.ScreenDesigner.Controls.Properties;

    /// <summary>
    /// Takes DrawingMode, PlayAudioOnClick, ForeColorOutline and the skin-change event from
    /// BaseSkinControl; its only child controls are the two paging buttons.
    /// </summary>
    public class MonthCalendar : BaseSkinControl
    {
        /// <summary>
        /// Gates both view-mode step methods and the drawing of the view-mode dots; it starts true.
        /// </summary>
        [NonSerialized]
        private bool canChangeViewMode = true;
        /// <summary>
        /// The grid currently shown; its integer value selects the filled dot, and the step methods
        /// move it by one.
        /// </summary>
        [NonSerialized]
        private ViewMode viewMode = ViewMode.Days;
        /// <summary>
        /// Height of the strip above the grid, set in OnResize; until then it is zero.
        /// </summary>
        [NonSerialized]
        private float headerHeight;
        /// <summary>
        /// Cell sizes for each view, all set together in OnResize; the decade view reuses the year
        /// sizes.
        /// </summary>
        [NonSerialized]
        private float dayWidth;
        [NonSerialized]
        private float dayHeight;
        [NonSerialized]
        private float monthWidth;
        [NonSerialized]
        private float monthHeight;
        [NonSerialized]
        private float yearWidth;
        [NonSerialized]
        private float yearHeight;
        /// <summary>
        /// Pairs a left press with its release, so a second press before release is ignored and a
        /// release without a recorded press does nothing.
        /// </summary>
        [NonSerialized]
        private bool isMouseDown;
        /// <summary>
        /// The picked day; drawing compares only its Day and Month, plus its Year in the Calendar
        /// type.
        /// </summary>
        [NonSerialized]
        private DateTime selectedDate = DateTime.Now;
        /// <summary>
        /// Decides which month, year, decade or century the grid shows; paging and coarser-view
        /// clicks move it without touching selectedDate.
        /// </summary>
        [NonSerialized]
        private DateTime displayedDate = DateTime.Now;
        /// <summary>
        /// Static and shared by every instance; the dark fill under the two rightmost day columns.
        /// </summary>
        private static readonly SolidBrush weekendBrush = new SolidBrush(Color.FromArgb(31, 31, 31));
        /// <summary>
        /// Start from the general palette; ApplySkinColors swaps them for the popup palette when
        /// hosted in a PopupForm.
        /// </summary>
        private Color foreColorActive = DrawingSettings.General.ForeColorActive;
        private Color foreColorOutlineActive = DrawingSettings.General.ForeColorOutlineActive;
        private CalendarType calendarType = CalendarType.DateSelector;
        private bool showToday = true;
        private bool showViewModeEllipses = true;
        private bool useSingleChar;
        private bool highlightingWeekends;
        /// <summary>
        /// Besides paging, nextButton's Top and Height fix headerHeight, and previousButton's frame
        /// override colours tint the view-mode dots.
        /// </summary>
        private ActionButton previousButton;
        private ActionButton nextButton;

        public MonthCalendar()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Colour of the title and of the highlighted cell's text; like the other appearance
        /// setters below, it repaints only when the value actually changes.
        /// </summary>
        [Category("Appearance")]
        [DefaultValueEx(typeof(Color), "General.ForeColorActive")]
        [Description("Get or sets the color of the font style in active mode.")]
        [ControlUserMode(ControlUserModes.Advanced)]
        public Color ForeColorActive
        {
            get
            {
                return this.foreColorActive;
            }
            set
            {
                if (this.foreColorActive != value)
                {
                    this.foreColorActive = value;
                    base.Invalidate();
                }
            }
        }

        [DefaultValueEx(typeof(Color), "General.ForeColorOutlineActive")]
        [Category("Appearance")]
        [Description("Get or sets the item forecolor of outline in active mode.")]
        [ControlUserMode(ControlUserModes.Advanced)]
        public Color ForeColorOutlineActive
        {
            get
            {
                return this.foreColorOutlineActive;
            }
            set
            {
                if (this.foreColorOutlineActive != value)
                {
                    this.foreColorOutlineActive = value;
                    base.Invalidate();
                }
            }
        }

        /// <summary>
        /// Does no check against calendarType or the current view and leaves viewMode as is, so in
        /// a coarser view the new date shows only through the highlighted month, year or decade.
        /// </summary>
        public DateTime SelectedDateTime
        {
            get
            {
                return this.selectedDate;
            }
            set
            {
                this.selectedDate = this.displayedDate = value;
                base.Invalidate();
            }
        }

        /// <summary>
        /// True draws day numbers unpadded ("5"); false pads them to two digits ("05").
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof(bool), "False")]
        [Description("Get or sets the day format. You can use one or tow digits.")]
        public bool UseSingleChar
        {
            get
            {
                return this.useSingleChar;
            }
            set
            {
                if (this.useSingleChar != value)
                {
                    this.useSingleChar = value;
                    base.Invalidate();
                }
            }
        }

        /// <summary>
        /// Shades the two rightmost day columns; in the Calendar type, whose weeks start on Monday,
        /// those are Saturday and Sunday.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof(bool), "False")]
        [Description("Get or sets the visibility of weekends.")]
        public bool HighlightingWeekends
        {
            get
            {
                return this.highlightingWeekends;
            }
            set
            {
                if (this.highlightingWeekends != value)
                {
                    this.highlightingWeekends = value;
                    base.Invalidate();
                }
            }
        }

        /// <summary>
        /// Calendar shows month and year, places days by weekday and lets header presses change the
        /// view; DateSelector shows only the month and treats February as 29 days.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof(CalendarType), "DateSelector")]
        public CalendarType CalendarType
        {
            get
            {
                return this.calendarType;
            }
            set
            {
                if (this.calendarType != value)
                {
                    this.calendarType = value;
                    base.Invalidate();
                }
            }
        }

        /// <summary>
        /// When true, today's cell gets a blue circle unless it holds the selected day number.
        /// </summary>
        [Description("Get or sets the visiblity of showing actual day.")]
        [Category("Appearance")]
        [DefaultValue(typeof(bool), "True")]
        public bool ShowToday
        {
            get
            {
                return this.showToday;
            }
            set
            {
                if (this.showToday != value)
                {
                    this.showToday = value;
                    base.Invalidate();
                }
            }
        }

        /// <summary>
        /// The dots are drawn only for the Calendar type and while canChangeViewMode is set.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof(bool), "True")]
        [Description("Get or sets the visiblity of ellipses which show the actually view mode.")]
        public bool ShowViewModeEllipses
        {
            get
            {
                return this.showViewModeEllipses;
            }
            set
            {
                if (this.showViewModeEllipses != value)
                {
                    this.showViewModeEllipses = value;
                    base.Invalidate();
                }
            }
        }

        /// <summary>
        /// ParentForm is only known once the control sits on a form, so the popup check in
        /// ApplySkinColors can succeed from here on.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.ApplySkinColors();
        }

        /// <summary>
        /// Reapplies the button skin flags and popup palette each time a skin change completes,
        /// before passing the event on.
        /// </summary>
        protected override void OnSkinChangeFinished(object sender, EventArgs e)
        {
            this.ApplySkinColors();
            base.OnSkinChangeFinished(sender, e);
        }

        /// <summary>
        /// Turns on every skin colour source for both paging buttons; inside a PopupForm it also
        /// moves the text colours to the popup palette and overrides the buttons' surface and frame
        /// colours with the popup inactive and active colours. Outside a popup, earlier colours are
        /// left as they are.
        /// </summary>
        private void ApplySkinColors()
        {
            this.previousButton.UseSkin = this.nextButton.UseSkin = true;
            this.previousButton.UseSurfaceSkinColor = this.nextButton.UseSurfaceSkinColor = true;
            this.previousButton.UseFrameSkinColor = this.nextButton.UseFrameSkinColor = true;
            this.previousButton.UseSurfacePressedSkinColor = this.nextButton.UseSurfacePressedSkinColor = true;
            this.previousButton.UseFramePressedSkinColor = this.nextButton.UseFramePressedSkinColor = true;
            if (this.ParentForm is PopupForm)
            {
                base.ForeColor = DrawingSettings.Popup.ForeColor;
                this.ForeColorActive = DrawingSettings.Popup.ForeColorActive;
                base.ForeColorOutline = DrawingSettings.Popup.ForeColorOutline;
                this.ForeColorOutlineActive = DrawingSettings.Popup.ForeColorOutlineActive;
                this.previousButton.OverrideSurfaceSkinColor = this.nextButton.OverrideSurfaceSkinColor = new Color?(DrawingSettings.Popup.Inactive);
                this.previousButton.OverrideSurfacePressedSkinColor = this.nextButton.OverrideSurfacePressedSkinColor = new Color?(DrawingSettings.Popup.Active);
                this.previousButton.OverrideFrameSkinColor = this.nextButton.OverrideFrameSkinColor = new Color?(DrawingSettings.Popup.Inactive);
                this.previousButton.OverrideFramePressedSkinColor = this.nextButton.OverrideFramePressedSkinColor = new Color?(DrawingSettings.Popup.Active);
            }
        }

        /// <summary>
        /// Draws the title into the header, then the grid for viewMode, then, for the Calendar
        /// type, one dot per view mode.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            graphics.SmoothingMode = base.DrawingMode;

            RectangleF bounds;
            // The title box is shorter for the Calendar type; with the default buttons
            // headerHeight is 76, giving a 46 px box instead of 50 px.
            if (this.calendarType == CalendarType.Calendar)
            {
                bounds = new RectangleF(0f, 0f, (float)base.Width, this.headerHeight - 30f);
            }
            else
            {
                bounds = new RectangleF(0f, 0f, (float)base.Width, this.headerHeight - 26f);
            }

            switch (this.viewMode)
            {
                case ViewMode.Days:
                {
                    // Calendar titles read "MMMM yyyy" in the current culture at 18pt;
                    // DateSelector shows the month name alone at 22pt.
                    if (this.calendarType == CalendarType.Calendar)
                    {
                        using (Font font = Functions.Clone(base.Font, 18f))
                        {
                            NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.DrawStringOutline(graphics, this.displayedDate.ToString(@"MMMM yyyy", CultureInfo.CurrentCulture), font, this.foreColorActive, this.foreColorOutlineActive, ContentAlignment.MiddleCenter, bounds, false);
                        }
                    }
                    else
                    {
                        using (Font font = Functions.Clone(base.Font, 22f))
                        {
                            NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.DrawStringOutline(graphics, this.displayedDate.ToString(@"MMMM", CultureInfo.CurrentCulture), font, this.foreColorActive, this.foreColorOutlineActive, ContentAlignment.MiddleCenter, bounds, false);
                        }
                    }
                    if (this.highlightingWeekends)
                    {
                        // Covers the last two columns from the header down to the bottom edge.
                        graphics.FillRectangle(weekendBrush, new RectangleF(base.Width - (2f * this.dayWidth), this.headerHeight, 2f * this.dayWidth, base.Height - this.headerHeight));
                    }
                    // startColumn counts the blank cells before day 1; for example, a Calendar
                    // month starting on Wednesday gives 2.
                    int daysInMonth = GetDaysInMonth(this.calendarType, this.displayedDate);
                    int startColumn = GetFirstDayOffset(this.calendarType, this.displayedDate);
                    string dayFormat = "D2";
                    if (this.useSingleChar)
                    {
                        dayFormat = "d";
                    }
                    int day = 0;
                    using (Font font = Functions.Clone(base.Font, 16f))
                    {
                        // Both loops stop once daysInMonth is reached, so trailing cells stay
                        // empty; six rows fit even a 31-day month starting Sunday (offset 6): 1 +
                        // 28 + 2 cells.
                        for (int row = 0; row < 6 && day < daysInMonth; row++)
                        {
                            for (int column = startColumn; column < 7 && day < daysInMonth; column++)
                            {
                                // Incremented before use, so it holds the 1-based day number of
                                // this cell.
                                day++;
                                bounds = new RectangleF(column * this.dayWidth, (row * this.dayHeight) + this.headerHeight, this.dayWidth, this.dayHeight);

                                bool isToday = false;
                                // Calendar needs the same year and month as displayedDate;
                                // DateSelector matches month and day in any year.
                                if (this.showToday)
                                {
                                    DateTime now = DateTime.Now;
                                    if (this.calendarType == CalendarType.Calendar)
                                    {
                                        isToday = now.Year == this.displayedDate.Year && now.Month == this.displayedDate.Month && now.Day == day;
                                    }
                                    else if (this.calendarType == CalendarType.DateSelector)
                                    {
                                        isToday = now.Month == this.displayedDate.Month && now.Day == day;
                                    }
                                }
                                // The today circle is skipped when this cell holds the selected
                                // day number, so the selection circle drawn next is not stacked on
                                // it.
                                if (isToday && this.selectedDate.Day != day)
                                {
                                    using (Image image = NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.GetColorSubstitution(NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Circle, DrawingSettings.General.Replace, Color.DodgerBlue, false))
                                    {
                                        // Centres the image on the cell; the half image sizes use
                                        // integer division.
                                        graphics.DrawImage(image, (bounds.Left + (bounds.Width / 2f)) - image.Width / 2, (bounds.Top + (bounds.Height / 2f)) - image.Height / 2);
                                    }
                                }

                                // The year is checked only for the Calendar type, so in
                                // DateSelector a 29 February selection still shows while any
                                // year's February is displayed.
                                bool isSelected = this.selectedDate.Day == day
                                    && this.selectedDate.Month == this.displayedDate.Month
                                    && (this.calendarType != CalendarType.Calendar || this.selectedDate.Year == this.displayedDate.Year);
                                if (isSelected)
                                {
                                    using (Image image = NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.GetColorSubstitution(NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Circle, DrawingSettings.General.Replace, DrawingSettings.General.Active1, false))
                                    {
                                        graphics.DrawImage(image, (bounds.Left + (bounds.Width / 2f)) - image.Width / 2, (bounds.Top + (bounds.Height / 2f)) - image.Height / 2);
                                    }
                                    NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.DrawStringOutline(graphics, day.ToString(dayFormat, CultureInfo.InvariantCulture), font, this.foreColorActive, this.foreColorOutlineActive, ContentAlignment.MiddleCenter, bounds, false);
                                }
                                else
                                {
                                    NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.DrawStringOutline(graphics, day.ToString(dayFormat, CultureInfo.InvariantCulture), font, base.ForeColor, base.ForeColorOutline, ContentAlignment.MiddleCenter, bounds, false);
                                }
                            }
                            // Only the first row is offset; later rows start at column 0.
                            startColumn = 0;
                        }
                    }
                    break;
                }
                case ViewMode.Months:
                {
                    using (Font font = Functions.Clone(base.Font, 18f))
                    {
                        NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.DrawStringOutline(graphics, this.displayedDate.ToString(@"yyyy"), font, this.foreColorActive, this.foreColorOutlineActive, ContentAlignment.MiddleCenter, bounds, false);
                    }
                    int month = 0;
                    using (Font font = Functions.Clone(base.Font, 16f))
                    {
                        // Three rows of four walk months 1 to 12 in reading order, with
                        // abbreviated names from the current culture.
                        for (int row = 0; row < 3; row++)
                        {
                            for (int column = 0; column < 4; column++)
                            {
                                month++;
                                bounds = new RectangleF(column * this.monthWidth, (row * this.monthHeight) + this.headerHeight, this.monthWidth, this.monthHeight);
                                string monthName = CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(month);
                                // Highlights the month of displayedDate, not of selectedDate.
                                if (this.displayedDate.Month == month)
                                {
                                    using (Image image = NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.GetColorSubstitution(NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CalendarMonth, DrawingSettings.General.Replace, DrawingSettings.General.Active1, false))
                                    {
                                        graphics.DrawImage(image, (bounds.Left + (bounds.Width / 2f)) - image.Width / 2, (bounds.Top + (bounds.Height / 2f)) - image.Height / 2);
                                    }
                                    NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.DrawStringOutline(graphics, monthName, font, this.foreColorActive, this.foreColorOutlineActive, ContentAlignment.MiddleCenter, bounds, false);
                                }
                                else
                                {
                                    NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.DrawStringOutline(graphics, monthName, font, base.ForeColor, base.ForeColorOutline, ContentAlignment.MiddleCenter, bounds, false);
                                }
                            }
                        }
                    }
                    break;
                }
                case ViewMode.Years:
                {
                    // Rounds down to the decade: 2024 gives 2020 to 2029; with twelve cells,
                    // indexes 10 and 11 stay empty.
                    int firstYear = this.displayedDate.Year / 10 * 10;
                    int lastYear = firstYear + 9;
                    using (Font font = Functions.Clone(base.Font, 18f))
                    {
                        NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.DrawStringOutline(graphics, firstYear.ToString(CultureInfo.InvariantCulture) + " - " + lastYear.ToString(CultureInfo.InvariantCulture), font, this.foreColorActive, this.foreColorOutlineActive, ContentAlignment.MiddleCenter, bounds, false);
                    }
                    int index = 0;
                    using (Font font = Functions.Clone(base.Font, 16f))
                    {
                        for (int row = 0; row < 3; row++)
                        {
                            for (int column = 0; column < 4; column++)
                            {
                                int year = firstYear + index;
                                if (year <= lastYear)
                                {
                                    bounds = new RectangleF(column * this.yearWidth, (row * this.yearHeight) + this.headerHeight, this.yearWidth, this.yearHeight);
                                    if (this.displayedDate.Year == year)
                                    {
                                        using (Image image = NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.GetColorSubstitution(NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CalendarYear, DrawingSettings.General.Replace, DrawingSettings.General.Active1, false))
                                        {
                                            graphics.DrawImage(image, (bounds.Left + (bounds.Width / 2f)) - image.Width / 2, (bounds.Top + (bounds.Height / 2f)) - image.Height / 2);
                                        }
                                        NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.DrawStringOutline(graphics, year.ToString(CultureInfo.InvariantCulture), font, this.foreColorActive, this.foreColorOutlineActive, ContentAlignment.MiddleCenter, bounds, false);
                                    }
                                    else
                                    {
                                        NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.DrawStringOutline(graphics, year.ToString(CultureInfo.InvariantCulture), font, base.ForeColor, base.ForeColorOutline, ContentAlignment.MiddleCenter, bounds, false);
                                    }
                                }
                                index++;
                            }
                        }
                    }
                    break;
                }
                case ViewMode.Decades:
                {
                    // Rounds down to the century: 2024 gives 2000 to 2099; each cell covers ten
                    // years, and offsets 100 and 110 stay empty.
                    int firstYear = this.displayedDate.Year / 100 * 100;
                    int lastYear = firstYear + 99;
                    using (Font font = Functions.Clone(base.Font, 18f))
                    {
                        NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.DrawStringOutline(graphics, firstYear.ToString(CultureInfo.InvariantCulture) + " - " + lastYear.ToString(CultureInfo.InvariantCulture), font, this.foreColorActive, this.foreColorOutlineActive, ContentAlignment.MiddleCenter, bounds, false);
                    }
                    int offset = 0;
                    using (Font font = Functions.Clone(base.Font, 14f))
                    {
                        for (int row = 0; row < 3; row++)
                        {
                            for (int column = 0; column < 4; column++)
                            {
                                int decadeStart = firstYear + offset;
                                if (decadeStart <= lastYear)
                                {
                                    // Range labels get a 14pt font, a 4 px inset on each side and
                                    // left alignment.
                                    bounds = new RectangleF((column * this.yearWidth) + 4f, (row * this.yearHeight) + this.headerHeight, this.yearWidth - 8f, this.yearHeight);
                                    string text = decadeStart.ToString(CultureInfo.InvariantCulture) + " - " + (decadeStart + 9).ToString();
                                    // Highlights the decade that contains displayedDate's year,
                                    // for example 2020 - 2029 for 2024.
                                    bool isCurrent = this.displayedDate.Year >= decadeStart && this.displayedDate.Year <= decadeStart + 9;
                                    if (isCurrent)
                                    {
                                        using (Image image = NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.GetColorSubstitution(NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CalendarCentury, DrawingSettings.General.Replace, DrawingSettings.General.Active1, false))
                                        {
                                            graphics.DrawImage(image, (bounds.Left + (bounds.Width / 2f)) - image.Width / 2, (bounds.Top + (bounds.Height / 2f)) - image.Height / 2);
                                        }
                                        NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.DrawStringOutline(graphics, text, font, this.foreColorActive, this.foreColorOutlineActive, ContentAlignment.MiddleLeft, bounds, false);
                                    }
                                    else
                                    {
                                        NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.DrawStringOutline(graphics, text, font, base.ForeColor, base.ForeColorOutline, ContentAlignment.MiddleLeft, bounds, false);
                                    }
                                }
                                offset += 10;
                            }
                        }
                    }
                    break;
                }
            }

            if (this.canChangeViewMode && this.showViewModeEllipses && this.calendarType == CalendarType.Calendar)
            {
                // Four dots, one per ViewMode name.
                int count = Enum.GetNames(typeof(ViewMode)).Length;
                int dotSize = 6;
                int dotSpacing = 20;
                // With 6 px dots every 20 px: (6+20)×4 − 40 = 64, half 32; at Width 280, left is
                // 108 and the dots sit at 108, 128, 148 and 168.
                float left = ((float)base.Width / 2f) - ((((dotSize + dotSpacing) * count) - (2 * dotSpacing)) / 2f);

                Color frameColor;
                // Dot colours follow previousButton's frame overrides set by ApplySkinColors, else
                // the general inactive and Active1 colours.
                Color? overrideColor = this.previousButton.OverrideFrameSkinColor;
                if (overrideColor.HasValue)
                {
                    frameColor = overrideColor.GetValueOrDefault();
                }
                else
                {
                    frameColor = DrawingSettings.General.Inactive;
                }
                using (Pen pen = new Pen(frameColor))
                {
                    overrideColor = this.previousButton.OverrideFramePressedSkinColor;
                    using (SolidBrush brush = new SolidBrush(overrideColor.HasValue ? overrideColor.GetValueOrDefault() : DrawingSettings.General.Active1))
                    {
                        for (int i = 0; i < count; i++)
                        {
                            bounds = new RectangleF(left + (i * dotSpacing), 43f, (float)dotSize, (float)dotSize);
                            // Only the dot whose index equals viewMode is filled; every dot gets
                            // an outline.
                            if (i == (int)this.viewMode)
                            {
                                graphics.FillEllipse(brush, bounds);
                            }
                            graphics.DrawEllipse(pen, bounds);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enforces a 280×320 minimum and derives the layout used by OnPaint and OnMouseDown. At
        /// 280×320 with the default buttons: headerHeight 76, dayWidth 279/7 ≈ 39.86, dayHeight
        /// 244/6 ≈ 40.67, month and year widths 69.75, heights ≈ 81.33.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            Size size = base.Size;
            if (size.Width < 280)
            {
                size.Width = 280;
            }
            if (size.Height < 320)
            {
                size.Height = 320;
            }
            base.Size = size;
            // Tied to nextButton's position: three times its Top plus its Height plus 20, so
            // moving or resizing that button changes the header.
            this.headerHeight = ((3 * this.nextButton.Top) + this.nextButton.Height) + 20;
            // Widths use Width − 1, so the last column's right edge lands on the last pixel column
            // inside the control.
            this.dayWidth = ((float)(base.Width - 1)) / 7f;
            this.dayHeight = ((float)(base.Height - this.headerHeight)) / 6f;
            this.yearWidth = ((float)(base.Width - 1)) / 4f;
            this.yearHeight = ((float)(base.Height - this.headerHeight)) / 3f;
            this.monthWidth = ((float)(base.Width - 1)) / 4f;
            this.monthHeight = ((float)(base.Height - this.headerHeight)) / 3f;
        }

        /// <summary>
        /// Handles the header press (Calendar type only) and then cell presses for the current
        /// view; the matching release is handled in OnMouseUp.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Ignores non-left buttons and a repeated press before release.
            if (e.Button != MouseButtons.Left || this.isMouseDown)
            {
                return;
            }
            this.isMouseDown = true;

            if (this.calendarType == CalendarType.Calendar)
            {
                // The hit zone is the header minus its bottom 6 px (70 px with default buttons); a
                // press there goes one view coarser, and ShowNextViewMode plays its own sound.
                RectangleF headerArea = new RectangleF(0f, 0f, (float)base.Width, this.headerHeight - 6f);
                if (headerArea.Contains((PointF)e.Location))
                {
                    this.ShowNextViewMode();
                    return;
                }
            }

            // Presses outside the grid, including the 6 px band below the header hit zone, do
            // nothing beyond setting isMouseDown.
            RectangleF area = new RectangleF(0f, this.headerHeight, (float)base.Width, base.Height - this.headerHeight);
            if (!area.Contains((PointF)e.Location))
            {
                return;
            }

            Point location = e.Location;
            int column;
            int row;
            int day;
            switch (this.viewMode)
            {
                case ViewMode.Days:
                {
                    // Maps the cell to a day: with offset 2, row 0 column 2 gives 0 + 2 + 1 − 2 =
                    // 1; blank leading or trailing cells fall outside 1..days and are dropped.
                    column = (int)(location.X / this.dayWidth);
                    row = (int)((location.Y - this.headerHeight) / this.dayHeight);
                    int selectedDay = (row * 7) + column + 1 - GetFirstDayOffset(this.calendarType, this.displayedDate);
                    if (selectedDay < 1 || selectedDay > GetDaysInMonth(this.calendarType, this.displayedDate))
                    {
                        return;
                    }
                    // The setter moves the displayed date as well and repaints.
                    // DateSelector offers 29 February in any year, so a year that has it is used.
                    int selectedYear = this.displayedDate.Year;
                    // For day 29 shown under February 2023: 2023, 2022 and 2021 fail, and 2020
                    // passes. Years 4 and below count upward, so the search stays at year 1 or
                    // later, which DateTime needs.
                    while (selectedDay > DateTime.DaysInMonth(selectedYear, this.displayedDate.Month))
                    {
                        selectedYear = selectedYear > 4 ? selectedYear - 1 : selectedYear + 1;
                    }
                    this.SelectedDateTime = new DateTime(selectedYear, this.displayedDate.Month, selectedDay);
                    break;
                }
                case ViewMode.Months:
                {
                    // Month is row × 4 + column + 1; the day is clamped to the new month, so
                    // showing 31 January 2023 and picking February gives 28 February 2023.
                    column = (int)(location.X / this.monthWidth);
                    row = (int)((location.Y - this.headerHeight) / this.monthHeight);
                    int month = (row * 4) + column + 1;
                    day = this.displayedDate.Day;
                    if (this.displayedDate.Day > DateTime.DaysInMonth(this.displayedDate.Year, month))
                    {
                        day = DateTime.DaysInMonth(this.displayedDate.Year, month);
                    }
                    this.displayedDate = new DateTime(this.displayedDate.Year, month, day);
                    break;
                }
                case ViewMode.Years:
                {
                    // Adds the cell index to the decade start: for 2024, row 1 column 0 is index
                    // 4, giving 2024; 29 February is clamped to 28 when a non-leap year is picked.
                    column = (int)(location.X / this.yearWidth);
                    row = (int)((location.Y - this.headerHeight) / this.yearHeight);
                    int index = (row * 4) + column;
                    int year = (this.displayedDate.Year / 10 * 10) + index;
                    day = this.displayedDate.Day;
                    if (this.displayedDate.Day > DateTime.DaysInMonth(year, this.displayedDate.Month))
                    {
                        day = DateTime.DaysInMonth(year, this.displayedDate.Month);
                    }
                    this.displayedDate = new DateTime(year, this.displayedDate.Month, day);
                    break;
                }
                case ViewMode.Decades:
                {
                    // Each cell adds ten years to the century start: row 0 column 2 in 2000–2099
                    // gives 2020, keeping the month and a clamped day.
                    column = (int)(location.X / this.yearWidth);
                    row = (int)((location.Y - this.headerHeight) / this.yearHeight);
                    int index = (row * 4) + column;
                    int year = (this.displayedDate.Year / 100 * 100) + (index * 10);
                    day = this.displayedDate.Day;
                    if (this.displayedDate.Day > DateTime.DaysInMonth(year, this.displayedDate.Month))
                    {
                        day = DateTime.DaysInMonth(year, this.displayedDate.Month);
                    }
                    this.displayedDate = new DateTime(year, this.displayedDate.Month, day);
                    break;
                }
            }

            // Repaints and plays the click sound only for a handled cell; rejected day presses
            // returned earlier.
            base.Invalidate();
            if (base.PlayAudioOnClick)
            {
                Sound.PlaySound();
            }
        }

        /// <summary>
        /// Clears isMouseDown even when released outside the grid. A release inside the grid steps
        /// one view finer, so in a coarser view the press sets the date and the release zooms in;
        /// in the day view ShowPreviousViewMode returns at once.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Left || !this.isMouseDown)
            {
                return;
            }
            this.isMouseDown = false;
            RectangleF area = new RectangleF(0f, this.headerHeight, (float)base.Width, base.Height - this.headerHeight);
            if (area.Contains((PointF)e.Location))
            {
                this.ShowPreviousViewMode();
            }
        }

        /// <summary>
        /// Gives the column of day 1 with weeks starting Monday: DayOfWeek Monday (1) gives 0,
        /// Sunday (0) gives −1 and wraps to 6. DateSelector always returns 0.
        /// </summary>
        private static int GetFirstDayOffset(CalendarType type, DateTime date)
        {
            int offset = 0;
            if (type == CalendarType.Calendar)
            {
                offset = (int)new DateTime(date.Year, date.Month, 1).DayOfWeek - 1;
                if (offset < 0)
                {
                    offset = 6;
                }
            }
            return offset;
        }

        /// <summary>
        /// Returns the real month length, except that DateSelector reports 29 for every February
        /// regardless of year.
        /// </summary>
        private static int GetDaysInMonth(CalendarType type, DateTime date)
        {
            int days = DateTime.DaysInMonth(date.Year, date.Month);
            if (type != CalendarType.Calendar && date.Month == 2)
            {
                days = 29;
            }
            return days;
        }

        /// <summary>
        /// Moves one view coarser without wrapping; at Decades it returns, and the sound plays only
        /// when the view actually changes.
        /// </summary>
        private void ShowNextViewMode()
        {
            if (!this.canChangeViewMode)
            {
                return;
            }
            int mode = (int)this.viewMode;
            mode++;
            if (mode >= Enum.GetNames(typeof(ViewMode)).Length)
            {
                return;
            }
            if (base.PlayAudioOnClick)
            {
                Sound.PlaySound();
            }
            this.viewMode = (ViewMode)mode;
            base.Invalidate();
        }

        /// <summary>
        /// Moves one view finer; at Days it returns without sound or repaint.
        /// </summary>
        private void ShowPreviousViewMode()
        {
            if (!this.canChangeViewMode)
            {
                return;
            }
            int mode = (int)this.viewMode;
            mode--;
            if (mode < 0)
            {
                return;
            }
            if (base.PlayAudioOnClick)
            {
                Sound.PlaySound();
            }
            this.viewMode = (ViewMode)mode;
            base.Invalidate();
        }

        /// <summary>
        /// Runs on release of any mouse button over the button and steps back one page: a month, a
        /// year, ten years or a hundred years by view. AddMonths clamps the day, so 31 March goes
        /// to 28 or 29 February. A step past DateTime's year range throws, and the empty catch then
        /// leaves displayedDate unchanged.
        /// </summary>
        private void PreviousButton_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                switch (this.viewMode)
                {
                    case ViewMode.Days:
                        this.displayedDate = this.displayedDate.AddMonths(-1);
                        break;
                    case ViewMode.Months:
                        this.displayedDate = this.displayedDate.AddYears(-1);
                        break;
                    case ViewMode.Years:
                        this.displayedDate = this.displayedDate.AddYears(-10);
                        break;
                    case ViewMode.Decades:
                        this.displayedDate = this.displayedDate.AddYears(-100);
                        break;
                }
                base.Invalidate();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Mirror of PreviousButton_MouseUp, stepping forward by the same amounts; selectedDate is
        /// never changed by paging.
        /// </summary>
        private void NextButton_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                switch (this.viewMode)
                {
                    case ViewMode.Days:
                        this.displayedDate = this.displayedDate.AddMonths(1);
                        break;
                    case ViewMode.Months:
                        this.displayedDate = this.displayedDate.AddYears(1);
                        break;
                    case ViewMode.Years:
                        this.displayedDate = this.displayedDate.AddYears(10);
                        break;
                    case ViewMode.Decades:
                        this.displayedDate = this.displayedDate.AddYears(100);
                        break;
                }
                base.Invalidate();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds two 35×35 buttons at (1, 7) and (244, 7), ending at x 279 inside the 280 width.
        /// Only nextButton is anchored top-right, so it follows the right edge when the control
        /// widens. It then sets the general font and colours and a 280×280 size, which is below the
        /// 320 height OnResize enforces.
        /// </summary>
        private void InitializeComponent()
        {
            this.previousButton = new ActionButton();
            this.nextButton = new ActionButton();
            base.SuspendLayout();

            this.previousButton.BackColor = Color.Transparent;
            this.previousButton.BackgroundImageLayout = ImageLayout.None;
            this.previousButton.Caption = string.Empty;
            this.previousButton.IgnoreDestinationScreen = true;
            this.previousButton.ImageFrame = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Radial_Frame_35x35;
            this.previousButton.ImageSurface = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Back_35x35;
            this.previousButton.Location = new Point(1, 7);
            this.previousButton.Name = "previousButton";
            this.previousButton.PlayAlwaysClickSound = true;
            this.previousButton.Size = new Size(35, 35);
            this.previousButton.TabIndex = 6;
            this.previousButton.UseNineSlice = false;
            this.previousButton.MouseUp += new MouseEventHandler(this.PreviousButton_MouseUp);

            this.nextButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.nextButton.BackColor = Color.Transparent;
            this.nextButton.BackgroundImageLayout = ImageLayout.None;
            this.nextButton.Caption = string.Empty;
            this.nextButton.IgnoreDestinationScreen = true;
            this.nextButton.ImageFrame = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Radial_Frame_35x35;
            this.nextButton.ImageSurface = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Next_35x35;
            this.nextButton.Location = new Point(244, 7);
            this.nextButton.Name = "nextButton";
            this.nextButton.PlayAlwaysClickSound = true;
            this.nextButton.Size = new Size(35, 35);
            this.nextButton.TabIndex = 5;
            this.nextButton.UseNineSlice = false;
            this.nextButton.MouseUp += new MouseEventHandler(this.NextButton_MouseUp);

            base.Controls.Add(this.nextButton);
            base.Controls.Add(this.previousButton);
            base.Font = DrawingSettings.General.FontRegular;
            base.ForeColor = DrawingSettings.General.ForeColor;
            this.ForeColorActive = DrawingSettings.General.ForeColorActive;
            base.ForeColorOutline = DrawingSettings.General.ForeColorOutline;
            this.ForeColorOutlineActive = DrawingSettings.General.ForeColorOutlineActive;
            base.Name = "MonthCalendar";
            base.Size = new Size(280, 280);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// The order matters: the step methods move by ±1, the dot index is compared with the
        /// integer value, and the member count sets the number of dots.
        /// </summary>
        private enum ViewMode
        {
            Days = 0,
            Months = 1,
            Years = 2,
            Decades = 3,
        }
    }
}
