using NORREFEN.SelraTor.ScreenDesigner.Controls.Events;

using System;
using System.Collections.Generic;

namespace NORREFEN.SelraTor.ScreenDesigner.Interfaces
{
    /// <summary>
    /// Defines the methods and behavior of a ScreenViewer.
    /// <para>
    /// A ScreenViewer is the control, which hosts one or more different screens.
    /// I.e. the ScreenViewer hosts the NORREFENForm and can switch between different
    /// NORREFENForm's, depending on events e.g. from NavigationControl.
    /// </para>
    /// <para>
    /// Its also possible to switch between different
    /// <see cref="Controls.SystemForms.SettingsForm"/> and the
    /// <see cref="Controls.SystemForms.SkinForm"/>, depending on events.
    /// For this <see cref="NORREFEN.SelraTor.ScreenDesigner.Controls.SystemControls.SystemForm"/> the
    /// <see cref="Controls.NORREFENFormNavigationBar"/> and the
    /// <see cref="Controls.NORREFENFormTopMenuBar"/> is hidden e.g.
    /// </para>
    /// </summary>
    public interface IScreenViewer
    {
        /// <summary>
        /// Sets the ScreenDestination to a specified screenId (Caption), which is the
        /// page header caption e.g. "Start" (which is also used by the RTimerInfo{ScreenId}).
        /// </summary>
        /// <param name="screenId">The screen id.</param>
        void SetScreenDestination(string screenId);


        /// <summary>
        /// Gets all last received events.
        /// <para>
        /// The <see cref="SelraTor.SelraTorAdapter"/> calls this method to get the screen (NORREFENForm) events
        /// and distribute them to all dependent controls <see cref="SelraTor.SelraTorAdapter.CallControlValueChanged"/>.
        /// </para>
        /// <para>
        /// The events are things like:
        /// </para>
        /// <example>
        /// RTimerInfo{ScreenId} - the position of the page indicator.
        /// </example>
        /// </summary>
        /// <param name="connectionStrings">The connection strings.</param>
        /// <returns>E.g. RTimerInfo{ScreenId} = "Start" dictionary contains
        /// - all connection strings with all last occured screen event
        ///   values and values of controls, which are declared to be suitable with the
        ///   screen creator (DragDrop.PassivBase).
        /// </returns>
        IDictionary<string, object> GetReceivedEvents(params string[] connectionStrings);


        /// <summary>
        /// Gets the last screen id (caption...do not mix this up).
        /// </summary>
        /// <value>E.g. "Start"</value>
        // Examples from VAL72.6\res\MAP:
        // Start
        // Settings
        // BerichtsPruefung
        // Navigation
        // DisplaySettings
        // Entscheidung
        // OAPruefung
        // NETPruefung
        //  Fitting
        //  AltPruefung    
        //  DoseSelect    
        //  Beginning
        //  Testbild
        //  Configuration
        //  EntscheidungSchwarz
        //  EntscheidungGrau
        //  EntscheidungWeiss
        //  EntscheidungVorabdruck
        //  Standby
        //  Datenschutz
        string ScreenId { get; }


        /// <summary>
        /// Occurs when standby is activated.
        /// </summary>
        event EventHandler<EventArgs> StandbyActivated;


        /// <summary>
        /// Occurs when standby is inactivated.
        /// </summary>
        event EventHandler<EventArgs> StandbyDeactivated;




        #region ScreenChanging

        /// <summary>
        /// Occurs when screen changing of default screen.
        /// </summary>
        event EventHandler<ScreenChangingEventArgs> DefaultScreenActivation;


        /// <summary>
        /// Occurs when screen changed of default screen.
        /// </summary>
        event EventHandler<ScreenChangedEventArgs> DefaultScreenActivated;


        /// <summary>
        /// Occurs when the screen, which is switched by requom or navigation bar is changing.
        /// </summary>
        event EventHandler<ScreenChangingEventArgs> ScreenChanging;


        /// <summary>
        /// Occurs when the screen, which is switched by requom or navigation bar is changed.
        /// </summary>
        event EventHandler<ScreenChangedEventArgs> ScreenChanged;

        #endregion ScreenChanging


        /// <summary>
        /// Refreshes this instance.
        /// Mainly it repaints or refreshes the actual display section, if there are out of sight
        /// controls, which are hidden by the display sections.
        /// </summary>
        void Refresh();

    }
}
