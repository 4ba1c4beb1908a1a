/*
 * Reads processor usage on Unix by running a resource-defined command through /bin/sh and parsing
 * its output. Failures are logged and rethrown, which ends the ProcessorInfo refresh loop.
 */
using System;
using System.Diagnostics;
using NORREFEN.Common.Assistant;
using NORREFEN.Common.Diagnostics;

internal sealed class UnixUsageReader : UsageReader
{
    internal override float ReadUsage()
    {
        try
        {
            var valueAsStr = CommonProcessAssistant.RunShellScriptAndGetResult(UsageScript, HardwareInfoResources.ProcessorInfoUsageUnix);

            return float.Parse(valueAsStr);
        }
        catch (Exception ex)
        {
            Trace.TraceWarning("Could not determine temperature value. " + MessageAssistant.ToErrorMessage(HardwareInfoResources.DetermineValue, ex));

            throw;
        }
    }
}
