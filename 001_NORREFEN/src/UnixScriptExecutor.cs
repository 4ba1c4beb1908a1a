/*
 * Writes the script to a temp .sh file, runs it through /bin/bash, and returns its output.
 */
using NORREFEN.Common.Diagnostics;
using System.IO;

internal sealed class UnixScriptExecutor : ScriptExecutor
{
    internal override string ExecuteScript(string scriptName, string scriptCode)
    {
        var scriptPath = CreateTempScriptPath(scriptName, ".sh");

        WriteScriptFile(scriptPath, scriptCode);

        string result;

        try
        {
            result = CommonProcessAssistant.RunProcessAndGetResult("/bin/bash", $"\"{scriptPath}\"");
        }
        finally
        {
            // Done in finally so the temp file is removed even when running bash throws.
            File.Delete(scriptPath);
        }

        return result;
    }
}
