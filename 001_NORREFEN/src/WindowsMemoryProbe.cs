/*
 * Windows probe for free physical memory: runs a resource script, trims its output and scales the
 * parsed number.
 */
using NORREFEN.Common.Assistant;
using NORREFEN.Common.Diagnostics;
using System;
using System.Diagnostics;

internal sealed class WindowsMemoryProbe : MemoryProbe
{
    internal override long ReadFreePhysicalMemory()
    {
        try
        {
            string line = CommonProcessAssistant
            .RunShellScriptAndGetResult(MemoryProbe.MemoryScript, HardwareInfoResources.MemoryInfoFreePhysicalMemoryWindows).Trim();
            // Multiplies by 1024, so output 2048 becomes 2097152; a failure is traced and rethrown
            // to the refresh loop.
            return long.Parse(line) * 1024L;
        }

        catch (Exception x)
        {
            Trace.TraceWarning("WindowsMemoryProbe: " + MessageAssistant.ToErrorMessage(HardwareInfoResources.DetermineValue, x));
            throw;
        }
    }
}
