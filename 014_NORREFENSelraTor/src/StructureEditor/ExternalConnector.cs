/*
 * Holds process-wide licence state in static properties, and draws a list box of connector items.
 * The licence values start at defaults and change only through the four setter methods; the
 * derived flags read those properties each time they are queried. The list box paints each item
 * itself. OnDrawItem maps the item to a catalogue and a text, then paints the background, a colour
 * swatch, any highlight, the text and the focus rectangle. RefreshItem re-inserts one item so its
 * text is drawn again.
 */
using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.StructureEditor
{
	public class ApplicationLicense
	{
		public static byte SecurityLevel { get; internal set; } = 10;
		public static bool	LicenseToUsePlugin	{ get; internal set; }
	
		public static string	Company { get; internal set; }			
		public static string	User { get; internal set; }				

		// The setters the plug-in's Main calls once the host's licence data has passed its check
		// (they keep their obfuscated names, under which Main calls them).
		public static void __n93814347edf129e926b64810(bool value) => LicenseToUsePlugin = value;
		public static void __n1309a81d5310f4a5197476bc(byte value) => SecurityLevel = value;
		public static void __nb407d3d52925dfe0409da5c1(string value) => Company = value;
		public static void __n2fd4f3b14f8708234abedc80(string value) => User = value;

		/// <summary>
		/// SecurityLevel starts at 10, so developer mode stays off until a setter stores 0.
		/// </summary>
		public static bool DeveloperMode => SecurityLevel == 0;
		/// <summary>
		/// Ordinal comparison makes the prefix test case-sensitive, and either of the two prefixes
		/// counts as internal.
		/// </summary>
		public static bool IsInternal => Company.StartsWith("examplesoft", System.StringComparison.Ordinal) || Company.StartsWith("example software house", System.StringComparison.Ordinal);

		public static string Phone => "+00 (0) 000 000 000";
		public static string Email => "support@company.example";
		public static string Website => "www.company.example";
	}

	public class ConnectorListBox : System.Windows.Forms.ListBox
	{
		public ConnectorListBox()
		{
			// Double buffering, with all painting done in WM_PAINT, keeps rows from flickering
			// while they repaint.
			this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint |
				 System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);			
			// OwnerDrawFixed sends the painting of every row, all of one height, through
			// OnDrawItem.
			this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
		}

		#region Draw Item

		protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
		{
			string text;

			System.Drawing.Rectangle r0, r1;		

			SelraTorConnectorCatalogue catalogue;

			// Index is -1 when there is no item to draw, so nothing is painted.
			bool isEmpty = this.Items.Count == 0 || e.Index < 0;
			if (isEmpty)
			{
				return;
			}

			text = Constants.Placeholder;

			// r0 is a square swatch as high as the row at the left edge, and r1 is the text area 2
			// pixels to its right. For a 200x16 row, r0 spans x 0–16 and r1 starts at x 18 with
			// width 182.
			r1 = new System.Drawing.Rectangle(e.Bounds.Height + 2, e.Bounds.Top, e.Bounds.Width - e.Bounds.Height - 2, e.Bounds.Height);
			r0 = new System.Drawing.Rectangle(0, e.Bounds.Top, e.Bounds.Height, e.Bounds.Height);

			// A catalogue is used directly, a connector gives its own Catalogue, and a container
			// flag gives its connector's Catalogue. Any other type keeps the placeholder text and
			// a null catalogue.
			catalogue = this.Items[e.Index] as SelraTorConnectorCatalogue;
			bool isCatalogue = catalogue != null;

			if (isCatalogue)
			{
				text = catalogue.Name;
			}
			else
			{
				SelraTorConnector vicOneConnector = this.Items[e.Index] as SelraTorConnector;
				bool isConnector = vicOneConnector != null;
				if (isConnector)
				{				
					catalogue = vicOneConnector.Catalogue;
					text = vicOneConnector.ToString();
				}
				else
				{
					SelraTorContainerFlag cf = this.Items[e.Index] as SelraTorContainerFlag;
					bool isCf = cf != null;
					if (isCf)
					{
						catalogue = cf.Connector.Catalogue;
						text = cf.ToString();
					}
				}
			}

			// Clearing the whole row first erases the highlight left from a previous paint.
			System.Drawing.Brush brush = new System.Drawing.SolidBrush(this.BackColor);

			try
			{
				e.Graphics.FillRectangle(brush, e.Bounds);
			}
			finally
			{
				if (brush != null)
				{					
					((System.IDisposable)(brush)).Dispose();
				}
			}

			bool isDisabled = (e.State & System.Windows.Forms.DrawItemState.Disabled) > 0;

			if (isDisabled)
			{
				e.Graphics.FillRectangle(System.Drawing.SystemBrushes.InactiveCaption, r0);
			}
			else
			{				
				e.Graphics.FillRectangle(NORREFEN.SelraTor.StructureEditor.Data.CreatePrimitives.GetBrush(NORREFEN.SelraTor.StructureEditor.Data.CreatePrimitives.GetBackColor(catalogue)), r0);
			}

			bool isSelected = (e.State & System.Windows.Forms.DrawItemState.Selected) > 0;

			// When there is a catalogue, only the text area is highlighted so the swatch stays
			// visible. Otherwise the whole row is.
			if (isSelected && catalogue != null)
			{
				if (isDisabled)
				{
					e.Graphics.FillRectangle(System.Drawing.SystemBrushes.InactiveCaption, r1);
				}
				else
				{
					e.Graphics.FillRectangle(System.Drawing.SystemBrushes.Highlight, r1);
				}
			}
			else if (isSelected)
			{
				e.Graphics.FillRectangle(System.Drawing.SystemBrushes.Highlight, e.Bounds);
			}

			if (isDisabled)
			{
				e.Graphics.DrawString(text, this.Font, System.Drawing.SystemBrushes.InactiveCaptionText, r1);
			}
			else
			{
				e.Graphics.DrawString(text, this.Font,
					isSelected ? System.Drawing.SystemBrushes.HighlightText : System.Drawing.SystemBrushes.ControlText, r1);
			}

			// DrawFocusRectangle draws only when the row's state includes focus.
			e.DrawFocusRectangle();
		}
		#endregion

		public void RefreshItem(int index)
		{
			// An index at or past Count, or a null item, is ignored.
			bool isInvalid = Items.Count <= index || Items[index] == null;
			if (!isInvalid)
			{
				int selectedIndex = this.SelectedIndex;
				// Inserting the same object and then removing the old slot makes the list box
				// re-read the item's text. The saved SelectedIndex is restored because the removal
				// can move the selection.
				this.Items.Insert(index, Items[index]);
				this.Items.RemoveAt(index + 1);
				this.SelectedIndex = selectedIndex;
			}
		}

		public void RefreshItems()
		{
			// This public method hides the protected base RefreshItems, so outside code can reload
			// every item's text.
			base.RefreshItems();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
	}
}
