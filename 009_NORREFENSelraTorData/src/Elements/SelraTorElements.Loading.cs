using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.Data.Elements
{
	public sealed partial class SelraTorElements
	{
		#region Static members

		/// <summary>
		/// Load SelraTorElements from file
		/// </summary>
		/// <param name="fileName">The name of the file with serialized SelraTor Elements</param>
		/// <returns>A <see cref="SelraTorElements"/> instance</returns>
		/// <exception cref="ArgumentException">The <paramref name="fileName"/> is <see langword="null" />, empty or contains white space only.</exception>
		/// <exception cref="FileNotFoundException">The file does not exist</exception>
		public static SelraTorElements LoadFile(string fileName)
		{
			if (string.IsNullOrWhiteSpace(fileName))
			{
				throw new ArgumentException("Filename is null, empty or contains whitespace only");
			}
			if (!File.Exists(fileName))
			{
				throw new FileNotFoundException($"File not found!" + Environment.NewLine + fileName);
			}

			SelraTorElements xRetVal = null;

			try
			{
				AppDomain.CurrentDomain.AssemblyResolve += AutomaticAssemblyResolve;

				using (var xFile = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 65535, FileOptions.SequentialScan))
				{
					var xFormatter = GetBinaryFormatter();
					var xDecompressMode = Globals.ValidateCompression(xFile);
					object xObject;

					if (xDecompressMode == CompressionModes.GZip)
					{
						using (var xZStream = new GZipStream(xFile, CompressionMode.Decompress))
						{
							xObject = xFormatter.Deserialize(xZStream);
						}
					}
					else if (xDecompressMode == CompressionModes.None)
					{
						xObject = xFormatter.Deserialize(xFile);
					}
					else
					{
						throw new NotSupportedException();
					}

					if (xObject is SelraTorElements)
					{
						xRetVal = xObject as SelraTorElements;
					}
					else if (xObject is SelraTorFunctionBlockCodeObject)
					{
						xRetVal = (xObject as SelraTorFunctionBlockCodeObject)?.Elements;
					}

					if (xRetVal == null)
					{
						throw new ArgumentException("File does not contain SelraTor Elements");
					}

					xRetVal.ConfigFileName = fileName;
					xRetVal.OnLoaded();
				}
			}
			finally
			{
				AppDomain.CurrentDomain.AssemblyResolve -= AutomaticAssemblyResolve;
			}

			return xRetVal;
		}

		/// <summary>
		/// Get the collection of additional paths to search in 
		/// </summary>
		public static List<string> AdditionalAutomaticAssemblyResolvePaths
		{
			get
			{
				var xRetVal = mAdditionalAutomaticAssemblyResolvePaths;
				var xElements = xRetVal.Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
				xRetVal.Clear();
				xRetVal.AddRange(xElements);
				return xRetVal;
			}
		}

		/// <summary>
		/// Event handler when the application domain cannot load an assembly
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		/// <returns></returns>
		public static Assembly AutomaticAssemblyResolve(object sender, ResolveEventArgs args)
		{
			var xFullName = args.Name;
			var xAssemblyName = String.Empty;
			var xAssemblyVersion = string.Empty;

			if (xFullName.Contains(AssemblyDescriptor.VersionToken))
			{
				xAssemblyVersion = xFullName.Substring(xFullName.IndexOf(AssemblyDescriptor.VersionToken, StringComparison.Ordinal) + 1);
				xAssemblyVersion = xAssemblyVersion.Substring(0, xAssemblyVersion.IndexOf(AssemblyDescriptor.Comma, StringComparison.Ordinal));
				xAssemblyName = xFullName.Substring(0, xFullName.IndexOf(','));

				var xAssemblyNameObject = new AssemblyName { Name = xAssemblyName };

				try
				{
					Assembly xAssembly = Assembly.Load(xAssemblyNameObject);
					xAssembly.GetName().Version = new Version(xAssemblyVersion);
					return xAssembly;
				}
				catch
				{ 
					return null;
				}
			}

			int xIndex = 0;
			Assembly xRetVal = null;

			Assembly[] xDomainAssemblies = AppDomain.CurrentDomain.GetAssemblies();
			while (xIndex < xDomainAssemblies.Length)
			{
				xRetVal = xDomainAssemblies[xIndex];

				if (xRetVal.FullName.StartsWith(xFullName + AssemblyDescriptor.Comma))
				{
					return xRetVal;
				}

				xIndex++;
			}

			foreach (var xAdditionalPath in AdditionalAutomaticAssemblyResolvePaths)
			{
				var xFiles = Directory.GetFiles(xAdditionalPath, AssemblyDescriptor.WildcardDLL);
				var xFileIndex = 0;

				while (xFileIndex < xFiles.Length)
				{
					var xFile = xFiles[xFileIndex];

					if (xFile.EndsWith(AssemblyDescriptor.BackSlash + xFullName + AssemblyDescriptor.WildcardDLL.Substring(1)))
					{
						return Assembly.LoadFrom(xFile);
					}

					xFileIndex++;
				}

			}

			throw new FileNotFoundException(AssemblyDescriptor.ForTheLibrary + xFullName + AssemblyDescriptor.LibraryCouldNotBeLocated);
		}

		#endregion

		#region Public instance methods and operators

		/// <summary>
		/// Get a client by its id
		/// </summary>
		/// <param name="clientId">The client id</param>
		/// <returns>A client or null</returns>
		public SelraTorClient GetClient(int clientId)
		{
			return mElementClients.FirstOrDefault(x => x.Id == clientId);
		}

		/// <summary>
		/// Get a client by its id and type
		/// </summary>
		/// <param name="clientId">The client id</param>
		/// <param name="clientType">The client type</param>
		/// <returns>A client or null</returns>
		public SelraTorClient GetClient(int clientId, ClientTypes clientType)
		{
			return mElementClients.FirstOrDefault(x => x.Id == clientId && x.ClientType == clientType);
		}

		#endregion

		#region Internal event methods


		/// <summary>
		/// Get a client, build it and return it or throw an exception
		/// </summary>
		/// <param name="clientId">The client ID</param>
		/// <param name="useSettingFiles">Allow settings to be overridden by setting files</param>
		/// <returns>A client</returns>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="clientId"/> is out of range.</exception>
		/// <exception cref="ArgumentException">There is no <paramref name="SelraTorClient"/> instance with <paramref name="clientId"/>. -or- The found client has no function blocks. -or- Cannot build functionblock <paramref name="SelraTorClient"/>.XYZ</exception>
		internal SelraTorClient GetAndBuildClient(int clientId, bool useSettingFiles)
		{
			if (clientId < 1)
			{
				throw new ArgumentOutOfRangeException("Cannot have a cliendId less than 1");
			}

			var xClient = GetClient(clientId);
			if (xClient == null)
			{
				throw new ArgumentException("No client found with id " + Globals.ConvertClusterId(clientId) + " in SelraTor Elements");
			}

			xClient.Activate(useSettingFiles);

			if (!xClient.FunctionBlocks.Any())
			{
				throw new ArgumentException("The client " + xClient.Name + " has no function blocks available in this Element Set");
			}

			return xClient;
		}

		/// <summary>
		/// Rethrow the event via this container
		/// </summary>
		internal void RaiseConfigurationChanged()
		{
			if (SuppressEvents)
			{
				return;
			}
			ConfigurationChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Rethrow the event via this container
		/// </summary>
		/// <param name="catalogue"></param>
		internal void RaiseFunctionBlockCreated(SelraTorFunctionBlockCatalogue catalogue)
		{
			if (SuppressEvents)
			{
				return;
			}
			FunctionBlockCreated?.Invoke(this, catalogue);
		}

		/// <summary>
		/// Rethrow the event via this container
		/// </summary>
		/// <param name="catalogue"></param>
		/// <param name="newDriver"></param>
		/// <param name="sendConfigChangedEvent"></param>
		internal void RaiseFunctionBlockAdded(SelraTorFunctionBlockCatalogue catalogue, bool newDriver, bool sendConfigChangedEvent)
		{
			if (SuppressEvents)
			{
				return;
			}
			try
			{
				CatalogueAdded?.Invoke(this, catalogue);

				if (newDriver)
				{
					DriverAdded?.Invoke(this, catalogue.Driver);
				}
			}
			finally
			{
				if (sendConfigChangedEvent)
				{
					RaiseConfigurationChanged();
				}
			}
		}

		/// <summary>
		/// Rethrow the event via this container
		/// </summary>
		/// <param name="catalogue"></param>
		internal void RaiseFunctionBlockModified(SelraTorFunctionBlockCatalogue catalogue)
		{
			if (SuppressEvents)
			{
				return;
			}
			CatalogueChanged?.Invoke(this, catalogue);
		}

		/// <summary>
		/// Rethrow the event via this container
		/// </summary>
		/// <param name="catalogue"></param>
		/// <param name="driverDeleted"></param>
		internal void RaiseFunctionBlockDeleted(SelraTorFunctionBlockCatalogue catalogue, bool driverDeleted)
		{
			if (SuppressEvents)
			{
				return;
			}
			try
			{
				CatalogueDeleted?.Invoke(this, catalogue);

				if (driverDeleted)
				{
					DriverDeleted?.Invoke(this, catalogue.Driver);
				}
			}
			finally
			{
				RaiseConfigurationChanged();
			}
		}

		/// <summary>
		/// Rethrow the event via this container
		/// </summary>
		/// <param name="client"></param>
		internal void RaiseClientModified(SelraTorClient client)
		{
			if (SuppressEvents)
			{
				return;
			}
			try
			{
				ClientChanged?.Invoke(this, client);
			}
			finally
			{
				RaiseConfigurationChanged();
			}
		}

		/// <summary>
		/// Rethrow the event via this container
		/// </summary>
		/// <param name="client"></param>
		internal void RaiseClientDeleted(SelraTorClient client)
		{
			if (SuppressEvents)
			{
				return;
			}
			try
			{
				ClientDeleted?.Invoke(this, client);
			}
			finally
			{
				RaiseConfigurationChanged();
			}
		}

		/// <summary>
		/// Rethrow the event via this container
		/// </summary>
		/// <param name="client"></param>
		/// <param name="propertyName"></param>
		internal void RaiseClientConfigurationSettingChanged(SelraTorClient client, [CallerMemberName] string propertyName = null)
		{
			if (SuppressEvents)
			{
				return;
			}
			try
			{
				ClientConfigurationSettingChanged?.Invoke(client, propertyName);
			}
			finally
			{
				RaiseConfigurationChanged();
			}
		}

		#endregion
	}
}
