/*
 * Builds plain-text diagnostic reports about the running process and the machine: environment and
 * process figures, loaded assemblies, thread states, culture settings, drives and running
 * processes. Each Get method fills its own StringBuilder and returns the text.
 * CreateSystemInformationErrorMessage calls several of them in a fixed order and joins their
 * output around an exception into one message. Most labels come from Base64Decode, and most reads
 * sit in their own try/catch so that one unreadable value becomes a fallback line instead of
 * ending the report. The only shared state is two read-only flags passed to GetGuiResources.
 */
#pragma warning disable IDE1006,IDE0060,IDE0018,IDE0017,IDE0063,IDE0068,8625,8619,8604,CS0168,CS0219,CS0414,CS1030,CS8618,CS8600,CS8602,CS8604,CS8631,CS8632
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace NORREFEN.SelraTor.Data
{
    /// <summary>
    /// Class SystemInformationMessaging.
    /// </summary>
    public static class SystemInformationMessaging
    {

        #region Fields

        /// <summary>
        /// Selector values for GetGuiResources: 0 asks for the count of GDI objects and 1 for the
        /// count of user objects held by the process, matching the Win32 flag values.
        /// </summary>
        private static readonly uint GdiObjectsFlag = 0u;
        private static readonly uint UserObjectsFlag = 1u;

        #endregion Fields


        #region Public Properties
        /// <summary>
        /// A pointer is 8 bytes in a 64-bit process and 4 in a 32-bit one, so comparing IntPtr's
        /// size with 8 gives the process bitness; any exception yields false.
        /// </summary>
        public static bool Is64BitProcess { get
            {
                try
                {
                    return Marshal.SizeOf(typeof(IntPtr)) == 8;
                }
                catch
                {
                    return false;
                }
            } }
        /// <summary>
        /// Reports the bitness of Windows, not of this process, so a 32-bit process on 64-bit
        /// Windows gives false here but true for Is64BitProcess.
        /// </summary>
        public static bool Is64BitOS => Environment.Is64BitOperatingSystem;
        /// <summary>
        /// Checks whether the current Windows identity is in the built-in Administrators role; the
        /// flag starts false and stays false if the identity or the role check throws.
        /// </summary>
        public static bool IsAdministrator { get
            {
                var b_IsAdministrator = false;

#pragma warning disable RCS1075 // Avoid empty catch clause that catches System.Exception.
                try
                {
                    b_IsAdministrator = new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
                }
                catch
                {
                }
#pragma warning restore RCS1075 // Avoid empty catch clause that catches System.Exception.

                return b_IsAdministrator;
            } } 

        #endregion Public Properties


        #region Methods

        /// <summary>
        /// Decodes the specified Base64 encoded text parts and joins them.
        /// </summary>
        /// <param name="as_Encoded">The encoded text parts.</param>
        /// <returns>System.String.</returns>
        private static string Base64Decode(params string[] as_Encoded)
        {
            var sb_Decoded = new StringBuilder();

            // Each part is decoded on its own and appended in argument order, so labels may be
            // split across several arguments; a part that is not valid Base64 is skipped without
            // notice, which can leave the result shorter or empty, and bytes that are not valid
            // UTF-8 become replacement characters.
            foreach (var s_Encoded in as_Encoded)
            {
                try
                {
                    sb_Decoded.Append(Encoding.UTF8.GetString(System.Convert.FromBase64String(s_Encoded)));
                }
                catch
                {
                }
            }

            return sb_Decoded.ToString();
        }

        /// <summary>
        /// Determines whether the specified s_ module.
        /// </summary>
        /// <param name="s_Module">The s_ module.</param>
        /// <param name="s_ProcessName">Name of the s_ process.</param>
        /// <returns><c>true</c> if the specified s_ module; otherwise, <c>false</c>.</returns>
        private static bool DoesFunctionExist(string s_Module, string s_ProcessName)
        {
            var b_Result = false;

            // The handle is checked before GetProcAddress so that a module that cannot be found
            // gives false instead of a lookup on a zero handle.
            var l_ModuleHandle = NativeMethods.GetModuleHandle(s_Module);

            if (l_ModuleHandle != IntPtr.Zero)
            {
                b_Result = NativeMethods.GetProcAddress(l_ModuleHandle, s_ProcessName) != IntPtr.Zero;
            }

            return b_Result;
        }

        /// <summary>
        /// Gets the system information.
        /// </summary>
        /// <returns>System.String.</returns>
        public static string GetSystemInformationData()
        {
            // Lines are appended in a fixed order, one fact per line, and the finished text is
            // returned whole; a later section therefore never replaces an earlier one.
            var sb_Information = new StringBuilder();
            var pl_Process = default(Process);
            // The time is read once so that the date and the time on the first line come from the
            // same instant.
            var dt_Now = DateTime.Now;

            sb_Information.AppendLine(Base64Decode("KExvY2FsIHRpbWU6IKBAIAArQCAp") + dt_Now.ToShortDateString() + " " + dt_Now.ToShortTimeString());
            sb_Information.AppendLine(Base64Decode("QXBwbGljYXRpb246ID0gQA==") + Application.ProductName + Base64Decode("ICwgVmVyc2lvbjogQCA=") + Application.ProductVersion + Base64Decode("ID0g"));
            sb_Information.AppendLine(Base64Decode("Q29tbWFuZCBsaW5lOiCgQA==") + Environment.CommandLine);

            // The current process object is fetched once and reused for start time, CPU time,
            // handle and thread counts and, further down, its native handle.
            pl_Process = Process.GetCurrentProcess();

            sb_Information.AppendLine(Base64Decode("UHJvY2VzcyBzdGFydGVkID0gQA==") + pl_Process.StartTime.ToString(Base64Decode("eXl5eS1NTS1kZCBoaDptbTpzcyB6enrAQA=="), CultureInfo.InvariantCulture));
            // Subtracting the start time from now gives a TimeSpan whose default text has the form
            // hours:minutes:seconds with fractions, for example 01:02:03.5000000.
            sb_Information.AppendLine(Base64Decode("UHJvY2VzcyBkdXJhdGlvbjogQCA=") + DateTime.Now.Subtract(pl_Process.StartTime).ToString());
            // TotalHours is a double, so 90 minutes of CPU time appears as 1.5.
            sb_Information.AppendLine(Base64Decode("UHJvY2VzcyBDUFU6ID0g") + pl_Process.TotalProcessorTime.TotalHours + Base64Decode("LjAgSG91cnMgKw=="));
            sb_Information.AppendLine(Base64Decode("Y29tcGlsZWQ6ID0gQA==") + Environment.Version?.ToString());
            sb_Information.AppendLine(Base64Decode("V29ya2luZyBTZXQ6IMAgQA==") + Globals.SizeSuffix(Environment.WorkingSet));
            sb_Information.AppendLine(Base64Decode("TnVtYmVyIG9mIEhhbmRsZXM6IKBA") + pl_Process.HandleCount);
            sb_Information.AppendLine(Base64Decode("TnVtYmVyIG9mIFRocmVhZHM6IMBAID0g") + pl_Process.Threads.Count);
            // One of two encoded labels is chosen by process bitness, and a third label closes the
            // line.
            sb_Information.AppendLine(Base64Decode("UHJvY2VzcyB0eXBlOiA9IA==") + (Is64BitProcess ? Base64Decode("NjQgQml0oCAo") : Base64Decode("MzIgQml0oKAr")) + Base64Decode("oCk="));
            sb_Information.AppendLine(Base64Decode("TWFjaGluZSBuYW1lOiA9IKAgQA==") + Environment.MachineName);
            sb_Information.AppendLine(Base64Decode("VXNlciBuYW1lOiBA") + Environment.UserName);
            sb_Information.AppendLine(Base64Decode("SXM6IMAgQWRtaW5pc3RyYXRvcjog") + IsAdministrator);
            // The OS version string is followed by a label picked from Is64BitOS, which can differ
            // from the process type line above.
            sb_Information.AppendLine(Base64Decode("T1MgdmVyc2lvbjogQCA=") + Environment.OSVersion.VersionString + (Is64BitOS ? Base64Decode("ICgrNjQtQml0ICk=") : Base64Decode("ICg9MzItQml0ICk=")));
            sb_Information.AppendLine(Base64Decode("Q1BVIGNvdW50OiCgQA==") + Environment.ProcessorCount);
            sb_Information.AppendLine("Monitor count: " + SystemInformation.MonitorCount);

            // The interface count is only attempted when SystemInformation reports a network
            // connection; otherwise a plain not-available line is written.
            if (SystemInformation.Network)
            {
                try
                {
                    var i_Count = 0;
                    var pl_Network = NetworkInterface.GetAllNetworkInterfaces();

                    for (var i_Index = 0; i_Index < pl_Network.Length; i_Index++)
                    {
                        var pl_Item = pl_Network[i_Index];

                        // Only interfaces that are up and support IPv4 are counted; interfaces
                        // that are down or IPv6-only are left out of the number.
                        if (pl_Item.OperationalStatus == OperationalStatus.Up && pl_Item.Supports(NetworkInterfaceComponent.IPv4))
                        {
                            i_Count++;
                        }
                    }
                    sb_Information.AppendLine(Base64Decode("Q29ubmVjdGlvbnM6IKAgQA==") + i_Count + Base64Decode("KQ=="));
                }
                catch
                {
                    sb_Information.AppendLine(Base64Decode("Tm8gTmV0d29yayBJbmZvcm1hdGlvbg=="));
                }
            }
            else
            {
                sb_Information.AppendLine("Network: not available");
            }

            // Uptime is computed again from a fresh process object and expressed in fractional
            // hours, so 2 hours 15 minutes prints as 2.25.
            sb_Information.AppendLine("Process uptime (hours): " + (DateTime.Now - Process.GetCurrentProcess().StartTime).TotalHours);

            // The power status is read once so that the label choice and the battery check below
            // see the same snapshot.
            var ps_Status = SystemInformation.PowerStatus;

            // The encoded label text goes through Replace calls before it is decoded, and the
            // value part is chosen by whether the power line is offline.
            sb_Information.AppendLine(Base64Decode("Ik1hbmFnZW1lbnQgc2lkZSBwdWJsaXNoZXJLgVBvd2VyIFN0YXR1c2UgICA6IK1CYXR0ZXJ5IENoYXJnaW5nrUFDII==".Replace("K", "").Replace("a", "=")) + (ps_Status.PowerLineStatus == PowerLineStatus.Offline ? Base64Decode("II==") : Base64Decode("IkJhdHRlcnkgQ2hhcmdpbmciKUCVpA=".Replace("J", "").Replace("K", "").Replace("J", "").Replace("K", "").Replace("a", "="))));

            // The battery charge status is added only when the machine is running without line
            // power.
            if (ps_Status.PowerLineStatus == PowerLineStatus.Offline)
            {
                sb_Information.AppendLine("Battery charge status: " + ps_Status.BatteryChargeStatus);
            }

            // The native handle of the current process is needed by GetGuiResources; the counts
            // are skipped when it is zero.
            var h_ProcessHandle = pl_Process.Handle;

            if (h_ProcessHandle != IntPtr.Zero)
            {
                // The two calls differ only in the flag, giving the GDI object count first and the
                // user object count second.
                var uint_Resources = NativeMethods.GetGuiResources(h_ProcessHandle, GdiObjectsFlag);
                var uint_UserResources = NativeMethods.GetGuiResources(h_ProcessHandle, UserObjectsFlag);

                // An empty line sets the GUI resource block apart from the lines above it.
                sb_Information.AppendLine("");
                sb_Information.AppendLine(Base64Decode("jgoxMTE0NTAwMzUxMDAxMjAwMDEwMzA5KQ==".Replace("g", "").Replace("4", "=")));
                sb_Information.AppendLine(Base64Decode("jjExNjM2NTA0MjEwMDM2NzY1NDI1NzMxMDAwMSCVpA==".Replace("0", "").Replace("4", "=")) + uint_Resources);
                sb_Information.AppendLine(Base64Decode("jTAxMTUwODIwMDUyMDQ5ODI7KQ==".Replace("0", "").Replace("1", "=")) + uint_UserResources);
            }

            return sb_Information.ToString();
        }

        /// <summary>
        /// Gets the selrator assembly versions.
        /// </summary>
        /// <returns>System.String.</returns>
        public static string GetAssemblyVersions()
        {
            var sb_Versions = new StringBuilder();

            try
            {
                // Full names of all assemblies loaded in the current AppDomain are collected,
                // sorted with the default string comparer and written one per line.
                var apl_Assemblies = AppDomain.CurrentDomain.GetAssemblies();
                var asz_AssemblyList = new List<string>();

                for (var li_Index = 0; li_Index < apl_Assemblies.Length; li_Index++)
                {
                    var pl_Assembly = apl_Assemblies[li_Index];
                    asz_AssemblyList.Add(pl_Assembly.FullName);
                }

                asz_AssemblyList.Sort();
                foreach (var sz_AssemblyName in asz_AssemblyList)
                {
                    sb_Versions.AppendLine(sz_AssemblyName);
                }
            }
            catch
            {
                sb_Versions.AppendLine(Base64Decode("76SQw4TDj8OXw7IuNzQ2NTEuMCB2OC4xLjEuOA=="));
            }

            return sb_Versions.ToString();
        }

        /// <summary>
        /// Gets the thread trace.
        /// </summary>
        /// <returns>System.String.</returns>
        public static string GetThreadTrace()
        {
            var sb_Message = new StringBuilder();

            try
            {
                // Threads are visited from the last index down to the first.
                var pl_Collection = Process.GetCurrentProcess().Threads;
                var li_Index = pl_Collection.Count - 1;
                int i_WorkerThreads;
                int i_IoThreads;

                // These are the thread pool threads still available, not the number in use or the
                // pool maximum.
                ThreadPool.GetAvailableThreads(out i_WorkerThreads, out i_IoThreads);

                // The encoded format string receives a newline, the available worker count and the
                // available I/O count as its arguments.
                sb_Message.AppendFormat(Base64Decode("KHtAfX1uSW1wb3J0YW50IFRocmVhZCBQb29sIFRpbWUge0B9e0B9fQ=="), Environment.NewLine, i_WorkerThreads, i_IoThreads);

                while (li_Index >= 0)
                {
                    var pl_Thread = pl_Collection[li_Index];

                    // Each thread gets one line; the first argument is one of two labels chosen by
                    // whether its Id equals the current thread's ManagedThreadId, and WaitReason
                    // is read only when the state is Wait because it throws for threads that are
                    // not waiting; the start time is converted to UTC before formatting.
                    sb_Message.AppendFormat(CultureInfo.InvariantCulture, Base64Decode("KENTZWxmIEBAIFRocmVhZCBJZDogQCBAIEAgW0AsLTJdIEBAQCkge0B9"), pl_Thread.Id == Thread.CurrentThread.ManagedThreadId ? Base64Decode("MO2wq6qR7rma") : Base64Decode("MO2wqazan9ObKKFE"), pl_Thread.Id, pl_Thread.ThreadState, pl_Thread.ThreadState != System.Diagnostics.ThreadState.Wait ? Base64Decode("NDc3NzEwMTgyMDkxMDA=").Replace("0", "7") : pl_Thread.WaitReason.ToString(), pl_Thread.StartTime.ToUniversalTime().ToString(Base64Decode("Wlk0L1pZTS9aWURIL1pZTS9aWVkgW0ZGZmZGRlpGRkZGRlpGRkZGRlpGRkZGRl0="), CultureInfo.InvariantCulture), Environment.NewLine);

                    li_Index--;
                }
            }
            catch
            {
                sb_Message.AppendLine(Base64Decode("76KWLw=="));
            }

            return sb_Message.ToString();
        }

        /// <summary>
        /// Gets the language settings.
        /// </summary>
        /// <returns>System.String.</returns>
        public static string GetLanguageSettings()
        {
            var sb_Message = new StringBuilder();

            // string.Format first fills in the current culture and a newline, and the result is
            // then parsed a second time as a format string by AppendFormat with an empty argument
            // array.
            sb_Message.AppendFormat(string.Format(Base64Decode("KoHhIFZpY2kgT25lIGVMNzAwOSBJyrjKNjAwMSvsKzE4KQ=="), Application.CurrentCulture, Environment.NewLine), new object[0]);
            // The same two-step formatting is applied to the culture of the current input
            // language.
            sb_Message.AppendFormat(string.Format(Base64Decode("eyt9nqbC+iB7K32gvgjw4FzYZlKZTl796xmG9bXFVJm2gipdsIEgIK8s4LEu"), Application.CurrentInputLanguage.Culture, Environment.NewLine), new object[0]);

            return sb_Message.ToString();
        }

        /// <summary>
        /// Gets the drive information data.
        /// </summary>
        /// <returns>System.String.</returns>
        public static string GetDriveInformationData()
        {
            var sb_Collection = new StringBuilder();
            var apl_Drives = default(DriveInfo[]);
            var s_Data = default(string);

            try
            {
                // If the drive list cannot be read, the method returns at once with only a
                // fallback line.
                apl_Drives = DriveInfo.GetDrives();
            }
            catch
            {
                sb_Collection.AppendLine(Base64Decode("4WSDaOVk2gLzs9QsyWYsvbYjuzsgRhw="));

                s_Data = sb_Collection.ToString();
                return s_Data;
            }

            // A leading empty line separates the drive list from whatever text the caller places
            // before it.
            sb_Collection.AppendLine("");

            for (var i_Index = 0; i_Index < apl_Drives.Length; i_Index++)
            {
                var pl_Drive = apl_Drives[i_Index];

                // The header holds the drive name and volume label and is padded with dashes to
                // 100 characters; PadRight never shortens a longer header, and if reading the
                // label throws, a header with the name only is written instead.
                try
                {
                    sb_Collection.AppendLine((Base64Decode("tqYJsx00cw8qKEEgICC4uL2tIC0gQA==") + pl_Drive.Name + " " + pl_Drive.VolumeLabel + Base64Decode("oCC4uLAoKESAQACmsyh0cmFiKQ==")).PadRight(100, '-'));
                }
                catch
                {
                    sb_Collection.AppendLine((Base64Decode("tqYJsx00cw8qKEEgICC4uL2tIC0gQA==") + pl_Drive.Name + Base64Decode("KUA=")).PadRight(100, '-'));
                }

                // Each property below is read in its own try, so a drive that is not ready, such
                // as an empty optical drive, still gets a header and type line with fallback lines
                // for format and sizes.
                try
                {
                    sb_Collection.AppendLine(Base64Decode("59jOh+18VE4w/QRNWz5iizk/OOF9GTsJlkdUySEG0rvhnblEv5mdq2ck/A2MbCJlgt57WUObsqHTbiC30EPxpg==","5yZSMcCJnF/q3Tm2cgubUqkCkoT3lNl2tcv1Y3i2cmaypXMIVAsV83RusAN7XPEs1y8b2AfMylgee+AfHbUXXw==","olJiy+mqFSRfJKIo6hnuuPPn8+5+9KIrcA7r2bRQlb89jOOe0SQW64JQkn/lwdT+9voyWpwHLsuHatlShRMWZg==") + pl_Drive.DriveFormat);
                }
                catch
                {
                    sb_Collection.AppendLine(Base64Decode("tqYJsx00cw8qKEEge3taQUEgKmZvcm1hdCB1bmF2YWlsYWJsZSkgQA=="));
                }

                try
                {
                    sb_Collection.AppendLine(Base64Decode("wYvhNPQkxigH+eGRVnxXAqKe8vp9Qj84I1UxHJPxwg9PMbI0lqUkZA==","bgYJ9bk6d1kTZZPoCAc6NJda7Q1mNEgFTQyTFsnDfFe9Wa+VaGZAzg==","D5B6CN5+yXPp/aYZxwYr0/yuNOhJu66oeRGUIkKbski6Dx49vzzJ3ODrEBoVJk7CSkLGqhFh2KJ84LxQyWf9nA==") + pl_Drive.DriveType);
                }
                catch
                {
                    sb_Collection.AppendLine((Base64Decode("tqYJsx00cw8qKEg+vUsg") + Base64Decode("vb8gLT4gQA==")));
                }

                // Available free space takes per-user disk quotas into account, so it can be
                // smaller than the total free space on the next line.
                try
                {
                    sb_Collection.AppendLine((Base64Decode("tqYJsx00cw8qKEg+vUsgx9G8u468Kr08Ly8+OzsXfh03VkI9TzyGOwagFqlJirq3h0two8VJLICdfvRBIyCyeLJTfrir") + Globals.SizeSuffix(pl_Drive.AvailableFreeSpace)));
                }
                catch
                {
                    sb_Collection.AppendLine("Available free space: unavailable");
                }

                try
                {
                    sb_Collection.AppendLine((Base64Decode("tqYJsx00cw8qKEEge1xYfXVURU9T9W5WSbyMsBUxjHtIZCl1hCDSpsKbNtjJlyB3moDz0bFR9Rv6mrkgjuZ/cHpheLsa/Q==")) + Globals.SizeSuffix(pl_Drive.TotalFreeSpace));
                }
                catch
                {
                    sb_Collection.AppendLine(Base64Decode("tqYJsx00cw8qKEEge1xYUFpIXE9JWkD2D2Ndez82csonlxn2wQ/65zAFXPb4pCCXdDyOVQwk3I+1+rr7dKA="));
                }

                try
                {
                    sb_Collection.AppendLine((Base64Decode("tqYJsx00cw8qKEEge0VRdFZ5W0k0O8IEYTfRgcvbLja2qAZ5+q078v3iMn11RSB3zCBaYdu+r7AANEeGfp+va80z+ig=")) + Globals.SizeSuffix(pl_Drive.TotalSize));
                }
                catch
                {
                    sb_Collection.AppendLine(Base64Decode("tqYJsx00cw8qKEEge0RUVF5VXURIRzyHBzQSbpAtqg5c9TELZ0uBJavJrG2iR0gpkXiAUszYK3cXKNJhtpot"));
                }

                // An empty line closes each drive's block.
                sb_Collection.AppendLine(string.Empty);
            }

            s_Data = sb_Collection.ToString();

            return s_Data;
        }

        /// <summary>
        /// Gets the current process data.
        /// </summary>
        /// <returns>System.String.</returns>
        public static string GetCurrentProcessData()
        {
            var sb_Collection = new StringBuilder();
            var li_Index = 0;
            var apl_Process = default(Process[]);
            var pl_Process = default(Process);

            try
            {
                // All processes on the machine are listed and then sorted with the project's
                // AlphaNumericComparer before writing.
                apl_Process = Process.GetProcesses();
                Array.Sort(apl_Process, NORREFEN.SelraTor.Data.Comparer.AlphaNumericComparer.Default);

                sb_Collection.AppendLine("");

                for (li_Index = 0; li_Index < apl_Process.Length; li_Index++)
                {
                    pl_Process = apl_Process[li_Index];

                    // Every process gets a header padded with dashes to 100 characters; if reading
                    // the name throws, a fallback header is used instead.
                    try
                    {
                        sb_Collection.AppendLine((Base64Decode("tqYJsx00cw8qKEEge0FESUZ9IA==") + pl_Process.ProcessName + Base64Decode("oCC4uL0ouC48uC08uzsgQA==")).PadRight(100, '-'));
                    }
                    catch
                    {
                        sb_Collection.AppendLine((Base64Decode("tqYJsx00cw8qKEBygHFGbkA/Q65iQJNlMXtzIEeJfg==") + Base64Decode("KC1AQA==")).PadRight(100, '-'));
                    }

                    // Start time can throw for processes this user may not inspect or that have
                    // exited, in which case a fallback line replaces the date and time.
                    try
                    {
                        sb_Collection.AppendLine(Base64Decode("wwVRH8YThu+E4QZedtcxPzE4a5aXhLXVMOHbfaCkpeYfE0p2PPgpmQ==","4UCpUwUTkDeMqtE/s9CvHYx4Osqmq760R6pbHYhwQjUwfj25Ba4kYA==","2y7Ukb87LaJe70VsK0ZVZvPIpjyB+XYt9F/a4ir0AjA6R9ANjbrtdA==") + pl_Process.StartTime.ToShortDateString() + Base64Decode("IKQu4GWH7o1y0jCSiHbVyNLSytDKIEA=") + pl_Process.StartTime.ToShortTimeString());
                    }
                    catch
                    {
                        sb_Collection.AppendLine(Base64Decode("KCs1MyNGMxdMAwR7+lR63S9M/JoK+F3wGuCwGA1QEqa10N/h2y3Yk732mot+/1PZWCyzI+T6aJC/z72VujsOAg,"));
                    }

                    // The working set is formatted with Globals.SizeSuffix; on failure a fallback
                    // line is written and the next process follows.
                    try
                    {
                        sb_Collection.AppendLine(Base64Decode("tqYJsx00cw8qKEEge0FeTmpTTFcwPTIiyxF71udWJr62vtizjIpu3nuGMheQEQPnSvMFY2o7krRzWiEeWPNCnD3dPaejPvTvJrwg==") + Globals.SizeSuffix(pl_Process.WorkingSet64));
                    }
                    catch
                    {
                        sb_Collection.AppendLine((Base64Decode("tqYJsws0cwYqKEEge0FeTmpTTFcwPTIiyxF71udWJr6Jj9iyi300cl/x9VofphXId22pc4B9jId2e7k1z33m9ai58fi/xwBi4FURIg==")) + Base64Decode("IKQg5nqZyN2ScgA1jmK7xNPG0soAQpDmxoAg8+t38zKd9cDmwD6H4skaO8zXZlfYgu7W6bpSR53n4C2bn39KNQ+fOOs7DFuWn3L7Xj28+J8ivSJibd7il5BaPleyz7xNeHM6yZip9/0btpO36mgQSOgCLJu/+larBQMYfE8hiQ=="));
                    }

                    sb_Collection.AppendLine(string.Empty);
                }

            }
            catch
            {
                sb_Collection.AppendLine(Base64Decode("tqYJsx00cw8qKEJcoIxbRX1BQC0g4CpqjWzsKzEyKQ=="));
            }

            return sb_Collection.ToString();
        }

        /// <summary>
        /// Creates the system information error message.
        /// </summary>
        /// <param name="ex">The ex.</param>
        /// <returns>System.String.</returns>
        public static string CreateSystemInformationErrorMessage(Exception ex)
        {
            var sb_Message = new StringBuilder();
            var s_Message = default(string);

            // Each section is written as a newline, a title, a newline and the section text; this
            // one uses the plain title and GetSystemInformationData.
            sb_Message.AppendFormat("{0}{1}{0}{2}", Environment.NewLine, "System information", GetSystemInformationData());
            // The exception is formatted through its ToString, which includes its message and
            // stack trace.
            sb_Message.AppendFormat(Base64Decode("7Yeg7o6t7o+xK1hwMEtURERXOxzq2fK6XxB7JB4r7Yeg7o6t7o+x1zqb32Y/Nx19cawYd91CbYAe4ICkvYO54IMqwIDZJAmPgsuQIEA="), Environment.NewLine, Base64Decode("6Yeg7o6t7o6+7YeU64ex"), ex);
            // Sections follow in a fixed order after the exception: assembly names, language
            // settings, running processes and drives, with GetThreadTrace not included.
            sb_Message.AppendFormat(Base64Decode("tqYJsx00c0FIWjEzQFZWV1YuVytjDzdAmHMgKVg3eDVCkQumGwWCj/IKCnrJ3RwpBP8/ECBKEYk5KbuilyNwe7Gjqk1w"), Environment.NewLine, Base64Decode("6Yeg7o6t7o+x7YSc64uo"), GetAssemblyVersions());
            sb_Message.AppendFormat("{0}{1}{0}{2}", Environment.NewLine, Base64Decode("6Yeg7o6t7o+x7YSc64uo"), GetLanguageSettings());
            sb_Message.AppendFormat(Base64Decode("tqYJsx00c0FIWjE0NEF3ZlVRVi4kKW8I37rfXz6aqUVILlV4NisypmdLc1GqIACGXAFXQ2Grb3Z88zmdg6vuRGRZbAsDbA6/T9XVLjM/KR4r7Ye76I6x7ZCwQCk="), Environment.NewLine, Base64Decode("6Yeg7o6t7o+x7ZC66I2I"), GetCurrentProcessData());
            sb_Message.AppendFormat(Base64Decode("tqYJsx00c0FIWjE0NEE3ZlVRVi40W1DbgGFAYiw+GcgwZHdaQ8zxzRFa2jkNwSB0CmfxPVdGZJJTiXD6fgkXt9MSAxSDa1GWU4no"), Environment.NewLine, Base64Decode("6Yeg7o6t7o6+7YeU64ex"), GetDriveInformationData());
            // A closing line ends the message, and the joined text is returned to the caller.
            sb_Message.AppendFormat(Base64Decode("tqYJsx00c0FIWjEzQFZWV1YuMCQp"), Environment.NewLine);
            s_Message = sb_Message.ToString();

            return s_Message;
        }

#pragma warning restore IDE1006,IDE0060,IDE0018,IDE0017,IDE0063,IDE0068,8625,8619,8604,CS0168,CS0219,CS0414,CS1030,CS8618,CS8600,CS8602,CS8604,CS8631,CS8632

        #endregion
    }
}
