/*
 * Holds the editing state of one structure document and moves it between the model, the views on
 * screen and the host window. The model object in elements is replaced as a whole on loading and
 * on every undo or redo. Each replacement clears the per-container diagram cache and refills the
 * trees, grids and diagram from the new model. Undo works on serialized snapshots of the whole
 * model, kept newest first. Model change events mainly set IsChanged or refill a tree, while
 * mouse, drag and colour commands call RecordUndoState once they are done. View settings go to the
 * diagram view and are reported back to the host through events, and zoom and link style are also
 * stored per container so they come back when that container is shown again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using MindFusion.Diagramming;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Data;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using CreatePrimitives = NORREFEN.SelraTor.StructureEditor.Data.CreatePrimitives;

namespace NORREFEN.SelraTor.StructureEditor
{
    /// <summary>
    /// The core of the per-document editor: its state (elements, file, password, undo and redo
    /// snapshots), loading and saving, the view settings the host window mirrors, zoom, filling of
    /// the views, and the events the host window listens to.
    /// </summary>
    public partial class ConfigEditor
    {
        #region Constants

        /// <summary>File extension of the link and replace definition files.</summary>
        public const string DefinitionFileExtension = ".sld";

        /// <summary>Key of the document password (an MD5 hash) in the model's wizard properties.</summary>
        private const string PasswordProperty = "StructureEditor.Password";

        /// <summary>
        /// GroupCatalogues is also the starting value of SelectedGroupKey, so the catalogue group
        /// counts as selected until the user clicks another explorer group.
        /// </summary>
        private const string GroupCatalogues = "Catalogues";
        private const string GroupElements = "Elements";
        private const string GroupLayers = "Layers";
        /// <summary>
        /// Column of ConnectorTable whose cells FindRelationById compares with a connector object.
        /// </summary>
        private const string RelationIdColumn = "Id";

        /// <summary>Zoom steps (percent) and their display text, for the host's zoom list.</summary>
        public static readonly Dictionary<float, string> ZoomFactors = new Dictionary<float, string>
        {
            { 10f, "10%" }, { 25f, "25%" }, { 50f, "50%" }, { 75f, "75%" }, { 100f, "100%" }, { 125f, "125%" }, { 150f, "150%" }, { 200f, "200%" }
        };

        #endregion

        #region Static paths

        /// <summary>
        /// The definitions folder and the pane layout file both sit under this folder in the user's
        /// local application data.
        /// </summary>
        private static readonly string ApplicationFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "NORREFEN", "StructureEditor");

        /// <summary>Folder of the link and replace definitions.</summary>
        public static string DefinitionsFolder => Path.Combine(ApplicationFolder, "Definitions");

        /// <summary>Folder of the configuration being edited last (falls back to the definitions folder).</summary>
        public static string ConfigCurrentPath { get; private set; } = DefinitionsFolder;

        /// <summary>Folder the wizard add-ins are loaded from.</summary>
        private static string ApplicationWizardsFolder => Path.Combine(Path.GetDirectoryName(typeof(ConfigEditor).Assembly.Location) ?? string.Empty, "Wizards");

        /// <summary>File of the docked-pane layout.</summary>
        private static string StatePath => Path.Combine(ApplicationFolder, "DockState.bin");

        #endregion

        #region Fields

        /// <summary>
        /// The document's model. LoadFile and RestoreSnapshot replace the whole object, so a
        /// reference to the old model or its containers does not survive those calls.
        /// </summary>
        private SelraTorElements elements;
        private readonly Dictionary<string, IStructureEditorWizard> Wizards = new Dictionary<string, IStructureEditorWizard>();
        private readonly List<string> RecentNames = new List<string>();
        /// <summary>
        /// Serialized copies of the whole model, newest first. Once the history has been started,
        /// index 0 is the present state, so undo needs at least two entries.
        /// </summary>
        private readonly List<byte[]> UndoSnapshots = new List<byte[]>();
        /// <summary>
        /// States taken back by undo, newest first; DoRedo takes them from index 0.
        /// </summary>
        private readonly List<byte[]> RedoSnapshots = new List<byte[]>();
        /// <summary>
        /// One diagram per container drawn so far. The keys are model objects, so the cache is
        /// cleared whenever the model is replaced, and the diagrams are then drawn anew.
        /// </summary>
        private readonly Dictionary<SelraTorContainer, DiagramEx> ContainerDiagrams = new Dictionary<SelraTorContainer, DiagramEx>();
        /// <summary>
        /// Tree node of each layer in NavigationTree, rebuilt together with the tree by FillLayers.
        /// </summary>
        private readonly Dictionary<SelraTorLayer, UltraTreeNode> LayerNodes = new Dictionary<SelraTorLayer, UltraTreeNode>();
        /// <summary>
        /// A block can belong to several layers, so it maps to one tree node for each layer that
        /// lists it.
        /// </summary>
        private readonly Dictionary<DesignBlock, List<UltraTreeNode>> BlockNodes = new Dictionary<DesignBlock, List<UltraTreeNode>>();
        private readonly List<DesignBlock> Blocks = new List<DesignBlock>();
        private readonly List<SelraTorLayer> layers = new List<SelraTorLayer>();
        private readonly List<SelraTorVariable> Variables = new List<SelraTorVariable>();
        private readonly List<DesignItem> SelectedItems = new List<DesignItem>();
        private readonly List<SelraTorVariable> SelectedVariables = new List<SelraTorVariable>();
        private readonly Dictionary<string, SelraTorFunctionBlock> FunctionBlocksByName = new Dictionary<string, SelraTorFunctionBlock>();
        private List<DiagramLink> links;
        /// <summary>
        /// Set when a block is picked in the layer tree, even when that block is not on the diagram
        /// being shown.
        /// </summary>
        private Tuple<DesignBlock, SelraTorConnector> PendingSelection;
        private DesignBlockNode currentBlock;
        private LinkRoute guideRoute;
        private bool? reattachingOrigin;
        private bool keepExisting;
        private bool isReadOnly;
        private bool isRestrictedEdition;
        private int highlightIndex;
        private int highlightSpan = 5;
        private float savedZoomFactor = -1f;
        private PointF savedScrollPosition = PointF.Empty;
        private string filter = string.Empty;
        private string search = string.Empty;
        private string SelectedGroupKey = GroupCatalogues;
        private bool validateLinkDefinitions;
        private bool validateConnectorDropping;
        private bool deactivateUndoRedo;
        private LinkCrossings linkCrossing;

        /// <summary>
        /// Raised by the ShowConstantLabels, ShowAutoAlignNodes, UseFlagColors and Magnifier
        /// setters, in that order, instead of public events.
        /// </summary>
        private EventHandler<bool> showContantLabelsHandler;
        private EventHandler<bool> showAutoAlignNodesHandler;
        private EventHandler<bool> showFlagColorsHandler;
        private EventHandler<bool> magnifierVisibilityHandler;
        private EventHandler notesToolBoxItemsHandler;

        #endregion

        #region Events

        public event EventHandler<string> FilterChanged;
        public event EventHandler<string> SearchChanged;
        public event EventHandler<float> ZoomFactorChanged;
        public event EventHandler<string> StatusTextChanged;
        public event EventHandler<int> ProgressChanged;
        public event EventHandler<bool> GridVisibilityChanged;
        public event EventHandler<bool> RulerVisibilityChanged;
        public event EventHandler<bool> TooltipVisibilityChanged;
        public event EventHandler<UndoRedoEventArgs> UndoRedoChanged;
        public event EventHandler PropertyGridEnter;
        public event EventHandler PropertyGridLeave;
        public event EventHandler<bool> SimplifiedViewChanged;
        public event EventHandler<bool> LockTextLabelsStateChanged;
        public event EventHandler<bool> LinkStyleChanged;
        public event EventHandler ViewStyleChanged;
        public event EventHandler OverviewFilterChanged;
        public event EventHandler<LinkCrossings> LinkCrossingChanged;
        public event EventHandler DefinitionChanged;
        /// <summary>
        /// These three start with an empty handler, so raising them needs no null check and works
        /// with no subscriber.
        /// </summary>
        public event EventHandler RefreshNavigationStructureRequested = delegate { };
        public event EventHandler ExpandNavigationStructureRequested = delegate { };
        public event EventHandler FindRequested = delegate { };

        /// <summary>A client made by the client dialog (model events are off while it runs) goes into the client table.</summary>
        private void ElementAdded(object sender, SelraTorClient client) => ClientAdded(sender, client);

        #endregion

        #region Constructor

        public ConfigEditor()
        {
            // The designer controls must exist before the client menu items are added and before
            // the diagram view gets a container.
            InitializeComponent();
            AddClientMenuItems();
            // A new editor starts with an empty model, and the model's root container becomes the
            // view's active container.
            elements = new SelraTorElements();
            diagramView.ActiveContainer = elements.RootContainer;
            // Restricted edition applies outside developer mode when the license security level is
            // above 5. For example, level 6 is restricted and level 5 is not.
            isRestrictedEdition = !ApplicationLicense.DeveloperMode && ApplicationLicense.SecurityLevel > 5;
        }

        #endregion

        #region Document

        /// <summary>The file the document was loaded from or last saved to; empty for a new document.</summary>
        public string FileName { get; private set; } = string.Empty;

        /// <summary>True once the document has been changed since it was loaded or saved.</summary>
        public bool IsChanged { get; set; }

        /// <summary>The MD5 hash of the document password; empty when the document has none.</summary>
        public string Password
        {
            // A stored value that is not a string reads as empty, the same as a document without a
            // password.
            get { return elements.WizardProperties.TryGetValue(PasswordProperty, out var value) ? value as string ?? string.Empty : string.Empty; }
            set
            {
                // Blank or whitespace-only text removes the property instead of storing it, so "
                // " leaves the document without a password.
                if (string.IsNullOrWhiteSpace(value))
                    elements.DeleteWizardProperty(PasswordProperty);
                else
                    elements.SetWizardProperty(PasswordProperty, value);
            }
        }

        /// <summary>The version of the file format the document was written with.</summary>
        public Version ElementFileVersion => elements.FileVersion;

        public SelraTorContainer RootContainer => elements?.RootContainer;

        /// <summary>
        /// The root container's cached diagram once it has been drawn; until then, whatever diagram
        /// the view holds.
        /// </summary>
        public DiagramEx RootDiagram => RootContainer != null && ContainerDiagrams.TryGetValue(RootContainer, out var diagram) ? diagram : diagramView.DiagramEx;

        public Diagram ActiveDiagram => diagramView.Diagram;

        /// <summary>The newest snapshot (index 0) is the current state; undo goes back to the one before.</summary>
        public bool CanUndo => UndoSnapshots.Count > 1;

        public bool CanRedo => RedoSnapshots.Count > 0;

        /// <summary>Whether every function block is assigned to a client (a node).</summary>
        public bool ValidNodeAssignment => elements.ElementFunctionBlocks.All(block => block.Client != null);

        /// <summary>Whether the communication group is set.</summary>
        public bool ValidCommunicationGroup => !string.IsNullOrWhiteSpace(elements.CommunicationGroup);

        /// <summary>
        /// Loads a structure file. Any failure is shown to the user and reported as false, so the
        /// caller opens no tab.
        /// </summary>
        public bool LoadFile(string fileName)
        {
            // The library's own load is inside the try as well, so any exception ends in the
            // message box and a false result.
            try
            {
                // The new model is only kept once loading has finished. After an exception or a
                // null result, the editor keeps its present model, file name and history
                // untouched.
                var loaded = SelraTorElements.LoadFile(fileName);
                if (loaded == null)
                    return false;

                elements = loaded;
                FileName = fileName;
                ConfigCurrentPath = Path.GetDirectoryName(fileName);
                diagramView.ActiveContainer = elements.RootContainer;
                // The cached diagrams belong to the old model's containers and cannot be reused
                // for the new one.
                ContainerDiagrams.Clear();
                // The history is emptied here. The next FillElements that draws the diagram finds
                // 0 snapshots and no redo, so it starts the history again from the loaded and
                // drawn state.
                UndoSnapshots.Clear();
                RedoSnapshots.Clear();
                IsChanged = false;
                return true;
            }
            catch (Exception ex)
            {
                // The short text is the exception message with the file name two lines below it;
                // ex.ToString(), stack trace included, is passed as the detail text.
                CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, ex.Message + Environment.NewLine + Environment.NewLine + fileName, ex.ToString(), false, true);
                return false;
            }
        }

        /// <summary>Writes the document (compressed) to fileName and makes it the document's file.</summary>
        public void SaveFile(string fileName)
        {
            // Positions and zoom of the shown container are written into the model first;
            // otherwise the file would hold the node positions the model last received.
            StoreDiagramState();
            // The content of the notes box goes into the model as RTF; without a notes box, the
            // model's notes stay as they were.
            if (NotesBox != null)
                elements.Information.Notes = NotesBox.Rtf;
            // There is no try here: a failed write throws to the caller and leaves FileName,
            // ConfigCurrentPath and IsChanged as they were.
            SelraTorElements.SaveFile(elements, fileName);
            FileName = fileName;
            ConfigCurrentPath = Path.GetDirectoryName(fileName);
            IsChanged = false;
        }

        /// <summary>Writes the node positions and the zoom of the active container back to the model.</summary>
        private void StoreDiagramState()
        {
            // Only the active container's settings and diagram are read; nodes of other cached
            // diagrams are not visited here.
            if (diagramView.ActiveContainer?.Settings != null)
                diagramView.ActiveContainer.Settings.ZoomFactor = diagramView.ZoomFactor;
            if (diagramView.Diagram == null)
                return;
            // Only nodes tagged with a design item carry a model position; nodes with any other
            // tag, or none, are skipped.
            foreach (DiagramNode node in diagramView.Diagram.Nodes)
                if (node.Tag is DesignItem item)
                    item.Location = node.Bounds.Location;
        }

        #endregion

        #region Diagram settings

        /// <summary>
        /// Applies the view settings the host keeps in its settings and creates the root diagram.
        /// </summary>
        public void InitializeDiagram(bool simplifiedView, bool showGrid, bool showRuler, bool showTooltip, bool showConstantLabels,
            bool lockTextLabels, bool useFlagColors, bool showAutoAlignNodes, bool validateConnectorDropping, bool validateLinkDefinitions,
            LinkCrossings crossings)
        {
            diagramView.SimplifiedView = simplifiedView;
            diagramView.ShowConstantLabels = showConstantLabels;
            diagramView.LockTextLabels = lockTextLabels;
            diagramView.UseFlagColors = useFlagColors;
            diagramView.ShowToolTips = showTooltip;
            this.showAutoAlignNodes = showAutoAlignNodes;
            this.validateConnectorDropping = validateConnectorDropping;
            this.validateLinkDefinitions = validateLinkDefinitions;
            this.showRuler = showRuler;
            // The crossing style is stored before ResetDiagram, because a diagram made without a
            // previous one takes its crossings from linkCrossing.
            linkCrossing = crossings;
            if (RootContainer != null)
                ResetDiagram(RootContainer);
            // The first snapshot is taken after the settings and the root diagram are in place, so
            // undo stops at this state.
            ResetUndoHistory();
            // These two act on whatever diagram the view now shows, which is the new root diagram
            // when a root container exists.
            diagramView.Diagram.ShowGrid = showGrid;
            diagramView.Diagram.LinkCrossings = crossings;
        }

        private bool showRuler;
        private bool showAutoAlignNodes;
        private bool magnifier;

        public bool SimplifiedView
        {
            get { return diagramView.SimplifiedView; }
            set
            {
                // The guard skips the full redraw and the event when nothing changes, since the
                // host hands such states on to every editor.
                if (diagramView.SimplifiedView == value) return;
                diagramView.SimplifiedView = value;
                // The shown container is drawn again so that its nodes take the new style.
                DrawElements(DrawStyles.DrawCurrent, false);
                SimplifiedViewChanged?.Invoke(this, value);
            }
        }

        public bool ShowGrid
        {
            // Reads false while the view has no diagram.
            get { return diagramView.Diagram != null && diagramView.Diagram.ShowGrid; }
            set
            {
                // Every cached diagram gets the flag as well, so switching containers later shows
                // the same grid state. The event is raised even when the value did not change.
                foreach (var diagram in ContainerDiagrams.Values)
                    diagram.ShowGrid = value;
                if (diagramView.Diagram != null)
                    diagramView.Diagram.ShowGrid = value;
                GridVisibilityChanged?.Invoke(this, value);
            }
        }

        public bool ShowRuler
        {
            get { return showRuler; }
            set
            {
                // The ruler state lives only in this field and is reported through
                // RulerVisibilityChanged.
                showRuler = value;
                RulerVisibilityChanged?.Invoke(this, value);
            }
        }

        public bool ShowTooltip
        {
            get { return diagramView.ShowToolTips; }
            set
            {
                diagramView.ShowToolTips = value;
                TooltipVisibilityChanged?.Invoke(this, value);
            }
        }

        public bool ShowConstantLabels
        {
            get { return diagramView.ShowConstantLabels; }
            set
            {
                // Same guard as SimplifiedView: an unchanged value causes neither a redraw nor a
                // handler call.
                if (diagramView.ShowConstantLabels == value) return;
                diagramView.ShowConstantLabels = value;
                DrawElements(DrawStyles.DrawCurrent, false);
                showContantLabelsHandler?.Invoke(this, value);
            }
        }

        public bool ShowAutoAlignNodes
        {
            get { return showAutoAlignNodes; }
            set
            {
                showAutoAlignNodes = value;
                showAutoAlignNodesHandler?.Invoke(this, value);
            }
        }

        public bool UseFlagColors
        {
            get { return diagramView.UseFlagColors; }
            set
            {
                // Same guard: only a real change redraws the container and calls
                // showFlagColorsHandler.
                if (diagramView.UseFlagColors == value) return;
                diagramView.UseFlagColors = value;
                DrawElements(DrawStyles.DrawCurrent, false);
                showFlagColorsHandler?.Invoke(this, value);
            }
        }

        public bool Magnifier
        {
            get { return magnifier; }
            set
            {
                // The magnifier state is only kept here and passed on through
                // magnifierVisibilityHandler.
                magnifier = value;
                magnifierVisibilityHandler?.Invoke(this, value);
            }
        }

        public bool LockTextLabels
        {
            get { return diagramView.LockTextLabels; }
            set
            {
                // The host window hands the state on to every editor, this one included.
                if (diagramView.LockTextLabels == value) return;
                diagramView.LockTextLabels = value;
                // Text labels already on the shown diagram are locked or unlocked at once. Labels
                // on other cached diagrams are not touched by this loop.
                if (diagramView.Diagram != null)
                    foreach (var label in diagramView.Diagram.Nodes.OfType<TextLabelNode>())
                        label.Locked = value;
                LockTextLabelsStateChanged?.Invoke(this, value);
            }
        }

        public bool RectangularLinks
        {
            get { return diagramView.RectangularLinks; }
            set
            {
                // The style is stored in the active container's settings, so NavigateTo and
                // FillElements bring back each container's own link style when it is shown again.
                if (diagramView.ActiveContainer?.Settings != null)
                    diagramView.ActiveContainer.Settings.RectangularLinks = value;
                ApplyRectangularLinks(value);
                LinkStyleChanged?.Invoke(this, value);
            }
        }

        public bool ValidateLinkDefinitions
        {
            get { return validateLinkDefinitions; }
            set { validateLinkDefinitions = value; }
        }

        public bool ValidateConnectorDropping
        {
            get { return validateConnectorDropping; }
            set { validateConnectorDropping = value; }
        }

        public bool DeactivateUndoRedo
        {
            get { return deactivateUndoRedo; }
            set
            {
                // Any change discards the history. Switching undo off leaves both lists empty;
                // switching it on starts a new history at the present state.
                deactivateUndoRedo = value;
                ResetUndoHistory();
                // Also raises UndoRedoChanged, so the host's undo and redo commands follow the new
                // state.
                UpdateToolbarState();
            }
        }

        public LinkCrossings LinkCrossing
        {
            get { return linkCrossing; }
            set
            {
                linkCrossing = value;
                // Every cached diagram gets the new crossing style, including the shown one when
                // ResetDiagram created it.
                foreach (var diagram in ContainerDiagrams.Values)
                    diagram.LinkCrossings = value;
                LinkCrossingChanged?.Invoke(this, value);
            }
        }

        /// <summary>The semicolon separated filter of the diagram (DrawStyles.DrawFiltered).</summary>
        public string Filter
        {
            get { return filter; }
            // Null is stored as an empty string, so the getter never returns null.
            set { filter = value ?? string.Empty; }
        }

        /// <summary>The semicolon separated search terms of SearchNext and SearchPrevious.</summary>
        public string Search
        {
            get { return search; }
            set
            {
                // Any assignment, even of the same text, drops currentBlock as well.
                search = value ?? string.Empty;
                currentBlock = null;
            }
        }

        private void OnFilterChanged() => FilterChanged?.Invoke(this, Filter);

        private void OnSearchChanged() => SearchChanged?.Invoke(this, Search);

        private void ApplyRectangularLinks(bool rectangular)
        {
            // The view's flag changes even when no diagram is shown. Links are restyled only on
            // the shown diagram, and Invalidate makes the change visible.
            diagramView.RectangularLinks = rectangular;
            if (diagramView.Diagram == null) return;
            foreach (DiagramLink link in diagramView.Diagram.Links)
                CreatePrimitives.SetNodeLinkStyle(link);
            diagramView.Invalidate();
        }

        public void SetDiagramBackColor(Color color)
        {
            // Each diagram gets its own brush object, and the shown diagram gets one even if it is
            // not in the cache.
            foreach (var diagram in ContainerDiagrams.Values)
                diagram.BackBrush = new MindFusion.Drawing.SolidBrush(color);
            if (diagramView.Diagram != null)
                diagramView.Diagram.BackBrush = new MindFusion.Drawing.SolidBrush(color);
        }

        /// <summary>Gives the selected blocks and labels a new back colour.</summary>
        public void SetBackColor(Color color)
        {
            // Only selected nodes change. RecordUndoState runs once after the loop rather than
            // once per node, so the colour change of the whole selection is one step of the
            // history.
            foreach (var node in diagramView.Diagram.Selection.Nodes.OfType<DiagramNode>())
                CreatePrimitives.SetBackColor(node, color);
            RecordUndoState();
        }

        /// <summary>Gives the selected blocks and labels a new fore colour.</summary>
        public void SetForeColor(Color color)
        {
            // Works like SetBackColor: all selected nodes change first, then one undo state is
            // recorded.
            foreach (var node in diagramView.Diagram.Selection.Nodes.OfType<DiagramNode>())
                CreatePrimitives.SetForeColor(node, color);
            RecordUndoState();
        }

        #endregion

        #region Zoom

        /// <summary>
        /// Picks the smallest step above the present factor, or the largest step when none is
        /// larger: 100 goes to 125, 110 to 125, and 200 stays at 200. The 0.01 margin treats a
        /// factor just below a step as that step, so 124.995 goes to 150.
        /// </summary>
        public void ZoomIn() => ZoomToFactor(ZoomFactors.Keys.Where(f => f > ZoomFactor + 0.01f).DefaultIfEmpty(ZoomFactors.Keys.Max()).Min());

        /// <summary>
        /// Mirror of ZoomIn: picks the largest step below the present factor, or the smallest step
        /// when none is smaller. For example, 100 goes to 75, 110 to 100, and 10 stays at 10.
        /// </summary>
        public void ZoomOut() => ZoomToFactor(ZoomFactors.Keys.Where(f => f < ZoomFactor - 0.01f).DefaultIfEmpty(ZoomFactors.Keys.Min()).Max());

        public void ZoomToFactor(float factor)
        {
            // Zero or negative factors are ignored; FillElements treats such a stored factor as no
            // stored zoom.
            if (factor <= 0) return;
            diagramView.ZoomFactor = factor;
            // The factor is also kept in the container's settings, so FillElements applies it
            // again when the container is drawn.
            if (diagramView.ActiveContainer?.Settings != null)
                diagramView.ActiveContainer.Settings.ZoomFactor = factor;
        }

        /// <summary>Zooms so the whole diagram shows; never above the default factor unless allowed.</summary>
        public void ZoomToFit(bool allowLarger)
        {
            // An absent or empty diagram has nothing to fit, so it gets the default factor
            // instead.
            if (diagramView.Diagram == null || diagramView.Diagram.Nodes.Count == 0)
            {
                ZoomToFactor(DrawingSettings.DefaultZoomFactor);
                return;
            }
            diagramView.ZoomToFit();
            // Fitting a small diagram can zoom far in. Without allowLarger, the result is capped
            // at DefaultZoomFactorMaximum.
            if (!allowLarger && diagramView.ZoomFactor > DrawingSettings.DefaultZoomFactorMaximum)
                diagramView.ZoomFactor = DrawingSettings.DefaultZoomFactorMaximum;
            // Like ZoomToFactor, the resulting factor is stored with the active container.
            if (diagramView.ActiveContainer?.Settings != null)
                diagramView.ActiveContainer.Settings.ZoomFactor = diagramView.ZoomFactor;
        }

        private void OnZoomFactorChanged() => ZoomFactorChanged?.Invoke(this, diagramView.ZoomFactor);

        #endregion

        #region Undo and redo

        public void DoUndo()
        {
            if (!CanUndo) return;
            // Example: with the history [S3, S2, S1], S3 is the present state. Undo moves S3 to
            // the front of the redo list, leaves [S2, S1] and restores S2.
            RedoSnapshots.Insert(0, UndoSnapshots[0]);
            UndoSnapshots.RemoveAt(0);
            RestoreSnapshot(UndoSnapshots[0]);
        }

        public void DoRedo()
        {
            if (!CanRedo) return;
            // Continuing the example, redo takes S3 off the redo list, puts it back at the front
            // as [S3, S2, S1] and restores it.
            var snapshot = RedoSnapshots[0];
            RedoSnapshots.RemoveAt(0);
            UndoSnapshots.Insert(0, snapshot);
            RestoreSnapshot(snapshot);
        }

        /// <summary>Starts the history with the document's present state as its only snapshot.</summary>
        private void ResetUndoHistory()
        {
            // With undo deactivated, both lists stay empty, so CanUndo and CanRedo read false.
            UndoSnapshots.Clear();
            RedoSnapshots.Clear();
            if (!deactivateUndoRedo)
                UndoSnapshots.Add(SelraTorElements.Serialize(elements));
        }

        /// <summary>Replaces the model by a snapshot and redraws every view from it.</summary>
        private void RestoreSnapshot(byte[] snapshot)
        {
            // The password and the active container's position are read before the swap. Without
            // this, the restored model would carry the password stored in it when the snapshot was
            // taken.
            var password = Password;
            // The container is found again by its position in ElementContainers, because
            // deserializing creates new objects. A container not in that list gives -1, for which
            // ElementAtOrDefault yields null, and the root container is shown instead.
            var activeIndex = elements.ElementContainers.ToList().IndexOf(diagramView.ActiveContainer);
            // The false and true calls bracket the swap of the model; the finally block makes the
            // second call even when deserializing throws.
            ProcessEventHandlers(false);
            try
            {
                elements = SelraTorElements.Deserialize(snapshot);
                Password = password;
                // The cached diagrams are keyed by containers of the replaced model and are
                // dropped.
                ContainerDiagrams.Clear();
                diagramView.ActiveContainer = elements.ElementContainers.ElementAtOrDefault(activeIndex) ?? elements.RootContainer;
                // Any undo or redo marks the document as changed, even one that returns to the
                // saved state.
                IsChanged = true;
                // FillElements does not restart the history here: after an undo the redo list is
                // not empty, and after a redo the history holds at least two snapshots.
                FillElements(true, true, true);
                FillCatalogues();
            }
            finally
            {
                ProcessEventHandlers(true);
                UpdateToolbarState();
            }
        }

        private void UpdateToolbarState()
        {
            // While undo is off, snapshots recorded in the meantime are dropped before the state
            // is reported, so the host sees both commands disabled.
            if (deactivateUndoRedo)
            {
                UndoSnapshots.Clear();
                RedoSnapshots.Clear();
            }
            UndoRedoChanged?.Invoke(this, new UndoRedoEventArgs(CanUndo, CanRedo));
        }

        private void UpdateCommandStates() => UpdateToolbarState();

        #endregion

        #region Views

        /// <summary>Hides the diagram while many nodes change and shows it again afterwards.</summary>
        private bool DiagramVisible
        {
            get { return diagramView.Visible; }
            set
            {
                diagramView.Visible = value;
                if (value) diagramView.Invalidate();
            }
        }

        /// <summary>Opens or closes the docked side panes of the diagram view.</summary>
        public void VisibleDockPane(bool visible, bool fromMain)
        {
            // A call from the main window is ignored unless this editor is showing its diagram
            // view.
            if (fromMain && !IsDiagramView) return;
            // Every control pane of the dock manager is closed or opened together; Closed is the
            // opposite of visible.
            foreach (var pane in DockManager.ControlPanes)
                pane.Closed = !visible;
        }

        private void RefreshUIState()
        {
            ViewStyleChanged?.Invoke(this, EventArgs.Empty);
        }

        private void RefreshViews()
        {
            // Only the lists and trees are refilled; the diagram keeps its nodes and is just
            // repainted.
            FillElements(false, true, true);
            diagramView.Invalidate();
        }

        public void SetFocus() => diagramView.SetFocus();

        private void ShowStatus(string text) => SetStatus(text);

        private void SetStatus(string text) => StatusTextChanged?.Invoke(this, text);

        /// <summary>
        /// The cast drops the fraction, so 99.9 percent is reported as 99.
        /// </summary>
        private void ReportProgress(float percent) => ProgressChanged?.Invoke(this, (int)percent);

        private void SetProgressBar(float percent) => ReportProgress(percent);

        /// <summary>Progress is reported every tenth of the work (at least every item).</summary>
        private int GetProgressInterval(int count) => Math.Max(1, count / 10);

        /// <summary>
        /// Fills the views from the model: the diagram of the active container, the List view's
        /// overview and client tables, and the explorer trees and the task list.
        /// </summary>
        public void FillElements(bool diagram, bool list, bool trees)
        {
            if (trees)
            {
                FillNavigation();
                FillLayers(false);
                // The task grid is bound straight to the model's task list, so edits in the grid
                // go into that list.
                TaskGrid.DataSource = elements.Information.Tasks;
                // Empty notes leave the present text of the box unchanged.
                if (NotesBox != null && !string.IsNullOrEmpty(elements.Information.Notes))
                    NotesBox.Text = elements.Information.Notes;
            }
            if (list)
            {
                // All client rows are removed and then added again from the model's clients.
                ElementTable.Rows.Clear();
                AddClientRows(elements.ElementClients.ToArray());
                FillFunctionBlocksOverview();
            }
            if (diagram)
            {
                // A view without an active container falls back to the root container before
                // drawing.
                if (diagramView.ActiveContainer == null)
                    diagramView.ActiveContainer = elements.RootContainer;
                var settings = diagramView.ActiveContainer?.Settings;
                // The second argument is true when the container has no stored zoom above zero; a
                // stored zoom is applied right after drawing.
                DrawElements(DrawStyles.DrawAll, settings == null || settings.ZoomFactor <= 0);
                if (settings != null && settings.ZoomFactor > 0)
                    ZoomToFactor(settings.ZoomFactor);
                // A container without settings is drawn with non-rectangular links.
                ApplyRectangularLinks(settings != null && settings.RectangularLinks);

                // Drawing a document for the first time lays out blocks without a position and
                // stores their places; until the user changes something that drawn state is the
                // state undo returns to.
                if (UndoSnapshots.Count <= 1 && RedoSnapshots.Count == 0)
                    ResetUndoHistory();
            }
        }

        /// <summary>
        /// The List view: one row per design item of the configuration (blocks, containers, labels)
        /// with its container, catalogue, client and layers.
        /// </summary>
        public void FillFunctionBlocksOverview()
        {
            // A new table is built on each call and replaces the grid's data source, so edits made
            // in the previous table are not carried over.
            var table = new DataTable("Overview");
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Type", typeof(string));
            table.Columns.Add("Catalogue", typeof(string));
            table.Columns.Add("Client", typeof(string));
            table.Columns.Add("Container", typeof(string));
            table.Columns.Add("Layers", typeof(string));
            table.Columns.Add("Description", typeof(string));
            // The root container is put first, and Distinct drops it if ElementContainers lists it
            // too, so its items appear once; null entries are skipped.
            foreach (var container in new[] { elements.RootContainer }.Concat(elements.ElementContainers).Distinct())
            {
                if (container == null) continue;
                // Only items placed directly in each container are listed. Items of a nested
                // container appear under that container's own entry when it is in
                // ElementContainers.
                foreach (var item in container.DesignItems)
                {
                    var block = item as DesignBlock;
                    var functionBlock = item as SelraTorFunctionBlock;
                    var label = item as SelraTorTextLabel;
                    // Blocks show their name and other items their description in the Name column.
                    // Catalogue and client are filled only for function blocks and layers only for
                    // blocks; the other cells get empty strings.
                    table.Rows.Add(
                        block != null ? block.Name : item.Description,
                        item.GetType().Name,
                        functionBlock?.Catalogue?.Name ?? string.Empty,
                        functionBlock?.Client?.Name ?? string.Empty,
                        container.Name,
                        block != null ? CreatePrimitives.FormattedLayers(block) : string.Empty,
                        item.Description);
                }
            }
            grid2.DataSource = table;
        }

        /// <summary>Fills the catalogue tree of the explorer bar, grouped by namespace.</summary>
        public void FillCatalogues()
        {
            // BeginUpdate with EndUpdate in finally keeps the tree from repainting for each node,
            // and the update ends even if filling throws.
            catalogueTree.BeginUpdate();
            try
            {
                catalogueTree.Nodes.Clear();
                // Catalogues whose namespace is null share one group. Groups are sorted by
                // namespace, and catalogues are sorted by name inside each group.
                foreach (var group in elements.ElementFunctionBlockCatalogues.GroupBy(c => c.Namespace ?? string.Empty).OrderBy(g => g.Key))
                {
                    var nsNode = catalogueTree.Nodes.Add(group.Key, group.Key);
                    foreach (var catalogue in group.OrderBy(c => c.Name))
                    {
                        // Only catalogue nodes carry a Tag, which
                        // HandleCatalogueTreeSelectionDragStart checks before it starts a drag.
                        var node = nsNode.Nodes.Add(null, catalogue.Name);
                        node.Tag = catalogue;
                    }
                }
            }
            finally
            {
                catalogueTree.EndUpdate();
            }
        }

        /// <summary>Fills the element tree: the containers with their blocks, and the clients.</summary>
        private void FillNavigation()
        {
            elementTree.BeginUpdate();
            try
            {
                elementTree.Nodes.Clear();
                // This return still passes through finally, so EndUpdate runs and the tree stays
                // empty.
                if (elements.RootContainer == null) return;
                // The root container's nested structure comes first, followed by a flat Clients
                // node whose children are tagged with their client.
                RootNode = AddContainerNode(elementTree.Nodes, elements.RootContainer);
                var clients = elementTree.Nodes.Add(null, "Clients");
                foreach (var client in elements.ElementClients)
                    clients.Nodes.Add(null, client.Name).Tag = client;
            }
            finally
            {
                elementTree.EndUpdate();
            }
        }

        private static UltraTreeNode AddContainerNode(TreeNodesCollection nodes, SelraTorContainer container)
        {
            var node = nodes.Add(null, container.Name);
            node.Tag = container;
            foreach (var item in container.DesignItems)
            {
                // The container test comes first, so an item that is a container gets its own
                // subtree. Items that are neither containers nor blocks get no node.
                if (item is SelraTorContainer child)
                    AddContainerNode(node.Nodes, child);
                else if (item is DesignBlock block)
                    node.Nodes.Add(null, block.Name).Tag = block;
            }
            return node;
        }

        /// <summary>Fills the layer tree: one node per layer with its blocks.</summary>
        private void FillLayers(bool expand)
        {
            // A caller that has already begun an update keeps control of it; this method only
            // begins and ends an update it started itself.
            var isUpdating = NavigationTree.IsUpdating;
            if (!isUpdating) NavigationTree.BeginUpdate();
            try
            {
                NavigationTree.Nodes.Clear();
                // Both maps point at nodes that are about to be discarded, so they are rebuilt
                // along with the tree.
                LayerNodes.Clear();
                BlockNodes.Clear();
                foreach (var layer in elements.ElementLayers)
                {
                    var node = CreateLayerNode(layer);
                    NavigationTree.Nodes.Add(node);
                    UpdateNode(node, layer.DesignBlocks.ToArray());
                    if (expand) node.Expanded = true;
                }
            }
            finally
            {
                if (!isUpdating) NavigationTree.EndUpdate();
            }
        }

        private UltraTreeNode CreateLayerNode(SelraTorLayer layer)
        {
            var node = new UltraTreeNode(null, layer.Name) { Tag = layer };
            // The indexer replaces any earlier node of the same layer instead of throwing on a
            // duplicate key.
            LayerNodes[layer] = node;
            return node;
        }

        /// <summary>Adds a child node for each block of the layer node that is not yet listed.</summary>
        private void UpdateNode(UltraTreeNode node, params DesignBlock[] designBlocks)
        {
            foreach (var block in designBlocks)
            {
                // Null entries and blocks that the layer node already lists are skipped, so a
                // second call with the same blocks adds nothing.
                if (block == null) continue;
                if (node.Nodes.Cast<UltraTreeNode>().Any(n => n.Tag == block)) continue;
                var child = node.Nodes.Add(null, block.Name);
                child.Tag = block;
                // A block's first node creates its list; further layers holding the same block add
                // to that list.
                if (!BlockNodes.TryGetValue(block, out var list))
                    BlockNodes[block] = list = new List<UltraTreeNode>();
                list.Add(child);
            }
        }

        private void RemoveContainerTreeNode(SelraTorContainer container)
        {
            // The matches are copied into a list first, so nodes are not removed while the tree is
            // being walked. Top-level matches leave elementTree.Nodes, and the others leave their
            // parent's collection.
            foreach (var node in elementTree.Nodes.Cast<UltraTreeNode>().SelectMany(Flatten).Where(n => n.Tag == container).ToList())
                (node.Parent != null ? node.Parent.Nodes : elementTree.Nodes).Remove(node);
        }

        private static IEnumerable<UltraTreeNode> Flatten(UltraTreeNode node)
        {
            // Depth first, parent before children: a root with children A and B, where A has child
            // A1, yields root, A, A1, B.
            yield return node;
            foreach (UltraTreeNode child in node.Nodes)
                foreach (var n in Flatten(child))
                    yield return n;
        }

        private void UpdateNavigationLocation(Infragistics.Win.Misc.UltraWinNavigationBar.UltraNavigationBarLocation location)
        {
            navigationBar.SelectedLocation = location;
        }

        /// <summary>Shows the diagram of a container and selects its location in the navigation bar.</summary>
        private void NavigateTo(SelraTorContainer container)
        {
            if (container == null) return;
            diagramView.ActiveContainer = container;
            // A container that already has a cached diagram is only shown again; one without is
            // drawn from the model.
            DrawElements(ContainerDiagrams.ContainsKey(container) ? DrawStyles.Show : DrawStyles.Draw, false);
            // Each container brings back its own link style when it is shown.
            ApplyRectangularLinks(container.Settings.RectangularLinks);
        }

        #endregion

        #region Drawing

        /// <summary>Creates a new diagram for a container and shows it in the view.</summary>
        private DiagramEx ResetDiagram(SelraTorContainer container)
        {
            var previous = diagramView.Diagram as DiagramEx;
            var diagram = new DiagramEx(diagramView);
            // Handlers are attached to each new diagram, since every container gets its own
            // diagram object.
            diagram.LinkStartModifying += OnLinkStartModifying;
            diagram.LinkModified += OnLinkChanged;
            diagram.LinkCreating += OnLinkCreating;
            diagram.LinkCreated += OnLinkCreated;
            diagram.NodeDeleting += OnNodeDeleting;
            if (previous != null)
            {
                // A redrawn container keeps the options of the diagram it replaces.
                diagram.ShowGrid = previous.ShowGrid;
                diagram.LinkCrossings = previous.LinkCrossings;
                diagram.GridColor = previous.GridColor;
                diagram.GridStyle = previous.GridStyle;
                diagram.BackBrush = previous.BackBrush;
            }
            else
            {
                // The first diagram takes its crossing style from linkCrossing, which
                // InitializeDiagram and LinkCrossing set.
                diagram.LinkCrossings = linkCrossing;
            }
            // The container's cache entry is overwritten, so later navigation shows this diagram.
            ContainerDiagrams[container] = diagram;
            diagramView.Diagram = diagram;
            return diagram;
        }

        /// <summary>Draws one design item (block, container or label) on the active diagram.</summary>
        private DiagramNode DrawItem(DesignItem designItem)
        {
            if (designItem == null) return null;
            var existing = designItem.Tag as DiagramNode;
            // An existing node is reused only if it lies on the shown diagram; for a node on
            // another container's diagram, a new node is created here.
            if (existing != null && existing.Parent == diagramView.Diagram) return existing;
            return CreatePrimitives.CreateDesignItem(diagramView, designItem, false);
        }

        /// <summary>After the nodes are drawn: the links between them and the flags of the blocks.</summary>
        private void FinishDrawing()
        {
            // Links are made only after every node exists, since a link joins two nodes on the
            // diagram. The blocks are gathered from the shown diagram's nodes only.
            var blocks = diagramView.Diagram.Nodes.OfType<DesignBlockNode>().Select(n => n.DesignBlock).Where(b => b != null).ToArray();
            foreach (var block in blocks)
                CreatePrimitives.CreateLinks(diagramView, block);
            CreatePrimitives.CreateJumpLabels(diagramView, blocks);
            CreatePrimitives.CreateContainerFlags(diagramView, blocks);
            // Changing is set back to false once links, jump labels and flags are in place.
            diagramView.Changing = false;
        }

        private void OnElementsDrawn()
        {
            UpdateNavigationLocation(null);
            UpdateToolbarState();
        }

        /// <summary>Normalizes the control points of the links and stores them in the model.</summary>
        private void AdjustLinks(DiagramLinkCollection diagramLinks)
        {
            // The control points of all the given links go to the model in a single call.
            CreatePrimitives.StorageControlPoints(diagramLinks.Cast<DiagramLink>().ToArray());
        }

        private DiagramNode getNode(DesignBlock block) => block?.Tag as DiagramNode;

        private DiagramNode ResolveTableNode(DesignItem item) => item?.Tag as DiagramNode;

        private void CreateConnectorNodes(params SelraTorConnector[] connectors)
        {
            // Null entries and connectors without a block are dropped. The rest are grouped by
            // owning block, so each block gets one call with all of its connectors.
            foreach (var group in connectors.Where(c => c?.FunctionBlock != null).GroupBy(c => (DesignBlock)c.FunctionBlock))
                CreatePrimitives.CreateJumpLabels(diagramView, group.Key, group.ToArray());
        }

        private void ConnectorsChanged(params SelraTorConnector[] connectors)
        {
            foreach (var connector in connectors)
                if (connector?.Tag is TableNode.Cell)
                    CreatePrimitives.RefreshConnector(connector);
            diagramView.Invalidate();
        }

        private DataRow FindRelationById(SelraTorConnector connector)
        {
            // Deleted rows are skipped because reading a field of a deleted DataRow throws. The
            // first match is returned, and null means no row matched.
            foreach (DataRow row in ConnectorTable.Rows)
                if (row.RowState != DataRowState.Deleted && Equals(row[RelationIdColumn], connector))
                    return row;
            return null;
        }

        #endregion

        #region Selection

        public void ClearSelection()
        {
            // Node selection and the view's connector and link selections are all emptied before
            // the property grid follows.
            diagramView.Diagram.Selection.Clear();
            diagramView.SelectedConnectors.Clear();
            diagramView.SelectedLinks.Clear();
            UpdateSelection();
        }

        public void InvertSelection()
        {
            // Only nodes tagged with a design item are flipped; all other nodes keep their state.
            foreach (DiagramNode node in diagramView.Diagram.Nodes)
                if (node.Tag is DesignItem)
                    node.Selected = !node.Selected;
            UpdateSelection();
        }

        private void PrepareContainerSelection(SelraTorContainer container)
        {
            // Navigation happens only for a different container, and the selection cleared
            // afterwards is that of the diagram now shown.
            if (container != null && diagramView.ActiveContainer != container)
                NavigateTo(container);
            diagramView.Diagram.Selection.Clear();
        }

        private void CompleteSelection() => UpdateSelection();

        private void UpdateSelection() => UpdatePropertyGridSelection();

        #endregion

        #region Event handlers of the controls

        private void HandleViewFilterTextChanged(object sender, EventArgs e)
        {
            // The clear button of the filter box is visible only while the box holds text.
            ViewFilterEditor.ButtonsRight[0].Visible = !string.IsNullOrEmpty(ViewFilterEditor.Text);
            ApplyGroupFilter(true);
        }

        private void HandleSearchFilterTextChanged(object sender, EventArgs e) => ApplyTreeFilter();

        private void HandleExplorerGroupClick(object sender, Infragistics.Win.UltraWinExplorerBar.GroupEventArgs e)
        {
            // A click that hits no group leaves the last key in place.
            if (e.Group != null)
                SelectedGroupKey = e.Group.Key;
        }

        private void HandlePropertiesGridEnter(object sender, EventArgs e) => PropertyGridEnter?.Invoke(this, e);

        private void HandlePropertiesGridLeave(object sender, EventArgs e) => PropertyGridLeave?.Invoke(this, e);

        private void HandleGridAfterRowFilterChanged(object sender, AfterRowFilterChangedEventArgs e) => OverviewFilterChanged?.Invoke(this, EventArgs.Empty);

        private void HandleTreeAfterSelect(object sender, SelectEventArgs e)
        {
            var node = NavigationTree.ActiveNode;
            if (node?.Tag is DesignBlock block)
            {
                // The block is remembered even when its node is on another container's diagram.
                // Only a node on the shown diagram is selected at once and scrolled into view.
                PendingSelection = Tuple.Create(block, (SelraTorConnector)null);
                if (block.Tag is DiagramNode diagramNode && diagramNode.Parent == diagramView.Diagram)
                {
                    diagramView.Diagram.Selection.Clear();
                    diagramNode.Selected = true;
                    diagramView.BringIntoView(diagramNode);
                }
            }
        }

        private void HandleTreeAfterExpand(object sender, Infragistics.Win.UltraWinTree.NodeEventArgs e) { }

        private void HandleTreeMouseEnterElement(object sender, Infragistics.Win.UIElementEventArgs e) { }

        private void HandleTreeMouseDoubleClick(object sender, MouseEventArgs e)
        {
            var node = NavigationTree.ActiveNode;
            // The two checks are independent: a layer node imports that layer, and a block in
            // another container switches the diagram to that container.
            if (node?.Tag is SelraTorLayer layer)
                ImportLayers(layer);
            if (node?.Tag is DesignBlock block && block.Parent != null && block.Parent != diagramView.ActiveContainer)
                NavigateTo(block.Parent);
        }

        private void HandleItemGridSelectionDrag(object sender, CancelEventArgs e) { }
        private void HandleItemGridDoubleClickRow(object sender, DoubleClickRowEventArgs e) { }
        private void HandleItemGridMouseDown(object sender, MouseEventArgs e) { }
        private void HandleItemGridMouseUp(object sender, MouseEventArgs e) { }
        private void HandleItemGridInitializeLayout(object sender, InitializeLayoutEventArgs e) { }
        private void HandleItemGridInitializeRow(object sender, InitializeRowEventArgs e) { }
        private void HandleGridAfterExitEditMode(object sender, EventArgs e) { }
        private void HandleGridBeforeRowExpanded(object sender, CancelableRowEventArgs e) { }
        private void HandleGridMouseDown(object sender, MouseEventArgs e) { }
        private void HandleGridInitializeLayout(object sender, InitializeLayoutEventArgs e) { }
        /// <summary>
        /// Any committed cell edit in the grid marks the document as changed.
        /// </summary>
        private void HandleGridAfterCellUpdate(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e) => IsChanged = true;
        private void HandleGridBeforeCellListDropDown(object sender, CancelableCellEventArgs e) { }
        private void HandleGridKeyDown(object sender, KeyEventArgs e) { }
        private void HandleGridCellDataError(object sender, CellDataErrorEventArgs e) { }
        private void HandleGridInitializeRow(object sender, InitializeRowEventArgs e) { }
        private void HandleGridBeforeEnterEditMode(object sender, CancelEventArgs e) { }
        private void HandleGridAfterRowActivate(object sender, EventArgs e) { }
        private void HandleLayoutGridInitializeLayout(object sender, InitializeLayoutEventArgs e) { }
        private void HandleTaskGridInitializeLayout(object sender, InitializeLayoutEventArgs e) { }
        private void HandleListToolClick(object sender, ToolClickEventArgs e) { }

        /// <summary>A client's row double-clicked in the List view's client table edits the client.</summary>
        private void HandleGridDoubleClickRow(object sender, DoubleClickRowEventArgs e) => EditClientRow(e.Row);

        #endregion

        #region Model events

        // The commands record their undo state themselves once they are done; a model event only
        // marks the document as changed.

        private void ClientAdded(object sender, SelraTorClient client) { AddClientRows(client); IsChanged = true; }
        /// <summary>
        /// A deleted client refills the lists and trees through RefreshViews instead of removing a
        /// single row.
        /// </summary>
        private void ClientDeleted(object sender, SelraTorClient client) { RefreshViews(); IsChanged = true; }
        private void ClientChanged(object sender, SelraTorClient client) { AddClientRows(client); IsChanged = true; }
        private void FunctionBlockChanged(object sender, SelraTorFunctionBlock block) => IsChanged = true;
        private void DesignBlockChanged(DesignBlock block, string property) => IsChanged = true;
        private void ConnectorChanged(object sender, SelraTorConnector connector) { ConnectorsChanged(connector); IsChanged = true; }
        /// <summary>
        /// Every layer event rebuilds the whole layer tree rather than adjusting single nodes.
        /// </summary>
        private void LayerAdded(object sender, SelraTorLayer layer) { FillLayers(false); IsChanged = true; }
        private void LayerDeleted(object sender, SelraTorLayer layer) { FillLayers(false); IsChanged = true; }
        private void LayerDesignBlocksAdded(object sender, DesignBlock[] blocks) { FillLayers(false); IsChanged = true; }
        private void LayerDesignBlocksRemoved(object sender, DesignBlock[] blocks) { FillLayers(false); IsChanged = true; }
        private void TextLabelChanged(object sender, SelraTorTextLabel label) => IsChanged = true;
        /// <summary>
        /// Deleted blocks rebuild the element tree; their diagram nodes are not touched by this
        /// handler.
        /// </summary>
        private void DesignBlocksDeleted(object sender, DesignBlock[] blocks) { FillNavigation(); IsChanged = true; }
        private void DesignBlockAdded(object sender, DesignBlock block)
        {
            // Blocks added to a container other than the active one are not drawn here.
            if (block.Parent == diagramView.ActiveContainer)
                DrawItem(block);
            FillNavigation();
            IsChanged = true;
        }
        private void VariablesDeleted(object sender, SelraTorVariable[] variables)
        {
            // The link drawn for each variable is removed from whatever diagram holds it; a
            // variable without a drawn link is passed over.
            foreach (var variable in variables)
                if (variable.Tag is DiagramLink link)
                    link.Parent?.Links.Remove(link);
            // Both end connectors of every deleted variable are refreshed, so two variables give
            // four entries, duplicates included.
            ConnectorsChanged(variables.SelectMany(v => new[] { v.Source, v.Destination }).ToArray());
            IsChanged = true;
        }
        private void VariableChanged(object sender, SelraTorVariable variable) => IsChanged = true;
        private void VariablesAdded(object sender, SelraTorVariable[] variables)
        {
            // The new variables' links are drawn first, then their end connectors are refreshed.
            CreatePrimitives.CreateLinks(diagramView, variables);
            ConnectorsChanged(variables.SelectMany(v => new[] { v.Source, v.Destination }).ToArray());
            IsChanged = true;
        }
        private void ContainerAdded(object sender, SelraTorContainer container) { FillNavigation(); IsChanged = true; }
        private void ContainerConnectorsAdded(object sender, SelraTorConnector[] connectors) => IsChanged = true;
        private void PasteFinished(object sender, PasteResult e) => IsChanged = true;
        private void CommunicationGroupChanged(object sender, NORREFEN.SelraTor.Data.Elements.Events.ValueChangedEventArgs<string> e) => IsChanged = true;

        /// <summary>While a container is being created, the new container is drawn at once.</summary>
        private void EN_ContainerAdded(object sender, SelraTorContainer container) => DrawItem(container);
        /// <summary>
        /// While a container is being created, added layer blocks refill the layer tree without
        /// marking the document as changed.
        /// </summary>
        private void EN_LayerDesignBlocksAdded(object sender, DesignBlock[] blocks) => FillLayers(false);
        /// <summary>
        /// Connectors added to a container get their jump labels straight away.
        /// </summary>
        private void EN_ContainerConnectorsAdded(object sender, SelraTorConnector[] connectors) => CreateConnectorNodes(connectors);

        /// <summary>A catalogue dragged from the explorer and dropped on the diagram becomes a new block there.</summary>
        private void DiagramDragDrop(object sender, DragEventArgs e)
        {
            // Drops that carry anything other than a catalogue are ignored.
            if (!(e.Data.GetData(typeof(SelraTorFunctionBlockCatalogue)) is SelraTorFunctionBlockCatalogue catalogue)) return;
            // The drop point arrives in screen coordinates. It is turned into the view's client
            // coordinates and then into document coordinates, where the new block is added to the
            // active container and drawn.
            DrawItem(elements.AddFunctionBlock(catalogue, diagramView.ActiveContainer, diagramView.ClientToDoc(diagramView.PointToClient(new Point(e.X, e.Y)))));
            RecordUndoState();
        }

        /// <summary>
        /// Only catalogues get the copy cursor; any other data is refused.
        /// </summary>
        private void DiagramViewDragEnter(object sender, DragEventArgs e) =>
            e.Effect = e.Data.GetDataPresent(typeof(SelraTorFunctionBlockCatalogue)) ? DragDropEffects.Copy : DragDropEffects.None;

        /// <summary>A catalogue of the explorer is dragged to the diagram to add a block of it.</summary>
        private void HandleCatalogueTreeSelectionDragStart(object sender, EventArgs e)
        {
            // Dragging a namespace node starts nothing, because only catalogue nodes carry a
            // catalogue tag.
            if (catalogueTree.ActiveNode?.Tag is SelraTorFunctionBlockCatalogue catalogue)
                catalogueTree.DoDragDrop(catalogue, DragDropEffects.Copy);
        }

        private void DiagramViewDragLeave(object sender, EventArgs e) { }
        private void DiagramViewDiagramChanged(object sender, EventArgs e) { }
        /// <summary>The block under the mouse shows all of its connectors.</summary>
        private void DiagramViewMouseMove(object sender, MouseEventArgs e)
        {
            // Over empty space GetNodeAt returns null, so every block loses its hover state.
            var hovered = diagramView.Diagram.GetNodeAt(diagramView.ClientToDoc(e.Location));
            foreach (var node in diagramView.Diagram.Nodes.OfType<DesignBlockNode>())
                node.MouseEntered = node == hovered;
        }
        private void DiagramViewMouseDown(object sender, MouseEventArgs e) { }

        /// <summary>Node positions changed by the mouse go to the model and into the undo history.</summary>
        private void DiagramViewMouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the button ends any link or connector that was being drawn with the mouse.
            diagramView.CreatingLink = null;
            diagramView.CreatingConnector = null;
            var moved = false;
            foreach (DiagramNode node in diagramView.Diagram.Selection.Nodes)
            {
                // Only selected nodes tagged with a design item are checked, and only those whose
                // position differs from the model's are stored.
                if (node.Tag is DesignItem item && item.Location != node.Bounds.Location)
                {
                    CreatePrimitives.StorageLocation(node);
                    moved = true;
                }
            }
            // The whole move is one snapshot, however many nodes moved; a plain click moves
            // nothing and records none.
            if (moved) RecordUndoState();
            UpdateSelection();
        }

        private void HandleShortcutKeys(object sender, KeyEventArgs e)
        {
            // Ctrl+Z undoes and Ctrl+Y redoes; all other keys stay unhandled.
            if (e.Control && e.KeyCode == Keys.Z) { DoUndo(); e.Handled = true; }
            else if (e.Control && e.KeyCode == Keys.Y) { DoRedo(); e.Handled = true; }
        }

        /// <summary>
        /// While a link is drawn with the mouse the blocks show the connectors it may end on; it
        /// must run from an output row of one block to an input row of another.
        /// </summary>
        private void OnLinkCreating(object sender, LinkValidationEventArgs e)
        {
            diagramView.CreatingLink = e.Link;
            // The origin connector is looked up with false and the destination connector with
            // true.
            diagramView.CreatingConnector = e.Origin is DesignBlockNode origin ? CreatePrimitives.GetConnector(origin, e.OriginIndex, false) : null;
            // The link is refused when the origin has no connector at that index, when it ends on
            // something other than a block, or when the destination has no connector there.
            e.Cancel = diagramView.CreatingConnector == null || !(e.Destination is DesignBlockNode destination)
                       || CreatePrimitives.GetConnector(destination, e.DestinationIndex, true) == null;
        }

        /// <summary>
        /// A link drawn with the mouse that passes ValidateLink becomes a variable between the two connectors; the model's
        /// event draws it. A variable the model refuses (a second one between the same connectors,
        /// incompatible data types) is reported and no link stays.
        /// </summary>
        private void OnLinkCreated(object sender, LinkEventArgs e)
        {
            var source = CreatePrimitives.GetConnector((DesignBlockNode)e.Link.Origin, e.Link.OriginIndex, false);
            var destination = CreatePrimitives.GetConnector((DesignBlockNode)e.Link.Destination, e.Link.DestinationIndex, true);
            ((Diagram)sender).Links.Remove(e.Link);
            // A pair that fails ValidateLink ends here without an undo state.
            if (!ValidateLink(source, destination)) return;
            try
            {
                elements.AddVariable(source, destination);
            }
            catch (ArgumentException ex)
            {
                CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, UiResources.MessageCannotConnect + Environment.NewLine + Environment.NewLine + ex.Message);
                return;
            }
            RecordUndoState();
        }

        /// <summary>The Delete key takes a block, container or text label out of the model; the model's event removes its node.</summary>
        private void OnNodeDeleting(object sender, NodeValidationEventArgs e)
        {
            // The diagram never deletes the node itself, so nodes without a design item cannot be
            // removed with the Delete key. For design items, the model's delete event removes the
            // node.
            e.Cancel = true;
            if (!(e.Node.Tag is DesignItem item)) return;
            elements.DeleteDesignItems(item);
            RecordUndoState();
        }

        #endregion

        #region Property grid

        /// <summary>Shows or hides one property of the objects in the property grid.</summary>
        private void SetPropertyBrowsable(object instance, string propertyName, bool visible)
        {
            if (instance == null) return;
            // The descriptor is looked up by name; an unknown property name gives null, and the
            // method then changes nothing.
            var descriptor = TypeDescriptor.GetProperties(instance)[propertyName];
            var attribute = descriptor?.Attributes[typeof(BrowsableAttribute)] as BrowsableAttribute;
            // BrowsableAttribute keeps its state in a private field named browsable, which is set
            // here by reflection. If the attribute or the field is missing, nothing changes.
            var field = typeof(BrowsableAttribute).GetField("browsable", BindingFlags.NonPublic | BindingFlags.Instance);
            if (attribute != null && field != null)
                field.SetValue(attribute, visible);
        }

        private void RefreshPropertyGrid() => PropertiesGrid.Refresh();

        #endregion

        #region Layers, trees and lists

        /// <summary>Menu level of layers that have no namespace.</summary>
        private const string RootNamespacePrefix = "Layers";

        private static Image GetImage(SelraTorLayer layer) => layer?.Image;

        /// <summary>The element tree follows blocks that moved or changed catalogue.</summary>
        private void UpdateFunctionBlockCatalogueTreeView(bool refresh, params DesignBlock[] blocks)
        {
            // The element tree is rebuilt only when refresh is true.
            if (refresh)
                FillNavigation();
        }

        /// <summary>Marks a tree node that matches the filter in bold and opens its parents.</summary>
        private static void HighlightNode(UltraTreeNode node)
        {
            // The matching node becomes bold, and every ancestor up to the root is expanded so
            // that the node can be seen.
            node.Override.NodeAppearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            for (var parent = node.Parent; parent != null; parent = parent.Parent)
                parent.Expanded = true;
        }

        /// <summary>
        /// The layer tree's filter: a layer or block node shows when its name contains one of the
        /// terms (case-insensitive); a layer also shows when one of its blocks matches.
        /// </summary>
        private static bool ApplySearchNodeFilter(UltraTreeNode node, params string[] filters)
        {
            if (node == null) return false;
            // Bold is reset first, so marks left by an earlier filter disappear.
            node.Override.NodeAppearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.Default;
            // Example with the term pump: a block named Pump2 matches and turns bold. Its layer
            // Main matches nothing itself, but it stays visible because of that child and is
            // expanded by HighlightNode without turning bold.
            var visible = filters == null || filters.Length == 0 || filters.Any(f => node.Text != null && node.Text.IndexOf(f, StringComparison.OrdinalIgnoreCase) != -1);
            if (visible && filters != null && filters.Length > 0)
                HighlightNode(node);
            var anyChild = false;
            // The |= operator evaluates every child, so all descendants get their visibility and
            // bold state even after one child has matched.
            foreach (UltraTreeNode child in node.Nodes)
                anyChild |= ApplySearchNodeFilter(child, filters);
            // With no terms, every node matches and stays visible.
            node.Visible = visible || anyChild;
            return node.Visible;
        }

        /// <summary>The overview grid's rows after its filters were cleared.</summary>
        private void OnOverviewFilterChanged() => OverviewFilterChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>The row of a client in the client table, or null.</summary>
        private DataRow FindClientRow(SelraTorClient client)
        {
            // Deleted rows are skipped, and each row's cell is compared by reference with the
            // client, so an equal but different object does not match.
            foreach (DataRow row in ElementTable.Rows)
                if (row.RowState != DataRowState.Deleted && ReferenceEquals(row[global::Module.bq<string>(310133081u)], client))
                    return row;
            return null;
        }

        /// <summary>Alignment line: the smallest top or left edge, or the largest bottom or right edge.</summary>
        private static float GetAlignmentPosition(AnchorStyles anchor, DiagramNode[] nodes)
        {
            // Example with tops at 10 and 40 and bottoms at 30 and 70: Top gives 10 and Bottom
            // gives 70. Any anchor other than Bottom, Left or Right, combinations included, is
            // treated as Top.
            switch (anchor)
            {
                case AnchorStyles.Bottom: return nodes.Max(n => n.Bounds.Bottom);
                case AnchorStyles.Left: return nodes.Min(n => n.Bounds.Left);
                case AnchorStyles.Right: return nodes.Max(n => n.Bounds.Right);
                default: return nodes.Min(n => n.Bounds.Top);
            }
        }

        /// <summary>Selects a jump label and scrolls it into view.</summary>
        private void JumpToLabel(FlagNodeJumpLabel label)
        {
            if (label == null) return;
            // A label on another container's diagram first switches to the container of the block
            // that owns its connector.
            if (label.Parent != diagramView.Diagram && label.Connector?.FunctionBlock != null)
                NavigateTo(((DesignBlock)label.Connector.FunctionBlock).Parent);
            // The label is added to the selection without clearing earlier selected items.
            label.Selected = true;
            diagramView.BringIntoView(label);
        }

        /// <summary>Imports catalogues into the configuration with the import dialog.</summary>
        private void ImportCatalogues()
        {
            using (var dialog = new OpenFileDialog())
            {
                // Cancelling either dialog returns before the catalogue tree is refilled and
                // before an undo state is recorded.
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                using (var form = new CatalogueImportForm(dialog.FileName, elements))
                {
                    if (form.ShowDialog(this) != DialogResult.OK) return;
                }
            }
            FillCatalogues();
            RecordUndoState();
        }

        private void AddNode() => ShowClusterDialog();

        private void FillNodes()
        {
            ElementTable.Rows.Clear();
            AddClientRows(elements.ElementClients.ToArray());
        }

        /// <summary>Deletes the clients of the selected rows of the client table.</summary>
        private void DeleteElement()
        {
            // Selected grid rows are traced back to their DataRow. Rows of other tables and rows
            // without a client in the compared cell are skipped. The clients are listed before the
            // first deletion, because a deletion can refresh the views and rebuild ElementTable.
            foreach (var client in grid.Selected.Rows.Cast<UltraGridRow>().Select(r => (r.ListObject as DataRowView)?.Row).Where(r => r != null && r.Table == ElementTable)
                .Select(r => r[global::Module.bq<string>(310133081u)] as SelraTorClient).Where(c => c != null).ToList())
                elements.DeleteClient(client);
            // The client table is rebuilt from the model after all deletions.
            FillNodes();
        }

        private void AddCallFlow() { }

        private void AddUserDefinition() { }

        #endregion

        #region Cleanup

        private void ReleaseResources()
        {
            // The timer is stopped if present, and references to drawn links, the pending
            // selection and the search position are released.
            RefreshTimer?.Stop();
            links = null;
            PendingSelection = null;
            currentBlock = null;
        }

        #endregion
    }

    /// <summary>Keys of the tools of the editor's explorer bar and grid toolbars.</summary>
    internal static class ToolKeys
    {
        /// <summary>
        /// Each key equals the name of its constant.
        /// </summary>
        internal const string ToolButtonExpandAll = "ToolButtonExpandAll";
        internal const string ToolButtonCollapseAll = "ToolButtonCollapseAll";
        internal const string ToolButtonImportCatalogues = "ToolButtonImportCatalogues";
        internal const string ToolButtonRefresh = "ToolButtonRefresh";
        internal const string ToolButtonExpand = "ToolButtonExpand";
        internal const string ToolButtonFind = "ToolButtonFind";
        internal const string ToolButtonCollapse = "ToolButtonCollapse";
        internal const string ToolButtonEdit = "ToolButtonEdit";
        internal const string ToolButtonNew = "ToolButtonNew";
        internal const string ToolButtonNodeNew = "ToolButtonNodeNew";
        internal const string ToolButtonCallFlowNew = "ToolButtonCallFlowNew";
        internal const string ToolButtonClientNew = "ToolButtonClientNew";
        internal const string ToolButtonNodesRefresh = "ToolButtonNodesRefresh";
        internal const string ToolButtonDelete = "ToolButtonDelete";
    }
}

namespace NORREFEN.SelraTor.StructureEditor
{
    /// <summary>Separators of the layer namespaces.</summary>
    internal static class LayerNamespaceSeparators
    {
        internal const string PrimaryAttributeNamespaceSeparator = ".";
    }

    public partial class ConfigEditor
    {
        /// <summary>Shows or hides the block icons of a set of blocks.</summary>
        private sealed class BlockUpdater
        {
            internal ConfigEditor editor;
            internal bool showIcons;

            internal void ApplyIcons(DesignBlock block)
            {
                if (!showIcons) return;
                // With a window handle, BeginInvoke queues the update to the UI thread, where it
                // runs after the caller returns. Without a handle BeginInvoke cannot be used, so
                // the update runs at once.
                if (editor.IsHandleCreated)
                    editor.BeginInvoke((Action)(() => CreatePrimitives.SetDesignItemProperties(block)));
                else
                    CreatePrimitives.SetDesignItemProperties(block);
            }
        }
    }
}
