/*
 * Tests CommonProcessAssistant's helpers that run a program or a temporary shell script and return
 * its standard output. The tests cover trimming of the output, removal of the script file, large
 * outputs, where the script is written, and rejection of a missing program name.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using NORREFEN.Common.Diagnostics;
using Xunit;

namespace NORREFEN.Tests.Common
{
    public class ProcessTests
    {
        [Fact]
        public void ProcessAndScriptOutputIsCaptured()
        {
            // echo adds a trailing newline, which is absent from the result.
            Assert.Equal("hello world", CommonProcessAssistant.RunProcessAndGetResult("/bin/echo", "hello world"));

            // A GUID makes the name unique, so the file search below matches only this run's
            // script.
            var scriptName = "h001probe" + Guid.NewGuid().ToString("N");
            // The shell evaluates $((6 * 7)) to 42. The newline between the two output lines is
            // kept, and the trailing one is not.
            var output = CommonProcessAssistant.RunShellScriptAndGetResult(scriptName, "echo first\necho $((6 * 7))\n");
            Assert.Equal("first\n42", output);
            // The temporary script is removed again.
            Assert.Empty(Directory.GetFiles(Path.GetTempPath(), scriptName + "*"));
        }

        [Fact]
        public void OutputLargerThanThePipeBufferIsCapturedWithoutHanging()
        {
            // seq 100000 writes 588895 bytes, far more than a pipe buffer holds. The task with a
            // 30-second wait turns a hang into a test failure.
            var run = Task.Run(() => CommonProcessAssistant.RunProcessAndGetResult("/usr/bin/seq", "100000"));

            Assert.True(run.Wait(TimeSpan.FromSeconds(30)), "the process result never came back");
            Assert.EndsWith("\n100000", run.Result);
        }

        [Fact]
        public void ScriptNamedByAShellPathIsWrittenToTheTempFolder()
        {
            // The hardware probes pass the shell path as the script name; the script itself
            // reports where it was written.
            var scriptPath = CommonProcessAssistant.RunShellScriptAndGetResult("/bin/sh", "echo \"$0\"");
            // The script prints its own path through $0. GetTempPath ends with '/', so that slash
            // is trimmed before comparing with the directory name.
            Assert.Equal(Path.GetTempPath().TrimEnd('/'), Path.GetDirectoryName(scriptPath));
            // The file name starts with the last segment of "/bin/sh" followed by "-".
            Assert.StartsWith("sh-", Path.GetFileName(scriptPath));
        }

        [Fact]
        public void ProcessWithoutFileNameIsRejected()
        {
            // An empty file name raises ArgumentNullException too, not only null.
            Assert.Throws<ArgumentNullException>(() => CommonProcessAssistant.RunProcess("", "x"));
            Assert.Throws<ArgumentNullException>(() => CommonProcessAssistant.RunProcessAndGetResult(null, "x"));
        }
    }
}
