/*
 * Unix probe for free physical memory: runs a script held in resources and parses its trimmed
 * output as a whole number.
 */
using NORREFEN.Common.Assistant;
using NORREFEN.Common.Diagnostics;
using System;
using System.Diagnostics;

internal sealed class UnixMemoryProbe : MemoryProbe
{
    #region Methods

    internal override long ReadFreePhysicalMemory()
    {
        try
        {
            string line = CommonProcessAssistant.RunShellScriptAndGetResult(MemoryProbe.MemoryScript, HardwareInfoResources.MemoryInfoFreePhysicalMemoryUnix).Trim();

            return long.Parse(line);
        }

        catch (Exception x)
        {
            // A script or parse failure is traced with the probe name and rethrown, which ends
            // MemoryInfo's refresh loop.
            Trace.TraceWarning("UnixMemoryProbe: " + MessageAssistant.ToErrorMessage(HardwareInfoResources.DetermineValue, x));
            throw;
        }
    }

    #endregion Methods
}
