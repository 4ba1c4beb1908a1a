/*
 * Writes the script to a temp .bat file, runs it directly, and returns only the last non-empty
 * output line.
 */
using NORREFEN.Common.Diagnostics;
using System;
using System.IO;

internal sealed class WindowsScriptExecutor : ScriptExecutor
{
    /// <summary>
    /// Each newline character splits on its own, so with RemoveEmptyEntries a CRLF pair yields no
    /// empty lines.
    /// </summary>
    private static readonly char[] Delimiters = Environment.NewLine.ToCharArray();

    internal override string ExecuteScript(string scriptName, string scriptCode)
    {
        var scriptPath = CreateTempScriptPath(scriptName, ".bat");

        WriteScriptFile(scriptPath, scriptCode);

        string result;

        try
        {
            result = CommonProcessAssistant.RunProcessAndGetResult(scriptPath, string.Empty);
        }
        finally
        {
            File.Delete(scriptPath);
        }

        var results = result.Split(Delimiters, StringSplitOptions.RemoveEmptyEntries);

        // If the output is empty, the array is empty and this index throws.
        var lastLine = results[results.Length - 1];

        return lastLine;
    }
}
