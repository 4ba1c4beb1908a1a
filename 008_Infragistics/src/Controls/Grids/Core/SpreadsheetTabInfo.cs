/*
 * Wraps one worksheet as the state behind a spreadsheet tab, mirroring its name, tab color and
 * visibility as properties that raise change notifications through SetField. Those mirrored values
 * are copied from the worksheet only when VerifyState runs, which the constructor does once.
 * Reported changes to Index, IsSelected, IsActive or ReverseZIndex recompute ZIndex, which orders
 * overlapping tabs. OnMouseDown turns a click on the tab into selection changes on the workbook's
 * worksheets and window options.
 */
using System;
using Infragistics.Documents.Excel;
using Infragistics.Shared;
using System.Linq;

namespace Infragistics.Controls.Grids.Core
{
	internal class SpreadsheetTabInfo : PropertyChangeNotifierExtended
	{
		#region Fields

		/// <summary>
		/// Starts as the empty color, and returns to it whenever ColorInfo is set to null.
		/// </summary>
		private System.Drawing.Color _color = Documents.Excel.ColorsInternal.Empty;
		private string _name;
		private readonly Worksheet _worksheet;
		private WorkbookColorInfo _colorInfo;
		private WorksheetVisibility _visibility;
		private bool _isSelected;
		private bool _isActive;
		private int _index;
		private double _actualWidth;
		/// <summary>
		/// Held through a weak reference so this object does not keep the tab's element alive.
		/// </summary>
		private WeakReference _element;
		private bool _isEditing;
		private bool _reverseZIndex;
		private int _zIndex;

		#endregion //Fields

		internal SpreadsheetTabInfo(Worksheet worksheet)
		{
			CoreUtilities.ValidateNotNull(worksheet, "worksheet");
			
			_worksheet = worksheet;
			this.VerifyState();
		}

		#region Base class overrides

		/// <summary>
		/// Only this object's own changes are handled here; when any of the four listed properties
		/// changes, ZIndex is recomputed before the base handling runs.
		/// </summary>
		internal override void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
		{
			if (sender == this)
			{
				switch (property)
				{
					case "IsActive":
					case "IsSelected":
					case "ReverseZIndex":
					case "Index":
						this.InitializeZIndex();
						break;
				}
			}
			base.OnSubObjectPropertyChanged(sender, property, extraInfo);
		}

		#endregion //Base class overrides

		#region Properties

		#region ActualWidth
		
		internal double ActualWidth
		{
			get
			{
				return _actualWidth;
			}
			set
			{
				this.SetField(ref _actualWidth, value, "ActualWidth");
			}
		}
		#endregion //ActualWidth
		
		#region Color

		public System.Drawing.Color Color
		{
			get
			{
				return _color;
			}
			private set
			{
				this.SetField(ref _color, value, "Color");
			}
		}
		#endregion //Color

		#region ColorInfo

		internal WorkbookColorInfo ColorInfo
		{
			get
			{
				return _colorInfo;
			}
			private set
			{
				// Color is re-resolved against the workbook only when SetField reports that
				// ColorInfo actually changed.
				if (this.SetField(ref _colorInfo, value, "ColorInfo"))
				{
					this.Color = _colorInfo == null ? 
						Documents.Excel.ColorsInternal.Empty :
						_colorInfo.GetResolvedColor(_worksheet.Workbook);					
				}
			}
		}

		#endregion //ColorInfo

		#region Element
		internal object Element
		{
			get
			{
				return CoreUtilities.GetWeakReferenceTargetSafe(_element);
			}
			set
			{
				_element = value == null ? null : new WeakReference(value);
			}
		}
		#endregion //Element

		#region Index

		public int Index
		{
			get
			{
				return _index;
			}
			internal set
			{
				this.SetField(ref _index, value, "Index");
			}
		}

		#endregion //Index
        
		#region IsActive

		public bool IsActive
		{
			get
			{
				return _isActive;
			}
			internal set
			{
				this.SetField(ref _isActive, value, "IsActive");
			}
		}

		#endregion //IsActive

		#region IsEditing

		public bool IsEditing
		{
			get
			{
				return _isEditing;
			}
			internal set
			{
				this.SetField(ref _isEditing, value, "IsEditing");
			}
		}

		#endregion //IsEditing

		#region IsSelected

		public bool IsSelected
		{
			get
			{
				return _isSelected;
			}
			internal set
			{
				this.SetField(ref _isSelected, value, "IsSelected");
			}
		}

		#endregion //IsSelected

		#region Name
		public string Name
		{
			get
			{
				return _name;
			}
			private set
			{
				this.SetField(ref _name, value, "Name");
			}
		}

		#endregion //Name

		#region ReverseZIndex

		internal bool ReverseZIndex
		{
			get
			{
				return _reverseZIndex;
			}
			set
			{
				this.SetField(ref _reverseZIndex, value, "ReverseZIndex");
			}
		}

		#endregion //ReverseZIndex
        
		#region Visibility

		public WorksheetVisibility Visibility
		{
			get
			{
				return _visibility;
			}
			private set
			{
				this.SetField(ref _visibility, value, "Visibility");
			}
		}

		#endregion //Visibility

		#region Worksheet

		internal Worksheet Worksheet
		{
			get
			{
				return _worksheet;
			}
		}

		#endregion //Worksheet
        
		#region ZIndex

		internal int ZIndex
		{
			get { return _zIndex; }
			private set
			{
				this.SetField(ref _zIndex, value, "ZIndex");
			}
		}

		#endregion //ZIndex
        
		#endregion //Properties

		#region Methods

		#region InitializeZIndex

		/// <summary>
		/// Selection and activity add large offsets so they outrank plain ordering. With Index 3
		/// and ReverseZIndex set, zIndex is -3, then 9997 if selected, then 59997 if also active.
		/// The layering holds only while indexes stay below 10000 in magnitude.
		/// </summary>
		private void InitializeZIndex()
		{

			int zIndex = this.Index;
			if (_reverseZIndex)
				zIndex *= -1;
			if (this.IsSelected)
				zIndex += 10000;
			if (this.IsActive)
				zIndex += 50000;
			this.ZIndex = zIndex;
		}

		#endregion //InitializeZIndex

		#region OnMouseDown
		
		internal void OnMouseDown(bool isCtrlKeyDown, bool isShiftKeyDown, bool isLeftButton)
		{
			var workbook = _worksheet.Workbook;
			// A worksheet with no workbook has no selection to change, so the click is ignored.
			if (workbook == null)
				return;

			var windowOptions = workbook.WindowOptions;

			if (isCtrlKeyDown)
			{
				// Ctrl toggles the tab: a selected tab that is not the workbook's selected
				// worksheet is deselected. Any other tab, including the selected worksheet itself,
				// ends up selected.
				if (windowOptions.SelectedWorksheet != _worksheet && this.IsSelected)
				{
					_worksheet.DisplayOptions.IsTabSelected = false;
					
				}
				else
				{
					_worksheet.DisplayOptions.IsTabSelected = true;
				}
			}
			else if (isShiftKeyDown)
			{
				// Select all visible sheets between the selected sheet and the new sheet.
				int newSheetIndex = _worksheet.Index;
				// With no selected worksheet, the range collapses to the clicked sheet alone.
				int activeSheetIndex = windowOptions.SelectedWorksheet == null 
					? newSheetIndex 
					: windowOptions.SelectedWorksheet.Index;

				int firstSheetIndeSelelectedlect = Math.Min(newSheetIndex, activeSheetIndex);
				int endSelectedSheetIndex = firstSheetIndeSelelectedlect == newSheetIndex
					? activeSheetIndex
					: newSheetIndex;

				// Every sheet is rewritten, so selections outside the range are cleared. Hidden
				// sheets inside the range are cleared too. For example, clicking sheet 5 while
				// sheet 2 is selected selects the visible sheets 2 through 5 and nothing else.
				for (int i = 0; i < workbook.Worksheets.Count; i++)
				{
					Worksheet currentSheet = workbook.Worksheets[i];
					currentSheet.DisplayOptions.IsTabSelected = 
						currentSheet.DisplayOptions.Visibility == WorksheetVisibility.Visible &&
						i >= firstSheetIndeSelelectedlect &&
						i <= endSelectedSheetIndex;
				}
			}
			else if ( false == isLeftButton && _worksheet.DisplayOptions.IsTabSelected )
			{
				// A non-left click on an already selected tab makes it the selected worksheet
				// without clearing the other selected tabs.
				windowOptions.SetSelectedWorksheet(_worksheet, false);
			}
			else
			{
				// If the selected sheet is not this sheet but all visible sheets are selected, we need to clear the 
				// selected sheets and just make this one the only selected sheet.
				bool resetSelectedSheets = windowOptions.SelectedWorksheet != _worksheet && 
					SpreadsheetUtilities.AreAllVisibleSheetsSelected(_worksheet.Workbook);
				// A plain click clears the other selected tabs only when another sheet is the
				// selected worksheet and every visible sheet is currently selected.
				windowOptions.SetSelectedWorksheet(_worksheet, resetSelectedSheets);
			}
		}
		#endregion //OnMouseDown

		#region VerifyState
		/// <summary>
		/// Setting ColorInfo here also refreshes Color. Any later change on the worksheet is not
		/// reflected until this runs again.
		/// </summary>
		internal void VerifyState()
		{
			this.Name = _worksheet.Name;
			this.ColorInfo = _worksheet.DisplayOptions.TabColorInfo;
			this.Visibility = _worksheet.DisplayOptions.Visibility;
		}
		#endregion //VerifyState

		#endregion //Methods
	}
}
