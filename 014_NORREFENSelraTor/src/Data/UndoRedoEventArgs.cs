using System;

namespace NORREFEN.SelraTor.Data
{
    /// <summary>
    /// Provides data for events that track changes to undo and redo capabilities.
    /// Inherits from <see cref="EventArgs"/>.
    /// </summary>
    public class UndoRedoEventArgs : EventArgs
    {
        /// <summary>
        /// Gets a value indicating whether an undo operation is currently possible.
        /// </summary>
        /// <value>
        /// <c>true</c> if an undo operation can be performed; otherwise, <c>false</c>.
        /// </value>
        public bool CanUndo { get; }

        /// <summary>
        /// Gets a value indicating whether a redo operation is currently possible.
        /// </summary>
        /// <value>
        /// <c>true</c> if a redo operation can be performed; otherwise, <c>false</c>.
        /// </value>
        public bool CanRedo { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UndoRedoEventArgs"/> class.
        /// </summary>
        /// <param name="canUndo">A value indicating whether an undo operation is possible.</param>
        /// <param name="canRedo">A value indicating whether a redo operation is possible.</param>
        public UndoRedoEventArgs(bool canUndo, bool canRedo)
        {
            // The properties are get-only, so they can only be set here; each instance is a fixed
            // snapshot of the undo state when the event was raised, and a listener must wait for a
            // new event rather than expect these values to change.
            CanUndo = canUndo;
            // The two flags are independent, so both, either or neither may be true.
            CanRedo = canRedo;
        }
    }
}
