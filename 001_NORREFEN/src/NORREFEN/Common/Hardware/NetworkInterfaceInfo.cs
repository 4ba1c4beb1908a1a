using NORREFEN.Common.Net;
using System;
using System.Diagnostics;
using System.Linq;
using NORREFEN.Common.Assistant;
using System.Threading;
using NORREFEN.Common.Threading;
using System.Net;
using System.Net.NetworkInformation;

namespace NORREFEN.Common.Hardware
{
    /// <summary>
    /// Provides network interface-related information about the host operating system.
    /// </summary>
    public sealed class NetworkInterfaceInfo : IDisposable
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkInterfaceInfo"/> class.
        /// </summary>
        /// <param name="networkInterface">The <see cref="NetworkInterface"/> to initialize with.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="networkInterface"/> is equal to <see langword="null"/>.</exception>
        public NetworkInterfaceInfo(NetworkInterface networkInterface)
        {
            // The null check runs before any thread or event hookup so a bad argument leaves
            // nothing to dispose.
            this.Interface = networkInterface ?? throw new ArgumentNullException(nameof(networkInterface));

            this.InitNetworkInterfaceChange();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the bytes received per second.
        /// </summary>
        public long BytesReceivedPerSecond
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the bytes sent per second.
        /// </summary>
        public long BytesSentPerSecond
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the <see cref="NetworkInterface"/>.
        /// </summary>
        public NetworkInterface Interface
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the IP provided by the system.
        /// </summary>
        public IPAddress IpAddress
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the name of device.
        /// </summary>
        public string Name
        {
            get { return this.Interface.Description; }
        }

        /// <summary>
        /// Gets the physical address.
        /// </summary>
        public System.Net.NetworkInformation.PhysicalAddress PhysicalAddress
        {
            get { return this.Interface.GetPhysicalAddress(); }
        }

        /// <summary>
        /// Gets the receive bandwidth percentage.
        /// </summary>
        public float ReceiveBandwidthPercentage
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the send bandwidth percentage.
        /// </summary>
        public float SendBandwidthPercentage
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the speed, in bytes per second, with which this <see cref="NetworkInterface"/> streams or received data.
        /// </summary>
        public long Speed
        {
            get
            {
                return this.Interface.Speed;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns a <see cref="string"/> that represents the current <see cref="NetworkInterfaceInfo"/>.
        /// </summary>
        /// <returns>A string that represents the current instance.</returns>
        public override string ToString()
        {
            return this.Name;
        }

        private float CalculateBandwidthPercentageFromBytes(long bytes)
        {
            // Speed is in bits per second, so bytes are multiplied by 8, e.g. 1,250,000 bytes on a
            // 100,000,000 link give 10. A Speed of 0 or -1 yields infinity or a negative value.
            float percentage = ((100f / this.Speed) * bytes) * 8;

            return percentage;
        }

        private void InitNetworkInterfaceChange()
        {
            // Called directly once to fill IpAddress and subscribe before the refresh thread
            // starts.
            this.NetworkInterfaceChange(this, EventArgs.Empty);

            this.RefreshThreadInitAndStart();
        }

        private void NetworkInterfaceChange(object sender, EventArgs e)
        {
            // Removing before adding keeps exactly one subscription even though this handler runs
            // on every change event.
            NetworkChangeHelper.Instance.ActiveLocalIPAddressesChanged -= this.NetworkInterfaceChange;
            NetworkChangeHelper.Instance.ActiveLocalIPAddressesChanged += this.NetworkInterfaceChange;
            try
            {
                // First() throws when no active address exists; IpAddress then falls back to
                // IPAddress.None.
                this.IpAddress = NetworkChangeHelper.Instance.ActiveLocalIPAddresses.First();
            }

            catch (Exception x)
            {
                Trace.TraceWarning(MessageAssistant.ToErrorMessage(HardwareInfoResources.NetworkInterfaceInfoIpAddressDetectionError, x));
                this.IpAddress = IPAddress.None;
            }
        }

        private void RefreshThreadInitAndStart()
        {
            this.refreshThread = new Thread(this.RefreshThreadMain)
            {
                Name = "NetworkInterfaceInfo " + this.Name,
                Priority = ThreadPriority.BelowNormal
            };

            // Set before the start, so a Dispose called before the thread runs is not overwritten.
            this.shouldRefresh = true;
            this.refreshThread.Start();
        }

        private void RefreshThreadMain()
        {
            do
            {
                try
                {
                    // Two snapshots one second apart give per-second rates from the counter
                    // deltas.
                    IPv4InterfaceStatistics first = this.Interface.GetIPv4Statistics();
                    Thread.Sleep(1000);
                    var second = this.Interface.GetIPv4Statistics();
                    this.BytesReceivedPerSecond = second.BytesReceived - first.BytesReceived;
                    this.BytesSentPerSecond = second.BytesSent - first.BytesSent;
                    this.ReceiveBandwidthPercentage = this.CalculateBandwidthPercentageFromBytes(this.BytesReceivedPerSecond);
                    this.SendBandwidthPercentage = this.CalculateBandwidthPercentageFromBytes(this.BytesSentPerSecond);
                }

                catch (Exception x)
                {
                    // Any failure ends the thread permanently and zeroes all rates.
                    this.shouldRefresh = false;
                    this.BytesReceivedPerSecond = 0L;
                    this.BytesSentPerSecond = 0L;
                    this.ReceiveBandwidthPercentage = 0f;
                    this.SendBandwidthPercentage = 0f;
                    Trace.TraceWarning("NetworkInterfaceInfo: " + MessageAssistant.ToErrorMessage(HardwareInfoResources.HardwareInfoRefreshThreadError, x));
                }
            }
            while (this.shouldRefresh);
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            this.shouldRefresh = false;
            // Unsubscribing is required because the singleton helper would otherwise keep this
            // instance alive and keep calling it.
            NetworkChangeHelper.Instance.ActiveLocalIPAddressesChanged -= this.NetworkInterfaceChange;
            // Waits for the loop to notice shouldRefresh, up to about one sleep interval.
            CommonThreadAssistant.WaitForStatus(this.refreshThread, System.Threading.ThreadState.Stopped | System.Threading.ThreadState.Aborted);
            this.refreshThread = null;
            GC.SuppressFinalize(this);
            return;
        }

        #endregion Methods

        #region Fields

        private Thread refreshThread;
        private bool shouldRefresh;

        #endregion Fields
    }
}
