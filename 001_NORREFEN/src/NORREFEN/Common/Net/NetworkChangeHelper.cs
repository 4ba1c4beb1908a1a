using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using NORREFEN.Common.Runtime;

namespace NORREFEN.Common.Net
{
    public class NetworkChangeHelper
    {
        private static readonly object SyncObject = new object();
        private static NetworkChangeHelper _instance;
        private readonly object _syncObject = new object();
        private Dictionary<IPAddress, int> _dictionary;
        private IEnumerable<IPAddress> _localIpAddresses;

        private NetworkChangeHelper()
        {
            // Inicializar la propiedad de las direcciones IP.
            this._dictionary = GetNetworkInterfaceIps();
            // The published list is a copied snapshot, so readers never enumerate the dictionary
            // while a change event edits it.
            this._localIpAddresses = this._dictionary.Keys.ToList();

            // Suscribirse al evento de cambios de red.
            NetworkChange.NetworkAddressChanged += this.NetworkHasChanged;
        }

        public static NetworkChangeHelper Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (SyncObject)
                    {
                        if (_instance == null)
                            _instance = new NetworkChangeHelper();
                    }
                }
                return _instance;
            }
        }

        #region IP Cache

        public IEnumerable<IPAddress> ActiveLocalIPAddresses
        {
            get
            {
                IEnumerable<IPAddress> ipAddresses;
                // Only the reference swap is guarded. Callers get a list that is replaced, never
                // changed in place.
                lock (this._syncObject)
                {
                    ipAddresses = this._localIpAddresses;
                }
                return ipAddresses;
            }
        }

        public event EventHandler ActiveLocalIPAddressesChanged;

        private void OnActiveLocalIPAddressesChanged()
        {
            // The handler is copied first so an unsubscribe between the null check and the call
            // cannot cause a null reference.
            var activeIPAddressesChanged = this.ActiveLocalIPAddressesChanged;
            if (activeIPAddressesChanged != null)
            {
                activeIPAddressesChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Runs on every address-change notification. It syncs the cache with a fresh scan and
        /// raises the event only if an address was added or lost.
        /// </summary>
        private void NetworkHasChanged(object sender, EventArgs e)
        {
            // 1. Obtener las IP que hay en este momento plugeadas en el equipo.
            Dictionary<IPAddress, int> newDictionary = GetNetworkInterfaceIps();

            // 2. Comprobar si hay cambios.
            bool changed = false;
            // Lost addresses are gathered first because removing keys while enumerating the
            // dictionary would throw.
            List<IPAddress> lostIps = new List<IPAddress>();

            foreach (IPAddress address in this._dictionary.Keys)
            {
                if (!newDictionary.ContainsKey(address))
                {
                    lostIps.Add(address);
                    changed = true;
                }
            }

            foreach (IPAddress lostIp in lostIps)
            {
                // Quitarlas de la lista actual (la que se cachea)
                lock (this._syncObject)
                {
                    this._dictionary.Remove(lostIp);
                }
            }
            // Existing entries are left as they are, so an address that moved to another interface
            // keeps its old index.
            foreach (var pair in newDictionary)
            {
                // Poner las IP que nos faltan.
                if (this._dictionary.ContainsKey(pair.Key)) continue;

                // Añadir la IP a nuestro cache.
                lock (this._syncObject)
                {
                    this._dictionary.Add(pair.Key, pair.Value);
                }

                changed = true;
            }

            if (!changed) return;

            lock (this._syncObject)
            {
                this._localIpAddresses = this._dictionary.Keys.ToList();
            }

            // Raised outside the lock so handlers can read ActiveLocalIPAddresses without
            // blocking.
            this.OnActiveLocalIPAddressesChanged();
        }

        /// <summary>
        /// Obtiene el índice de la interfaz que tiene la IP que nos han pasado como parámetro.
        /// </summary>
        public int GetInterfaceIndex(IPAddress address)
        {
            // Returns -1 when the address is not in the cache.
            lock (this._syncObject)
            {
                return this._dictionary.ContainsKey(address) ? this._dictionary[address] : -1;
            }
        }               

        #endregion        

        /// <summary>
        /// Obtiene el índice de cada interfaz y las direcciones IP que estén asociadas a dicha interfaz.
        /// </summary>
        private Dictionary<IPAddress, int> GetNetworkInterfaceIps()
        {
            var ips = new Dictionary<IPAddress, int>();

            // Any failure while listing interfaces is swallowed, so the caller gets the addresses
            // gathered so far, or an empty map.
            try
            {
                NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();

                foreach (NetworkInterface network in interfaces)
                {
                    // Que esté disponible.

                    bool isUp = network.OperationalStatus == OperationalStatus.Up;

                    bool isValidInterface = !(network.NetworkInterfaceType == NetworkInterfaceType.Loopback);

                    // An interface qualifies only when it is up, is not the loopback, and is
                    // Ethernet or Wi-Fi.
                    if (isUp && isValidInterface && (network.NetworkInterfaceType == NetworkInterfaceType.Ethernet || network.NetworkInterfaceType == NetworkInterfaceType.Wireless80211))
                    {
                        IPInterfaceProperties properties = network.GetIPProperties();
                        IPv4InterfaceProperties ipProperties = properties.GetIPv4Properties();

                        // Obtener las direcciones IP de cada interfaz.
                        foreach (UnicastIPAddressInformation ip in properties.UnicastAddresses)
                        {
                            // Quedarnos con las direcciones IPv4.
                            bool valid = ip.Address != null && ip.Address.AddressFamily == AddressFamily.InterNetwork && (RuntimeEnvironment.IsRunningOnMono || ip.IPv4Mask != null);

                            if (!valid)
                                continue;

                            // Indexer assignment, so an address seen on two interfaces keeps the
                            // last interface's index instead of throwing on a duplicate key.
                            ips[ip.Address] = ipProperties.Index;
                        }
                    }
                }
            }
            catch
            {
                /* do nothing. */
            }
            return ips;
        }
    }
}
