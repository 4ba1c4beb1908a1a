/*
 * Static helpers for the SelraTor data layer: fixed setting names and file extensions, folder
 * paths under the machine-wide application-data directory, loading and saving a per-executable app
 * config, existence checks with a time limit, byte-size formatting, finding a free loopback port,
 * gzip header detection, DES string encryption and OS descriptions. The static constructor sets
 * all shared state once, and the shown members only read it afterwards, so the members need no
 * instance and no set call order. ResolveFolder is the common root of every derived path:
 * DefaultSettingsFolder, LoadAppConfig and SaveAppConfig all go through it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using NORREFEN.Common.Runtime;
using NORREFEN.SelraTor.Data.Management;

namespace NORREFEN.SelraTor.Data
{
  public static class Globals
  {
    #region Constant

    public const string FbConfigName = "FbConfig";
    public const string FbEnabledName = "FbEnabled";
    public const string DriverEnabledName = "DriverEnabled";

    public const string FileExtensionConfiguration = ".cfg";
    public const string FileExtensionFunctionBlockCatalogue = ".vfb";
    /// <summary>
    /// This has the same extension as FileExtensionConfiguration, so a file's extension alone
    /// cannot tell a catalogue list from a configuration file.
    /// </summary>
    public const string FileExtensionFunctionBlockCatalogues = ".cfg";
    public const string FileExtensionScreenLayoutDescription = ".usd";
    public const string FileExtensionFunctionBlockAssembly = ".dll";
    public const string FileExtensionFunctionBlockSettings = ".fbcfg";

    #endregion

    #region Field

    /// <summary>
    /// StringEncrypt and StringDecrypt use these same bytes as both the DES key and the IV, so text
    /// can only be decrypted with exactly this array; DES needs 8 bytes.
    /// </summary>
    private static readonly byte[] IV;

    /// <summary>
    /// The two magic bytes that begin every gzip stream, compared by ValidateCompression.
    /// </summary>
    private static readonly byte[] GZipHeader;

    public static readonly int ErrorWaitTime;

    public static readonly Regex RegexCommunicationGroup;

    /// <summary>
    /// Unit suffixes indexed by the power-of-1024 exponent that SizeSuffix computes, with index 0
    /// for plain bytes.
    /// </summary>
    private static readonly string[] Sizes;

    /// <summary>
    /// One-based lookup table for ConvertClusterId with 52 entries, so ids 1 to 52 map to an entry.
    /// </summary>
    private static readonly List<string> ClusterAlphas;

    #endregion

    #region Constructor

    static Globals()
    {
      IV = Encoding.ASCII.GetBytes("CHANGEME");

      ErrorWaitTime = 2000;

      RegexCommunicationGroup = new Regex("");

      Sizes = new string[] { "", "", "", "", "", "", "", "", "" };

      ClusterAlphas = new List<string>
      {
        "", "", "", "", "", "", "", "", "", "", "", "", "",
        "", "", "", "", "", "", "", "", "", "", "", "", "",
        "", "", "", "", "", "", "", "", "", "", "", "", "",
        "", "", "", "", "", "", "", "", "", "", "", "", ""
      };

      GZipHeader = new byte[] { 0x1F, 0x8B };
    }

    #endregion

    #region Get

    public static string DataFolder
    {
      // Resolves to the machine-wide common application data folder plus a product subfolder, so
      // the path is the same for every user account.
      get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "NORREFEN.SelraTor"); }
    }

    public static string DefaultSettingsFolder
    {
      // Nested under the Values folder, so the settings defaults sit beside the value files.
      get { return Path.Combine(ResolveFolder(FolderType.Value), "Defaults"); }
    }

    public static string EventLogEngine
    {
      get { return "NORREFEN.SelraTor"; }
    }

    public static string EventLogScreenViewer
    {
      get { return "NORREFEN.SelraTor Screens"; }
    }

    #endregion

    #region Public

    /// <summary>
    /// Ids below 1 return an empty string before any lookup. For example, id 1 reads
    /// ClusterAlphas[0] and id 52 reads the last entry.
    /// </summary>
    public static string ConvertClusterId(int clientId)
    {
      if (clientId < 1)
      {
        return string.Empty;
      }
      
      try
      {
        // Id 53 or higher makes the list indexer throw ArgumentOutOfRangeException, which is
        // swallowed so the method falls through to the empty-string return.
        return ClusterAlphas[clientId - 1]; // clusterIds are one-based
      }
      catch
      {
        //too high clientIds will cause overflow -> do not kill program
      }

      return string.Empty;
    }

    public static System.Collections.Generic.IEnumerable<string> GetClusterAlphas()
    {
      // Returns the backing list itself rather than a copy, in the same order ConvertClusterId
      // indexes.
      return ClusterAlphas;
    }

    public static void CreateDirectory(string path)
    {
      bool makeSecure;

      if (string.IsNullOrWhiteSpace(path))
      {
        throw new ArgumentException("Path is invalid.");
      }

      // The check is taken before creating the directory, so the access rule is added only to a
      // folder this call creates and never to one that already existed.
      makeSecure = !Directory.Exists(path);

      Directory.CreateDirectory(path);

      if (makeSecure)
      {
        DirectorySecurity security;


        security = Directory.GetAccessControl(path);

        // Grants the well-known Everyone SID full control, inherited by files and subfolders;
        // NoPropagateInherit limits inheritance to the immediate children.
        security.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), FileSystemRights.FullControl, InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit, PropagationFlags.NoPropagateInherit, AccessControlType.Allow));

        Directory.SetAccessControl(path, security);
      }
    }

    public static bool DirectoryExists(string path, int timeout = 500)
    {
      if (string.IsNullOrWhiteSpace(path))
      {
        throw new ArgumentException("Path is invalid.");
      }

      // A slow or unreachable path, such as a stalled network share, gives false after the timeout
      // instead of blocking the caller.
      return RefExists(() => Directory.Exists(path), timeout);
    }

    public static bool FileExists(string path, int timeout = 500)
    {
      if (string.IsNullOrWhiteSpace(path))
      {
        throw new ArgumentException("Path is invalid.");
      }

      return RefExists(() => File.Exists(path), timeout);
    }

    /// <summary>
    /// Runs the check on a thread-pool task and waits at most timeout milliseconds; a check that
    /// does not finish in time counts as false.
    /// </summary>
    private static bool RefExists(Func<bool> action, int timeout = 500)
    {
      Task<bool> worker;
      bool result;


      worker = new Task<bool>(action);

      worker.Start();

      // Short-circuiting keeps Result from being read after a timeout, because reading it would
      // block until the task ends. The task is not cancelled and keeps running in the background.
      result = worker.Wait(timeout) && worker.Result;

      return result;
    }

    public static string ResolveFolder(FolderType folder)
    {
      string path;


      switch (folder)
      {
        case FolderType.Bin:
        {
          path = AppDomain.CurrentDomain.BaseDirectory;

          break;
        }
        
        // Config and SystemConfiguration resolve to the same Configuration folder.
        case FolderType.Config:
        {
          path = Path.Combine(DataFolder, "Configuration");

          break;
        }

        case FolderType.Dll:
        {
          path = Path.Combine(DataFolder, "Libraries");

          break;
        }

        case FolderType.Picture:
        {
          path = Path.Combine(DataFolder, "Pictures");

          break;
        }

        case FolderType.ProgramData:
        {
          path = DataFolder;

          break;
        }

        case FolderType.Screen:
        {
          path = Path.Combine(DataFolder, "Screens");

          break;
        }

        case FolderType.Value:
        {
          path = Path.Combine(DataFolder, "Values");

          break;
        }

        case FolderType.Cache:
        {
          path = Path.Combine(DataFolder, "Cache");

          break;
        }

        case FolderType.WebVisu:
        {
          path = Path.Combine(DataFolder, "WebVisu");

          break;
        }

        case FolderType.SystemConfiguration:
        {
          path = Path.Combine(DataFolder, "Configuration");

          break;
        }

        case FolderType.Wizard:
        {
          path = Path.Combine(DataFolder, "");

          break;
        }

        case FolderType.Script:
        {
          path = Path.Combine(DataFolder, "");

          break;
        }

        case FolderType.Skin:
        {
          // Built on top of the SystemConfiguration case through a recursive call, so it changes
          // if that case changes.
          path = Path.Combine(ResolveFolder(FolderType.SystemConfiguration), "");

          break;
        }

        case FolderType.WizardStructureEditor:
        {
          path = Path.Combine(ResolveFolder(FolderType.Wizard), "");

          break;
        }

        case FolderType.WizardFunctionBlockCreator:
        {
          path = Path.Combine(ResolveFolder(FolderType.Wizard), "");

          break;
        }

        case FolderType.WizardScreenDesigner:
        {
          path = Path.Combine(ResolveFolder(FolderType.Wizard), "");

          break;
        }

        // RemoveableMedia has no fixed path here and fails like any unknown value, with
        // NotSupportedException.
        case FolderType.RemoveableMedia: //fall through
        default:
        {
          throw new NotSupportedException();
        }
      }

      return path;
    }

    /// <summary>
    /// Looks for "&lt;executable name without extension&gt;.appconfig" in the system configuration
    /// folder, so Viewer.exe looks for Viewer.appconfig. If that file exists, its appSettings are
    /// returned; if not, the process's own AppSettings are copied instead.
    /// </summary>
    public static NameValueCollection LoadAppConfig()
    {
      string file;
      string folder;
      NameValueCollection collection = null;

      file = Path.GetFileName(Application.ExecutablePath);

      file = Path.GetFileNameWithoutExtension(file);

      folder = ResolveFolder(FolderType.SystemConfiguration);

      file += ".appconfig";

      if (File.Exists(Path.Combine(folder, file)))
      {
        ExeConfigurationFileMap fileMap;

        fileMap = new ExeConfigurationFileMap();

        fileMap.ExeConfigFilename = Path.Combine(folder, file);

        Configuration configuration = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

        collection = new NameValueCollection();

        foreach (KeyValueConfigurationElement element in configuration.AppSettings.Settings)
        {
          collection.Add(element.Key, element.Value);
        }
      }

      // Collection stays null only when the mapped file is missing. An existing file with no
      // settings gives an empty collection and does not fall back.
      if (collection == null)
      {
        collection = new NameValueCollection();

        foreach (string key in ConfigurationManager.AppSettings.AllKeys)
        {
          collection.Add(key, ConfigurationManager.AppSettings[key]);
        }
      }
      
      return collection;
    }

    /// <summary>
    /// Writes values only for keys that already exist in the mapped file; keys in appSettings with
    /// no matching element are ignored. Matching is ordinal, so key case must agree exactly.
    /// </summary>
    public static void SaveAppConfig(NameValueCollection appSettings)
    {
      string app;
      string folder;
      string file;
      bool copy;
      System.Configuration.Configuration configuration;

      folder = ResolveFolder(FolderType.SystemConfiguration);

      app = System.IO.Path.GetFileName(Application.ExecutablePath);

      file = System.IO.Path.GetFileNameWithoutExtension(app) + ".appconfig";

      // Existence is recorded before the folder is created, and checked again before copying, so
      // an existing file is never overwritten.
      copy = !File.Exists(Path.Combine(folder, file));

      CreateDirectory(folder);

      if (copy && !File.Exists(Path.Combine(folder, file)))
      {
        string active;
        
        active = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

        // Seeds the file from the copy next to the entry assembly. File.Copy throws if that source
        // file is not there.
        File.Copy(Path.Combine(active, file), Path.Combine(folder, file));
      }
      
      ExeConfigurationFileMap fileMap;

      fileMap = new ExeConfigurationFileMap();

      fileMap.ExeConfigFilename = Path.Combine(folder, file);

      configuration = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

      foreach (KeyValueConfigurationElement element in configuration.AppSettings.Settings)
      {
        for (int index = 0; index < appSettings.AllKeys.Length; index++)
        {
          string key = appSettings.AllKeys[index];

          if (string.Compare(key, element.Key, StringComparison.Ordinal) == 0)
          {
            element.Value = appSettings[key];

            break;
          }
        }
      }

      // Modified mode writes only changed settings back to the mapped file, not to the
      // executable's own config.
      configuration.Save(ConfigurationSaveMode.Modified);
    }

    public static string SizeSuffix(long bytes)
    {
      int index;
      decimal size;
      string valueSuffix;
      
      // The index is the integer part of log base 1024. For example, 1536 bytes gives log about
      // 1.06, so index 1. Zero is special-cased because Math.Log(0) is negative infinity.
      index = (bytes == 0) ? 0 : (int)Math.Log(bytes, 1024);

      // Dividing by 1024 to the power index, done as a shift by index*10 bits, turns 1536 into
      // 1.5.
      size = (decimal)bytes / (1L << (index * 10));

      // The format keeps at most two decimals and then a space, followed by the suffix for that
      // power, so 1536 gives "1.5 " plus Sizes[1].
      valueSuffix = string.Format(CultureInfo.CurrentUICulture, "{0:#0.## }{1}", size, Sizes[index]);

      return valueSuffix;
    }

    public static int GetFreeCommunicationPort()
    {
      int port;
      TcpListener listener = null;

      try
      {
        // Port 0 makes the OS assign a free ephemeral port on loopback. The listener is stopped in
        // finally, so the port is released before the number is returned.
        listener = new TcpListener(IPAddress.Parse("127.0.0.1"), 0);
        listener.Start();

        port = ((IPEndPoint)listener.LocalEndpoint).Port;
      }
      catch (Exception e)
      {
        // The inner exception is kept only as text in the message, not as InnerException.
        throw new Exception("No communication port available." + Environment.NewLine + e);
      }
      finally
      {
        if (listener != null)
        {
          listener.Stop();
        }
      }

      return port;
    }

    public static CompressionModes ValidateCompression(Stream stream)
    {
      CompressionModes compression = CompressionModes.NoneOrUnknown;
      bool checkCompression;


      // Empty, unreadable or shorter-than-header streams are reported as uncompressed without
      // reading.
      if ((stream == null) || (stream.Length == 0) || !stream.CanRead || (stream.Length < GZipHeader.Length))
      {
        checkCompression = false;
      }
      else
      {
        checkCompression = true;
      }

      if (!checkCompression)
      {
        compression = CompressionModes.NoneOrUnknown;
      }
      else
      {
        try
        {
          byte[] header = new byte[GZipHeader.Length];

          // The read starts at the stream's current position, but finally always rewinds to 0, so
          // callers get the stream back at its start.
          stream.Read(header, 0, GZipHeader.Length);

          for (int index = 0; index < GZipHeader.Length; index++)
          {
            if (header[index] != GZipHeader[index])
            {
              compression = CompressionModes.NoneOrUnknown;

              break;
            }

            // Set after each matching byte and reset on a mismatch. For example, 1F 8B ends as
            // GZip, while 1F 00 is first set to GZip and then reset to NoneOrUnknown at the second
            // byte.
            compression = CompressionModes.GZip;
          }
        }
        finally
        {
          stream.Position = 0;
        }
      }

      return compression;
    }

    #endregion

    #region Encryption

    /// <summary>
    /// Null, empty or whitespace-only input throws. The result is Base64 text of the DES ciphertext
    /// of the writer's encoded string, readable by StringDecrypt.
    /// </summary>
    public static string StringEncrypt( string original)
    {
      if (string.IsNullOrWhiteSpace(original))
      {
        throw new ArgumentException("Input string is empty.");
      }

      using (DESCryptoServiceProvider provider = new DESCryptoServiceProvider())
      {
        string crypted;


        using (MemoryStream memory = new MemoryStream())
        {
          using (CryptoStream crypto = new CryptoStream(memory, provider.CreateEncryptor(IV, IV), CryptoStreamMode.Write))
          {
            using (StreamWriter writer = new StreamWriter(crypto))
            {
              writer.Write(original);
              writer.Flush();
              // The final padded block must be flushed before the buffer is read; without this the
              // last block would be missing from the output.
              crypto.FlushFinalBlock();
              writer.Flush();
              // GetBuffer can be longer than the data written, so only memory.Length bytes are
              // encoded.
              crypted = System.Convert.ToBase64String(memory.GetBuffer(), 0, (int)memory.Length);
            }
          }
        }

        return crypted;
      }
    }

    public static string StringDecrypt(string crypted)
    {
      if (string.IsNullOrWhiteSpace(crypted))
      {
        throw new ArgumentException("Input string is empty.");
      }

      using (DESCryptoServiceProvider provider = new DESCryptoServiceProvider())
      {
        // Input that is not valid Base64 throws FormatException from FromBase64String before any
        // decryption.
        using (MemoryStream memory = new MemoryStream(System.Convert.FromBase64String(crypted)))
        {
          using (CryptoStream crypto = new CryptoStream(memory, provider.CreateDecryptor(IV, IV), CryptoStreamMode.Read))
          {
            using (StreamReader reader = new StreamReader(crypto))
            {
              return reader.ReadToEnd();
            }
          }
        }
      }
    }

    #endregion

    #region Version

    public static string GetOSVersion(OSInformation information)
    {
      string retVal;

      if (information != null)
      {
        // Only the platform and the major and minor numbers are used to build the OperatingSystem;
        // the service pack is appended afterwards with a space on each side, so the result ends in
        // a space.
        retVal = GetOSVersion(new OperatingSystem(information.OSPlatformID, new Version(information.OSMajor, information.OSMinor)));

        if (!string.IsNullOrWhiteSpace(information.OSServicePack))
        {
          retVal += " " + information.OSServicePack + " ";
        }
      }
      else
      {
        // A null information gives the generic name instead of throwing.
        retVal = "Windows";
      }

      return retVal;
    }

    public static string GetOSVersion(System.OperatingSystem system)
    {
      // Only the description text is built in RuntimeEnvironment; this overload passes the value
      // through unchanged.
      return RuntimeEnvironment.GetOperatingSystemDescription(system);
    }

    #endregion
  }
}
