/*
 * Base for platform script runners: a subclass builds a unique temp path, writes the script there,
 * then runs and deletes it.
 */
using NORREFEN.Common.Assistant;
using System;
using System.Diagnostics;
using System.IO;

internal abstract class ScriptExecutor
{
    internal abstract string ExecuteScript(string path, string scriptCode);

    protected void WriteScriptFile(string path, string scriptCode)
    {
        try
        {
            // FileMode.CreateNew throws if the file already exists, so an existing file is never
            // overwritten.
            using (var stream = new FileStream(path, FileMode.CreateNew, FileAccess.Write, FileShare.None))
            using (var writer = new StreamWriter(stream))
            {
                writer.Write(scriptCode);
            }
        }
        catch (Exception ex)
        {
            // The failure is traced, then rethrown unchanged.
            var errorMessage = MessageAssistant.ToErrorMessage($"Script File ({path}) cannot be created. Please check the command used.", ex);

            Trace.TraceError(errorMessage);

            throw;
        }
    }

    protected string CreateTempScriptPath(string scriptName, string extension)
    {
        string result;

        // GetFileName drops directory parts so the file stays in the temp folder; the "N" GUID
        // adds 32 hyphen-free hex digits, e.g. "cpu-<hex>.sh".
        result = Path.Combine(Path.GetTempPath(), (Path.GetFileName(scriptName) + "-" + Guid.NewGuid().ToString("N") + extension));

        return result;
    }
}
