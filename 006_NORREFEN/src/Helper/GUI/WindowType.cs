namespace NORREFEN.Helper.GUI
{
    /// <summary>
    /// The kind of a <see cref="CustomMessageBox"/> window (which buttons it offers) and of a
    /// <see cref="HeaderPanel"/>. The members are the names that the forms of the suite use; several of them
    /// name the same kind of window.
    /// </summary>
    public enum WindowType
    {
        // One OK button
        Ok,
        OK,
        OkOnly,
        OKOnly,
        MessageOk,
        InformationOK,
        ErrorOK,
        OkError,
        Information,
        Info,
        Warning,
        Error,
        ErrorWarning,
        CritcalError,
        _MessageBoxError,
        Error_Close,
        CLOSE,
        Basic,
        Detailed,
        Dialog,
        Dos,
        Windows,
        Mainframe,
        MainframeSizeable,
        Ultra,
        a,

        // OK and Cancel
        OkCancel,

        // Yes and No
        YesNo,
        QuestionYesNo,
        ExclamationYesNo,

        // Yes, No and Cancel
        YesNoCancel,
        Question,
        Confirmation
    }
}
