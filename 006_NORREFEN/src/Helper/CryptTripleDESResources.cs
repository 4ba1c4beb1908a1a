/*
 * Gives the triple-DES helper named strings from an embedded resource set. Each property asks one
 * shared ResourceManager, created on first use from this assembly, for a single entry.
 */
namespace NORREFEN.Helper
{
    /// <summary>
    /// The string table of <see cref="CryptTripleDES"/> (messages of its argument and key checks, and the
    /// character pairs that make its Base64 output safe for URLs). The data is in CryptTripleDESResources.resx.
    /// </summary>
    internal class CryptTripleDESResources
    {
        /// <summary>
        /// Stays null until the first read of ResourceManager, then holds the one manager that
        /// every property uses.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // The base name must equal the namespace and class of the embedded resources;
                    // if they differ, the error only shows up when GetString runs.
                    resourceMan = new global::System.Resources.ResourceManager("NORREFEN.Helper.CryptTripleDESResources", typeof(CryptTripleDESResources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// GetString looks up the entry for the current UI culture and falls back to the neutral
        /// resources, returning null for an unknown key.
        /// </summary>
        internal static string ArgumentExceptionLengthNull { get { return ResourceManager.GetString("ArgumentExceptionLengthNull"); } }

        internal static string ArgumentExceptionNullOrEmpty { get { return ResourceManager.GetString("ArgumentExceptionNullOrEmpty"); } }

        internal static string CryptographicExceptionInvalidInitVector { get { return ResourceManager.GetString("CryptographicExceptionInvalidInitVector"); } }

        internal static string CryptographicExceptionInvalidKey { get { return ResourceManager.GetString("CryptographicExceptionInvalidKey"); } }

        internal static string FileNotFoundException { get { return ResourceManager.GetString("FileNotFoundException"); } }

        internal static string InvalidDataExceptionFileEmpty { get { return ResourceManager.GetString("InvalidDataExceptionFileEmpty"); } }

        internal static string StringReplacerNew1 { get { return ResourceManager.GetString("StringReplacerNew1"); } }

        internal static string StringReplacerNew2 { get { return ResourceManager.GetString("StringReplacerNew2"); } }

        /// <summary>
        /// Nothing is cached per string, so each property read performs a new lookup.
        /// </summary>
        internal static string StringReplacerOld1 { get { return ResourceManager.GetString("StringReplacerOld1"); } }

        internal static string StringReplacerOld2 { get { return ResourceManager.GetString("StringReplacerOld2"); } }
    }
}
