namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    /// <summary>The weather of one day as the standby forecast draws it.</summary>
    internal interface IWeatherInformation
    {
        string Icon { get; }

        int TemperatureMinimum { get; }

        int TemperatureMaximum { get; }
    }
}
