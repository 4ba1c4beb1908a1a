/*
 * Cancelable event data for a screen switch that has not happened yet. Handlers can set Cancel,
 * and NewScreenId is the only property they can overwrite; CurrentScreenId and PerformedByUser
 * stay fixed.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.Controls.Events
{
    using System.ComponentModel;
    using Interfaces;

    public class ScreenChangingEventArgs : CancelEventArgs
    {
        /// <summary>
        /// A null screen yields a null ID rather than an exception.
        /// </summary>
        public ScreenChangingEventArgs(IScreen currentScreen, IScreen newScreen, bool performedByUser) : this(currentScreen?.ScreenId, newScreen?.ScreenId, performedByUser) {
        }

        public ScreenChangingEventArgs(string currentScreenId, string newScreenId, bool performedByUser) {
            CurrentScreenId = currentScreenId;
            NewScreenId = newScreenId;
            PerformedByUser = performedByUser;
        }

        public string CurrentScreenId { get; }

        public string NewScreenId { get; set; }

        public bool PerformedByUser { get; }
    }
}
