/*
 * Maps the many alias names of the two message enums onto four system icons and onto sets of
 * buttons. Each GetIcon overload groups aliases with stacked case labels and returns the
 * Information, Question, Warning or Error system icon, or null for any name it does not group.
 * HeaderPanel's painting calls the WindowType overload; on null it draws no icon and gives the
 * caption the full width. GetButtons decides the buttons separately from the icon, so
 * ExclamationYesNo gives the Warning icon with Yes then No.
 */
using System.Drawing;

namespace NORREFEN.Helper.GUI
{
    /// <summary>
    /// The images and buttons that belong to a <see cref="HeaderImage"/> or a <see cref="WindowType"/>.
    /// </summary>
    internal static class MessageImages
    {
        /// <summary>
        /// None, _Unknown and a fall through to the default and get null.
        /// </summary>
        internal static Icon GetIcon(HeaderImage headerImage)
        {
            switch (headerImage)
            {
                case HeaderImage.Information:
                case HeaderImage.Info:
                case HeaderImage.InfoHeaderBar:
                case HeaderImage.Message:
                case HeaderImage.Ok:
                    return SystemIcons.Information;
                case HeaderImage.Question:
                case HeaderImage.QuestionMark:
                case HeaderImage.MessageBoxQuestion:
                case HeaderImage.ConfirmationHeaderBar:
                    return SystemIcons.Question;
                case HeaderImage.Warning:
                case HeaderImage.WARNING:
                case HeaderImage.Alert:
                case HeaderImage.Exclamation:
                case HeaderImage.Exclamations:
                    return SystemIcons.Warning;
                case HeaderImage.Error:
                case HeaderImage.ERROR:
                case HeaderImage.ErrorHeaderBar:
                case HeaderImage.MessageBoxError:
                case HeaderImage.Stop:
                case HeaderImage.ShadowIconCritical:
                    return SystemIcons.Error;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Button-only kinds such as Ok, OkCancel, YesNo and YesNoCancel, and frame names such as
        /// Basic or Dos, reach the default and yield null, so a header of those kinds shows no
        /// image.
        /// </summary>
        internal static Icon GetIcon(WindowType windowType)
        {
            switch (windowType)
            {
                case WindowType.Information:
                case WindowType.Info:
                case WindowType.InformationOK:
                    return SystemIcons.Information;
                case WindowType.Question:
                case WindowType.QuestionYesNo:
                case WindowType.Confirmation:
                    return SystemIcons.Question;
                case WindowType.Warning:
                case WindowType.ErrorWarning:
                case WindowType.ExclamationYesNo:
                    return SystemIcons.Warning;
                case WindowType.Error:
                case WindowType.ErrorOK:
                case WindowType.OkError:
                case WindowType.CritcalError:
                case WindowType._MessageBoxError:
                case WindowType.Error_Close:
                    return SystemIcons.Error;
                default:
                    return null;
            }
        }

        /// <summary>
        /// The buttons of a message box of the given kind, in the order they are shown.
        /// </summary>
        internal static System.Windows.Forms.DialogResult[] GetButtons(WindowType windowType)
        {
            // Question and Confirmation get three buttons, while QuestionYesNo gets only Yes and
            // No. Each call builds a new array, so changing a returned array does not affect later
            // calls.
            switch (windowType)
            {
                case WindowType.OkCancel:
                    return new[] { System.Windows.Forms.DialogResult.OK, System.Windows.Forms.DialogResult.Cancel };
                case WindowType.YesNo:
                case WindowType.QuestionYesNo:
                case WindowType.ExclamationYesNo:
                    return new[] { System.Windows.Forms.DialogResult.Yes, System.Windows.Forms.DialogResult.No };
                case WindowType.YesNoCancel:
                case WindowType.Question:
                case WindowType.Confirmation:
                    return new[] { System.Windows.Forms.DialogResult.Yes, System.Windows.Forms.DialogResult.No, System.Windows.Forms.DialogResult.Cancel };
                // Every other kind, including Error, Warning and Info, gets a single OK button.
                default:
                    return new[] { System.Windows.Forms.DialogResult.OK };
            }
        }
    }
}
