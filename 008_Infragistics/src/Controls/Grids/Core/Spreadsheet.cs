/*
 * Holds the live state of a spreadsheet control (workbook, active worksheet, pane, selection and
 * cell, edit and undo state, display options) and keeps these parts in step as each one changes.
 * Most setters follow one pattern: compare with the stored value, store it, push it to the sheet
 * manager or view if one exists, queue invalidation flags, call VerifyState, then raise
 * PropertyChanged. Changes cascade: setting ActivePane sets ActiveSelection, which sets ActiveCell
 * and ActiveCellAsRange. Assigning a Workbook moves the registered owner wrapper from the old
 * workbook to the new one. The sheet manager is only built through VerifySheetManager, so code
 * that uses it checks for null first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Infragistics.Portable.Runtime;
using Infragistics.Collections;
using System.Drawing;
using Infragistics.Documents.Excel;
using Infragistics.Win.UltraWinSpreadsheet;

namespace Infragistics.Controls.Grids.Core
{
	[WFWidget("UltraSpreadsheet")]
	[WidgetAttribute("XamSpreadsheet")]
	[WidgetDependencyProperty]
	internal partial class Spreadsheet : PropertyChangeNotifierExtended, IWidgetInternalObject
	{
		#region Member Variables

		private const int AsyncPendingActiveCellValueChangeDelay = 250;
		/// <summary>
		/// Starting value of _fixedDecimalPlaceCount; the WidgetDefaultNumber(2d) on
		/// FixedDecimalPlaceCount states the same number, so keep the two in step.
		/// </summary>
		private const int DefaultFixedDecimalPlaceCount = 2;
		/// <summary>
		/// Starting value of _nameBoxWidth, repeated as WidgetDefaultNumber(102d) on NameBoxWidth;
		/// if either changes, change both.
		/// </summary>
		internal const double NameBoxWidthDefault = 102d;

		/// <summary>
		/// Wrapper returned through IWidgetInternalObject. While it is null, that getter builds a
		/// new wrapper on every read and does not store it here.
		/// </summary>
		internal UltraSpreadsheet ExternalObject;

		/// <summary>
		/// The view as last assigned through View; may be null.
		/// </summary>
		private ISpreadsheetView _view;
		/// <summary>
		/// Never null after construction: ViewResolved replaces a null view with a NullView.
		/// </summary>
		private ISpreadsheetView _viewResolved;
		private ExcelSheetPaneManager _sheetManager;
		private PixelConverter _pixelConverter;
		/// <summary>
		/// Kept with a strong reference here, while _ownerToRegister is the wrapper workbooks are
		/// given.
		/// </summary>
		private WorkbookOwner _workbookOwner;
		/// <summary>
		/// The same instance is passed to RegisterOwner and UnregisterOwner in OnWorkbookChanged;
		/// swapping it between the two calls would leave an old workbook still holding a
		/// registration.
		/// </summary>
		private IWorkbookOwner _ownerToRegister;
		private ReadOnlyNotifyCollection<SpreadsheetPane> _panes;
		private IPropertyChangeListener _listener;
		private SpreadsheetCommandsHelper _commands;
		/// <summary>
		/// Bit flags read and written through GetFlag, SetFlag and QueueInvalidation; IsInEditMode
		/// keeps its value here rather than in a field.
		/// </summary>
		private InternalFlags _flags;
		private DeferredOperation _deferredValidationOperation;
		private SpreadsheetCellEditManager _cellEditManager;
		private SpreadsheetTabEditManager _tabEditManager;
		/// <summary>
		/// Subscribed to the current undo manager's PropertyChanged; the UndoManager setter
		/// detaches it before replacing the manager.
		/// </summary>
		private WeakPropertyChangedHandler<Spreadsheet> _undoManagerHandler;
		/// <summary>
		/// Set to each new undo manager; OnWorkbookChanged uses it to clear the history tied to the
		/// outgoing workbook.
		/// </summary>
		private Undo.UndoManager _cachedUndoManager;
		private SpreadsheetTabManager _tabManager;
		private SelectionWorksheetCellFormat _activeSelectionCellFormat;
		private SpreadsheetCellRangeFormat _activeSelectionCellRangeFormat;
		/// <summary>
		/// Reset to null on every ActiveWorksheet change, so it never outlives the sheet it was
		/// built for.
		/// </summary>
		private List<SimpleNamedReference> _sortedSimpleNamedReferences;
		private NameBoxList _namedReferenceList;
		/// <summary>
		/// A count rather than a bool, so suspensions can nest; synchronization resumes only when
		/// it is back to zero.
		/// </summary>
		private int _suspendSynchronizationCount;
		private SelectionSnapshot _previousNameboxSnapshot;
		private SpreadsheetMouseOperation _mouseOperationWithCapture;
		private Tuple<TimedOperation, SpreadsheetCell> _asyncPendingActiveCellValueChange;
		private SpreadsheetCell _activeCell;
		private SpreadsheetCellRange _activeCellAsRange;
		private SpreadsheetPane _activePane;
		private SpreadsheetSelection _activeSelection;
		private Worksheet _activeWorksheet;
		private SpreadsheetCellEditMode _cellEditMode;
		private SpreadsheetEnterKeyNavigationDirection _enterKeyNavigationDirection;
		private bool _isFixedDecimalEnabled;
		private bool _isInEndMode;
		private bool _isRenamingWorksheet;
		private SpreadsheetCellSelectionMode _selectionMode;
		private Worksheet[] _selectedWorksheets;
		private Undo.UndoManager _undoManager;
		private Workbook _workbook;
		private string _nameBoxValue;
		private ISpreadsheetResourceProvider _resourceProvider;
		private bool _accessClipboardFailed;

		private EventHandler<SpreadsheetCommandExecutedEventArgs> _commandExecuted;
		private EventHandler<SpreadsheetCommandExecutingEventArgs> _commandExecuting;
		private EventHandler<SpreadsheetEditModeExitingEventArgs> _editModeExiting;
		private EventHandler<SpreadsheetEditModeExitedEventArgs> _editModeExited;
		private EventHandler<SpreadsheetEditModeEnteringEventArgs> _editModeEntering;
		private EventHandler<SpreadsheetEditModeEnteredEventArgs> _editModeEntered;
		private EventHandler<SpreadsheetEditModeValidationErrorEventArgs> _editModeValidationError;
		private EventHandler<SpreadsheetEditRangePasswordNeededEventArgs> _editRangePasswordNeeded;
		private EventHandler<SpreadsheetHyperlinkExecutingEventArgs> _hyperlinkExecuting;
		private EventHandler<SpreadsheetSelectionChangedEventArgs> _selectionChanged;
		private EventHandler<SpreadsheetUserPromptDisplayingEventArgs> _userPromptDisplaying;
		private EventHandler<SpreadsheetWorkbookDirtiedEventArgs> _workbookDirtied;

		/// <summary>
		/// The fields below start at their widget defaults, so a new instance matches the declared
		/// defaults without running any setter.
		/// </summary>
		private bool _areGridlinesVisible = true;
		private bool _areHeadersVisible = true;
		private int _fixedDecimalPlaceCount = DefaultFixedDecimalPlaceCount;
		private bool _isEnterKeyNavigationEnabled = true;
		private bool _isFormulaBarVisible = true;
		private bool _isUndoEnabled = true;
		private double _nameBoxWidth = NameBoxWidthDefault;
		private PointF? _validationInputMessagePosition = null;
		private int _zoomLevel = 100;

		#endregion // Member Variables

		#region Constructor and associated code.

        /// <summary>
        /// Order matters: the resolved view and the listener come first, then the sub-objects, the
        /// undo manager, and finally the workbook, whose setter uses the tab manager and the owner
        /// wrapper built here.
        /// </summary>
        public Spreadsheet()
        {
            // Runs first, so _viewResolved is set and InitializeEditManagers has run before any
            // later step can reach the view or the edit managers.
            this.ViewResolved = new NullView(this);

            // Routes property changes from the tab manager and the active selection to
            // OnPrivateSubObjectPropertyChanged; it has to exist before the listener helper call
            // below uses it.
            _listener = new PropertyChangeListener<Spreadsheet>(this, OnPrivateSubObjectPropertyChanged, false);
            // Wraps VerifyState so validation can run later rather than inline.
            _deferredValidationOperation = new DeferredOperation(this.VerifyState);
            this._commands = new SpreadsheetCommandsHelper();
            _panes = new ReadOnlyNotifyCollection<SpreadsheetPane>(new SpreadsheetPane[0]);
            _pixelConverter = new PixelConverter();
            _workbookOwner = new WorkbookOwner(this);
            _ownerToRegister = new WeakWorkbookOwner(_workbookOwner);
            _namedReferenceList = new NameBoxList(this);
            _activeSelectionCellFormat = new SelectionWorksheetCellFormat(this);
            // The range format does not copy the ranges; it calls GetSelectionCellRanges whenever
            // it needs them, so it follows the current selection.
            _activeSelectionCellRangeFormat = new SpreadsheetCellRangeFormat(
                _activeSelectionCellFormat,
                this.GetSelectionCellRanges);

            // Stores the new tab manager in _tabManager (passed by ref) and attaches _listener to
            // it; OnWorkbookChanged relies on _tabManager being set.
            PropertyChangeListenerList.ManageListenerHelper(ref _tabManager, new SpreadsheetTabManager(), _listener, false);

			// Set before the workbook, so _cachedUndoManager is already filled when
			// OnWorkbookChanged first runs.
			this.UndoManager = new Undo.UndoManager();
            // The flag is set by hand because _isUndoEnabled starts as true and the IsUndoEnabled
            // setter would see no change.
            SetFlag(InternalFlags.IsUndoEnabled, true);

            // A default workbook with one worksheet, named from the "NewSheetName" resource with
            // the argument 1, is made the selected sheet before being handed to the Workbook
            // setter.
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            Worksheet firstWorksheet = workbook.Worksheets.Add(SpreadsheetUtilities.GetResourceString("NewSheetName", 1));
            workbook.WindowOptions.SelectedWorksheet = firstWorksheet;
            this.Workbook = workbook;
        }

		#endregion // Constructor and Associated Code

		#region Public Properties

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public SpreadsheetCell ActiveCell
		{
			get { return _activeCell; }
			// _activeCell is stored before the selection is told, so any assignment of the same
			// cell that comes back during SetActiveCell stops at the equality check. Edit mode is
			// forced closed, so an editor never stays open on the cell being left.
			set
			{
				if (value != _activeCell)
				{
					SpreadsheetSelection selection = this.ActiveSelection;
					SpreadsheetCell newCell = value;
					_activeCell = value;

					this.DirtyActiveSelectionCellFormat();
					this.ForceExitEditMode(true);

					if (selection != null)
						selection.SetActiveCell(newCell, null);

					this.VerifyState();
					this.OnPropertyChanged("ActiveCell");
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public SpreadsheetPane ActivePane
		{
			get { return _activePane; }
			// Private, and the entry point of a cascade: the pane's selection, or null if the pane
			// is null, becomes ActiveSelection, which in turn sets ActiveCell and
			// ActiveCellAsRange.
			private set
			{
				if (value != _activePane)
				{
					SpreadsheetPane newPane = value;
					_activePane = value;

					this.ActiveSelection = newPane != null ? newPane.Selection : null;
					this.ForceExitEditMode(true);
					this.VerifyState();
					this.OnPropertyChanged("ActivePane");
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SpreadsheetSelection ActiveSelection
		{
			get { return _activeSelection; }
			// The outgoing selection goes back to Normal mode, so only the active selection
			// carries SelectionMode; the incoming one receives it below.
			private set
			{
				if (value != _activeSelection)
				{
					SpreadsheetSelection oldSelection = _activeSelection;
					SpreadsheetSelection newSelection = value;
					_activeSelection = value;

					if (oldSelection != null)
						oldSelection.CellSelectionMode = SpreadsheetCellSelectionMode.Normal;

					this.DirtyActiveSelectionCellFormat();
					this.QueueInvalidation(InternalFlags.NeedsNameBoxValueVerification);

					// A local copy of the old selection is passed by ref because _activeSelection
					// already holds the new one; the helper unhooks _listener from the old
					// selection and hooks it to the new.
					SpreadsheetSelection listenedSelection = oldSelection;
					PropertyChangeListenerList.ManageListenerHelperObj<SpreadsheetSelection>(ref listenedSelection, newSelection, _listener, false);

					// A null selection clears both ActiveCell and ActiveCellAsRange.
					this.ActiveCell = newSelection != null ? newSelection.ActiveCell : null;
					this.ActiveCellAsRange = newSelection != null ? newSelection.ActiveCellAsRange : null;

					if (newSelection != null)
						newSelection.CellSelectionMode = this.SelectionMode;

					this.VerifyState();
					this.OnPropertyChanged("ActiveSelection");
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SpreadsheetCellRangeFormat ActiveSelectionCellRangeFormat
		{
			get { return _activeSelectionCellRangeFormat; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Worksheet ActiveWorksheet
		{
			get { return _activeWorksheet; }
			// Changing sheets drops the cached named-reference list and queues a refresh of the
			// name box, the formula bar and the active cell value, then marks the sheet as
			// selected in the workbook's window options.
			set
			{
				if (value != _activeWorksheet)
				{
					Worksheet newWorksheet = value;
					_activeWorksheet = value;
					_sortedSimpleNamedReferences = null;

					this.QueueInvalidation(InternalFlags.NeedsNameBoxValueVerification | InternalFlags.NeedsFormulaBarValueVerification | InternalFlags.ActiveCellValue);

					if (newWorksheet != null && newWorksheet.Workbook != null)
						newWorksheet.Workbook.WindowOptions.SetSelectedWorksheet(newWorksheet, false);

					this.VerifyState();
					this.OnPropertyChanged("ActiveWorksheet");
				}
			}
		}

		[WidgetDefaultBoolean(true)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AreGridlinesVisible
		{
			get { return _areGridlinesVisible; }
			// While IsInitializingShowGridlines is set, only the field changes and the sheet
			// manager is left alone. VerifySheetManager may still leave _sheetManager null, hence
			// the check.
			set
			{
				if (value != _areGridlinesVisible)
				{
					_areGridlinesVisible = value;

					if (!this.GetFlag(InternalFlags.IsInitializingShowGridlines))
					{
						this.VerifySheetManager();

						if (_sheetManager != null)
							_sheetManager.SetShowGridlines(this.AreGridlinesVisible);
					}

					this.OnPropertyChanged("AreGridlinesVisible");
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[WidgetDefaultBoolean(true)]
		public bool AreHeadersVisible
		{
			get { return _areHeadersVisible; }
			// Same flow as AreGridlinesVisible, guarded by IsInitializingShowHeaders and pushed
			// through SetShowHeaders.
			set
			{
				if (value != _areHeadersVisible)
				{
					_areHeadersVisible = value;

					if (!this.GetFlag(InternalFlags.IsInitializingShowHeaders))
					{
						this.VerifySheetManager();

						if (_sheetManager != null)
							_sheetManager.SetShowHeaders(this.AreHeadersVisible);
					}

					this.OnPropertyChanged("AreHeadersVisible");
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public SpreadsheetCellEditMode CellEditMode
		{
			get { return _cellEditMode; }
			// The edit manager is called after the field is stored, so it reads the new mode.
			internal set
			{
				if (value != _cellEditMode)
				{
					_cellEditMode = value;
					_cellEditManager.OnCellEditModeChanged();
					this.OnPropertyChanged("CellEditMode");
				}
			}
		}

		public SpreadsheetEnterKeyNavigationDirection EnterKeyNavigationDirection
		{
			get { return _enterKeyNavigationDirection; }
			set
			{
				if (value != _enterKeyNavigationDirection)
				{
					_enterKeyNavigationDirection = value;
					this.OnPropertyChanged("EnterKeyNavigationDirection");
				}
			}
		}

		[WidgetDefaultNumber(2d)]
		public int FixedDecimalPlaceCount
		{
			get { return _fixedDecimalPlaceCount; }
			set
			{
				if (value != _fixedDecimalPlaceCount)
				{
					_fixedDecimalPlaceCount = value;
					this.OnPropertyChanged("FixedDecimalPlaceCount");
				}
			}
		}

		[WidgetDefaultBoolean(true)]
		public bool IsEnterKeyNavigationEnabled
		{
			get { return _isEnterKeyNavigationEnabled; }
			// Queues NotifyCanExecuteChanged because command availability can depend on this
			// setting.
			set
			{
				if (value != _isEnterKeyNavigationEnabled)
				{
					_isEnterKeyNavigationEnabled = value;
					this.QueueInvalidation(InternalFlags.NotifyCanExecuteChanged);
					this.OnPropertyChanged("IsEnterKeyNavigationEnabled");
				}
			}
		}

		public bool IsFixedDecimalEnabled
		{
			get { return _isFixedDecimalEnabled; }
			set
			{
				if (value != _isFixedDecimalEnabled)
				{
					_isFixedDecimalEnabled = value;
					this.OnPropertyChanged("IsFixedDecimalEnabled");
				}
			}
		}

		[WFSuppressWidgetMember]
		[WidgetDefaultBoolean(true)]
		public bool IsFormulaBarVisible
		{
			get { return _isFormulaBarVisible; }
			set
			{
				if (value != _isFormulaBarVisible)
				{
					_isFormulaBarVisible = value;
					this.OnPropertyChanged("IsFormulaBarVisible");
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsInEditMode
		{
			get { return this.GetFlag(InternalFlags.IsInEditMode); }
			// The value is kept in _flags. It is mirrored into the sheet manager's OwnerState only
			// if a sheet manager exists at that moment.
			internal set
			{
				if (value != this.IsInEditMode)
				{
					bool isInEditMode = value;
					this.SetFlag(InternalFlags.IsInEditMode, isInEditMode);
					this.QueueInvalidation(InternalFlags.NotifyCanExecuteChanged);

					if (_sheetManager != null)
						_sheetManager.OwnerState.IsInEditMode = isInEditMode;

					this.OnPropertyChanged("IsInEditMode");
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool IsInEndMode
		{
			get { return _isInEndMode; }
			set
			{
				if (value != _isInEndMode)
				{
					_isInEndMode = value;
					this.QueueInvalidation(InternalFlags.NotifyCanExecuteChanged);
					this.OnPropertyChanged("IsInEndMode");
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool IsRenamingWorksheet
		{
			get { return _isRenamingWorksheet; }
			private set
			{
				if (value != _isRenamingWorksheet)
				{
					_isRenamingWorksheet = value;
					this.OnPropertyChanged("IsRenamingWorksheet");
				}
			}
		}

		[WidgetDefaultBoolean(true)]
		public bool IsUndoEnabled
		{
			get { return _isUndoEnabled; }
			// Switching undo either on or off clears the current manager's history, so no entries
			// from before the switch remain.
			set
			{
				if (value != _isUndoEnabled)
				{
					_isUndoEnabled = value;
					this.ClearUndoHistory(this.UndoManager);
					this.SetFlag(InternalFlags.IsUndoEnabled, value);
					this.OnPropertyChanged("IsUndoEnabled");
				}
			}
		}

		[WFSuppressWidgetMember]
		[WidgetDefaultNumber(102d)]
		public double NameBoxWidth
		{
			get { return _nameBoxWidth; }
			// The resolved view is told after the field changes; it is never null, so a missing
			// view does not need a check here.
			set
			{
				if (value != _nameBoxWidth)
				{
					_nameBoxWidth = value;
					_viewResolved.OnNameBoxWidthChanged();
					this.OnPropertyChanged("NameBoxWidth");
				}
			}
		}

		[SuppressWidgetMember]
		public ReadOnlyNotifyCollection<SpreadsheetPane> Panes
		{
			get { return _panes; }
		}

		public SpreadsheetCellSelectionMode SelectionMode
		{
			get { return _selectionMode; }
			// Only the active selection receives the new mode; the ActiveSelection setter applies
			// it to any selection that becomes active later.
			set
			{
				if (value != _selectionMode)
				{
					_selectionMode = value;

					SpreadsheetSelection selection = this.ActiveSelection;

					if (selection != null)
						selection.CellSelectionMode = value;

					this.QueueInvalidation(InternalFlags.NotifyCanExecuteChanged);
					this.OnPropertyChanged("SelectionMode");
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Worksheet[] SelectedWorksheets
		{
			get { return _selectedWorksheets; }
			// Arrays are compared by reference, so a new array holding the same sheets still
			// counts as a change. A null entry throws ArgumentException, and sheets from different
			// workbooks throw InvalidOperationException. Both checks run before the field is
			// stored, so a failed set keeps the old array.
			set
			{
				if (value != _selectedWorksheets)
				{
					Worksheet[] oldWorksheets = _selectedWorksheets;
					Worksheet[] newWorksheets = value;
					bool wasMultiple = oldWorksheets != null && oldWorksheets.Length > 1;
					bool isMultiple = newWorksheets != null && newWorksheets.Length > 1;

					// Only a switch between one sheet and several queues this. For example, going
					// from [A] to [A, B] changes isMultiple from false to true, while going from
					// [A, B] to [B, C] does not queue it.
					if (isMultiple != wasMultiple)
						this.QueueInvalidation(InternalFlags.NotifyCanExecuteChanged);

					if (newWorksheets != null && newWorksheets.Length > 0)
					{
						foreach (Worksheet worksheet in newWorksheets)
						{
							if (worksheet == null)
								throw new ArgumentException();
						}

						for (int i = 1; i < newWorksheets.Length; i++)
						{
							if (newWorksheets[i].Workbook != newWorksheets[i - 1].Workbook)
								throw new InvalidOperationException();
						}

						_selectedWorksheets = value;

						Workbook workbook = newWorksheets[0].Workbook;

						// Every sheet in the workbook gets IsTabSelected set, so tabs not in the
						// new array are cleared. For example, with sheets A, B, C and an array [B,
						// C], A is cleared and B and C are set.
						foreach (Worksheet worksheet in workbook.Worksheets)
							worksheet.DisplayOptions.IsTabSelected = Array.IndexOf(newWorksheets, worksheet) >= 0;

						// The active sheet moves only if the workbook's selected sheet is outside
						// the new array, and synchronization is not suspended. In the [B, C]
						// example with A selected, ActiveWorksheet becomes B.
						if (!this.IsSynchronizationSuspended &&
							(workbook.WindowOptions.SelectedWorksheet == null ||
							Array.IndexOf(newWorksheets, workbook.WindowOptions.SelectedWorksheet) < 0))
						{
							this.ActiveWorksheet = newWorksheets.First();
						}
					}
					else
					{
						// A null or empty array is stored as is, and the tab flags are left
						// untouched.
						_selectedWorksheets = value;
					}

					this.VerifyState();
					this.OnPropertyChanged("SelectedWorksheets");
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Undo.UndoManager UndoManager
		{
			get { return _undoManager; }
			// Null is rejected; IsUndoEnabled = false is the way to turn undo off. The old
			// manager's history is cleared and its handler is detached before the new one is
			// hooked up.
			set
			{
				if (value != _undoManager)
				{
					if (value == null)
						throw new InvalidOperationException("UndoManager property can not be set to null. Set IsUndoEnabled to false instead.");

					Undo.UndoManager oldManager = _undoManager;
					Undo.UndoManager newManager = value;
					_undoManager = value;

					if (oldManager != null)
					{
						this.ClearUndoHistory(oldManager);

						if (_undoManagerHandler != null)
						{
							_undoManagerHandler.Detach();
							_undoManagerHandler = null;
						}
					}

					// Kept in step with _undoManager so OnWorkbookChanged can clear the manager
					// that is current when the workbook changes.
					_cachedUndoManager = newManager;

					if (newManager != null)
					{
						_undoManagerHandler = new WeakPropertyChangedHandler<Spreadsheet>(this, newManager, OnUndoManagerPropertyChanged);
						newManager.PropertyChanged += _undoManagerHandler.OnEvent;
					}

					this.QueueInvalidation(InternalFlags.NotifyCanExecuteChanged | InternalFlags.NeedsCanUndoRedoVerification);
					this.OnPropertyChanged("UndoManager");
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PointF? ValidationInputMessagePosition
		{
			get { return _validationInputMessagePosition; }
			// Pushed to the sheet manager's worksheet only if VerifySheetManager leaves a sheet
			// manager in place.
			set
			{
				if (value != _validationInputMessagePosition)
				{
					_validationInputMessagePosition = value;
					this.VerifySheetManager();

					if (_sheetManager != null)
						_sheetManager.Worksheet.ValidationInputMessagePosition = this.ValidationInputMessagePosition;

					this.OnPropertyChanged("ValidationInputMessagePosition");
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Workbook Workbook
		{
			get { return _workbook; }
			// The field is stored before OnWorkbookChanged runs, so code reached from there
			// already sees the new workbook through this property.
			set
			{
				if (value != _workbook)
				{
					Workbook oldWorkbook = _workbook;
					Workbook newWorkbook = value;
					_workbook = newWorkbook;

					this.QueueInvalidation(InternalFlags.NotifyCanExecuteChanged);
					this.OnWorkbookChanged(oldWorkbook, newWorkbook);
					this.OnPropertyChanged("Workbook");
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[WidgetDefaultNumber(100d)]
		public int ZoomLevel
		{
			get { return _zoomLevel; }
			// Outside initialization, the zoom is applied to the sheet manager through
			// ExecuteActionWithUndo, tagged as a Zoom operation. While IsInitializingZoomLevel is
			// set, only the field changes.
			set
			{
				if (value != _zoomLevel)
				{
					_zoomLevel = value;

					if (!this.GetFlag(InternalFlags.IsInitializingZoomLevel))
					{
						this.VerifySheetManager();

						if (_sheetManager != null)
						{
							this.ExecuteActionWithUndo(
								SpreadsheetTransactionOperation.Zoom,
								() => _sheetManager.SetZoom(this.ZoomLevel),
								null, false, null, true, false);
						}
					}

					this.OnPropertyChanged("ZoomLevel");
				}
			}
		}

		#endregion // Public Properties

		#region Internal Properties

		internal SpreadsheetCellRange ActiveCellAsRange
		{
			get { return _activeCellAsRange; }
			// Set only from the ActiveSelection setter. It queues a refresh of the name box, the
			// formula bar, the cell editor host and the active cell value.
			private set
			{
				if (value != _activeCellAsRange)
				{
					_activeCellAsRange = value;
					this.QueueInvalidation(InternalFlags.NeedsNameBoxValueVerification | InternalFlags.NeedsFormulaBarValueVerification | InternalFlags.UpdateCellEditorHost | InternalFlags.ActiveCellValue);
					this.VerifyState();
					this.OnPropertyChanged("ActiveCellAsRange");
				}
			}
		}

		internal SpreadsheetPane ActiveCellPane
		{
			// Null until a sheet manager exists.
			get
			{
				if (_sheetManager == null)
					return null;

				return _sheetManager.ActiveCellPane;
			}
		}

		internal SpreadsheetCellEditManager CellEditManager
		{
			get { return _cellEditManager; }
		}

		internal bool IsInEditModeResolved
		{
			// Also true while a worksheet tab is being edited, even when cell edit mode is off.
			get { return this.TabInEdit != null || this.IsInEditMode; }
		}

		internal bool IsInitializing
		{
			get { return this.GetFlag(InternalFlags.IsInitializing); }
		}

		internal bool IsInitializingCellEditor
		{
			get { return this.GetFlag(InternalFlags.IsInitializingCellEditor); }
		}

		internal bool IsSynchronizationSuspended
		{
			get { return _suspendSynchronizationCount > 0; }
		}

		internal SpreadsheetMouseOperation MouseOperationWithCapture
		{
			get { return _mouseOperationWithCapture; }
			// When capture is released (set to null) while NotifyCanExecuteChanged is pending, an
			// async verification is queued. A new capture, or a release with nothing pending,
			// queues nothing.
			set
			{
				if (value != _mouseOperationWithCapture)
				{
					_mouseOperationWithCapture = value;

					if (value == null && this.GetFlag(InternalFlags.NotifyCanExecuteChanged))
						this.QueueAsyncVerification();
				}
			}
		}

		internal IList<string> NameBoxItems
		{
			get { return _namedReferenceList; }
		}

		internal string NameBoxValue
		{
			get { return _nameBoxValue; }
			// The resolved view is notified after the field changes and before PropertyChanged is
			// raised.
			private set
			{
				if (value != _nameBoxValue)
				{
					_nameBoxValue = value;
					_viewResolved.OnNameBoxValueChanged();
					this.OnPropertyChanged("NameBoxValue");
				}
			}
		}

		internal bool NeedsFormatChangeNotification
		{
			get { return this.GetFlag(InternalFlags.NeedsFormatChangeNotification); }
			// The assigned value is ignored: any assignment, even false, queues the flag.
			set { this.QueueInvalidation(InternalFlags.NeedsFormatChangeNotification); }
		}

		internal bool NeedsFormulaBarValueVerification
		{
			get { return this.GetFlag(InternalFlags.NeedsFormulaBarValueVerification); }
			// Same rule: assigning false still queues the flag.
			set { this.QueueInvalidation(InternalFlags.NeedsFormulaBarValueVerification); }
		}

		internal PixelConverter PixelConverter
		{
			get { return _pixelConverter; }
		}

		internal ISpreadsheetResourceProvider ResourceProvider
		{
			get { return _resourceProvider; }
			// Reaches the sheet manager only if one already exists when the value changes.
			set
			{
				if (value != _resourceProvider)
				{
					_resourceProvider = value;

					if (_sheetManager != null)
						_sheetManager.ResourceProvider = value;

					this.OnPropertyChanged("ResourceProvider");
				}
			}
		}

		internal ExcelSheetPaneManager SheetManager
		{
			get { return _sheetManager; }
		}

		internal SpreadsheetTabEditManager TabEditManager
		{
			get { return _tabEditManager; }
		}

		internal SpreadsheetTabInfo TabInEdit
		{
			get
			{
				if (_tabManager == null)
					return null;

				return _tabManager.TabInEdit;
			}
		}

		internal SpreadsheetTabManager TabManager
		{
			get { return _tabManager; }
		}

		internal ISpreadsheetView View
		{
			get { return _view; }
			// No equality check: every assignment, even of the same view, goes through
			// ViewResolved. The sheet manager is verified only before IsInitialized is set, while
			// VerifyState runs for every non-null view.
			set
			{
				_view = value;
				this.ViewResolved = _view;

				if (value != null)
				{
					if (!this.GetFlag(InternalFlags.IsInitialized))
						this.VerifySheetManager();

					this.VerifyState();
				}
			}
		}

		internal ISpreadsheetView ViewResolved
		{
			get { return _viewResolved; }
			// A null value becomes a new NullView. Because each NullView is a fresh instance,
			// assigning null while a NullView is current still passes the check and rebuilds
			// everything.
			private set
			{
				ISpreadsheetView newView = value ?? new NullView(this);

				if (newView != _viewResolved || _viewResolved == null)
				{
					// Edit mode is closed before the view is swapped, so any open editor is closed
					// while the old view is still current. Then the render cache is rebuilt from
					// the new view and the edit managers are re-initialized for it.
					this.ForceExitEditMode(false);
					_viewResolved = newView;

					if (_sheetManager != null)
						_sheetManager.OwnerState.RenderCache = _viewResolved.CreateRenderCache();

					this.InitializeEditManagers();
				}
			}
		}

		#endregion // Internal Properties

		#region Private Methods

        /// <summary>
        /// Clears undo history tied to the old workbook, unregisters the owner wrapper from it and
        /// clears the invalid-value circles on each of its worksheets, then registers the wrapper
        /// with the new workbook. With a view present, state is verified at once; without one, an
        /// async verification is queued instead.
        /// </summary>
        private void OnWorkbookChanged(Workbook oldWorkbook, Workbook newWorkbook)
        {
            if (oldWorkbook != null)
            {
                this.ClearUndoHistory(this._cachedUndoManager, oldWorkbook);
                oldWorkbook.UnregisterOwner(_ownerToRegister);

                foreach (Worksheet workbookWorksheet in oldWorkbook.Worksheets)
                {
                    workbookWorksheet.CellsWithInvalidValueCircles.Clear();
                }
            }

            if (newWorkbook != null)
            {
                newWorkbook.RegisterOwner(_ownerToRegister);
            }

            ForceExitEditMode(true);
            // A workbook-dirtied notification pending for the old workbook is dropped, so it is
            // not raised for the new one.
            this.SetFlag(InternalFlags.NeedsWorkbookDirtiedNotification, false);
            
            // The tab manager takes the new workbook, which may be null.
            this._tabManager.Workbook = newWorkbook;

            if (this.View != null)
            {
                if (false == this.GetFlag(InternalFlags.IsInitialized))
                {
                    this.VerifySheetManager();
                }

                this.VerifyState();
            }
            else
            {
                this.QueueAsyncVerification();
            }
        }


		#endregion // Private Methods Area

		#region Internal Methods Area

        /// <summary>
        /// Virtual so a subclass can return its own wrapper; the base version builds one around
        /// this instance.
        /// </summary>
        internal virtual UltraSpreadsheet CreateExternalObject()
        {
            return new UltraSpreadsheet(this);
        }

		#endregion // Internal Methods Area

		#region Public methods area

        /// <summary>
        /// Performs a hit test on the <see cref="SpreadsheetPane"/> at the specified position.
        /// </summary>
        /// <param name="point">A <see cref="PointF"/> object specifying the origin of the hit test in client coordinates.</param>
        /// <returns><see cref="SpreadsheetHitTestResult"/> object specifying specific information about the element at the specified position. This returns null if the hit test fails</returns>
        public SpreadsheetHitTestResult HitTest(PointF point)
        {
            // Uses the resolved view, so when no view is set the NullView is asked; a null layout
            // manager makes the hit test return null.
            SpreadsheetAreaLayoutManager layoutManager = this.ViewResolved.GetLayoutManager();

            if (layoutManager == null)
            {
                return null;
            }

            return layoutManager.HitTest(point);
        }
		#endregion // Public Methods Area

		#region IWidgetInternalObject Members

		/// <summary>
		/// The stored wrapper is returned when set; otherwise a new one is built on every read and
		/// is not kept.
		/// </summary>
		object IWidgetInternalObject.ExternalObject
		{
			get { return this.ExternalObject ?? this.CreateExternalObject(); }
		}
		#endregion
	}
}
