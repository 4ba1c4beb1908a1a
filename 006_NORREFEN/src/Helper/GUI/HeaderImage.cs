namespace NORREFEN.Helper.GUI
{
    /// <summary>
    /// The image shown in the header of a <see cref="CustomMessageBox"/>. The members are the names that the
    /// forms of the suite use; several of them name the same image.
    /// </summary>
    public enum HeaderImage
    {
        // No image
        None,
        _Unknown,
        a,

        // Information
        Information,
        Info,
        InfoHeaderBar,
        Message,
        Ok,

        // Question
        Question,
        QuestionMark,
        MessageBoxQuestion,
        ConfirmationHeaderBar,

        // Warning
        Warning,
        WARNING,
        Alert,
        Exclamation,
        Exclamations,

        // Error
        Error,
        ERROR,
        ErrorHeaderBar,
        MessageBoxError,
        Stop,
        ShadowIconCritical
    }
}
