/*
 * Reads processor usage on Windows by running a resource-defined command through /bin/sh and
 * parsing the printed number with the current culture. On any failure it logs a warning and
 * rethrows.
 */
using System;
using System.Diagnostics;
using NORREFEN.Common.Assistant;
using NORREFEN.Common.Diagnostics;

internal sealed class WindowsUsageReader : UsageReader
{
    internal override float ReadUsage()
    {
        var valueAsStr = string.Empty;

        try
        {
            valueAsStr = CommonProcessAssistant.RunShellScriptAndGetResult(UsageScript, HardwareInfoResources.ProcessorInfoUsageWindows);
            // Output such as "12.5" gives 12.5; surrounding whitespace is accepted, but other text
            // throws.
            var value = float.Parse(valueAsStr);

            return value;
        }
        catch (Exception ex)
        {
            Trace.TraceWarning("Could not determine temperature value. " + MessageAssistant.ToErrorMessage (HardwareInfoResources.DetermineValue, ex));

            throw;
        }
    }
}
