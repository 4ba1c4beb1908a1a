/*
 * Carries whether undo and redo are possible at the moment the event fires; both flags are fixed
 * at construction.
 */
using System;

namespace NORREFEN.SelraTor.StructureEditor
{
    public sealed class UndoRedoEventArgs : EventArgs
    {
        public bool CanUndo
        {
            get;
        }
        public bool CanRedo
        {
            get;
        }
        public UndoRedoEventArgs(bool canUndo, bool canRedo)
        {
            this.CanUndo = canUndo;
            this.CanRedo = canRedo;
        }
    }
}
