/*
 * Reads the function block catalogues from a chosen file into a checkbox tree, one node per
 * namespace segment and one leaf per catalogue, and imports the checked leaves into the target
 * elements on OK. Loading runs after the form is shown and again for each file picked through the
 * toolbar; each load clears the tree first. Checking a node pushes its state to its direct
 * children and recomputes its parent. The search box hides nodes that match none of its
 * semicolon-separated terms. Select all and deselect all touch only visible catalogue leaves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data.Comparer;
using NORREFEN.SelraTor.Data.Elements;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;

// ReSharper disable LocalizableElement

// ReSharper disable SwitchStatementMissingSomeCases

internal partial class CatalogueImportForm : Form
{
  /// <summary>
  /// Used as the only segment for catalogues with a blank namespace, so they sit under one root
  /// node.
  /// </summary>
  private const string UnknownNamespace = "unknown";

  /// <summary>
  /// The element is checked before the file name, so a null element is reported even when the file
  /// name is also blank.
  /// </summary>
  public CatalogueImportForm( string fileName, SelraTorElements element )
  {
    _elements = element ?? throw new ArgumentException( CatalogueImportTexts.EInvalidElement, nameof( element ) );
    _fileName = fileName;

    if ( string.IsNullOrWhiteSpace( _fileName ) )
      throw new ArgumentNullException( nameof( fileName ), @"The file name cannot be null or empty." );

    InitializeComponent();
  }

  private readonly SelraTorElements _elements;

  private readonly string _fileName;

  protected override void OnLoad( EventArgs e )
  {
    base.OnLoad( e );

    // Showing the form and pumping messages first lets the window paint before the load, which can
    // take a while.
    Show();
    Application.DoEvents();

    LoadCatalogues( _fileName );
  }

  /// <summary>
  /// Catalogues already present in the target elements are left out. On failure the error is shown,
  /// and the nodes added so far stay in the tree.
  /// </summary>
  private void LoadCatalogues( string fileName )
  {
    try
    {
      _catalogueTree.BeginUpdate();
      _catalogueTree.Nodes.Clear();

      SelraTorElements elements = SelraTorElements.LoadFile( fileName );

      // An empty or unreadable result returns early, but the outer finally still expands, focuses
      // and ends the tree update.
      bool isEmpty = elements == null || !elements.ElementFunctionBlockCatalogues.Any();

      if ( isEmpty ) return;

      _progressBar.Visible = true;

      // Sorting a copy leaves the loaded collection's order untouched; the tree also sorts nodes
      // ascending on display.
      List<SelraTorFunctionBlockCatalogue> catalogues = new List<SelraTorFunctionBlockCatalogue>( elements.ElementFunctionBlockCatalogues );

      catalogues.Sort(
        FunctionBlockCatalogueComparer.Default );

      int position = 0;
      UltraTreeNode node = null, parentNode = null;

      _catalogueTree.Nodes.Override.Sort = SortType.Ascending;

      foreach ( SelraTorFunctionBlockCatalogue catalogue in catalogues )
        try
        {
          if ( catalogue == null ) continue;

          if ( _elements.GetCatalogueByName( catalogue.ToStringWithNamespace() ) != null ) continue;

          string key = string.Empty;

          // Example: namespace "A.B" gives node "A" with key "A", then node "B" with key "A.B"
          // under it, and the catalogue leaf goes under "A.B".
          string[] parts = ( !string.IsNullOrWhiteSpace( catalogue.Namespace ) ? catalogue.Namespace : UnknownNamespace ).Split( '.' );

          for ( int index = 0; index < parts.Length; index++ )
          {
            string part = parts[ index ];

            // The parent is looked up with the key built so far, before the current segment is
            // appended to it.
            parentNode = !string.IsNullOrWhiteSpace( key ) ? _catalogueTree.GetNodeByKey( key ) : null;

            key = string.IsNullOrWhiteSpace( key ) ? part : key + "." + part;

            node = _catalogueTree.GetNodeByKey( key );

            // An existing segment node is reused, so catalogues that share a namespace prefix
            // share the branch.
            if ( node != null ) continue;

            node = parentNode == null ? _catalogueTree.Nodes.Add( key, part ) : parentNode.Nodes.Add( key, part );
            node.Override.NodeAppearance.FontData.Bold = DefaultableBoolean.True;
            node.Override.NodeStyle = NodeStyle.CheckBox;
            node.CheckedState = CheckState.Unchecked;
          }

          // After the loop, node is the deepest namespace node, which becomes the leaf's parent.
          if ( node == null ) continue;

          // The catalogue leaf's key is its namespaced name, so a second catalogue with the same
          // namespaced name in the file is left out of the tree.
          if ( _catalogueTree.GetNodeByKey( catalogue.ToStringWithNamespace() ) != null ) continue;

          node = node.Nodes.Add( catalogue.ToStringWithNamespace(), catalogue.Name );
          // The Tag marks the node as a catalogue leaf; namespace nodes have no Tag, and
          // importing, select all and filtering depend on this.
          node.Tag = catalogue;
          node.Override.NodeStyle = NodeStyle.CheckBox;
          node.CheckedState = CheckState.Unchecked;
        }
        finally
        {
          // Runs even for skipped catalogues. Example with 4 catalogues and a maximum of 100: the
          // value steps through 0, 25, 50 and 75.
          _progressBar.Value = ( _progressBar.Maximum * position++ ) / catalogues.Count;
          Application.DoEvents();
        }
    }
    catch ( Exception ex )
    {
      CustomMessageBox.Show( WindowType._MessageBoxError,
        HeaderImage._Unknown, UiResources.MessageErrorCatalogueImport + Environment.NewLine + Environment.NewLine + @"File: " + Path.GetFileName( fileName ), ex.ToString(), false, true );
    }
    finally
    {
      _catalogueTree.ExpandAll();
      _catalogueTree.Focus();
      _progressBar.Value = 0;
      _catalogueTree.EndUpdate();
      _progressBar.Visible = false;
    }
  }

  /// <summary>
  /// Walks the whole tree depth-first and imports each checked node that carries a catalogue;
  /// namespace nodes are skipped even when checked.
  /// </summary>
  private void ImportCheckedCatalogues( TreeNodesCollection nodes )
  {
    bool isEmpty = ( nodes?.Count ?? 0 ) == 0;

    if ( isEmpty )
      return;

    NodeEnumerator enumerator = nodes.GetEnumerator();

    try
    {
      while ( enumerator.MoveNext() )
      {
        UltraTreeNode node = enumerator.Current;

        try
        {
          bool isChecked = node.CheckedState == CheckState.Checked;

          if ( !isChecked )
            continue;

          SelraTorFunctionBlockCatalogue catalogue = node.Tag as SelraTorFunctionBlockCatalogue;

          if ( catalogue == null )
            continue;

          _elements.ImportCatalogue( catalogue );
        }
        finally
        {
          // Recursing in finally visits the children even when the node itself was skipped by
          // continue.
          ImportCheckedCatalogues( node.Nodes );
        }
      }
    }
    finally
    {
      ( enumerator as IDisposable )?.Dispose();
    }
  }

  /// <summary>
  /// Hidden nodes and namespace nodes are not set, but their children are still visited, so
  /// filtered-out leaves keep their state.
  /// </summary>
  private void SetCheckedState( TreeNodesCollection nodes, CheckState state )
  {
    if ( nodes == null || nodes.Count == 0 )
      return;

    NodeEnumerator enumerator = nodes.GetEnumerator();

    try
    {
      while ( enumerator.MoveNext() )
      {
        UltraTreeNode node = enumerator.Current;

        try
        {
          if ( !node.Visible )
            continue;

          if ( !( node.Tag is SelraTorFunctionBlockCatalogue ) )
            continue;

          node.CheckedState = state;
        }
        finally
        {
          SetCheckedState( node.Nodes, state );
        }
      }
    }
    finally
    {
      ( enumerator as IDisposable )?.Dispose();
    }
  }

  private void OnToolClick( object sender, ToolClickEventArgs e )
  {
    string key = e.Tool.Key;

    switch ( key )
    {
      case "tbOpen":
      {
        using ( OpenFileDialog dialog = new OpenFileDialog() )
        {
          dialog.AddExtension = true;
          dialog.Filter = "(*.a1x; *.a2x; *.api; *.at3)|*.a1x;*.a2x;*.api;*.at3";

          if ( dialog.ShowDialog() != DialogResult.OK )
            return;

          // Loading inside the using block is fine because only the file name is read from the
          // dialog.
          LoadCatalogues( dialog.FileName );
        }
      }
        break;

      case "tbExpand":
        _catalogueTree.ExpandAll( ExpandAllType.Always );
        break;

      case "tbCollapse":
        _catalogueTree.CollapseAll();
        break;

      case "tbSelectAll":
        SetCheckedState( _catalogueTree.Nodes, CheckState.Checked );
        break;

      case "tbDeselectAll":
        SetCheckedState( _catalogueTree.Nodes, CheckState.Unchecked );
        break;
    }

    // Focus returns to the tree after every tool, including a cancelled open.
    _catalogueTree.Focus();
  }

  /// <summary>
  /// An indeterminate node keeps its children as they are; a checked or unchecked node copies its
  /// state to its direct children.
  /// </summary>
  private void OnAfterCheck( object sender, NodeEventArgs e )
  {
    UltraTreeNode node = e.TreeNode;

    bool isDefinite = node.CheckedState != CheckState.Indeterminate;

    if ( isDefinite )
    {
      NodeEnumerator children = node.Nodes.GetEnumerator();

      try
      {
        while ( children.MoveNext() )
        {
          UltraTreeNode child = children.Current;

          child.CheckedState = node.CheckedState;
        }
      }
      finally
      {
        ( children as IDisposable )?.Dispose();
      }
    }

    if ( node.Parent == null ) return;

    // Nothing changes when the parent already has this node's state.
    if ( node.Parent.CheckedState == node.CheckedState ) return;

    if ( node.CheckedState == CheckState.Indeterminate )
    {
      node.Parent.CheckedState = CheckState.Indeterminate;
      return;
    }

    // Example: a parent with children A and B, B unchecked, and A just checked gives
    // Indeterminate; checking B as well makes the parent Checked.
    bool isMixed = false;

    NodeEnumerator siblings = node.ParentNodesCollection.GetEnumerator();

    try
    {
      while ( siblings.MoveNext() )
      {
        UltraTreeNode sibling = siblings.Current;

        if ( sibling.CheckedState == node.CheckedState )
          continue;

        isMixed = true;
        break;
      }
    }
    finally
    {
      ( siblings as IDisposable )?.Dispose();
    }

    node.Parent.CheckedState = isMixed ? CheckState.Indeterminate : node.CheckedState;
  }

  private void OnOkClick( object sender, EventArgs e )
  {
    // The import runs before DialogResult is set, so it completes before the dialog closes.
    ImportCheckedCatalogues( _catalogueTree.Nodes );

    DialogResult = DialogResult.OK;
  }

  private void OnSearchTextChanged( object sender, EventArgs e )
  {
    if ( _lastSearchLength != int.MinValue && _lastSearchLength < _searchEditor.Text.Length
         && _searchEditor.Text.Substring( _searchEditor.Text.Length - 1 ) == "\x00D7" )
    {
      _lastSearchLength = _searchEditor.Text.Length;
      _searchEditor.Select( _searchEditor.Text.Length, 1 );
      _searchEditor.TextChanged += OnSearchTextChanged;
    }

    // The text length is recorded on every change, including the first.
    _lastSearchLength = _searchEditor.Text.Length;

    ApplyFilter();

    if ( _searchEditor.ButtonsRight.Count <= 0 )
      return;

    // The first right-hand button is the close button added in the layout; it shows only while
    // there is search text.
    _searchEditor.ButtonsRight[ 0 ].Visible = !string.IsNullOrWhiteSpace( _searchEditor.Text );
  }

  private void OnSearchEditorButtonClick( object sender, EditorButtonEventArgs e )
  {
    if ( !( sender is UltraTextEditor editor ) )
      return;

    // Clearing the text raises the text-changed handler, which reapplies the filter with no terms
    // and shows every node again.
    editor.Text = string.Empty;
  }

  private void OnSearchKeyDown( object sender, KeyEventArgs e )
  {
    bool isEscape = e.KeyCode == Keys.Escape;

    // The handler ignores its event arguments, so passing null is enough here.
    if ( isEscape )
      OnSearchEditorButtonClick( sender, null );
  }

  private void ApplyFilter()
  {
    // Example: "pump; ;valve" gives the terms "pump" and "valve"; blank text gives no terms.
    List<string> filters = !string.IsNullOrWhiteSpace( _searchEditor.Text ) ? _searchEditor.Text.Split( new[] { ';' }, StringSplitOptions.RemoveEmptyEntries ).Select( item => item.Trim() ).Where( item => !string.IsNullOrWhiteSpace( item ) ).ToList() : new List<string>();

    try
    {
      _catalogueTree.BeginUpdate();

      NodeEnumerator enumerator = _catalogueTree.Nodes.GetEnumerator();

      try
      {
        while ( enumerator.MoveNext() )
        {
          UltraTreeNode node = enumerator.Current;

          FilterNode( node, filters.ToArray() );
        }
      }
      finally
      {
        ( enumerator as IDisposable )?.Dispose();
      }
    }
    finally
    {
      _catalogueTree.EndUpdate();
    }
  }

  private static void FilterNode( UltraTreeNode node, params string[] filters )
  {
    try
    {
      if ( node == null )
        return;

      // With no terms every node is shown; otherwise a node is hidden unless a term matches it.
      node.Visible = filters == null || filters.Length == 0;

      string text = node.Text;

      List<string> names = new List<string>();

      SelraTorFunctionBlockCatalogue catalogue = node.Tag as SelraTorFunctionBlockCatalogue;

      if ( catalogue != null )
        names.Add( catalogue.ToStringWithNamespace() );

      // A catalogue leaf is matched on its display text followed directly by its namespaced name,
      // so a term can also hit the namespace.
      text += string.Join( " ", names );

      for ( int index = 0; index < filters.Length; index++ )
      {
        string filter = filters[ index ];

        // Matching is case-insensitive and ordinal, and any single matching term is enough.
        if ( text.IndexOf( filter, StringComparison.OrdinalIgnoreCase ) == -1 )
          continue;

        node.Visible = true;
        ShowParents( node );
        break;
      }

      NodeEnumerator enumerator = node.Nodes.GetEnumerator();

      try
      {
        while ( enumerator.MoveNext() )
        {
          UltraTreeNode child = enumerator.Current;

          // Children are judged on their own, so a matching namespace node does not make its
          // non-matching children visible.
          FilterNode( child, filters );
        }
      }
      finally
      {
        ( enumerator as IDisposable )?.Dispose();
      }
    }
    catch
    {
    }
  }

  private static void ShowParents( UltraTreeNode node )
  {
    if ( node == null || node.Parent == null )
      return;

    // Called only when the node matches, so this makes each ancestor visible up to the root.
    node.Parent.Visible = node.Visible;

    ShowParents( node.Parent );
  }

  protected override void Dispose( bool disposing )
  {
    // The component container disposes the toolbars manager and the form manager created with it.
    if ( disposing && components != null )
    {
      components.Dispose();
      components = null;
    }

    base.Dispose( disposing );
  }
}
