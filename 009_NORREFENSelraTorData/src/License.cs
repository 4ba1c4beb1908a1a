/*
 * Checks whether the running executable is licensed and, when it has to, asks an external
 * license-manager process for license data. Each exchange with that process follows the same
 * pattern. A fresh GUID and the other fields are encrypted with Key and Vector and joined by
 * resource separators into the command line. Standard output is then read to the end and decrypted
 * with the GUID string as the new key. ValidateLicense first tries a local .key file matched
 * against the first part of the hardware ID from GetHardwareID, and launches the manager only when
 * that fails. Parsed "name:value" pairs go into the shared licenseParameters list, which
 * Parameters exposes.
 */
namespace NORREFEN.SelraTor.Data
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Configuration;
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;
  using System.Globalization;
  using System.IO;
  using System.Security;
  using System.Windows.Forms;
  using NORREFEN.Common;

  public static class License
  {

    #region Constants

    /// <summary>
    /// Passed to every encrypt and decrypt call in this class, so changing it changes how every
    /// argument is encoded and how every reply is decoded.
    /// </summary>
    private const int EncodingCodePage = 1252;
    private const string LicenseParameterAppType = "Unlimited";
    /// <summary>
    /// Used by GetLicenseManagerPath only when LicenseManagerPath is blank; it is combined with the
    /// directory that method receives.
    /// </summary>
    private const string LicenseManagerDefaultName = "NORREFEN.ULM.License.exe";

    #endregion

    #region Fields
    public static readonly string Contact = "support@product.example";

    private static readonly string KeyDirectory;
    private static readonly byte[] KeyBytes;
    private static readonly SecureString Key;
    private static readonly byte[] VectorBytes;
    private static readonly SecureString Vector;
    /// <summary>
    /// Set only by GetHardwareID after a usable reply. A blank value means no result yet, so a
    /// failed lookup is retried on the next call.
    /// </summary>
    private static string cachedHardwareID;
    /// <summary>
    /// License parameters keyed by upper-cased names, filled either from the local key file or from
    /// the manager's reply; later duplicates overwrite earlier ones.
    /// </summary>
    private static readonly SortedList licenseParameters;
    #endregion

    #region Public Properties

    /// Gets the parameters.
    public static IReadOnlyDictionary<string, object> Parameters
    {
      get
      {
        // Builds a new dictionary on every get, so callers receive a snapshot and each access pays
        // for a full copy. Keys are upper-cased again with the invariant culture, so two names
        // differing only by case collapse, with the later index winning.
        var parameters = new Dictionary<string, object>(StringComparer.Ordinal);

        for (var i = 0; i < licenseParameters.Count; i++)
        {
          parameters[licenseParameters.GetKey(i).ToString().ToUpper(CultureInfo.InvariantCulture)] = licenseParameters.GetByIndex(i);
        }

        return parameters;
      }
    }

    internal static string LicenseManagerPath { get; set; }

    internal static bool LicenseManagerVisibility { get; set; }

    #endregion

    #region Public Methods

    /// <summary>
    /// Returns normally when the local key file matches or the manager reports a valid license. It
    /// throws when the manager gives an empty or register-error reply, when the reply cannot be
    /// decrypted, or when the status equals LicensingMessage5. Any other non-valid status returns
    /// quietly with licenseParameters left empty.
    /// </summary>
    public static void ValidateLicense(bool isService)
    {
      try
      {
        var normalPath = Path.GetDirectoryName(Application.ExecutablePath);
        // The full executable path is sent to the manager, and its base name picks the key file:
        // an executable named App.exe looks for App.key in KeyDirectory.
        var applicationPath = Path.Combine(normalPath, Path.GetFileName(Application.ExecutablePath));
        var fileName = Path.GetFileNameWithoutExtension(applicationPath) + ".key";
        var licensePath = Path.Combine(KeyDirectory, fileName);
        bool isRegistered = false;

        string encryptedData, readHardwareID = string.Empty, licenseID = string.Empty;
        try
        {
          var stopWatch = Stopwatch.StartNew();
          readHardwareID = GetHardwareID();
          stopWatch.Stop();

          // GetHardwareID returns "normal~extended". If there are fewer than two non-empty parts,
          // the local key check is skipped entirely and licenseID stays empty. That includes the
          // empty string returned after a failed lookup.
          string[] hardwareIDs = readHardwareID.Split(new[] { '~' }, StringSplitOptions.RemoveEmptyEntries);

          if (hardwareIDs.Length > 1)
          {
            licenseID = hardwareIDs[0];

            var licenseExists = File.Exists(licensePath);

            if (licenseExists)
            {
              var licenseContent = File.ReadAllText(licensePath);

              // The decrypted file is split on '@'. Part 0 must equal the first hardware ID part,
              // and part 1 holds '|'-separated "name:value" pairs. A file with no '@' makes
              // dataSet[1] throw, which the catch below only logs.
              var dataSet = Globals.StringDecrypt(licenseContent).Split('@');

              var activeId =
                !string.IsNullOrWhiteSpace(dataSet[0])
                &&
                !string.IsNullOrWhiteSpace(licenseID);

              // Ordinal, case-sensitive comparison, so a key file whose stored ID differs from
              // this machine's first hardware ID part is ignored.
              if (activeId && string.Compare(dataSet[0], licenseID, StringComparison.Ordinal) == 0)
              {
                var parameters = dataSet[1].Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                for (var i = 0; i < parameters.Length; i++)
                {
                  // Splitting on every ':' keeps only the text up to a second colon in the value.
                  // A pair with no colon throws, leaving isRegistered false, though earlier pairs
                  // are already stored.
                  var fileParameters = parameters[i].Split(':');

                  licenseParameters[fileParameters[0].ToUpper(CultureInfo.InvariantCulture)] = fileParameters[1];
                }

                isRegistered = true;
              }
            }
          }

          // The elapsed time covers only GetHardwareID, which launches the manager on its first
          // call and returns the cached value afterwards.
          Trace.TraceInformation(string.Format(Resources.LicensingMessage, !string.IsNullOrWhiteSpace(licenseID) ? licenseID : readHardwareID, stopWatch.ElapsedMilliseconds));
        }
        catch (Exception e)
        {
          // A failure reading or parsing the local key only logs a warning; control falls through
          // to asking the manager.
          Trace.TraceWarning(Resources.LicensingMessage2 + Environment.NewLine + e.Message);
        }

        var hasLicense = isRegistered;

        if (hasLicense)
        {
          Trace.TraceInformation(Resources.LicensingMessage1);

          return;
        }

        // A new GUID per request; its string form becomes the key for decrypting this reply, so
        // the reply must be produced for this exact GUID.
        var guid = Guid.NewGuid();
        encryptedData = string.Empty;

        using (Cryptography c = new Cryptography(Key, 0, 24))
        {
          c.ChangeVector(Vector);

          var encryptedGUID = c.TripleDESEncryptString(Resources.LicensingGuid + guid, EncodingCodePage, true, false);
          var applicationPathEncrypted = c.TripleDESEncryptString(Resources.LicensingApplication + applicationPath, EncodingCodePage, true, false);
          var contactEncrypted = c.TripleDESEncryptString(Resources.LicensingContact + Contact, EncodingCodePage, true, false);

          string encryptedServer = string.Empty,
                 encryptedPort = string.Empty,
                 encryptedDomain = string.Empty,
                 encryptedUsername = string.Empty,
                 encryptedPassword = string.Empty;

          // Each proxy setting that is present is copied into ProxyInformations and encrypted as
          // "name=value". Only settings that produced a non-empty encrypted value are appended to
          // the arguments below.
          if
            (ConfigurationManager.AppSettings != null && ConfigurationManager.AppSettings.Count > 0)
          {
            if (ConfigurationManager.AppSettings[Resources.ProxyServerSetting] != null
                && !string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings[Resources.ProxyServerSettingCheck]))
            {
              ProxyInformations.Server = ConfigurationManager.AppSettings[Resources.ProxyServerSetting];

              encryptedServer = c.TripleDESEncryptString($"server={ProxyInformations.Server}", EncodingCodePage, true, false);
            }

            if (ConfigurationManager.AppSettings[Resources.ProxyPortSetting] != null
                && !string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings[Resources.ProxyPortSetting]))
            {
              // A port that does not parse as an int logs a warning and is left out of the
              // arguments; validation carries on without it.
              if (int.TryParse(ConfigurationManager.AppSettings[Resources.ProxyPortSettingValue], out var proxyPort))
              {
                ProxyInformations.Port = proxyPort;

                encryptedPort = c.TripleDESEncryptString($"port={ProxyInformations.Port.ToString(CultureInfo.InvariantCulture)}", EncodingCodePage, true, false);
              }
              else
              {
                Trace.TraceWarning(Resources.LicensingMessageInvalidPort);
              }
            }

            if (ConfigurationManager.AppSettings[Resources.ProxyDomainSetting] != null
                && !string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings[Resources.ProxyDomainSettingCheck]))
            {
              ProxyInformations.Domain = ConfigurationManager.AppSettings[Resources.ProxyDomainSetting];

              encryptedDomain = c.TripleDESEncryptString($"domain={ProxyInformations.Domain}", EncodingCodePage, true, false);
            }

            if
              (ConfigurationManager.AppSettings[Resources.ProxyUsernameSetting] != null
               && !string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings[Resources.ProxyUsernameSettingCheck]))
            {
              ProxyInformations.Username = ConfigurationManager.AppSettings[Resources.ProxyUsernameSettingValue];

              encryptedUsername = c.TripleDESEncryptString($"username={ProxyInformations.Username}", EncodingCodePage, true, false);
            }

            if (ConfigurationManager.AppSettings[Resources.ProxyPasswordSetting] != null
                && !string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings[Resources.ProxyPasswordSettingCheck]))
            {
              ProxyInformations.Password = ConfigurationManager.AppSettings[Resources.ProxyPasswordSettingValue];

              encryptedPassword = c.TripleDESEncryptString($"password={ProxyInformations.Password}", EncodingCodePage, true, false);
            }
          }

          var proc = new Process();
          proc.StartInfo.UseShellExecute = false;
          proc.StartInfo.FileName = GetLicenseManagerPath(normalPath);
          proc.StartInfo.RedirectStandardOutput = true;
          // With LicenseManagerVisibility at its default false, CreateNoWindow is true and the
          // manager runs without a console window.
          proc.StartInfo.CreateNoWindow = !LicenseManagerVisibility;

          // Interactive and service runs use different argument layouts. The service layout adds
          // three encrypted service fields after the GUID. Each layout joins its fields in a fixed
          // order with its own separators.
          if (!isService)
          {
            proc.StartInfo.Arguments = Resources.ArgumentQuote2 + applicationPathEncrypted + Resources.ArgumentSeparator + encryptedGUID;

            if (!string.IsNullOrWhiteSpace(encryptedServer))
            {
              proc.StartInfo.Arguments += Resources.ArgumentSeparator + encryptedServer;
            }

            if (!string.IsNullOrWhiteSpace(encryptedPort))
            {
              proc.StartInfo.Arguments += Resources.ArgumentSeparator4 + encryptedPort;
            }

            if (!string.IsNullOrWhiteSpace(encryptedDomain))
            {
              proc.StartInfo.Arguments += Resources.ArgumentSeparator3 + encryptedDomain;
            }

            if (!string.IsNullOrWhiteSpace(encryptedUsername))
            {
              proc.StartInfo.Arguments += Resources.ArgumentSeparator2 + encryptedUsername;
            }

            if (!string.IsNullOrWhiteSpace(encryptedPassword))
            {
              proc.StartInfo.Arguments += Resources.ArgumentSeparator5 + encryptedPassword;
            }

            proc.StartInfo.Arguments += Resources.ArgumentSeparator4 + contactEncrypted + Resources.ArgumentQuote;
          }
          else
          {
            var encryptedKeyName = c.TripleDESEncryptString(Resources.LicensingMessageInvalidOperation, EncodingCodePage, true, false);
            var encryptedServiceFlag = c.TripleDESEncryptString(Resources.LicensingServiceFlag, EncodingCodePage, true, false);
            var encryptedServiceMode = c.TripleDESEncryptString(Resources.LicensingServiceMode, EncodingCodePage, true, false);

            proc.StartInfo.Arguments = Resources.ArgumentQuote + applicationPathEncrypted + Resources.ArgumentSeparator3 + encryptedGUID + Resources.ArgumentSeparator + encryptedKeyName + Resources.ArgumentSeparator5 + encryptedServiceFlag + Resources.ArgumentSeparator2 + encryptedServiceMode;

            if (!string.IsNullOrWhiteSpace(encryptedServer))
            {
              proc.StartInfo.Arguments += Resources.ArgumentSeparator2 + encryptedServer;
            }

            if (!string.IsNullOrWhiteSpace(encryptedPort))
            {
              proc.StartInfo.Arguments += Resources.ArgumentSeparator + encryptedPort;
            }

            if (!string.IsNullOrWhiteSpace(encryptedDomain))
            {
              proc.StartInfo.Arguments += Resources.ArgumentSeparator3 + encryptedDomain;
            }

            if (!string.IsNullOrWhiteSpace(encryptedUsername))
            {
              proc.StartInfo.Arguments += Resources.ArgumentSeparator4 + encryptedUsername;
            }

            if (!string.IsNullOrWhiteSpace(encryptedPassword))
            {
              proc.StartInfo.Arguments += Resources.ArgumentSeparator3 + encryptedPassword;
            }

            proc.StartInfo.Arguments += Resources.ArgumentSeparator3 + contactEncrypted + Resources.ArgumentQuote;
          }

          proc.Start();

          // ReadToEnd blocks until the manager closes its standard output.
          encryptedData = proc.StandardOutput.ReadToEnd();

          // An empty reply or the register-error marker means the manager produced no license, and
          // validation fails with this exception.
          if (string.IsNullOrWhiteSpace(encryptedData) || encryptedData == Resources.LicensingMessageRegisterError)
          {
            throw new InvalidOperationException(Resources.LicensingMessageManagerError);
          }

          try
          {
            // The reply is encrypted under the GUID string. Any decryption failure becomes a
            // FormatException, and the original exception is not kept.
            c.ChangeKey(guid.ToString(), 0, 24);
            encryptedData = c.TripleDESDecryptString(encryptedData, EncodingCodePage, true, false);
          }
          catch
          {
            throw new FormatException(Resources.LicensingMessageError);
          }
        }

        try
        {
          var licenseData = encryptedData.Split(new[] { '\r', '\n' },
            StringSplitOptions.RemoveEmptyEntries);

          // Cleared before parsing, so pairs stored by a failed local key attempt do not mix with
          // the manager's reply.
          licenseParameters.Clear();

          var licenseError = licenseData[0];
          var isValid = false;

          if (licenseError == Resources.LicensingMessageLicenseValid)
          {
            var parameters = licenseData[1].Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

            for (var i = 0; i < parameters.Length; i++)
            {
              var licenseParamenter = parameters[i];

              var tokens = licenseParamenter.Split(':');

              licenseParameters[tokens[0].ToUpper(CultureInfo.InvariantCulture)] = tokens[1];
            }

            isValid = true;
          }
          else
          {
            if (licenseError == Resources.LicensingMessage5)
            {
              throw new InvalidOperationException(Resources.LicensingMessage4 + licenseData[1] + Environment.NewLine + licenseData[2]);
            }
          }

          if (isValid)
          {
            try
            {
              // The reply is saved to the key file only when a hardware license ID exists and the
              // license type parameter matches LicensingMessage6. It is saved encrypted with
              // Globals.StringEncrypt, so the next start can succeed from the local file without
              // the manager.
              if (!string.IsNullOrWhiteSpace(licenseID))
              {
                if (Parameters != null && Parameters.Count > 0)
                {
                  // If the type key is absent, the dictionary indexer throws KeyNotFoundException.
                  // The catch below logs it as a warning and the validation result is unchanged.
                  if (Parameters[Resources.LicenseTypeKey] != null && (string.Compare(Parameters[Resources.LicenseTypeKey2].ToString(), Resources.LicensingMessage6, StringComparison.OrdinalIgnoreCase) == 0))
                  {
                    var keyFileMissing = !Directory.Exists(KeyDirectory);

                    if (keyFileMissing)
                    {
                      Globals.CreateDirectory(KeyDirectory);
                    }

                    File.WriteAllText(licensePath, Globals.StringEncrypt(licenseID + Resources.LicensingMessageApplicationTrial + licenseData[1]));
                  }
                }
              }
            }
            catch (Exception e)
            {
              Trace.TraceWarning(Resources.LicensingMessageSystemError + Environment.NewLine + e.Message);
            }
          }
        }
        catch (Exception e)
        {
          throw e;
        }
      }
      catch (Exception e)
      {
        throw e;
      }
    }

    /// <summary>
    /// A blank or whitespace LicenseManagerPath falls back to the given directory combined with
    /// LicenseManagerDefaultName; otherwise the configured path is used as is.
    /// </summary>
    private static string GetLicenseManagerPath(string directory)
    {
      bool lmPath = !string.IsNullOrWhiteSpace(LicenseManagerPath);

      var path = lmPath ? LicenseManagerPath : Path.Combine(directory, LicenseManagerDefaultName);
      return path;
    }

    /// <summary>
    /// Asks the manager to create a license for the given hardware ID and client name. Returns the
    /// decrypted reply, or an empty string when the manager returns nothing, returns the
    /// create-error marker, or anything throws. Errors are traced, never rethrown.
    /// </summary>
    public static string CreateLicense(string appDirectory, string applicationName, string hardwareID, string clientName)
    {
      string encryptedData = string.Empty;

      try
      {
        var guid = Guid.NewGuid();
        applicationName = Path.Combine(appDirectory, applicationName);
        string normalPath = string.Empty, extendedKey = string.Empty;

        using (Cryptography c = new Cryptography(Key, 0, 24))
        {
          c.ChangeVector(Vector);

          var encryptedGUID = c.TripleDESEncryptString(Resources.LicensingMessage3 + guid, EncodingCodePage, true, false);
          var encryptedAppPath = c.TripleDESEncryptString(Resources.LicensingMessageImplicitCast + applicationName, EncodingCodePage, true, false);

          // A hardware ID without '~' sends the same value as both parts: "A" gives normal "A" and
          // extended "A", while "A~B" gives "A" and "B". Empty entries are kept here, so "~B"
          // sends an empty normal part.
          var hardwareIDs = hardwareID.Split('~');

          if (hardwareIDs.Length < 2)
          {
            normalPath = extendedKey = hardwareIDs[0];
          }
          else
          {
            normalPath = hardwareIDs[0];
            extendedKey = hardwareIDs[1];
          }

          var encryptedNormal = c.TripleDESEncryptString(Resources.LicensingMessageDefect + normalPath, EncodingCodePage, true, false);
          var encryptedExtended = c.TripleDESEncryptString(Resources.LicensingMessageNotSupportedAssembly + extendedKey, EncodingCodePage, true, false);
          var encryptedClientName = c.TripleDESEncryptString(Resources.LicensingMessageLicenseKeyCode + clientName, EncodingCodePage, true, false);
          var encryptedKeyName = c.TripleDESEncryptString(Resources.LicensingMessageKeyName, EncodingCodePage, true, false);
          var encryptedCreate = c.TripleDESEncryptString(Resources.LicensingMessageCreate, EncodingCodePage, true, false);
          var encryptedContact = c.TripleDESEncryptString(Resources.LicensingContact2 + Contact, EncodingCodePage, true, false);

          var proc = new Process();
          proc.StartInfo.FileName = GetLicenseManagerPath(appDirectory);

          proc.StartInfo.Arguments = Resources.ArgumentQuote3 + encryptedAppPath + Resources.ArgumentSeparator2 + encryptedGUID + Resources.ArgumentSeparator + encryptedNormal + Resources.ArgumentSeparator3 + encryptedExtended + Resources.ArgumentSeparator4 + encryptedContact + Resources.ArgumentSeparator4 + encryptedClientName + Resources.ArgumentSeparator5 + encryptedKeyName + Resources.ArgumentSeparator2 + encryptedCreate + Resources.ArgumentQuote;
          proc.StartInfo.UseShellExecute = false;
          proc.StartInfo.RedirectStandardOutput = true;

          proc.StartInfo.CreateNoWindow = !LicenseManagerVisibility;

          proc.Start();

          encryptedData = proc.StandardOutput.ReadToEnd();

          // No usable reply yields an empty result without attempting decryption.
          if (string.IsNullOrWhiteSpace(encryptedData) || encryptedData == Resources.LicensingMessageCreateError)
          {
            encryptedData = string.Empty;
          }
          else
          {
            c.ChangeKey(guid.ToString(), 0, 24);
            encryptedData = c.TripleDESDecryptString(encryptedData, EncodingCodePage, true, false);
          }
        }
      }
      catch (Exception e)
      {
        Trace.TraceError(string.Format(Resources.LicensingErrorFormat, Resources.LicensingClassName2, Resources.CreateLicenseMethodName, Environment.NewLine, e));
        encryptedData = string.Empty;
      }

      return encryptedData;
    }

    /// <summary>
    /// Sends a state query to the manager using the same GUID exchange. Returns the decrypted text,
    /// or an empty string when there is no result or anything throws; errors are only traced.
    /// </summary>
    public static string GetLicenseState(string appDirectory, string applicationName)
    {
      string encryptedData = string.Empty;

      try
      {
        var guid = Guid.NewGuid();
        applicationName = Path.Combine(appDirectory, applicationName);


        using (Cryptography c = new Cryptography(Key, 0, 24))
        {
          c.ChangeVector(Vector);

          var proc = new Process();
          proc.StartInfo.UseShellExecute = false;
          proc.StartInfo.FileName = GetLicenseManagerPath(appDirectory);

          var encryptedGUID = c.TripleDESEncryptString(Resources.LicensingGuid + guid, EncodingCodePage, true, false);
          var encryptedAppPath = c.TripleDESEncryptString(Resources.LicensingMessageProcessStartFailed + applicationName, EncodingCodePage, true, false);
          var encryptedCase = c.TripleDESEncryptString(Resources.LicensingMessageInvalidJsonStringCharacter, EncodingCodePage, true, false);
          var encryptedKeyName = c.TripleDESEncryptString(Resources.LicensingMessageInvalidOperation, EncodingCodePage, true, false);

          proc.StartInfo.Arguments = Resources.ArgumentQuote3 + encryptedAppPath + Resources.ArgumentSeparator4 + encryptedGUID + Resources.ArgumentSeparator + encryptedCase + Resources.ArgumentSeparator2 + encryptedKeyName + Resources.ArgumentQuote4;
          proc.StartInfo.RedirectStandardOutput = true;
          proc.StartInfo.CreateNoWindow = !LicenseManagerVisibility;

          proc.Start();

          encryptedData = proc.StandardOutput.ReadToEnd();

          if (string.IsNullOrWhiteSpace(encryptedData) || encryptedData == Resources.LicensingMessageNoResult)
          {
            encryptedData = string.Empty;
          }
          else
          {
            c.ChangeKey(guid.ToString(), 0, 24);
            encryptedData = c.TripleDESDecryptString(encryptedData, EncodingCodePage, true, false);
          }
        }
      }
      catch (Exception e)
      {
        Trace.TraceError(string.Format(Resources.LicensingErrorFormat, Resources.LicensingClassName, Resources.GetLicenseStateMethodName, Environment.NewLine, e));
        encryptedData = string.Empty;
      }

      return encryptedData;
    }

    /// <summary>
    /// Returns "normal~extended" from the manager and caches it for the rest of the process. When
    /// the reply is empty or the no-result marker, it returns an empty string and leaves the cache
    /// blank, so the next call asks again.
    /// </summary>
    public static string GetHardwareID()
    {
      var hardwareID = string.Empty;

      try
      {
        if (string.IsNullOrWhiteSpace(cachedHardwareID))
        {
          var normalPath = Path.GetDirectoryName(Application.ExecutablePath);
          var applicationPath = Path.Combine(normalPath, Path.GetFileName(Application.ExecutablePath));

          var guid = Guid.NewGuid();

          using (Cryptography c = new Cryptography(Key, 0, 24))
          {
            var proc = new Process();

            c.ChangeVector(Vector);

            var encryptedGUID = c.TripleDESEncryptString(Resources.LicensingMessageNonSerializableValue + guid, EncodingCodePage, true, false);
            var encryptedAppPath = c.TripleDESEncryptString(Resources.LicensingMessageProcessStartFailed + applicationPath, EncodingCodePage, true, false);
            var encryptedKeyName = c.TripleDESEncryptString(Resources.LicensingMessageJavaScriptError2, EncodingCodePage, true, false);

            proc.StartInfo.FileName = GetLicenseManagerPath(normalPath);

            proc.StartInfo.Arguments = Resources.ArgumentQuote3 + encryptedAppPath + Resources.ArgumentSeparator5 + encryptedGUID + Resources.ArgumentSeparator4 + encryptedKeyName + Resources.ArgumentQuote2;
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.RedirectStandardOutput = true;

            proc.StartInfo.CreateNoWindow = !LicenseManagerVisibility;

            proc.Start();

            var encryptedData = proc.StandardOutput.ReadToEnd();

            if (!string.IsNullOrWhiteSpace(encryptedData) && encryptedData != Resources.LicensingMessageNoResult)
            {
              c.ChangeKey(guid.ToString(), 0, 24);
              // Each reply line is decrypted separately under the GUID key; a single line supplies
              // the same value for both parts.
              var hardwareIDs = encryptedData.Split(new[] { '\r', '\n' },
                StringSplitOptions.RemoveEmptyEntries);

              string normalID = string.Empty, extendedID = string.Empty;

              if (hardwareIDs.Length < 2)
              {
                normalID = extendedID = c.TripleDESDecryptString(hardwareIDs[0], EncodingCodePage, true, false);
              }
              else
              {
                normalID = c.TripleDESDecryptString(hardwareIDs[0], EncodingCodePage, true, false);

                extendedID = c.TripleDESDecryptString(hardwareIDs[1], EncodingCodePage, true, false);
              }

              // For example, two lines that decrypt to n and e give "n~e"; ValidateLicense uses
              // part 0 as the license ID.
              cachedHardwareID = normalID + "~" + extendedID;
              hardwareID = cachedHardwareID;
            }
          }
        }
        else
        {
          hardwareID = cachedHardwareID;
        }
      }
      catch (Exception e)
      {
        // Any exception, including a failed decryption, is traced and yields an empty result with
        // the cache untouched.
        Trace.TraceError(string.Format(Resources.LicensingErrorFormat2, Resources.LicensingClassName, Resources.GetHardwareIDMethodName, Environment.NewLine, e));
        hardwareID = string.Empty;
      }

      return hardwareID;
    }

    #endregion
  }
}
