/*
 * Draws each visible cell value of a spreadsheet pane as WinForms UI elements. The generator
 * implements the base layout hooks by keeping each value's unzoomed, pane-relative rectangle in
 * CellValueUIElement.RelativeRect. CellValueContainerUIElement is the renderer. Its
 * PositionChildElements first runs the base PerformLayout, then rebuilds its child list from the
 * generator's visuals and turns each relative rectangle into a zoomed control rectangle. Each
 * CellValueUIElement draws a plain string itself in DrawForeground, or hosts a
 * FormattedTextUIElement child for parsed formatted text. ClipSelf and Region limit drawing to the
 * value's clip column range.
 */
using System.Drawing;
using Infragistics.Documents.Excel;
using Infragistics.Controls.Core;
using Infragistics.Controls.Primitives;
using Infragistics.Controls.Text;
using Infragistics.Shared;
using Infragistics;
using Infragistics.Controls.Text.Primitives;
using System.Collections;
using System.Collections.Generic;
using System;
using Infragistics.Win;
using Infragistics.Win.UltraWinSpreadsheet;



namespace Infragistics.Controls.Grids.Core
{
	/// <summary>
	/// Helper for rendering cell values clipped at the boundary of a pane
	/// </summary>
	internal class SpreadsheetPaneCellValueGenerator : SpreadsheetPaneCellValueGeneratorBase<SpreadsheetPaneCellValueGenerator.CellValueUIElement>
	{
		#region Constructor

		public SpreadsheetPaneCellValueGenerator(SpreadsheetPane pane, ElementLayerInfo layerInfo)
			: base(pane, layerInfo)
		{
		}

		#endregion // Constructor

		/// <summary>
		/// Casts CurrentRenderer, so it only works while the current renderer is the element built
		/// by CreateRenderer.
		/// </summary>
		internal SpreadsheetPaneCellValueGenerator.CellValueContainerUIElement Container
		{
			get { return (SpreadsheetPaneCellValueGenerator.CellValueContainerUIElement)this.CurrentRenderer; }
		}

		#region Base Class Overrides

		#region CreateRenderer

		/// <summary>
		/// The container element is the renderer, and Container casts back to it, so the two must
		/// stay in step.
		/// </summary>
		protected override RenderLayerContentGenerator<SpreadsheetPane, ISpreadsheetGraphics>.Renderer CreateRenderer()
		{
			return new CellValueContainerUIElement(this);
		}

		#endregion // CreateRenderer

		#endregion // Base Class Overrides

		#region Methods

		#region CreateVisual

		/// <summary>
		/// New visuals are parented to the container; the base PerformLayout calls this only when
		/// no recycled visual is left.
		/// </summary>
		protected override CellValueUIElement CreateVisual()
		{
			CellValueUIElement cellValueContainerUIElement = new CellValueUIElement(this.Container);

			return cellValueContainerUIElement;
		}
		#endregion // CreateVisual

		#region GetBottomOfVisual

		/// <summary>
		/// Returns the height, not the bottom: the base Render adds GetOffsetTop to it, so a rect
		/// with top 40 and height 18 gives 40 + 18 = 58.
		/// </summary>
		protected override double GetBottomOfVisual(CellValueUIElement visual)
		{
			var rect = visual.RelativeRect;
			return rect.Height;
		}

		#endregion // GetBottomOfVisual

		#region GetContentLeft

		/// <summary>
		/// Content edges are the horizontal edges of the relative rectangle, in unzoomed pane
		/// units; the base Render uses them when an underline is clipped to the text area.
		/// </summary>
		protected override double GetContentLeft(CellValueUIElement visual)
		{
			var rect = visual.RelativeRect;
			return rect.Left;
		}

		#endregion // GetContentLeft

		#region GetContentRight

		protected override double GetContentRight(CellValueUIElement visual)
		{
			var rect = visual.RelativeRect;
			return rect.Right;
		}

		#endregion // GetContentRight

		#region GetOffsetLeft

		/// <summary>
		/// The offsets read the location that InitializeVisual and InitializeVisualOffset write.
		/// </summary>
		protected override double GetOffsetLeft(CellValueUIElement visual)
		{
			var rect = visual.RelativeRect;
			return rect.Left;
		}

		#endregion // GetOffsetLeft

		#region GetOffsetTop

		protected override double GetOffsetTop(CellValueUIElement visual)
		{
			var rect = visual.RelativeRect;
			return rect.Top;
		}

		#endregion // GetOffsetTop

		#region InitializeVisual
		/// <summary>
		/// The base calls this only when a visual is first bound to a value (new or recycled); it
		/// sets both the full rectangle and the value the element draws.
		/// </summary>
		protected override void InitializeVisual(CellValueUIElement visual, SpreadsheetCellValueInfo value, double left, double top, double right, double bottom)
		{
			visual.RelativeRect = RectangleF.FromLTRB((float)left, (float)top, (float)right, (float)bottom);
			visual.Value = value;
		}
		

		#endregion // InitializeVisual

		#region InitializeVisualOffset

		/// <summary>
		/// Only the location changes. A visual that kept its value from an earlier pass keeps the
		/// size it got when it was initialized.
		/// </summary>
		protected override void InitializeVisualOffset(CellValueUIElement visual, double left, double top)
		{
			var rect = visual.RelativeRect;
			rect.Location = new PointF((float)left, (float)top);
			visual.RelativeRect = rect;
		}
		#endregion // InitializeVisualOffset

		#region RemoveAllVisuals

		/// <summary>
		/// Clears the container's children directly; the cast needs ChildElements to be an
		/// ArrayList.
		/// </summary>
		protected override void RemoveAllVisuals()
		{
			((ArrayList)Container.ChildElements).Clear();
		}
		#endregion // RemoveAllVisuals

		#region RemoveVisual

		/// <summary>
		/// Called by the base for recycled visuals that no value claimed in the current pass.
		/// </summary>
		protected override void RemoveVisual(CellValueUIElement visual)
		{
			Container.ChildElements.Remove(visual);
		}

		#endregion // RemoveVisual

		#endregion // Methods

		#region CellValueContainerUIElement

		/// <summary>
		/// Renderer element that owns every CellValueUIElement as a child and lays them out in
		/// control coordinates.
		/// </summary>
		protected internal class CellValueContainerUIElement : SpreadsheetRenderer
		{
			#region Constructor

			internal CellValueContainerUIElement(SpreadsheetPaneCellValueGenerator owner)
					: base(owner)
			{
			}

			#endregion // Constructor

			#region Base class overrides

			#region PositionChildElements

			/// <summary>
			/// Syncs the generator's visuals with the pane's cell values, then re-adds each visual
			/// with a fresh Rect. The horizontal extent is recomputed from the value's column
			/// range, and the vertical extent comes from RelativeRect. For example, a column offset
			/// of 100, a LeftIndent of 3 and a zoom of 1.5 give ceil(154.5) = 155 pixels past the
			/// container's X.
			/// </summary>
			protected override void PositionChildElements()
			{
				SpreadsheetPaneCellValueGenerator generator = this.Generator;
				generator.PerformLayout();

				((ArrayList)this.ChildElements).Clear();

				IEnumerable<CellValueUIElement> visuals = generator.Visuals;

				SpreadsheetPane pane = generator.Control;
				// The row region's zoom level scales both axes here.
				double zoomLevel = pane.RowScrollRegion.ZoomLevel;

				var pos = this.Rect.Location;

				var columnScrollRegion = pane.ColumnScrollRegion;

				foreach (CellValueUIElement visual in visuals)
				{
					RectangleF visualRect = visual.RelativeRect;
					SpreadsheetCellValueInfo valueInfo = visual.Value;
					double left = columnScrollRegion.GetRelativeOffset((int)valueInfo.ValueStartColumnIndex, true);

					double right = columnScrollRegion.GetRelativeOffset((int)valueInfo.ValueEndColumnIndex, false);

					// Round up instead of down so the value does not leave gaps at the cell edges.
					visual.Rect = new Rectangle(
						pos.X + SpreadsheetUtilities.ToSpreadsheetInt(Math.Ceiling((left + valueInfo.LeftIndent) * zoomLevel)),
						pos.Y + SpreadsheetUtilities.ToSpreadsheetInt((visualRect.Top + valueInfo.TopIndent) * zoomLevel),
						(int)Math.Ceiling((right - left - (valueInfo.LeftIndent + valueInfo.RightIndent)) * zoomLevel),
						(int)Math.Ceiling((visualRect.Height - (valueInfo.TopIndent + valueInfo.BottomIndent)) * zoomLevel));

					// Children are added in the order the generator's dictionary enumerates its
					// values.
					this.ChildElements.Add(visual);
				}
			}

			#endregion // PositionChildElements

			#endregion // Base class overrides

			#region Properties

			#region Generator

			internal SpreadsheetPaneCellValueGenerator Generator
			{
				get { return (SpreadsheetPaneCellValueGenerator)this.Owner; }
			}

			#endregion // Generator

			#endregion // Properties
		}
		#endregion // CellValueContainerUIElement

		#region CellValueUIElement

		/// <summary>
		/// One cell value's element. RelativeRect and Value are set by the generator, and Rect is
		/// set by the container.
		/// </summary>
		internal class CellValueUIElement : UIElement
		{
			#region Member Variables

			/// <summary>
			/// Unzoomed and relative to the pane; Rect holds the zoomed control rectangle.
			/// </summary>
			internal RectangleF RelativeRect;

			internal SpreadsheetCellValueInfo Value;
			/// <summary>
			/// Created lazily in PositionChildElements and reused in later layout passes for the
			/// formatted-text child.
			/// </summary>
			private Infragistics.Win.FormattedLinkLabel.FormattedTextUIElement formattedTextUIElement;
			#endregion // Member Variables

			#region Constructor
			internal CellValueUIElement(CellValueContainerUIElement parent)
				: base(parent)
			{
			}
			#endregion // Constructor

			#region Base class overrides

			#region ClipSelf
			/// <summary>
			/// False only when there is a value, ClipRows is off and both clip column indices are
			/// null. A null value, ClipRows, or either clip index (for example ClipStart null and
			/// ClipEnd 5) gives true.
			/// </summary>
			protected override bool ClipSelf
			{
				get
				{
					SpreadsheetCellValueInfo valueInfo = this.Value;
					if (valueInfo != null && !valueInfo.ClipRows)
					{
						if (valueInfo.ClipStartColumnIndex == null)
							return valueInfo.ClipEndColumnIndex != null;
					}

					return true;
				}
			}
			#endregion // ClipSelf

			#region InitAppearance

			/// <summary>
			/// Drops BackColorAlpha from the requested flags so the base doesn't resolve it, and
			/// forces the element's back color to be transparent.
			/// </summary>
			protected override void InitAppearance(ref Win.AppearanceData appearance, ref Win.AppearancePropFlags requestedProps)
			{
				// We don't want to inherit the grid's back color alpha.
				requestedProps = requestedProps & ~AppearancePropFlags.BackColorAlpha;

				appearance.BackColorAlpha = Alpha.Transparent;

				base.InitAppearance(ref appearance, ref requestedProps);
			}

			#endregion // InitAppearance

			#region DrawForeground

			/// <summary>
			/// Draws only when FormattedText.Value is a non-empty string; parsed formatted text is
			/// drawn by the child built in PositionChildElements. Vertical Default and Distributed
			/// map to center. Horizontal General, Fill and any unlisted value map to near.
			/// </summary>
			protected override void DrawForeground(ref UIElementDrawParams drawParams)
			{
				SpreadsheetCellValueInfo valueInfo = this.Value;

				if (valueInfo != null)
				{
					WfSpreadsheetText formattedText = (WfSpreadsheetText)valueInfo.FormattedText;

					string value = formattedText != null ? formattedText.Value as string : null;

					if (!string.IsNullOrEmpty(value))
					{
						var renderer = (CellValueContainerUIElement)this.Parent;

						SpreadsheetPane pane = renderer.Generator.Control;
						WfSpreadsheetRenderCache renderCache = (WfSpreadsheetRenderCache)pane.Owner.RenderCache;
						StringFormatFlags format = StringFormatFlags.NoClip | StringFormatFlags.DisplayFormatControl;
						double zoomLevel = pane.RowScrollRegion.ZoomLevel;

						System.Drawing.Rectangle rect = this.Rect;

						// Text is kept on one line unless the computed wrap setting allows
						// wrapping.
						if (!valueInfo.ComputedWrapText)			
							format |= StringFormatFlags.NoWrap;

						StringAlignment vertAlign;

						switch (valueInfo.VerticalAlignment)
						{
							case VerticalCellAlignment.Top:
								vertAlign = StringAlignment.Near;
								break;

							default:
							case VerticalCellAlignment.Distributed:
								vertAlign = StringAlignment.Center;
								break;

							case VerticalCellAlignment.Bottom:
								vertAlign = StringAlignment.Far;
								break;
						}

						StringAlignment horzAlign;

						switch (valueInfo.HorizontalAlignment)
						{
							case HorizontalCellAlignment.Center:
							case HorizontalCellAlignment.Justify:
							case HorizontalCellAlignment.CenterAcrossSelection:
							case HorizontalCellAlignment.Distributed:
								horzAlign = StringAlignment.Center;
								break;

							default:
							case HorizontalCellAlignment.General:
								horzAlign = StringAlignment.Near;
								break;

							case HorizontalCellAlignment.Right:
								horzAlign = StringAlignment.Far;
								break;

						}

						StringFormat cachedStringFormat = drawParams.draw.GetCachedStringFormat(format, horzAlign, vertAlign, StringTrimming.None, System.Drawing.Text.HotkeyPrefix.None);
						
						// ClipDrawing is added so GDI output stays inside the layout bounds.
						GdiDrawStringFlags flags = DrawUtility.GetGdiDrawStringFlags(this) | GdiDrawStringFlags.ClipDrawing;

						var layoutBoundsF = new RectangleF(rect.X,
							rect.Y,
							rect.Width,
							rect.Height);

						// Shrinks only text that overflows, by the smaller of the two fit ratios.
						// A 50×20 rect with 100×15 text gives factors 0.5 and 1.33, so a zoom of 1
						// becomes 0.5.
						if (valueInfo.ShrinkToFit)
						{
							var hFactor = RelativeRect.Width / formattedText.Width;
							var vFactor = RelativeRect.Height / formattedText.Height;
							if (hFactor < 1 || vFactor < 1)
								zoomLevel = zoomLevel * Math.Min(hFactor, vFactor);
						}

						Font font = renderCache.GetScaledFont(formattedText.Format, zoomLevel);

						DrawStringParameters parameters = new DrawStringParameters(
							drawParams.Graphics, value, font, renderCache.GetBrush(valueInfo.Foreground), layoutBoundsF, cachedStringFormat, flags);

						// Width of one copy of the text at the effective zoom; the Fill loop steps
						// by it.
						float deltaX = (float)(formattedText.Width * zoomLevel);

						// Fill aligned text is repeated across the available width.
						do
						{
							// Always draws once. For Fill it keeps shifting right while the
							// remaining width exceeds deltaX. With a width of 100 and a deltaX of
							// 30, it draws at 0, 30 and 60, then stops with 10 left.
							DrawUtility.DrawString(ref parameters);

							layoutBoundsF.X += deltaX;
							layoutBoundsF.Width = Math.Max(layoutBoundsF.Width - deltaX, 0);

							parameters.LayoutBounds = layoutBoundsF;
						} while (valueInfo.HorizontalAlignment == HorizontalCellAlignment.Fill && layoutBoundsF.Width > deltaX);
					}
				}
			}
			#endregion // DrawForeground

			#region GetContext
			/// <summary>
			/// Hit context for a SpreadsheetCell is built from the value's start row and column,
			/// and Value is read without a null check.
			/// </summary>
			public override object GetContext(Type type, bool checkParentElementContexts)
			{
				if (type == typeof(Infragistics.Win.UltraWinSpreadsheet.SpreadsheetCell))
					return new Infragistics.Win.UltraWinSpreadsheet.SpreadsheetCell(this.Value.StartRowIndex, this.Value.StartColumnIndex);

				return base.GetContext(type, checkParentElementContexts);
			} 
			#endregion // GetContext

			#region Region

			/// <summary>
			/// The clip region spans ClipStart/ClipEnd columns when set, and the value's own
			/// columns otherwise. The vertical extent comes from RelativeRect, scaled by the column
			/// region's zoom.
			/// </summary>
			public override System.Drawing.Region Region
			{
				get
				{
					var valueInfoTemp = this.Value;
					if (valueInfoTemp != null)
					{
						var container = (CellValueContainerUIElement)this.Parent;
						var relativeLocaiton = container.Rect.Location;
						var scrollRegion = container.Generator.Control.ColumnScrollRegion;
						var zoomLevel = scrollRegion.ZoomLevel;
						var left = scrollRegion.GetRelativeOffset((int?)valueInfoTemp.ClipStartColumnIndex ?? valueInfoTemp.ValueStartColumnIndex, true);
						var right = scrollRegion.GetRelativeOffset((int?)valueInfoTemp.ClipEndColumnIndex ?? valueInfoTemp.ValueEndColumnIndex, false);

						Rectangle rect = new Rectangle(
							relativeLocaiton.X + SpreadsheetUtilities.ToSpreadsheetInt(Math.Ceiling(left * zoomLevel)),
							relativeLocaiton.Y + SpreadsheetUtilities.ToSpreadsheetInt(RelativeRect.Y * zoomLevel),
							(int)Math.Ceiling((right - left) * zoomLevel), 
							(int)Math.Ceiling(RelativeRect.Height * zoomLevel) );
						
						return new Region(rect);
					}

					return base.Region;
				}
			}

			#endregion // Region

			#region PositionChildElements

			/// <summary>
			/// Builds the formatted-text child only when FormattedText.Value is a
			/// ParsedFormattedTextValue. The children are cleared first, so a null or plain-string
			/// value leaves this element with no children. valueInfo is dereferenced without a null
			/// check.
			/// </summary>
			protected override void PositionChildElements()
			{
				var childElements = (ArrayList)this.ChildElements;

				childElements.Clear();

				SpreadsheetCellValueInfo valueInfo = this.Value;
				WfSpreadsheetText formattedText = (WfSpreadsheetText)valueInfo.FormattedText;

				if (formattedText == null)
					return;

				string value = formattedText.Value as string;

				// Plain text is drawn in DrawForeground.
				if (value != null)
					return;

				Win.FormattedLinkLabel.ParsedFormattedTextValue textValue = formattedText.Value as Win.FormattedLinkLabel.ParsedFormattedTextValue;

				if (textValue == null)
					return;

				if (formattedTextUIElement == null)
				{
					formattedTextUIElement = new Win.FormattedLinkLabel.FormattedTextUIElement(this);
				}

				VAlign verticalAlignment;

				// Justify and Distributed set a vertical distribution. There is no default case,
				// so any other value keeps the reused child's settings from the previous pass.
				switch (valueInfo.VerticalAlignment)
				{
					case VerticalCellAlignment.Default:
					case VerticalCellAlignment.Top:
					case VerticalCellAlignment.Center:
					case VerticalCellAlignment.Bottom:
						verticalAlignment = Infragistics.Win.UltraWinSpreadsheet.SpreadsheetUtilities.ConvertToVAlign(valueInfo.VerticalAlignment);
						formattedTextUIElement.DefaultVerticalAlignment = verticalAlignment;
						formattedTextUIElement.VerticalDistribution = null;
						break;

					case VerticalCellAlignment.Justify:
						formattedTextUIElement.DefaultVerticalAlignment = VAlign.Top;
						formattedTextUIElement.VerticalDistribution = Win.FormattedLinkLabel.VerticalDistribution.Justify;
						break;

					case VerticalCellAlignment.Distributed:
						formattedTextUIElement.DefaultVerticalAlignment = VAlign.Middle;
						formattedTextUIElement.VerticalDistribution = Win.FormattedLinkLabel.VerticalDistribution.Distributed;
						break;
				}

				var clippingRect = System.Drawing.Rectangle.Empty;
				
				var parent = (CellValueContainerUIElement)this.Parent;
				SpreadsheetPane pane = parent.Generator.Control;
				var zoomLevel = pane.RowScrollRegion.ZoomLevel;
				bool shrinkToFit = valueInfo.ShrinkToFit;

				// Shrink-to-fit reuses the cached scaled text when it exists. Otherwise it
				// measures: overflowing text is re-parsed at the reduced zoom and cached, and text
				// that fits is treated as not shrunk.
				if (shrinkToFit)
				{
					if (formattedText.CachedShrinkToFitParsedFormattedTextValue != null)
					{
						textValue = formattedText.CachedShrinkToFitParsedFormattedTextValue;
						clippingRect = this.Rect;
					}
					else
					{
						var hFactor = RelativeRect.Width / formattedText.Width;
						var vFactor = RelativeRect.Height / formattedText.Height;
						if (hFactor < 1 || vFactor < 1)
						{
							clippingRect = this.Rect;
							zoomLevel = zoomLevel * Math.Min(hFactor, vFactor);

							{
								var ss = this.Control as UltraSpreadsheet;
								var renderCache = (WfSpreadsheetRenderCache)ss.Implementation.SheetManager.OwnerState.RenderCache;
								// FormattedString values are re-parsed with their runs, and
								// strings or null are re-parsed as plain text. For any other value
								// type the unscaled text is kept, and that is what gets cached.
								FormattedString formattedString = valueInfo.Value as FormattedString;
								if (formattedString != null)
								{
									textValue = renderCache.CreateParsedFormattedText(formattedString, formattedText.Format, SpreadsheetUtilities.ToIGTextAlignment(valueInfo.HorizontalAlignment), false, zoomLevel, valueInfo.WrapText);
								}
								else if (valueInfo.Value is string || valueInfo.Value == null)
								{
									var textInfo = valueInfo.Value as string ?? string.Empty;
									textValue = renderCache.CreateParsedFormattedText(textInfo, formattedText.Format, SpreadsheetUtilities.ToIGTextAlignment(valueInfo.HorizontalAlignment), false, zoomLevel, valueInfo.WrapText);
								}
							}

							// Cache the scaled text since it only changes with the cell value.
							formattedText.CachedShrinkToFitParsedFormattedTextValue = textValue;
						}
						else
						{
							shrinkToFit = false;
						}
					}
				}

				// Unshrunk text gets a clip rect widened by 2 pixels on each side; a Rect at X 100
				// with width 50 becomes X 98 with width 54.
				if (!shrinkToFit)
				{
					// Widen the clipping rect so the last character in the line is not clipped.
					var r = this.Rect;
					r.X = r.X - 2;
					r.Width = r.Width + 4;
					clippingRect = r;
				}

				formattedTextUIElement.Value = textValue;

				formattedTextUIElement.Rect = clippingRect;

				// The child is re-added each pass because the child list was cleared above.
				childElements.Add(formattedTextUIElement);
			}

			#endregion // PositionChildElements

			#endregion // Base class overrides
		}
		#endregion // CellValueUIElement
	}
}
