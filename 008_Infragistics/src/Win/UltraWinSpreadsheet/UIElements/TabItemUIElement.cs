using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win;
using System.ComponentModel;
using Infragistics.Documents.Excel;
using Infragistics.Controls.Core;
using Infragistics.Controls.Grids.Core;

namespace Infragistics.Win.UltraWinSpreadsheet.UIElements
{
	#region TabItemUIElement class

	/// <summary>
	/// An element used to represent a sheet tab.
	/// </summary>
	public class TabItemUIElement : EditorContainerUIElement
	{
		#region Private Vars

		/// <summary>
		/// A sentinel version meaning the text width must be measured again on the next layout.
		/// </summary>
		private const int DirtyTextMeasureVersion = -1;

		/// <summary>
		/// The vertical spacing values are shared by GetPreferredHeight and PositionChildElements
		/// and must stay in step between them.
		/// </summary>
		private const int TopEdgeSpacing		= 4;
		private const int BottomEdgeSpacing		= 3;
		private const int ActiveTabHighlightHeight = 2;
		private const int HorizontalTextPadding	= 10;
		private const int UnselectedCustomColorPadding = 3;

		internal int TextMeasureVersion = DirtyTextMeasureVersion;

		private SpreadsheetTabInfo _tabInfo;
        
		private EmbeddableUIElementBase editorElement;

		#endregion // Private Vars

		#region Constructor
		/// <summary>
		/// Initializes a new <see cref="TabItemUIElement"/>
		/// </summary>
		/// <param name="parent"></param>
		public TabItemUIElement(TabItemAreaUIElement parent) : base(parent)
		{
		}

		#endregion

		#region Properties

			#region Public Properties

				#region EditorElement

		/// <summary>
		/// Returns the element associated with the edit overlay
		/// </summary>
		internal EmbeddableUIElementBase EditorElement
		{
			get
			{
				if (null == this.editorElement)
				{
					var spreadsheet = SpreadsheetUtilities.GetSpreadsheet(this);
    
					if (spreadsheet != null)
					{
						this.editorElement = GetEmbeddableElement(spreadsheet.TabItemEditor, spreadsheet.TabItemEditorOwner, this.TabInfo, null);
					}
				}

				return this.editorElement;
			}
		}
				#endregion //EditorElement
        	
				#region IsActive
		/// <summary>
		/// Indicates if this tab is active.
		/// </summary>
		public bool IsActive
		{
			get { return _tabInfo != null && _tabInfo.IsActive; }
		}
				#endregion // IsActive
        	
				#region IsMouseOver
                /// <summary>
                /// Returns true if the mouse is over the element
                /// </summary>
                internal bool IsMouseOver
                {
                    get
                    {
                        return _isMouseOver;
                    }
                }
				#endregion //IsMouseOver

				#region IsSelected

		/// <summary>
		/// Indicates if this tab is selected.
		/// </summary>
		public bool IsSelected
		{
			get	{ return _tabInfo != null && _tabInfo.IsSelected; }
		}
				#endregion // IsSelected

				#region TabInfo
		/// <summary>
		/// Returns the <see cref="SpreadsheetTabInfo"/> for the item.
		/// </summary>
		internal SpreadsheetTabInfo TabInfo
		{
			get
			{
				return _tabInfo;
			}
			set
			{
				if (value != _tabInfo)
				{
					if (null != _tabInfo)
					{
						_tabInfo.PropertyChanged -= OnTabInfoPropertyChanged;
					}

					_tabInfo = value;

					if (null != _tabInfo)
					{
						_tabInfo.PropertyChanged += OnTabInfoPropertyChanged;
					}

					this.DirtyTextMeasure(false);

					this.editorElement = null;
					this.DirtyChildElements();

					this.PrimaryContext = value != null ? value.Worksheet : null;
				}
			}

		}
				#endregion // TabInfo
        
				#region Worksheet

		/// <summary>
		/// Indicates the corresponding worksheet.
		/// </summary>
		public Worksheet Worksheet
		{
			get 
			{
				if (this._tabInfo == null)
					return null;

				return this._tabInfo.Worksheet; 
			}
		}
				#endregion // Worksheet

			#endregion // Public Properties

			#region PreferredWidth
			internal double PreferredWidth
			{
				get;
				set;
			}
			#endregion //PreferredWidth
		#endregion // Properties

		#region Methods

		#region Private Methods

			#region DirtyTextMeasure
		/// <summary>
		/// called to cause the next layout to remeasure the text
		/// </summary>
		internal void DirtyTextMeasure(bool dirtyParent)
		{
			// The sentinel is set first. Parents are dirtied only when asked, so a layout actually
			// runs to measure the text again.
			this.TextMeasureVersion = TabItemUIElement.DirtyTextMeasureVersion;

			if (dirtyParent && null != this.parentElement)
			{
				this.parentElement.DirtyChildElements();
				UIElement tabsArea = this.parentElement.Parent;

				if (tabsArea != null)
					tabsArea.DirtyChildElements();
			}
		}
			#endregion // DirtyTextMeasure

			#region GetPreferredHeight
		/// <summary>
		/// For a font height of 13 this gives 13 + 4 + 3 + 2 = 22.
		/// </summary>
		internal static double GetPreferredHeight(double fontHeight)
		{
			return fontHeight + TabItemUIElement.TopEdgeSpacing +
					   TabItemUIElement.BottomEdgeSpacing + 
						TabItemUIElement.ActiveTabHighlightHeight;
		}
			#endregion //GetPreferredHeight

			#region GetResourceIds
		/// <summary>
		/// Priority order is active, then selected, then hot-track, then normal. An active or
		/// selected tab never shows the hover colours.
		/// </summary>
		private void GetResourceIds(out SpreadsheetResourceId backgroundId, out SpreadsheetResourceId foregroundId)
		{
			if (null != _tabInfo)
			{
				if (_tabInfo.IsActive)
				{
					backgroundId = SpreadsheetResourceId.TabItemActiveBackground;
					foregroundId = SpreadsheetResourceId.TabItemActiveForeground;
					return;
				}
				else if (_tabInfo.IsSelected)
				{
					backgroundId = SpreadsheetResourceId.TabItemSelectedBackground;
					foregroundId = SpreadsheetResourceId.TabItemSelectedForeground;
					return;
				}
			}

			if (_isMouseOver)
			{
				backgroundId = SpreadsheetResourceId.TabItemHotTrackBackground;
				foregroundId = SpreadsheetResourceId.TabItemHotTrackForeground;
				return;
			}
			else
			{
				backgroundId = SpreadsheetResourceId.TabItemBackground;
				foregroundId = SpreadsheetResourceId.TabItemForeground;
				return;
			}
		}
			#endregion // GetResourceIds

			#region OnTabInfoPropertyChanged
		private void OnTabInfoPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// A null or empty property name means every property may have changed, so the text is
			// measured again.
			if (string.IsNullOrEmpty(e.PropertyName))
			{
				this.DirtyTextMeasure(true);

				return;
			}

			switch (e.PropertyName)
			{
				case "Name":
					this.DirtyTextMeasure(true);					
					break;
				case "Color":
					this.Invalidate();
					break;
                case "Visibility":
                    // We may have already drawn this item initially and 
                    // just set the width to 0. By dirtying the child elements
                    // we will get a new set of measure info from our parent container.
                    this.parentElement.DirtyChildElements();
                    break;
			}
		}
			#endregion // OnTabInfoPropertyChanged

			#region UpdatePreferredWidth
		internal void UpdatePreferredWidth(double textWidth)
		{
			// Padding is added on both sides, so a 40 px text gives a preferred width of 60.
			this.PreferredWidth = textWidth + 
					HorizontalTextPadding * 2;
		}
			#endregion //UpdatePreferredWidth

		#endregion //Private Methods

		#region Base Class Overrides

		#region BorderStyle
		/// <summary>
		/// Returns or sets a value indicating the style of border that should be drawn around the element.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			// The getter always returns Solid, whatever was set.
			get
			{
				return UIElementBorderStyle.Solid;
			}
			set
			{
				base.BorderStyle = value;
			}
		}
		#endregion // BorderStyle

		#region BorderSides

		/// <summary>
		/// Returns or sets which sides of the element will be drawn with borders.
		/// </summary>
		public override Border3DSide BorderSides
		{
			// Only the left and right sides are bordered, whatever was set.
			get { return Border3DSide.Left | Border3DSide.Right; }
			set { base.BorderSides = value; }
		}

		#endregion BorderSides

		#region DrawBackColor

		/// <summary>
		/// Draws the back color for the element.
		/// </summary>
		/// <param name="drawParams">Contains information about the current draw operation.</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			Rectangle backRect = this.RectInsideBorders;

			// Don't paint the top edge for non-active tabs. This was done to handle
			// the cohesive look for the active tab.
			//
			if (this._tabInfo == null || !this._tabInfo.IsActive)
			{
				backRect.Y++;
				backRect.Height--;			
			}

			drawParams.DrawBackColor(backRect);

			if (_tabInfo != null && !Infragistics.Documents.Excel.Utilities.ColorIsEmpty(_tabInfo.Color))
			{
				// A custom tab colour is drawn inset 3 px from the full rect, leaving the normal
				// back colour as a frame around it.
				backRect = Rectangle.Inflate(this.Rect, -3, -3);

				if (_tabInfo.IsSelected)
				{
					// The selected fill fades from transparent at the top to the tab colour at
					// alpha 123. The brush is 1 px taller on each side than the filled rect.
					backRect.Height -= 2;
					backRect.Inflate(0, -1);
					var fromColor = Color.Transparent;
					var toColor = Color.FromArgb(123, _tabInfo.Color);

					using (var lgb = new System.Drawing.Drawing2D.LinearGradientBrush(Rectangle.Inflate(backRect, 0, 1), fromColor, toColor, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
					{
						drawParams.Graphics.FillRectangle(lgb, backRect);
					}
				}
				else
				{
					var brush = drawParams.draw.GetBackBrush(_tabInfo.Color);
					drawParams.Graphics.FillRectangle(brush, backRect);
				}
			}
		}

		#endregion //DrawBackColor

		#region DrawBorders

		/// <summary>
		/// Draws the border for the element.
		/// </summary>
		/// <param name="drawParams">Contains information about the current draw operation.</param>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			Rectangle borderRect = this.Rect;

			// Spacing for the top edge was added to make the tab appear more cohesive/Excel-like.  A
			// spacing of 3 on the bottom is compensated by the ActiveTabHighlight that draws in that space.
			//
			if (this._tabInfo == null || !this._tabInfo.IsActive)
			{
				// Inactive tabs start their border 4 px lower. Every tab's border ends 5 px above
				// its bottom, leaving room for the highlight.
				borderRect.Y += 4;
				borderRect.Height -= 4;
			}

			borderRect.Height -= 5;

			drawParams.DrawBorders(this.BorderStyle, this.BorderSides, borderRect);

			// Draw a colored highlight line across the bottom border of the selected tab.
			// This color is defined by the Spreadsheet look.
			if (_tabInfo != null && _tabInfo.IsSelected)
			{
				// The 2 px highlight is drawn directly below the side borders.
				borderRect.Y = borderRect.Bottom;
				borderRect.Height = 2;

				Color colorToUse = SpreadsheetUtilities.GetSpreadsheet(this).SpreadsheetLook.GetResolvedColor( SpreadsheetResourceId.SelectedTabHighlight, false);

				Brush fillBrush = drawParams.draw.GetBackBrush(colorToUse);

				drawParams.Graphics.FillRectangle(fillBrush, borderRect);
			}
		}

		#endregion //DrawBorders

		#region InitAppearance
		/// <summary>
		/// Sets formatting requirements for the element
		/// </summary>
		/// <param name="appearance">The appearance parameters to be set</param>
		/// <param name="requestedProps">The properties requested to be set</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraSpreadsheet spreadsheet = SpreadsheetUtilities.GetSpreadsheet(this);

			if (SpreadsheetUtilities.RemoveAppearancePropFlags(ref requestedProps, AppearancePropFlags.BorderColor))
			{
				appearance.BorderColor = spreadsheet.SpreadsheetLook.TabAreaBorderColor;
			}

			SpreadsheetResourceId background, foreground;
			this.GetResourceIds(out background, out foreground);

			if (SpreadsheetUtilities.RemoveAppearancePropFlags(ref requestedProps, AppearancePropFlags.BackColor))
			{
				appearance.BackColor = spreadsheet.SpreadsheetLook.GetResolvedColor(background, false);
			}

			if (SpreadsheetUtilities.RemoveAppearancePropFlags(ref requestedProps, AppearancePropFlags.ForeColor))
			{
				appearance.ForeColor = spreadsheet.SpreadsheetLook.GetResolvedColor(foreground, false);

			}

			if (SpreadsheetUtilities.RemoveAppearancePropFlags(ref requestedProps, AppearancePropFlags.TextHAlign))
			{
				appearance.TextHAlign = HAlign.Center;
			}

			if (SpreadsheetUtilities.RemoveAppearancePropFlags(ref requestedProps, AppearancePropFlags.TextVAlign))
			{
				appearance.TextVAlign = VAlign.Middle;
			}

			if (SpreadsheetUtilities.RemoveAppearancePropFlags(ref requestedProps, AppearancePropFlags.FontBold))
			{
				appearance.FontData.Bold = _isMouseOver || (null != _tabInfo && _tabInfo.IsSelected) ? DefaultableBoolean.True : DefaultableBoolean.False;
			}

			// These flags are always cleared, even those set above, so the base does not override
			// the look's colours. All of FontData is cleared, not only Bold.
			requestedProps = requestedProps & ~(
				AppearancePropFlags.BorderColor |
				AppearancePropFlags.BackColor |
                AppearancePropFlags.BackColor2 |
                AppearancePropFlags.ForeColor |
                AppearancePropFlags.TextHAlign |
                AppearancePropFlags.TextVAlign |
                AppearancePropFlags.FontData
                );

			base.InitAppearance(ref appearance, ref requestedProps);
		}
		#endregion //InitAppearance

		#region IsElementDrawn
		/// <summary>
		/// Indicates if the element should be drawn
		/// </summary>
		public override bool IsElementDrawn
		{
			get
			{
				// hidden tabs are not drawn
				if (_tabInfo != null && _tabInfo.Visibility != WorksheetVisibility.Visible)
					return false;

				return true;
			}
		}
		#endregion //IsElementDrawn

		#region OnCaptureAborted
		/// <summary>
		/// Invoked when the mouse capture is aborted.
		/// </summary>
		protected internal override void OnCaptureAborted()
		{
			// The parent must be a TabItemAreaUIElement. Any other parent makes the cast throw.
			TabItemAreaUIElement elementArea = (TabItemAreaUIElement)(this.parentElement);

			elementArea.LayoutManager.OnLostMouseCaptureForTab();

			base.OnCaptureAborted();
		} 
		#endregion //OnCaptureAborted

        #region OnMouseDown
        /// <summary>
        /// Called when the left mouse button is pressed, before other mouse processing takes place.
        /// </summary>
        protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            var area = (TabItemAreaUIElement)this.parentElement;

            // The layout manager handles the press first. The base handling runs only when the
            // manager did not consume it.
            if (area.LayoutManager.OnMouseDownTab(new MouseProxy(this, e), this))
                return true;

            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement); 
        }
        #endregion //OnMouseDown

        #region OnMouseMove
        /// <summary>
        /// Called when the mouse is moved over this element and no operation is currently being performed.
        /// </summary>
        /// <param name="e">The arguments for this event</param>
        protected internal override void OnMouseMove(MouseEventArgs e)
        {
            var area = (TabItemAreaUIElement)this.parentElement;

            // if we're in the start drag timer and the mouse moves far enough then we should
            // start the drag
            area.LayoutManager.OnMouseMoveTab(new MouseProxy(this, e), this);

            base.OnMouseMove(e);
        }
        #endregion //OnMouseMove

        #region OnMouseUp
        /// <summary>
        /// Called when the left mouse button comes up
        /// </summary>
        /// <param name="e">The arguments for this event</param>
        protected internal override bool OnMouseUp(MouseEventArgs e)
        {
            var area = (TabItemAreaUIElement)this.parentElement;

            if (area.LayoutManager.OnMouseUpTab(new MouseProxy(this, e), this))
				return true;

            return base.OnMouseUp(e);
        }
        #endregion //OnMouseUp

		#region OnMouseEnterLeave
		private bool _isMouseOver;

		/// <summary>
		/// Invoked when the mouse enters the element.
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			_isMouseOver = true;
			this.Invalidate();
			base.OnMouseEnter();
		}

		/// <summary>
		/// Invoked when the mouse leaves the element.
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			_isMouseOver = false;
			this.Invalidate();
			base.OnMouseLeave();
		}
		#endregion //OnMouseEnterLeave

		#region PositionChildElements
		/// <summary>
		/// positions the child elements
		/// </summary>
		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();

			var rect = this.RectInsideBorders;
			var toRect = rect;
			toRect.Y = rect.Y + TopEdgeSpacing;
			// The editor gets the same spacing that GetPreferredHeight adds. An inside height of
			// 22 leaves 13 for the text.
			toRect.Height -= (TopEdgeSpacing + BottomEdgeSpacing + ActiveTabHighlightHeight);

			// This assumes the spreadsheet is found. Otherwise EditorElement is null and setting
			// its Rect throws.
			EmbeddableUIElementBase editorElement = this.EditorElement;
			editorElement.Rect = toRect;

			this.ChildElements.Add(editorElement);
		}
		#endregion //PositionChildElements
		#endregion //Base Class Overrides

		#endregion // Methods
	}
	#endregion // TabItemUIElement class
}
