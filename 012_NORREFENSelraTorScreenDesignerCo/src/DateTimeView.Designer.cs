using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Controls;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.DragDrop;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using System.Collections.Generic;
using DrawingSettings = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
	[Designer(typeof(NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.ControlDesigner))]
	[ToolboxBitmap(typeof(DateTimeView), "DateTimeView.ico")]
	[Category("Data")]
	[Serializable()]
	public class DateTimeView: BaseSkinControl, IControlInterface
	{
		public event System.EventHandler<SelraTorEventArgs> ControlValueChanged;

		private string mDestinationScreen = string.Empty;

		const int SegmentWidth = 341;
		const int SegmentHeight = 90;

		[NonSerialized]
		private Thread clockThread;

		[NonSerialized]
		private bool isRunning;

		private Bracket Bracket;
		private Label LabelWeekday;
		private Label LabelDayOfMonth;
		private Label LabelTime;

		public DateTimeView()
		{
			InitializeComponent();
			LabelTime.DrawingMode = DrawingMode;
			LabelWeekday.DrawingMode = DrawingMode;
			LabelDayOfMonth.DrawingMode = DrawingMode;
		}

		protected override void OnLoad(System.EventArgs e)
		{
			clockThread = new Thread(RunClock);
			clockThread.Name = "DateTimeView " + this.Name;
			clockThread.IsBackground = true;

			isRunning = true;
			clockThread.Start();
			base.OnLoad(e);
		}

		private void RunClock()
		{
			DateTime lastUpdate = default(DateTime);
			DateTime now = default(DateTime);

			now = DateTime.Now;
			lastUpdate = now.AddMinutes(-1);
			while (isRunning)
				try
				{
					if (lastUpdate.Minute != DateTime.Now.Minute)
					{
						lastUpdate = DateTime.Now;
						UpdateLabels();
					}
				}
				finally
				{
					System.Threading.Thread.Sleep(100);
				}
			clockThread = null;
		}

		private void UpdateLabels()
		{
			while(true)
			{
				if (this.InvokeRequired)
				{
					this.BeginInvoke(new System.Action(UpdateLabels));
					return;
				}

				System.DateTime DT = System.DateTime.Now;
				LabelTime.PreText = DT.ToString("HH:mm");
				LabelWeekday.PreText = DT.ToString("dddd, dd. MMM. yyyy");
				LabelDayOfMonth.PreText = DT.ToString("dd.");
				break;
			}
		}

		public void SetDesignAndTestMode(bool isTestMode)
		{ }

		public void SetValue(object sender, SelraTorEventArgs e)
		{ }

		public void Reset()
		{ }

		[Browsable(false)]
		public ConnectionPropertyCollection ConnectionProperties
		{
			get
			{
				return GetConnectionProperties();
			}
			set
			{
			}
		}

		public ConnectionPropertyCollection GetConnectionProperties()
		{
			return null;

		}

		public void ClearConnections()
		{ }

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public string DragDropWizard
		{
			get
			{
				return null;
			}
		}

		public void SetConnectionParameters(ConnectionProperty property, DragDrop.DragDropItem dragDropItem)
		{}

		protected override void OnClick(System.EventArgs e)
		{
			base.OnClick(e);
			Control1_Click(this, e);
		}

		private void Control1_Click(object sender, System.EventArgs e)
		{
			if (!string.IsNullOrWhiteSpace(mDestinationScreen))
			{
				IScreenViewer sc = base.ScreenViewer;
				if (sc != null)
					sc.SetScreenDestination(mDestinationScreen);
			}

			bool playAudio = PlayAudioOnClick;
			if (playAudio)
				NORREFEN.SelraTor.ScreenDesigner.Controls.Sound.PlaySound();
		}

		protected override void OnResize(EventArgs e)
		{
			Size = new Size(SegmentWidth, SegmentHeight);
			base.OnResize(e);
		}

		#region Overrides
		/// <summary>Get or sets drawing mode.</summary>
		[Category("Appearance")]
		[DefaultValueEx(typeof(System.Drawing.Drawing2D.SmoothingMode), "General.DrawingMode")]
		[Description("Get or sets drawing mode.")]
		[ControlUserMode(ControlUserModes.Both)]
		public override System.Drawing.Drawing2D.SmoothingMode DrawingMode
		{
			get
			{
				return base.DrawingMode;
			}
			set
			{
				var lDemo = base.DrawingMode == value;
				if (!lDemo)
				{
					base.DrawingMode = value;
					LabelTime.DrawingMode = base.DrawingMode;
					LabelWeekday.DrawingMode = base.DrawingMode;
					LabelDayOfMonth.DrawingMode = base.DrawingMode;
				}
			}
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			bool lf = this.IsDisposed;
			if (!lf && disposing)
			{
				ControlValueChanged = null;
				isRunning = false;
			}
			base.Dispose(disposing);
		}

		/// <summary>Get or sets the screen destination.</summary>
		[Category("Destination Screen")]
		[Description("Get or sets the screen destination.")]
		[ControlUserMode(ControlUserModes.UserMode)]
		[Editor(typeof(Controls.Editor.DestinationScreenEditor), typeof(UITypeEditor))]
		public string DestinationScreen
		{
			get
			{
				return mDestinationScreen;
			}
			set
			{
				var _wasDestinationScreen = !string.IsNullOrEmpty(value);

				if (_wasDestinationScreen)
					value = value.Trim();
				if (string.Compare(mDestinationScreen, value, StringComparison.Ordinal) == 0)
					return;

				mDestinationScreen = value;
			}
		}

		#region Appearance

		[Category("Appearance")]
		[DefaultValueEx(typeof(Font), "General.FontRegular")]
		[Description("Get or sets the item font.")]
		[Browsable(false)]
		[ControlUserMode(ControlUserModes.Both)]
		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				var _wasFont = (base.Font == value);
				if (!_wasFont)
					base.Font = value;
			}
		}

		/// <summary>Get or sets the color of the font style.</summary>
		[Category("Appearance")]
		[DefaultValueEx(typeof(Color), "DateTimeView.ForeColor")]
		[Description("Get or sets the color of the font style.")]
		[ControlUserMode(ControlUserModes.DesignMode)]
		public override Color ForeColor
		{
			get
			{
				return LabelWeekday.ForeColor;
			}
			set
			{
				bool _wasValue = true;
				if (LabelWeekday != null)
				{
					_wasValue = (LabelWeekday.ForeColor == value);
				}
				if (_wasValue)
					return;
				//new value
				LabelTime.ForeColor = value;
				LabelWeekday.ForeColor = value;
			}
		}

		/// <summary>Get or sets the color of the font style in active mode.</summary>
		[DefaultValueEx(typeof(Color), "DateTimeView.ForeColorActive")]
		[Category("Appearance")]
		[Description("Get or sets the color of the font style in active mode.")]
		[ControlUserMode(ControlUserModes.DesignMode)]
		public Color ForeColorActive
		{
			get
			{
				return LabelDayOfMonth.ForeColor;
			}
			set
			{
				bool _wasValueActive = true;
				if (LabelDayOfMonth != null)
				{
					_wasValueActive = (LabelDayOfMonth.ForeColor == value);
				}
				if (_wasValueActive)
					return;
				//new value
				LabelDayOfMonth.ForeColor = value;

			}
		}

		/// <summary>Get or sets the outline forecolor.</summary>
		[Category("Appearance")]
		[DefaultValueEx(typeof(Color), "DateTimeView.ForeColorOutline")]
		[Description("Get or sets the outline forecolor.")]
		[ControlUserMode(ControlUserModes.DesignMode)]
		public override Color ForeColorOutline
		{
			get
			{
				return LabelWeekday.ForeColorOutline;
			}
			set
			{
				bool _wasValue = true;
				if (LabelWeekday != null)
				{
					_wasValue = (LabelWeekday.ForeColorOutline == value);
				}
				if (_wasValue)
					return;
				//new value
				LabelTime.ForeColorOutline = value;
				LabelWeekday.ForeColorOutline = value;
			}
		}

		/// <summary>Get or sets the item forecolor of outline in active mode.</summary>
		[Category("Appearance")]
		[DefaultValueEx(typeof(Color), "DateTimeView.ForeColorOutlineActive")]
		[Description("Get or sets the item forecolor of outline in active mode.")]
		[ControlUserMode(ControlUserModes.DesignMode)]
		public Color ForeColorOutlineActive
		{
			get
			{
				return LabelDayOfMonth.ForeColorOutline;
			}
			set
			{
				var _wasValue = true;
				if (LabelDayOfMonth != null)
				{
					_wasValue = (LabelDayOfMonth.ForeColorOutline == value);
				}
				if (_wasValue)
					return;
				//new value
				LabelDayOfMonth.ForeColorOutline = value;
			}
		}
		/// <summary>Get or sets the glow effect of font style.</summary>
		[Category("Appearance")]
		[DefaultValue(typeof(bool), "False")]
		[Description("Get or sets the glow effect of font style.")]
		[ControlUserMode(ControlUserModes.DesignMode)]
		public override bool ShowGlow
		{
			get
			{
				return LabelDayOfMonth.ShowGlow;
			}
			set
			{
				bool _wasValue = true;
				if (LabelDayOfMonth != null)
				{
					_wasValue = (LabelDayOfMonth.ShowGlow == value);
				}
				if (_wasValue)
					return;
				//new value
				LabelDayOfMonth.ShowGlow = value;
			}
		}

		/// <summary>Get or sets the color of line.</summary>
		[Category("Appearance")]
		[DefaultValueEx(typeof(Color), "DateTimeView.Line")]
		[Description("Get or sets the color of line.")]
		[ControlUserMode(ControlUserModes.DesignMode)]
		public Color LineColor
		{
			get
			{
				return this.Bracket.BracketColor;
			}
			set
			{
				bool _wasValue = true;
				if (Bracket != null)
				{
					_wasValue = (Bracket.BracketColor == value);
				}
				if (_wasValue)
				{
					return;
				}
				this.Bracket.BracketColor = value;
			}
		}

		#endregion

		#region Web controls
		[Category("Appearance")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[Serialization(SerializationMode.Regular)]
		[Description("Gets the web string of all controls.")]
		public NORREFENFormCtrls WebControls
		{
			get
			{
				List<Control> ctrls = new List<Control>();
				foreach (Control ctrl in Controls)
				{
					ctrls.Add(ctrl);
				}
				return NORREFEN.SelraTor.ScreenDesigner.Controls.XmlExport.CreateXMLControlsCollection(ctrls.ToArray());
			}
		}
		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.LabelWeekday = new Label();
			this.LabelDayOfMonth = new Label();
			this.LabelTime = new Label();
			this.Bracket = new Bracket();
			this.SuspendLayout();
			// 
			// LabelWeekday
			// 
			this.LabelWeekday.BackColor = Color.Transparent;
			this.LabelWeekday.BackgroundImageLayout = ImageLayout.None;
			this.LabelWeekday.Font = DrawingSettings.DateTimeView.FontWeekday;
			this.LabelWeekday.ForeColor = DrawingSettings.DateTimeView.ForeColor;
			this.LabelWeekday.ForeColorOutline = DrawingSettings.DateTimeView.ForeColorOutline;
			this.LabelWeekday.Location = new Point(36, 16);
			this.LabelWeekday.Name = string.Empty;
			this.LabelWeekday.PreText = string.Empty;
			this.LabelWeekday.ShowValue = false;
			this.LabelWeekday.Size = new Size(131, 22);
			this.LabelWeekday.TabIndex = 2;
			this.LabelWeekday.UseSkin = false;
			this.LabelWeekday.Click += new System.EventHandler(this.Control1_Click);
			// 
			// LabelDayOfMonth
			// 
			this.LabelDayOfMonth.BackColor = Color.Transparent;
			this.LabelDayOfMonth.BackgroundImageLayout = ImageLayout.None;
			this.LabelDayOfMonth.Font = DrawingSettings.DateTimeView.FontDayOfMonth;
			this.LabelDayOfMonth.ForeColor = DrawingSettings.DateTimeView.ForeColorActive;
			this.LabelDayOfMonth.ForeColorOutline = DrawingSettings.DateTimeView.ForeColorOutlineActive;
			this.LabelDayOfMonth.Location = new Point(34, 35);
			this.LabelDayOfMonth.Name = string.Empty;
			this.LabelDayOfMonth.PreText = string.Empty;
			this.LabelDayOfMonth.ShowGlow = false;
			this.LabelDayOfMonth.ShowValue = false;
			this.LabelDayOfMonth.Size = new Size(133, 45);
			this.LabelDayOfMonth.TabIndex = 2;
			this.LabelDayOfMonth.UseSkin = false;
			this.LabelDayOfMonth.Click += new System.EventHandler(this.Control1_Click);
			// 
			// LabelTime
			// 
			this.LabelTime.BackColor = Color.Transparent;
			this.LabelTime.BackgroundImageLayout = ImageLayout.None;
			this.LabelTime.Font = DrawingSettings.DateTimeView.FontTime;
			this.LabelTime.ForeColor = DrawingSettings.DateTimeView.ForeColor;
			this.LabelTime.ForeColorOutline = DrawingSettings.DateTimeView.ForeColorOutline;
			this.LabelTime.Location = new Point(144, 1);
			this.LabelTime.Name = string.Empty;
			this.LabelTime.PreText = string.Empty;
			this.LabelTime.ShowValue = false;
			this.LabelTime.Size = new Size(199, 87);
			this.LabelTime.TabIndex = 2;
			this.LabelTime.TextAlign = ContentAlignment.MiddleRight;
			this.LabelTime.UseSkin = false;
			this.LabelTime.Click += new System.EventHandler(this.Control1_Click);
			// 
			// Bracket
			// 
			this.Bracket.BackColor = Color.Transparent;
			this.Bracket.BackgroundImageLayout = ImageLayout.None;
			this.Bracket.BracketColor = DrawingSettings.DateTimeView.Line;
			this.Bracket.Brackets = 1u;
			this.Bracket.ConnectionProperties = null;
			this.Bracket.HeaderHeight = 32u;
			this.Bracket.Location = new Point(24, 27);
			this.Bracket.Name = string.Empty;
			this.Bracket.Size = new Size(9, 39);
			this.Bracket.TabIndex = 1;
			this.Bracket.UseSkin = false;
			this.Bracket.Click += new System.EventHandler(this.Control1_Click);
			// 
			// DateTimeView
			// 
			this.BackColor = Color.Transparent;
			this.BackgroundImageLayout = ImageLayout.None;
			this.Controls.Add(this.LabelTime);
			this.Controls.Add(this.Bracket);
			this.Controls.Add(this.LabelDayOfMonth);
			this.Controls.Add(this.LabelWeekday);
			this.Font = DrawingSettings.General.FontRegular;
			this.Name = string.Empty;
			this.Size = new Size(SegmentWidth, SegmentHeight);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
