namespace Infragistics.Win.UltraWinSpreadsheet
{
    /// <summary>
    /// Resources
    /// </summary>
    public class Resources
    {
        /// <summary>
        /// The constructor is private, so only the static members can be used.
        /// </summary>
        private Resources( ) {} // Ensure no one can construct an instance.
        /// <summary>
        /// Gets a <see cref="Infragistics.Shared.ResourceCustomizer"/> instance that can be used to
        /// customize resources at a global and per instance bases.
        /// </summary>
        /// <seealso cref="Infragistics.Shared.ResourceCustomizer"/>
        public static Infragistics.Shared.ResourceCustomizer Customizer
        { 
            get 
            {
                // The same customizer instance is returned every time; it is created once,
                // statically.
                return global::ResourceCustomizerLocator.Customizer; 
            }
        }
        /// <summary>
        /// Retrieves and format a string resource.
        /// </summary>
        /// <param name="name">The name of the resource to format.</param>
        /// <param name="args">An arg collection to format the resource.</param>
        /// <returns> The formated resource.</returns>
        /// <seealso cref="Infragistics.Shared.ResourceCustomizer"/>
        /// <seealso cref="Infragistics.Win.UltraWinSpreadsheet.Resources.Customizer"/>
        /// <seealso cref="Infragistics.Win.UltraWinSpreadsheet.Resources.GetObject"/>
        /// <seealso cref="Infragistics.Win.UltraWinSpreadsheet.Resources.GetString(string)"/>
        public static string GetString(string name, params object[] args)
        {
            // The arguments are used to format the resolved resource string.
            return Infragistics.Shared.SR.GetString(name, args);
        }
        /// <summary>
        /// Retrieves a string resource.
        /// </summary>
        /// <param name="name">The name of the resource to retrieve.</param>
        /// <returns> The resouce, if available, otherwise an empty string. </returns>
        /// <seealso cref="Infragistics.Shared.ResourceCustomizer"/>
        /// <seealso cref="Infragistics.Win.UltraWinSpreadsheet.Resources.Customizer"/>
        /// <seealso cref="Infragistics.Win.UltraWinSpreadsheet.Resources.GetObject"/>
        /// <seealso cref="Infragistics.Win.UltraWinSpreadsheet.Resources.GetString(string, object[])"/>
        public static string GetString(string name)
        {
            // Returns an empty string when no resource with this name is found.
            return Infragistics.Shared.SR.GetString(name);
        }
        /// <summary>
        /// Retrieves an object resource.
        /// </summary>
        /// <param name="name">The name of the resource to retrieve.</param>
        /// <returns> The resouce, if available, otherwise <see langword="null"/>. </returns>
        /// <seealso cref="Infragistics.Shared.ResourceCustomizer"/>
        /// <seealso cref="Infragistics.Win.UltraWinSpreadsheet.Resources.Customizer"/>
        /// <seealso cref="Infragistics.Win.UltraWinSpreadsheet.Resources.GetString(string)"/>
        /// <seealso cref="Infragistics.Win.UltraWinSpreadsheet.Resources.GetString(string, object[])"/>
        public static object GetObject(string name)
        {
            // Returns null when no resource with this name is found.
            return Infragistics.Shared.SR.GetObject(name);
        }
    }
}
