/*
 * Shows text or RTF in a Windows Forms control by hosting a WPF FlowDocumentReader inside an
 * ElementHost that fills the control. InitializeComponent builds the host and reader once, in
 * scroll mode with system-colour brushes. The write-only Text property then replaces the reader's
 * document content.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Forms.Integration;
using System.Windows.Controls;
using System.Text;
using DataFormats = System.Windows.DataFormats;

namespace NORREFEN.SelraTor.Design
{
	public class FlowDocumentReaderEx : System.Windows.Forms.UserControl
	{
		#region Fields
		static readonly System.Drawing.Color LightPurple = System.Drawing.SystemColors.Menu;
		static readonly System.Drawing.Color Background = System.Drawing.SystemColors.Window;
		private System.Windows.Forms.Integration.ElementHost elementHost;
		private System.Windows.Controls.FlowDocumentReader flowDocumentReader;
		#endregion

		#region Properties
		public string Text
		{
			set
			{
				// Null or blank input becomes empty, so the Contains check below never gets null.
				if (string.IsNullOrWhiteSpace(value))
					value = string.Empty;

				MemoryStream stream = new MemoryStream(Encoding.Default.GetBytes(value));
				try
				{
					flowDocumentReader.UpdateLayout();
					flowDocumentReader.InvalidateVisual();

					TextRange tr = new TextRange(flowDocumentReader.Document.ContentStart, flowDocumentReader.Document.ContentEnd);
					// The range covers the document from start to end, so Load replaces
					// everything. Any "{\rtf1" in the value selects RTF: "{\rtf1 Hi}" loads as
					// RTF, while "Hi" loads as plain text.
					tr.Load(stream, value.Contains("{\\rtf1") ? DataFormats.Rtf : DataFormats.Text);
				}
				finally
				{
					if (stream != null)
						stream.Dispose();
				}
			}
		}
		#endregion

		#region Constructor
		public FlowDocumentReaderEx()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		private System.Windows.Media.SolidColorBrush GetBrush(System.Drawing.Color drawingColor)
		{
			// Copies the alpha, red, green and blue bytes unchanged into a WPF colour.
			return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(drawingColor.A, drawingColor.R, drawingColor.G, drawingColor.B));
		}

		private void InitializeComponent()
		{
			this.elementHost = new System.Windows.Forms.Integration.ElementHost();
			this.flowDocumentReader = new System.Windows.Controls.FlowDocumentReader();
			this.SuspendLayout();
			// 
			// elementHost
			// 
			this.elementHost.Location = new System.Drawing.Point(0, 25);
			this.elementHost.Name = "elementHost";
			this.elementHost.Size = new System.Drawing.Size(705, 227);
			this.elementHost.TabIndex = 0;
			this.elementHost.Child = this.flowDocumentReader;
			this.elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// flowDocumentReader
			// 
			this.flowDocumentReader.Name = "flowDocumentReader";
			this.flowDocumentReader.ViewingMode = System.Windows.Controls.FlowDocumentReaderViewingMode.Scroll;
			this.flowDocumentReader.Background = GetBrush(LightPurple);
			this.flowDocumentReader.Document = new System.Windows.Documents.FlowDocument();
			this.flowDocumentReader.Document.Background = GetBrush(Background);
			this.flowDocumentReader.BorderThickness = new System.Windows.Thickness(0, 0, 0, 0);
			// 
			// FlowDocumentReaderEx
			// 
			this.Name = "FlowDocumentReaderEx";
			this.Size = new System.Drawing.Size(705, 252);
			this.Controls.Add(this.elementHost);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
