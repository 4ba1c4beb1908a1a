/*
 * Tracks the host's physical memory. At construction it runs a platform-specific script once for
 * the total, picks a Windows or Unix probe, and starts a below-normal-priority thread that reads
 * free memory about once a second and derives a usage percentage. Setup must run in that order,
 * because the thread needs both the probe and the total. Any setup failure is traced and
 * swallowed, which leaves the values at zero and no thread running. Dispose clears the loop flag
 * and waits for the thread to end before dropping its references.
 */
using NORREFEN.Common.Assistant;
using NORREFEN.Common.Diagnostics;
using NORREFEN.Common.Threading;
using System;
using System.Diagnostics;
using System.Threading;

namespace NORREFEN.Common.Hardware
{
    /// <summary>
    /// Provides memory-related information about the host operating system.
    /// </summary>
    public sealed class MemoryInfo : IDisposable
    {
        #region Fields

        /// <summary>
        /// Chosen once by platform in InitMemoryInfoRetriever, and afterwards only read by the
        /// refresh thread.
        /// </summary>
        private MemoryProbe memoryInfoRetriever;
        private Thread refreshThread;
        /// <summary>
        /// Loop condition for RefreshThreadMain. Dispose clears it, and so does the thread itself
        /// when a read fails, which ends refreshing for good.
        /// </summary>
        private bool shouldRefresh;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryInfo"/> class.
        /// </summary>
        public MemoryInfo()
        {
            // Setup exceptions never reach the caller, so the instance is still created, just
            // without live values.
            this.InitRefreshThread();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Space of free physical memory available.
        /// </summary>
        public long FreePhysicalMemory
        {
            // Written only by the refresh thread, and reset to 0 when a read fails.
            get;
            private set;
        }

        /// <summary>
        /// Gets the name of device.
        /// </summary>
        public string Name
        {
            get
            {
                return Environment.MachineName;
            }
        }

        /// <summary>
        /// Gets the total physical memory.
        /// </summary>
        public long TotalPhysicalMemory
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the usage as <see cref="float"/>.
        /// </summary>
        public float Usage
        {
            // Percent of the total in use, set in RefreshThreadMain; it stays 0 until the first
            // full cycle ends.
            get;
            private set;
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns the origin device name.
        /// </summary>
        /// <returns>The device name.</returns>
        public override string ToString()
        {
            return this.Name;
        }

        private void ComputeTotalPhysicalMemory()
        {
            PlatformID platform = Environment.OSVersion.Platform;

            // Reset first so that a failure leaves the total at 0.
            this.TotalPhysicalMemory = 0L;

            try
            {
                string arguments = string.Empty;

                if (platform == PlatformID.Win32NT)
                {
                    arguments = HardwareInfoResources.MemoryInfoTotalPhysicalMemoryWindows;
                }
                else if (platform == PlatformID.Unix)
                {
                    arguments = HardwareInfoResources.MemoryInfoTotalPhysicalMemoryUnix;
                }
                else
                {
                    throw new NotSupportedException(HardwareInfoResources.NotSupportedOperatingSystem);
                }

                string command = "/bin/sh";
                // Only names the temporary script file; Windows runs the script as a batch file
                // and Unix through /bin/bash, so no shell is needed at this path.
                string totalMemoryText = CommonProcessAssistant.RunShellScriptAndGetResult(command, arguments);
                // The script output must be a plain integer. long.Parse accepts surrounding
                // whitespace but throws on anything else, and that is traced and rethrown below.
                this.TotalPhysicalMemory = long.Parse(totalMemoryText);
            }
            catch (Exception x)
            {
                Trace.TraceWarning(MessageAssistant.ToErrorMessage(HardwareInfoResources.MemoryInfoInitError, x));
                // Rethrown so InitRefreshThread stops before it chooses a probe or starts the
                // thread.
                throw;
            }
        }

        private void InitRefreshThread()
        {
            try
            {
                this.ComputeTotalPhysicalMemory();
                this.InitMemoryInfoRetriever();
                this.RefreshThreadInitAndStart();
            }

            catch
            {
            }
        }

        private void InitMemoryInfoRetriever()
        {
            try
            {
                PlatformID platform = Environment.OSVersion.Platform;
                if (platform == PlatformID.Unix)
                {
                    this.memoryInfoRetriever = new UnixMemoryProbe();
                }
                else if (platform == PlatformID.Win32NT)
                {
                    this.memoryInfoRetriever = new WindowsMemoryProbe();
                }
                else
                {
                    // Any platform other than Unix or Win32NT ends setup here.
                    throw new NotSupportedException(HardwareInfoResources.NotSupportedOperatingSystem);
                }
            }
            catch (Exception x)
            {
                Trace.TraceWarning(MessageAssistant.ToErrorMessage(HardwareInfoResources.MemoryInfoInitError, x));
                throw;
            }
        }

        private void RefreshThreadInitAndStart()
        {
            this.refreshThread = new Thread(this.RefreshThreadMain)
            {
                Name = "MemoryInfo " + this.Name,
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
                    // The sleep sits between this read and the Usage update, so each cycle takes
                    // at least a second and Usage is computed from a value read a second earlier.
                    this.FreePhysicalMemory = this.memoryInfoRetriever.ReadFreePhysicalMemory();
                    Thread.Sleep(1000);
                    // For example, a total of 8000 and a free value of 2000 give 100 - 0.0125 *
                    // 2000 = 75.
                    this.Usage = 100f - ((100f / this.TotalPhysicalMemory) * this.FreePhysicalMemory);
                }

                catch (Exception x)
                {
                    // One failed read stops the loop permanently, and the values drop to 0 instead
                    // of keeping old figures.
                    this.shouldRefresh = false;
                    this.FreePhysicalMemory = 0L;
                    this.Usage = 0f;
                    Trace.TraceWarning("MemoryInfo: " + MessageAssistant.ToErrorMessage(HardwareInfoResources.HardwareInfoRefreshThreadError, x));
                }
            }
            while (this.shouldRefresh);
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            // The loop checks this flag only after a full cycle, so the wait below can last about
            // one sleep period.
            this.shouldRefresh = false;
            // Waits until the thread has ended, so no cycle is still calling the probe when it is
            // cleared below.
            CommonThreadAssistant.WaitForStatus(this.refreshThread, System.Threading.ThreadState.Stopped | System.Threading.ThreadState.Aborted);
            this.refreshThread = null;
            this.memoryInfoRetriever = null;
            GC.SuppressFinalize(this);
            return;
        }

        #endregion Methods
    }
}
