using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;

namespace NORREFEN.Data.VCCCommunication
{
	/// <summary>
	/// Provides a notification whenever a local network IPv4 address changes.
	/// </summary>
	public class NetworkChangeHelper
	{
		private static readonly IPAddress SubnetMask = IPAddress.Parse("255.255.255.0");
		private static readonly IPAddress LocalhostAddress = IPAddress.Parse("127.0.0.1");

		private static NetworkChangeHelper instance;

		private object lockObject = new object();
		private Dictionary<IPAddress, int> activeLocalAddressesAndInterfaceIndices;
		private IEnumerable<IPAddress> activeLocalIPAddresses;

		/// <summary>
		/// Gets a singleton instance of the <see cref="NetworkChangeHelper"/> class.
		/// </summary>
		public static NetworkChangeHelper Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new NetworkChangeHelper();
				}

				return instance;
			}
		}

		/// <summary>
		/// Gets the active local IP addresses.
		/// </summary>
		public IEnumerable<IPAddress> ActiveLocalIPAddresses
		{
			get
			{
				lock (this.lockObject)
				{
					return this.activeLocalIPAddresses;
				}
			}
		}

		/// <summary>
		/// Occurs when the value of the active local IP addresses has changed.
		/// </summary>
		public event EventHandler ActiveLocalIPAddressesChanged;
		
		/// <summary>
		/// Method to invoke the <see cref="ActiveLocalIPAddressesChanged"/> event.
		/// </summary>
		private void InvokeActiveLocalIPAddressesChangedEvent()
		{
			EventHandler handler = ActiveLocalIPAddressesChanged;
			if (handler == null)
				return;

			handler(this, EventArgs.Empty);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NetworkChangeHelper"/> class.
		/// </summary>
		private NetworkChangeHelper()
		{
			this.activeLocalAddressesAndInterfaceIndices = GetCurrentIPsWithInterfaceIndex();
			// Snapshot copied so readers of ActiveLocalIPAddresses never enumerate the dictionary
			// while the change handler edits it.
			this.activeLocalIPAddresses = this.activeLocalAddressesAndInterfaceIndices.Keys.ToList();

			NetworkChange.NetworkAddressChanged += NetworkChange_NetworkAddressChanged;
		}

		/// <summary>
		/// Event handler for the <see cref="NetworkChange.NetworkAddressChanged"/> event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
		void NetworkChange_NetworkAddressChanged(object sender, EventArgs e)
		{
			// Runs on a system thread each time any adapter address changes, so the cached set is
			// diffed here rather than replaced, and listeners hear only real changes.
			Dictionary<IPAddress, int> ipAndInterfaceIndex = GetCurrentIPsWithInterfaceIndex();
			bool changedOccurred = false;

			//Create a new list to hold addresses to remove.
			//(We can't directly remove addresses from the collection
			//because we're enumerating it in a "foreach" loop.)
			var addressesToRemove = new List<IPAddress>();

			//Check to see if any addresses are listed in our class-level list
			//that do not exist in the new list.
			foreach (var address in this.activeLocalAddressesAndInterfaceIndices.Keys)
			{
				if (!ipAndInterfaceIndex.ContainsKey(address))
				{
					//Add it to the list of addresses we will remove from the
					//class-level list.
					addressesToRemove.Add(address);
				}
			}

			//Remove addresses from the class-level list.
			foreach (var address in addressesToRemove)
			{
				lock (this.lockObject)
				{
					this.activeLocalAddressesAndInterfaceIndices.Remove(address);
				}
				changedOccurred = true;
			}

			//Check to see if any addresses in our new list don't exist
			//in our class-level list.
			foreach (var address in ipAndInterfaceIndex)
			{
				//If we can't find the address, then add it.
				if (!this.activeLocalAddressesAndInterfaceIndices
						.ContainsKey(address.Key))
				{
					lock (this.lockObject)
					{
						this.activeLocalAddressesAndInterfaceIndices.Add(
								address.Key, address.Value);
					}
					changedOccurred = true;
				}
			}

			if (changedOccurred)
			{
				// The published snapshot is swapped under the same lock that guards the dictionary's
				// edits and GetInterfaceIndex.
				lock (this.lockObject)
				{
					this.activeLocalIPAddresses = this.activeLocalAddressesAndInterfaceIndices.Keys.ToList();
				}

				// Raised outside the lock and on the notification thread, so handlers must marshal
				// to the UI thread themselves.
				InvokeActiveLocalIPAddressesChangedEvent();
			}
		}

		/// <summary>
		/// Gets the index of the interface.
		/// </summary>
		/// <param name="address">The address.</param>
		public int GetInterfaceIndex(IPAddress address)
		{
			lock (this.lockObject)
			{
				bool addressIsPresent = this.activeLocalAddressesAndInterfaceIndices.ContainsKey(address);
				// Returns -1 for any address not in the current set, including addresses filtered out
				// by type, mask or status.
				int interfaceIndex = -1;

				if (addressIsPresent)
				{
					interfaceIndex = this.activeLocalAddressesAndInterfaceIndices[address];
				}

				return interfaceIndex;
			}
		}

		/// <summary>
		/// Gets the addresses and interface indices of the current IPv4 interfaces.
		/// </summary>
		private Dictionary<IPAddress, int> GetCurrentIPsWithInterfaceIndex()
		{
			// Any failure while querying adapters yields an empty or partial set, which the change
			// handler then treats as addresses having gone away.
			var ipsWithInterfaceIndex = new Dictionary<IPAddress, int>();

			try
			{
				//Query the computer's network interfaces.
				NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();

				//Loop through the network interface collection.
				for (int i = 0; i < interfaces.Length; i++)
				{
					//Find the interfaces that are up and are Ethernet or wireless.
					if (interfaces[i].OperationalStatus == OperationalStatus.Up &&
							(interfaces[i].NetworkInterfaceType ==
									NetworkInterfaceType.Ethernet ||
							interfaces[i].NetworkInterfaceType ==
									NetworkInterfaceType.Wireless80211))
					{
						IPInterfaceProperties properties = interfaces[i].GetIPProperties();
						IPv4InterfaceProperties IPv4Addresses = properties.GetIPv4Properties();

						foreach (UnicastIPAddressInformation unicastAddress
								in properties.UnicastAddresses)
						{
							//If the address is null or is not IPv4, do not use it in our list.
							if (unicastAddress.Address == null ||
									unicastAddress.Address.AddressFamily !=
									System.Net.Sockets.AddressFamily.InterNetwork)
								continue;

							//If the address is not using a subnet mask of 255.255.255.0, do not
							//use it in our list.
							if (unicastAddress.IPv4Mask == null ||
									!unicastAddress.IPv4Mask.Equals(SubnetMask))
								continue;

							IPAddress netwkAddr = null;

							try
							{
								netwkAddr = GetNetworkAddress(unicastAddress.Address,
									SubnetMask);
							}
							catch
							{
							}

							if (netwkAddr == null)
								continue;

							// Exclude local host address
							if (netwkAddr.Equals(LocalhostAddress))
								continue;

							// Indexer assignment means a duplicate address seen on a second
							// adapter keeps the last adapter's index instead of throwing.
							ipsWithInterfaceIndex[unicastAddress.Address] = IPv4Addresses.Index;
						}
					}
				}
			}
			catch
			{

			}

			return ipsWithInterfaceIndex;
		}

		/// <summary>
		/// Returns the network address section of an IP address.
		/// </summary>
		private static IPAddress GetNetworkAddress(IPAddress ipAddress, IPAddress subnetMask)
		{
			byte[] networkAddressBytes = ipAddress.GetAddressBytes();
			byte[] maskBytes = subnetMask.GetAddressBytes();

			if (networkAddressBytes.Length != maskBytes.Length)
			{
				throw new ArgumentException("Lengths of IP address and subnet mask do not match.");
			}

			byte[] resultBytes = new byte[networkAddressBytes.Length];
			for (int i = 0; i < resultBytes.Length; i++)
			{
				resultBytes[i] = (byte)(networkAddressBytes[i] & maskBytes[i]);
			}

			return new IPAddress(resultBytes);
		}
	}
}
