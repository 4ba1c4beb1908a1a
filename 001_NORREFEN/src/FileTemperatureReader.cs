/*
 * Reads the processor temperature on Unix from the thermal zone file, which holds millidegrees,
 * and converts it to degrees; any read or parse failure is logged as a warning and rethrown.
 */
using System;
using System.IO;
using System.Diagnostics;
using NORREFEN.Common.Assistant;
using NORREFEN.Common.Diagnostics;

internal sealed class FileTemperatureReader : TemperatureReader
{
    internal override float ReadTemperature()
    {
        try
        {
            var temperatureMillidegreesAsString = File.ReadAllText("/sys/class/thermal/thermal_zone0/temp");
            // A file value of 45000 gives 45.0; float.Parse uses the current culture.
            var temperature = float.Parse(temperatureMillidegreesAsString) / 1000;

            return temperature;
        }
        catch (Exception ex)
        {
            Trace.TraceWarning("Could not determine temperature value. " + MessageAssistant.ToErrorMessage (HardwareInfoResources.DetermineValue, ex));

            throw;
        }
    }
}
