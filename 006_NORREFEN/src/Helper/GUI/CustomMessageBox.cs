using System.Windows.Forms;

namespace NORREFEN.Helper.GUI
{
    /// <summary>
    /// Shows a modal message box (<see cref="FrmMessageBox"/>) and returns the button pressed.
    /// </summary>
    public static class CustomMessageBox
    {
        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="windowType">the kind of window: which buttons it offers</param>
        /// <param name="headerImage">the image shown beside the message</param>
        /// <param name="message">the message</param>
        /// <param name="detailText">details (for example an exception), shown below the message</param>
        /// <param name="detailsExpanded">whether the details are shown when the box opens</param>
        /// <param name="details">whether the box offers a button that shows and hides the details</param>
        /// <returns>the button pressed</returns>
        public static DialogResult Show(WindowType windowType, HeaderImage headerImage, string message, string detailText = null, bool detailsExpanded = false, bool details = false)
        {
            return Show(windowType, headerImage, message, detailText, null, detailsExpanded, details);
        }

        /// <summary>
        /// Shows a message box with the given caption.
        /// </summary>
        /// <param name="windowType">the kind of window: which buttons it offers</param>
        /// <param name="headerImage">the image shown beside the message</param>
        /// <param name="message">the message</param>
        /// <param name="detailText">details (for example an exception), shown below the message</param>
        /// <param name="caption">the window caption; none or empty keeps the default caption</param>
        /// <param name="detailsExpanded">whether the details are shown when the box opens</param>
        /// <param name="details">whether the box offers a button that shows and hides the details</param>
        /// <returns>the button pressed</returns>
        public static DialogResult Show(WindowType windowType, HeaderImage headerImage, string message, string detailText, string caption, bool detailsExpanded, bool details)
        {
            using (FrmMessageBox messageBox = new FrmMessageBox(windowType, headerImage, message, detailText, detailsExpanded, details))
            {
                if (!string.IsNullOrEmpty(caption))
                {
                    messageBox.Text = caption;
                }
                return messageBox.ShowDialog();
            }
        }
    }
}
