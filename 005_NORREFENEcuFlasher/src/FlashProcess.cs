namespace NORREFEN.EcuFlasher
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// The second step of the <see cref="Flasher"/>: has the device's shell flash each uploaded file
    /// into its target directory. The command is "flash &lt;file&gt; &lt;directory&gt; &lt;SID&gt;",
    /// with the file's path below the FTP login folder, the directory of the SID file and the SID
    /// of the software part; the shell answers with the command's echo, its output and the prompt.
    /// Output that reports an error stops the flash.
    /// </summary>
    public class FlashProcess
    {
        #region Constants

        /// <summary>
        /// The prompt of the device's shell.
        /// </summary>
        private const string Prompt = @"PBX90-Shell:\>";

        /// <summary>
        /// How long the shell may take to answer a command, in milliseconds.
        /// </summary>
        private const int AnswerTimeout = 120000;

        #endregion

        #region Fields

        /// <summary>
        /// The telnet connection.
        /// </summary>
        private ITelnet telnet;

        /// <summary>
        /// The files.
        /// </summary>
        private List<FileInformation> files;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initialises a new instance of the <see cref="FlashProcess"/> class.
        /// </summary>
        /// <param name="telnet">
        /// The telnet connection to the device's shell.
        /// </param>
        /// <param name="files">
        /// The files of the package.
        /// </param>
        public FlashProcess(ITelnet telnet, List<FileInformation> files)
        {
            this.telnet = telnet;
            this.files = files;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Flashes the files that have a target directory (the SID file has none) and reports the
        /// percentage done after each one.
        /// </summary>
        /// <param name="progress">
        /// Takes the percentage done.
        /// </param>
        /// <exception cref="InvalidOperationException">
        /// The shell reported an error or did not answer.
        /// </exception>
        internal void Run(Action<int> progress)
        {
            var flashFiles = this.files.Where(x => !string.IsNullOrEmpty(x.Directory)).ToList();

            // The greeting ends with the first prompt.
            this.ReadAnswer();

            for (var i = 0; i < flashFiles.Count; i++)
            {
                var file = flashFiles[i];
                var command = "flash " + file.TargetPath.Replace('\\', '/') + " " + file.Directory + " " + file.NodeName;
                this.telnet.Send(command);

                var answer = this.ReadAnswer();
                if (answer.IndexOf("error", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    throw new InvalidOperationException("Flashing " + file.TargetPath + " failed: " + answer.Trim());
                }

                progress((i + 1) * 100 / flashFiles.Count);
            }
        }

        /// <summary>
        /// Reads until the prompt comes and returns the text before it (the echo of the command and
        /// its output).
        /// </summary>
        private string ReadAnswer()
        {
            var text = new StringBuilder();
            var watch = Stopwatch.StartNew();
            while (!text.ToString().TrimEnd().EndsWith(Prompt, StringComparison.Ordinal))
            {
                var part = this.telnet.Read();
                if (!string.IsNullOrEmpty(part))
                {
                    text.Append(part);
                    continue;
                }

                if (watch.ElapsedMilliseconds > AnswerTimeout)
                {
                    throw new InvalidOperationException("The device's shell did not answer.");
                }

                Thread.Sleep(100);
            }

            var answer = text.ToString().TrimEnd();
            return answer.Substring(0, answer.Length - Prompt.Length);
        }

        #endregion
    }
}
