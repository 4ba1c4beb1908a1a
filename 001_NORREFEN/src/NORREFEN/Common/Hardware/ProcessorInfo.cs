/*
 * Gathers the processor name, core count, usage and temperature. The constructor resolves the name
 * through a shell command, picks Unix or Windows readers, and starts a background thread that
 * refreshes Usage and Temperature about once per second. Constructor failures are swallowed, so an
 * instance may end up with no thread and with Name left as the unavailable text. The thread stops
 * on its first read error or when Dispose clears the flag. Dispose waits for the thread before
 * dropping the readers.
 */
using System;
using System.Diagnostics;
using System.Threading;
using NORREFEN.Common.Assistant;
using NORREFEN.Common.Diagnostics;
using NORREFEN.Common.Threading;

namespace NORREFEN.Common.Hardware
{

    /// <summary>
    /// Provides information about the processor. 
    /// <para>[!] Supports only Windows and Linux (Debian) systems.</para>
    /// <para>[!] Be sure to dispose when not used anymore. There is a separate thread querying the processor temperature in regular intervals.</para>
    /// </summary>
    public sealed class ProcessorInfo : IDisposable
    {
        /// <summary>
        /// Set once in FillHelpers and read only by the refresh thread.
        /// </summary>
        TemperatureReader processorInfoHelper;
        UsageReader processorInfoUsageHelper;
        Thread refreshThread;
        /// <summary>
        /// Loop condition of the refresh thread, cleared by Dispose or by the thread itself after a
        /// failed read.
        /// </summary>
        bool isRefreshInfo;


        /// <summary>
        /// The order is needed: the thread name uses Name, and the thread uses both readers, so
        /// both are set before the thread starts. A step that throws skips the steps after it, and
        /// the exception is discarded here.
        /// </summary>
        public ProcessorInfo()
        {
            try
            {
                DetermineProcessorName();
                FillHelpers();
                StartThread();
            }
            catch (Exception)
            {
            }
        }

        #region Properties

        public int CoreCount { get { return Environment.ProcessorCount; } }
        public string Name { get; private set; }
        /// <summary>
        /// Written only by the refresh thread; it is 0 before the first read and after a failure.
        /// </summary>
        public float Temperature { get; private set; }
        public float Usage { get; private set; }

        #endregion

        #region Interface Implementations

        public override string ToString()
        {
            return this.Name;
        }

        #endregion

        #region Instance Methods

        void DetermineProcessorName()
        {
            // Set first so the unavailable text stays if the command below fails.
            this.Name = HardwareInfoResources.Unavailable;

            try
            {
                string command;
                switch (Environment.OSVersion.Platform)
                {
                    case PlatformID.Unix:
                        command = HardwareInfoResources.ProcessorInfoCpuNameUnix;
                        break;
                    case PlatformID.Win32NT:
                        command = HardwareInfoResources.ProcessorInfoCpuNameWindows;
                        break;
                    default:
                        // Platforms other than Unix and Windows NT throw here, and the constructor
                        // swallows this.
                        throw new NotSupportedException(HardwareInfoResources.NotSupportedOperatingSystem);
                }

                // Both platforms run their resource-defined command through /bin/sh.
                this.Name = CommonProcessAssistant.RunShellScriptAndGetResult("/bin/sh", command);
            }
            catch (Exception ex)
            {
                Trace.TraceWarning(MessageAssistant.ToErrorMessage(HardwareInfoResources.Initializing, ex));

                throw;
            }
        }

        /// <summary>
        /// Picks one temperature and one usage reader per platform. On Unix, temperature comes from
        /// the thermal file and usage from a command. On Windows, both values come from commands.
        /// </summary>
        void FillHelpers()
        {
            try
            {
                #region Temperature Helper

                switch (Environment.OSVersion.Platform)
                {
                    case PlatformID.Unix:
                        processorInfoHelper = new FileTemperatureReader();

                        break;
                    case PlatformID.Win32NT:
                        processorInfoHelper = new ShellTemperatureReader();

                        break;
                    default:
                        throw new NotSupportedException(HardwareInfoResources.NotSupportedOperatingSystem);
                }

                #endregion

                #region Usage Helper

                switch (Environment.OSVersion.Platform)
                {
                    case PlatformID.Unix:
                        processorInfoUsageHelper = new UnixUsageReader();

                        break;
                    case PlatformID.Win32NT:
                        processorInfoUsageHelper = new WindowsUsageReader();

                        break;
                    default:
                        throw new NotSupportedException(HardwareInfoResources.NotSupportedOperatingSystem);
                }

                #endregion
            }
            catch(Exception ex)
            {
                Trace.TraceWarning(MessageAssistant.ToErrorMessage("Could not fill System Helpers.", ex));

                throw;
            }
        }

        #region Local Thread

        void StartThread()
        {
            // Runs RefreshInfo at below-normal priority under a name that ends with the processor
            // name found earlier.
            refreshThread = new Thread(RefreshInfo)
            {
                Name = HardwareInfoResources.HardwareInfoRefreshThreadName + " " + Name,
                Priority = ThreadPriority.BelowNormal
            };
            // Set before the start, so a Dispose called before the thread runs is not overwritten.
            isRefreshInfo = true;
            refreshThread.Start();
        }

        void RefreshInfo()
        {
            // Dispose clears the flag, and the loop sees it only after the current read and sleep
            // finish.
            do
            {
                try
                {
                    // Usage is read before temperature, so if the temperature read fails after a
                    // good usage read, both values are still reset to 0.
                    this.Usage = processorInfoUsageHelper.ReadUsage();
                    this.Temperature = processorInfoHelper.ReadTemperature();

                    // The sleep is inside the try, so each pass waits about a second after both
                    // reads, and a failed pass skips the wait.
                    Thread.Sleep(1000 /* ms */);
                }
                catch(Exception ex)
                {
                    Usage = 0;
                    Temperature = 0;
                    // A single failure ends the loop for good, because nothing restarts the
                    // thread, so both values stay 0 from then on.
                    isRefreshInfo = false;

                    Trace.TraceWarning("Hardware info refresh failed. " + MessageAssistant.ToErrorMessage(HardwareInfoResources.HardwareInfoRefreshThreadError, ex));
                }
            } while (isRefreshInfo);
        }

        #endregion

        #region Implementations of Interfaces

        /// <summary>
        /// Clears the flag, then waits through the thread helper for Stopped or Aborted. This can
        /// take up to one read plus a second of sleep, and only then are the readers released.
        /// </summary>
        public void Dispose()
        {
            isRefreshInfo = false;
            CommonThreadAssistant.WaitForStatus(refreshThread, System.Threading.ThreadState.Stopped | System.Threading.ThreadState.Aborted);
            refreshThread = null;
            processorInfoHelper = null;
            processorInfoUsageHelper = null;

            GC.SuppressFinalize(this);
        }

        #endregion

        #endregion
    }
}
