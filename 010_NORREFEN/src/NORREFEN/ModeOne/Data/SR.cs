namespace NORREFEN.ModeOne.Data
{
   /// <summary>
   ///     String resources.
   /// </summary>
   public static class SR
   {
      /// <summary>
      ///     A string like "PBXPlugins.ErrorHandlingInitialized"
      /// </summary>
      public static string PluginsErrorHandlingInitialized
      {
         // Must equal the key every plugin sharing the AppDomain flag reads and writes.
         get
         {
            return "PBXPlugins.ErrorHandlingInitialized";
         }
      }

      /// <summary>
      ///     A string like "License.FeatUsage"
      /// </summary>
      public static string FeatUsage
      {
         get
         {
            // Used as a license key against upper-cased parsed keys.
            return "License.FeatUsage";
         }
      }

      /// <summary>
      ///     A string like "ErrorInDLL"
      /// </summary>
      public static string ErrorInDLL
      {
         get
         {
            return "ErrorInDLL";
         }
      }

      /// <summary>
      ///     A string like "License.FeatSecurityLevel"
      /// </summary>
      public static string FeatSecurityLevel
      {
         get
         {
            // The value must parse as a byte, 0-255.
            return "License.FeatSecurityLevel";
         }
      }
   }
}
