namespace NORREFEN.SelraTor.Data
{
    /// <summary>
    /// Names the serialization binder needs to read files written by older builds: assembly
    /// names that contain <see cref="SelraTorDomain"/> are read from <see cref="WelroroDomain"/>.
    /// The real names are not in the repository; the placeholders are made of their own names,
    /// so no current assembly name is changed.
    /// </summary>
    public static class ApplicationInformation
    {
        public const string SelraTorDomain = nameof(SelraTorDomain);

        public const string WelroroDomain = nameof(WelroroDomain);
    }
}
