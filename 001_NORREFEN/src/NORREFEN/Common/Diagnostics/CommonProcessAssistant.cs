using System;
using System.Diagnostics;

namespace NORREFEN.Common.Diagnostics
{
    /// <summary>Provides the process assistant.</summary>
    public static class CommonProcessAssistant
    {
        /// <summary>
        /// Chosen once on first use of the class; an unsupported platform makes the type
        /// initializer throw, so every later call fails too.
        /// </summary>
        private static readonly ScriptExecutor Strategy = CreatePlatformStrategy();

        /// <summary>Gets the current process id.</summary>
        public static int CurrentProcessId
        {
            get
            {
                return Process.GetCurrentProcess().Id;
            }
        }

        /// <summary>Runs the process.</summary>
        /// <param name="fileName">The file name.</param>
        /// <param name="arguments">The arguments.</param>
        /// <exception cref="ArgumentNullException"><paramref name="fileName" /> is null.</exception>
        public static void RunProcess(string fileName, string arguments)
        {
            // Empty names are rejected with ArgumentNullException as well, not only null.
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException(nameof(fileName));
            }

            var processStartInfo = CreateProcessStartInfo(fileName, arguments);

            using (var process = Process.Start(processStartInfo))
            {
                // Blocks until the process exits; the exit code is ignored.
                process.WaitForExit();
            }
        }

        /// <summary>Runs the process and get the result.</summary>
        /// <param name="fileName">The file name.</param>
        /// <param name="arguments">The arguments.</param>
        /// <returns>The process result.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="fileName" /> is <see langword="null" />.</exception>
        public static string RunProcessAndGetResult(string fileName, string arguments)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException(nameof(fileName));
            }

            var processStartInfo = CreateProcessStartInfo(fileName, arguments);

            // Reading StandardOutput needs UseShellExecute false; the window settings keep the
            // helper invisible.
            processStartInfo.CreateNoWindow = true;
            processStartInfo.RedirectStandardOutput = true;
            processStartInfo.UseShellExecute = false;
            processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;

            var result = RunProcessAndGetResult(processStartInfo);

            return result;
        }

        /// <summary>Runs the process and get the result.</summary>
        /// <param name="processStartInfo">The process start information.</param>
        /// <returns>The process result.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="processStartInfo" /> is <see langword="null" />.</exception>
        public static string RunProcessAndGetResult(ProcessStartInfo processStartInfo)
        {
            if (processStartInfo == null)
            {
                throw new ArgumentNullException(nameof(processStartInfo));
            }

            var result = GetProcessResult(processStartInfo);

            return result;
        }

        /// <summary>Runs the process with sudo.</summary>
        /// <param name="fileName">The file name.</param>
        /// <param name="arguments">The arguments.</param>
        /// <exception cref="ArgumentNullException"><paramref name="fileName" /> is null.</exception>
        public static void RunProcessWithSudo(string fileName, string arguments)
        {
            var fileNameIsNullOrEmpty = string.IsNullOrEmpty(fileName);

            if (fileNameIsNullOrEmpty)
            {
                throw new ArgumentNullException(nameof(fileName));
            }

            if (string.IsNullOrEmpty(arguments) == false)
            {
                // The arguments are joined into one string that bash receives as its command line.
                fileName = $"{fileName} {arguments}";
            }

            // Runs through /bin/bash, so this only works where that path exists.
            using (var process = Process.Start("/bin/bash", fileName))
            {
                process.WaitForExit();
            }
        }

        /// <summary>Runs the shell script and get the result.</summary>
        /// <param name="scriptName">The script name.</param>
        /// <param name="scriptCode">The script code.</param>
        /// <returns>The shell script result.</returns>
        public static string RunShellScriptAndGetResult(string scriptName, string scriptCode)
        {
            // Output is trimmed again here even though GetProcessResult already trims it, so the
            // Windows last-line result is trimmed too.
            var result = Strategy.ExecuteScript(scriptName, scriptCode).Trim();

            return result;
        }

        private static ProcessStartInfo CreateProcessStartInfo(string fileName, string arguments)
        {
            var processStartInfo = new ProcessStartInfo();

            processStartInfo.FileName = fileName;
            processStartInfo.Arguments = arguments;
            processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;

            var result = processStartInfo;

            return result;
        }

        /// <summary>
        /// Only Win32NT and Unix are handled; other PlatformID values throw NotSupportedException.
        /// </summary>
        private static ScriptExecutor CreatePlatformStrategy()
        {
            var operatingSystem = Environment.OSVersion;

            switch (operatingSystem.Platform)
            {
                case PlatformID.Win32NT:
                    return new WindowsScriptExecutor();
                case PlatformID.Unix:
                    return new UnixScriptExecutor();
                default:
                    throw new NotSupportedException(HardwareInfoResources.NotSupportedOperatingSystem);
            }
        }

        private static string GetProcessResult(ProcessStartInfo processStartInfo)
        {
            string result;

            using (var process = Process.Start(processStartInfo))
            {
                // Output is read before waiting for exit, so a child that fills the output pipe
                // buffer cannot stall. It is trimmed, so trailing newlines never reach callers.
                result = process.StandardOutput.ReadToEnd().Trim();
                process.WaitForExit();
            }

            return result;
        }
    }
}
