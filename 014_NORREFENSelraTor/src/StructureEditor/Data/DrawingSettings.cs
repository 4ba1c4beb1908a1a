/*
 * Gathers the structure editor's shared drawing constants in one static class: colours, pens,
 * brushes and fonts, block and grid sizes, zoom limits, tooltip layout values, display texts and a
 * pattern for catalogue names. Several values are derived from others, and static initializers run
 * top to bottom, so a field may only read fields declared above it. The GDI+ objects are created
 * once, when the class is first used, and every caller shares them for the rest of the process.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace NORREFEN.SelraTor.StructureEditor.Data
{
	public static class DrawingSettings
	{
		#region Static members ---------------------------------------------------------------

		/// <summary>
		/// Alpha 50 of 255 makes the lime fill translucent, so the row beneath it stays visible.
		/// </summary>
		public static readonly Color InputRowColor = Color.FromArgb(50, Color.Lime);
		public static readonly Color CanEditColumnColor = Color.FromArgb(50, Color.Lime);

		public static readonly int DefaultToolTipVisibleTime = 20000;

		public static readonly float DefaultAdjustmentHandlesSize = 3.5f;

		public static readonly float DefaultDesignBlockRowHeight = 5f;
		public static readonly float DefaultDesignBlockHeaderHeight = 5f;
		public static readonly float DefaultDesignBlockColumnWidth = 5f;

		public static readonly int DefaultDesignBlockColumnEntries = 8;
		/// <summary>
		/// Least rows of a block: the caption row, four icon rows and one row for the run value.
		/// </summary>
		public static readonly int DefaultDesignBlockRowCount = 6;
		/// <summary>
		/// Has the same value as DefaultDesignBlockRowCount but is a separate field, so either can
		/// change alone.
		/// </summary>
		public static readonly int DefaultContainerRowCount = 6;
		/// <summary>
		/// Derived in order: 8 entries times a 5 wide column gives a block width of 40. This works
		/// only because both inputs are declared above; a field declared below would still be 0
		/// here.
		/// </summary>
		public static readonly float DefaultDesignBlockWidth = (DefaultDesignBlockColumnEntries * DefaultDesignBlockColumnWidth);

		/// <summary>
		/// The grid is half a column by half a row: 5 / 2 gives 2.5 on each axis.
		/// </summary>
		public static readonly float DefaultGridSizeX = DefaultDesignBlockColumnWidth / 2;
		public static readonly float DefaultGridSizeY = DefaultDesignBlockRowHeight / 2;

		/// <summary>
		/// The font constructors without a unit below also measure in points, which is the default
		/// unit.
		/// </summary>
		public static readonly Font DefaultCatalogueFont = new Font("Microsoft Sans Serif", 13f, FontStyle.Regular, GraphicsUnit.Point);

		public static readonly Font DefaultDesignBlockFont = new Font("Microsoft Sans Serif", 11f, FontStyle.Regular);
		public static readonly Font DefaultDesignBlockFontBold = new Font("Verdana", 11f, FontStyle.Bold);

		public static readonly Font DefaultConnectorShortNameFont = new Font("Verdana", 11f, FontStyle.Regular );
		public static readonly Font DefaultConnectorShortNameFontBold = new Font("Verdana", 11f, FontStyle.Bold );

		public static readonly Font DefaultConnectorModeFont = new Font("Verdana", 11f, FontStyle.Regular); 
		public static readonly Font DefaultConnectorModeFontSmall = new Font("Microsoft Sans Serif", 9.5f, FontStyle.Regular); 

		public static readonly Font DefaultFlagNodeFont = new Font("Microsoft Sans Serif", 11f, FontStyle.Regular );
		public static readonly float DefaultArrowSize = 3;
		public static readonly float DefaultArrowSizeSelected = 5;

		internal static readonly int DefaultSpacingX = 9;
		internal static readonly int DefaultSpacingY = 9;

		public static readonly float NotConnectedLinkLength = 10;

		public static readonly int DefaultZoomStep = 5;
		public static readonly int DefaultZoomFactor = 75;
		public static readonly int DefaultZoomFactorMaximum = 150;
		public static readonly float DefaultZoomFactorConnectorVisibility = 25;
		public static readonly float DefaultZoomFactorGridVisibility = 25;

		public static readonly DashStyle DefaultSelectionDashStyle = DashStyle.Solid;

		public static readonly Color DefaultBranchIndicatorColor = Color.Black;
		public static readonly float DefaultBranchIndicatorSize = 2;

		public static readonly Color DefaultMergeIndicatorColor = Color.Black;
		public static readonly float DefaultMergeIndicatorSize = 2;

		/// <summary>
		/// Matches only a whole string, ignoring whitespace at either end. It accepts either TID_
		/// followed by capital letters, digits or underscores, captured as "tid", or text between
		/// two tildes, captured as "res". For example "  TID_AB_1 " gives tid "TID_AB_1" and "~x
		/// y~" gives res "~x y~", while "TID_ab" fails on the small letters.
		/// </summary>
		public static readonly Regex RegexCatalogueName = new Regex( @"^\s*((?<tid>TID_[A-Z0-9_]*)|(?<res>~[^~]*~))\s*$", RegexOptions.IgnorePatternWhitespace );

		/// <summary>
		/// Unlike the readonly fields, this field and the other plain static fields can be
		/// reassigned at run time, and every later reader sees the new value.
		/// </summary>
		public static Color ConnectLinkToLinkColor = Color.FromArgb(0, 120, 215);

		public static float LinkNodeWidthUnknown = 0.5f;
		public static float LinkNodeWidthDifferent = 0.5f;

		/// <summary>
		/// The system colour is read once, when the class is initialized, so a later change to the
		/// system colours leaves this value as it was.
		/// </summary>
		public static readonly Color DefaultRulerLineColor = ControlPaint.LightLight(SystemColors.ControlText);
		public static readonly Color DefaultRulerProjectionColor = Color.FromArgb(0, 120, 215);
		public static readonly Color DefaultRulerPointerColor = Color.FromArgb(250, 250, 250);

		public static readonly Color DefaultLinkColorSelected = Color.FromArgb(0, 120, 215);
		public static Color DefaultLinkColorHighlighted = Color.YellowGreen;
		public static float DefaultLinkWidthSelected = 1f;
		public static float DefaultLinkWidthHighlighted = 1.2f;
		public static float DefaultLinkWidthDisabled = 1.5f;

		public static Color DefaultLinkColorDisabled = Color.Red;

		public static Color DefaultForeColorSelected = Color.FromArgb(250, 250, 250);
		public static readonly Color DefaultColorSelected = Color.FromArgb(0, 120, 215);

		/// <summary>
		/// Copies DefaultColorSelected, declared just above, so it must stay below it.
		/// </summary>
		public static readonly Color DefaultActivePatternColor = DefaultColorSelected;
		/// <summary>
		/// Draws backward diagonal lines in the selection colour at alpha 120 over a transparent
		/// background, so what lies beneath shows through.
		/// </summary>
		public static readonly HatchBrush DefaultCutHashBrush = new HatchBrush( HatchStyle.BackwardDiagonal, Color.FromArgb(120, DefaultColorSelected), Color.Transparent );

		/// <summary>
		/// Const values are compiled into every caller, so another assembly sees a change only
		/// after it is rebuilt, unlike the static readonly fields.
		/// </summary>
		public const int DefaultTooltipMaximumLength = 60;

		public const int DefaultTooltipPadLeftConnectorInputs = 15;
		public const int DefaultTooltipPadLeftConnectorOutputs = 14;
		public const int DefaultTooltipPadLeftNodes = 14;

		/// <summary>
		/// Measured in millimetres rather than points, so the tooltip text keeps a fixed physical
		/// size of 3 mm.
		/// </summary>
		public static readonly Font DefaultToolTipFont = new Font("Verdana", 3, FontStyle.Regular, GraphicsUnit.Millimeter);
		public static readonly Color DefaultToolTipBackColor = Color.FromArgb(250, 250, 250);
		public static readonly Color DefaultToolTipForeColor = SystemColors.ControlText;
		/// <summary>
		/// This pen, like every shared pen, brush and font here, serves all callers, so disposing
		/// it would break every later drawing that uses it.
		/// </summary>
		public static readonly Pen DefaulToolTipBorderPen = new Pen(ControlPaint.LightLight(SystemColors.ControlText));

		public static readonly Pen DefaultOverviewZoomPen = new Pen(Color.FromArgb(140, 0, 0, 0), 1.5f) {DashStyle = DashStyle.Dot};
		public static readonly Color DefaultNodeBackColor = Color.FromArgb(0, 69, 134);
		public static readonly Color DefaultNodeForeColor = Color.FromArgb(250, 250, 250);
		public static readonly Color DefaultFillColor = Color.FromArgb(255, 255, 255);
		public static readonly Color DefaultExecutionParameterColor = Color.FromArgb(192, 192, 192); // FFC0C0C0
		public static readonly Color DefaultDesignBlockCellBorderColor = Color.FromArgb(255, 255, 255); // FFFFFFFF
		public static readonly Color DefaultBorderColor = Color.FromArgb(129, 129, 129);
		public static readonly float DefaultTextLabelBorderWidth = 0.5f;

		/// <summary>
		/// A width of 0.01 scales with the graphics transform, so the line grows and shrinks with
		/// zoom.
		/// </summary>
		public static readonly Pen DefaultSystemDividingLinePen = new Pen(DefaultBorderColor, 0.01f); 	
		/// <summary>
		/// In GDI+ a pen of width 0 always draws one device pixel wide, whatever the zoom.
		/// </summary>
		public static readonly Pen DefaultBorderPen = new Pen(DefaultBorderColor, 0 );

		public static readonly Color DefaultTextColor = Color.FromArgb(31, 31, 31);
		public static readonly Color DefaultTextColorInvert = Color.FromArgb(250, 250, 250);
		public static readonly Color DefaultRunModeTextColor = Color.FromArgb(0, 69, 134);
		public static readonly Color DefaultLinkColor = Color.FromArgb(31, 31, 31);
		public static readonly Color DefaultContainerFlagLinkColor = Color.FromArgb(129, 129, 129);
		/// <summary>
		/// These two colours copy other fields, so a change to DefaultLinkColor or
		/// DefaultContainerFlagLinkColor carries over to them.
		/// </summary>
		public static readonly Color DefaultJumpLabelLinkColor =  DefaultLinkColor;
		public static readonly Color DefaultConstantLabelLinkColor =  DefaultContainerFlagLinkColor;
		public static readonly Color DefaultPlaceholderColor = Color.LightGray;

		public static readonly Color DefaultFbConfigColor = Color.FromArgb(100, 100, 255);

		public static readonly float DefaultPoolingModeOpacity = 0.5f;

		public static readonly Color DefaultValueForeColor = Color.FromArgb(129, 129, 129);
		/// <summary>
		/// Changed values are drawn in the normal text colour, while unchanged values use the grey
		/// DefaultValueForeColor.
		/// </summary>
		public static readonly Color DefaultValueForeColorChanged = DefaultTextColor;
		public static readonly Color DefaultValueBackColorChanged = ControlPaint.Light(Color.LightGray);

		public static readonly string DefaultTextMultipleNodeIds = "< multiple Node Ids >";

		public static readonly string DefaultTextDeactivated = "x";

		/// <summary>
		/// The default value of a run-after input that must be met.
		/// </summary>
		public static readonly string DefaultRunAfterRequired = "1";

		public static readonly string DefaultTextCycleFrequency = "Cycle Frequency [ms]";
		public static readonly string DefaultTextCycleOffset = "Cycle Offset [ms]";
		public static readonly string DefaultTextCyclePriority = "Cycle Priority";

		public static readonly string DefaultTextNoNode = "< not assigned >";

		public static readonly string DefaultTextRunMode = "Run Mode [-]";

		public static readonly string DefaultTextShort = "Short Name [-]";

		#endregion
	}
}
