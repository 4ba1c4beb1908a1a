/*
 * Reads the processor temperature on Windows. It runs a resource-defined command that prints
 * tenths of a kelvin and converts the result to Celsius. Failures are logged and rethrown.
 */
using System;
using System.Diagnostics;
using NORREFEN.Common.Assistant;
using NORREFEN.Common.Diagnostics;

internal sealed class ShellTemperatureReader : TemperatureReader
{
    internal override float ReadTemperature()
    {
        try
        {
            var temperatureInDeciKelvinAsString = CommonProcessAssistant.RunShellScriptAndGetResult(TemperatureScript, HardwareInfoResources.ProcessorInfoTemperatureWindows);
            var temperatureInDeciKelvin = float.Parse(temperatureInDeciKelvinAsString);
            // A result of 3232 gives 323.2 - 273.15 = 50.05 degrees Celsius.
            var temperatureInCelsius = temperatureInDeciKelvin / 10 - 273.15f;

            return temperatureInCelsius;
        }
        catch (Exception ex)
        {
            Trace.TraceWarning("Could not determine temperature value. " + MessageAssistant.ToErrorMessage (HardwareInfoResources.DetermineValue, ex));

            throw;
        }
    }
}
