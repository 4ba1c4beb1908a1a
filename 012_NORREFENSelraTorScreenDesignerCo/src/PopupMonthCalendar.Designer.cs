namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    partial class PopupMonthCalendar
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(!this.IsDisposed)
            {
                if (disposing && (this.monthCalendar1 != null))
                {
                    this.monthCalendar1.Dispose();
                    this.monthCalendar1 = null;
                }

                base.Dispose(disposing);
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.monthCalendar1 = new MonthCalendar();
            this.SuspendLayout();
            // 
            // monthCalendar1
            // 
            this.monthCalendar1.BackColor = System.Drawing.Color.Transparent;
            this.monthCalendar1.CalendarType = NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums.CalendarType.Calendar;
            this.monthCalendar1.ForeColorActive = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorActive;
            this.monthCalendar1.ForeColorOutlineActive = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Popup.ForeColorOutlineActive;
            this.monthCalendar1.Location = new System.Drawing.Point(50, 120);
            this.monthCalendar1.Name = "monthCalendar1";
            this.monthCalendar1.SelectedDateTime = new System.DateTime(2014, 7, 24, 16, 5, 35, 82);
            this.monthCalendar1.Size = new System.Drawing.Size(280, 320);
            this.monthCalendar1.TabIndex = 35;
            // 
            // PopupMonthCalendar
            // 
            this.ClientSize = new System.Drawing.Size(380, 525);
            this.Controls.Add(this.monthCalendar1);
            this.Headline1 = "eDigit";
            this.Headline2 = "MonthCalendar";
            this.Name = "PopupMonthCalendar";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
