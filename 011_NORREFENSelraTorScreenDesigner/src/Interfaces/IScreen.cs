using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Events;
using NORREFEN.SelraTor.ScreenDesigner.DragDrop;

using System;
using System.Collections.Generic;

namespace NORREFEN.SelraTor.ScreenDesigner.Interfaces
{
    /// <summary>
    /// Interface for a screen.
    /// </summary>
    public interface IScreen
    {
        /// <summary>
        /// Gets the license parameters.
        /// This is only for a license check on its startup (the CipherAESClear.txt and
        /// CipherAESEncrypted must match).
        /// <para>
        /// This method is called by <see cref="NORREFEN.SelraTor.SelraTorAdapter"/> .
        /// </para>
        /// </summary>
        /// <value>The license parameters.</value>
        string LicenseParameters { get; }

        /// <summary>
        /// Gets the screen id, which is the white and blue page header caption.
        /// E.g. an <see cref="NORREFEN.SelraTor.ScreenDesigner.Controls.NORREFENButton"/> is called to load
        /// a new screen. The action: ScreenId is fetched through the screen
        /// events and sets the new screen id (caption in header).
        /// </summary>
        /// <value>Screen ID (caption)</value>
        string ScreenId { get; }

        /// <summary>
        /// Gets the screen caption, which is used by e.g. the navigation bar which
        /// is shown at the left side in a <see cref="Controls.NORREFENForm"/>.
        /// <para>
        /// This is not the screen id (...do not mix this up)
        /// </para>
        /// </summary>
        /// <value>The screen caption.</value>
        string ScreenCaption { get; }

        /// <summary>
        /// Gets the screen image, which is displaied by e.g. the navigation bar
        /// and some topmenu buttons.
        /// </summary>
        /// <value>The screen image.</value>
        System.Drawing.Image ScreenImage { get; }

        /// <summary>
        /// Defines if the form is shown in the navigation bar.
        /// </summary>
        /// <value><c>true</c> if in navigation bar; otherwise, <c>false</c>.</value>
        bool ShowInNavigation { get; }

        /// <summary>
        /// Gets the connection strings which a screen supports.
        /// E.g. the RValue and WEvent, which is defined by __RichTextBox1 
        /// and the screenId of this screen is <see cref="ScreenId"/>.
        /// An example: screen.RValue
        /// </summary>
        /// <value>The connection strings.</value>
        IEnumerable<ConnectionProperty> ConnectionStrings { get; }



        /// <summary>
        /// A control must communicate with a screen, so a control own interface
        /// method <see cref="IControlInterface"/> is stapled into a screen.
        /// This must be done through <see cref="IScreen.SetValue"/>.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelraTor.Data.SelraTorEventArgs"/> instance containing the event data.</param>
        void SetValue(object sender, SelraTorEventArgs e);


        /// <summary>
        /// Defines the value changed event, which is invoked by e.g. an
        /// a control events method.
        /// </summary>
        event EventHandler<SelraTorEventArgs> ValueChanged;

        /// <summary>
        /// Resets controls.
        /// </summary>
        void ResetControls();

    }
}
