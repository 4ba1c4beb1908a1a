/*
 * Immutable event data describing a switch between screens. It holds the ID and caption of the
 * screen left and the screen entered, and whether a user triggered the switch.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.Controls.Events
{
    using System;
    using Interfaces;

    public class ScreenChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Flattens each IScreen into its ID and caption; a null screen gives null for both instead
        /// of throwing.
        /// </summary>
        public ScreenChangedEventArgs(IScreen lastScreen, IScreen currentScreen, bool performedByUser) : this(lastScreen?.ScreenId, lastScreen?.ScreenCaption, currentScreen?.ScreenId, currentScreen?.ScreenCaption, performedByUser) {
        }

        /// <summary>
        /// Values are stored as given, and nothing here rejects null or empty IDs or captions.
        /// </summary>
        public ScreenChangedEventArgs(string lastScreenId, string lastScreenCaption, string currentScreenId, string currentScreenCaption, bool performedByUser) {
            LastScreenId = lastScreenId;
            LastScreenCaption = lastScreenCaption;
            CurrentScreenId = currentScreenId;
            CurrentScreenCaption = currentScreenCaption;
            PerformedByUser = performedByUser;
        }

        public string LastScreenId { get; }

        public string LastScreenCaption { get; }

        public string CurrentScreenId { get; }

        public string CurrentScreenCaption { get; }

        public bool PerformedByUser { get; }
    }
}
