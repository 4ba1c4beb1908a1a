// Stand-in for the Infragistics grid (Infragistics.Win.UltraWinGrid): a cell, the meeting of a row and a
// column. Its value is read from and written to the row's list item; it carries its own activation,
// colours, editor, tooltip and tag. Filter row cells hold the filter typed for their column.
using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridCell
    {
        Activation activation;
        Appearance appearance, activeAppearance, selectedAppearance;
        EmbeddableEditorBase editor;
        object editorComponent;
        bool hidden;
        ColumnStyle style;

        internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
        {
            Row = row;
            Column = column;
        }

        UltraGridBase Grid => Row.Grid;

        public UltraGridRow Row { get; }

        public UltraGridColumn Column { get; }

        /// <summary>The value in the data source. Setting it writes the data source (no update events).</summary>
        public virtual object Value
        {
            get => Grid.GetCellValue(this);
            set => Grid.SetCellValue(this, value);
        }

        /// <summary>The value as the grid shows it.</summary>
        public virtual string Text => Grid.GetCellText(this);

        /// <summary>Activation of this cell; the column's CellActivation still applies when it is stricter.</summary>
        public Activation Activation
        {
            get => activation;
            set { activation = value; Grid.InvalidateCells(); }
        }

        public Appearance Appearance
        {
            get => appearance ?? (appearance = Grid.NewAppearance());
            set { appearance = value; Grid.DisplayLayout.Hook(value); Grid.InvalidateCells(); }
        }

        /// <summary>Colours of the cell while it is the active cell.</summary>
        public Appearance ActiveAppearance
        {
            get => activeAppearance ?? (activeAppearance = Grid.NewAppearance());
            set { activeAppearance = value; Grid.DisplayLayout.Hook(value); Grid.InvalidateCells(); }
        }

        /// <summary>Colours of the cell while it is selected.</summary>
        public Appearance SelectedAppearance
        {
            get => selectedAppearance ?? (selectedAppearance = Grid.NewAppearance());
            set { selectedAppearance = value; Grid.DisplayLayout.Hook(value); Grid.InvalidateCells(); }
        }

        internal Appearance PeekAppearance => appearance;
        internal Appearance PeekActiveAppearance => activeAppearance;
        internal Appearance PeekSelectedAppearance => selectedAppearance;

        /// <summary>The editor that shows and edits this cell's value (null: the column's default).</summary>
        public EmbeddableEditorBase Editor
        {
            get => editor;
            set { editor = value; Grid.InvalidateCells(); }
        }

        /// <summary>A control whose settings (e.g. a password character) this cell's editor takes.</summary>
        public object EditorComponent
        {
            get => editorComponent;
            set { editorComponent = value; Grid.InvalidateCells(); }
        }

        /// <summary>A hidden cell shows nothing and cannot be edited.</summary>
        public bool Hidden
        {
            get => hidden;
            set { hidden = value; Grid.InvalidateCells(); }
        }

        public ColumnStyle Style
        {
            get => style;
            set { style = value; Grid.InvalidateCells(); }
        }

        public string ToolTipText { get; set; }

        public object Tag { get; set; }

        public bool IsActiveCell => Grid.ActiveCell == this;

        public virtual bool IsFilterRowCell => false;

        public bool IsInEditMode => Grid.EditingCell == this;

        /// <summary>Makes this the active cell.</summary>
        public bool Activate()
        {
            Grid.ActiveCell = this;
            return Grid.ActiveCell == this;
        }

        /// <summary>The password character of the editor component, or '\0'.</summary>
        internal char PasswordChar
        {
            get
            {
                if (editorComponent == null) return '\0';
                var p = TypeDescriptor.GetProperties(editorComponent)["PasswordChar"];
                return p?.GetValue(editorComponent) is char c ? c : '\0';
            }
        }

        public override string ToString() => Text;
    }

    /// <summary>A cell of the filter row: its value is the filter text of the column.</summary>
    public class UltraGridFilterCell : UltraGridCell
    {
        internal UltraGridFilterCell(UltraGridRow row, UltraGridColumn column) : base(row, column) { }

        public override bool IsFilterRowCell => true;

        public override object Value
        {
            get => Row.Grid.GetFilterText(Column);
            set => Row.Grid.SetFilter(Column, Convert.ToString(value), null);
        }

        public override string Text => Row.Grid.GetFilterText(Column);
    }
}
