/// <summary>
/// Base for platform temperature readers; shell-based subclasses share one script path.
/// </summary>
internal abstract class TemperatureReader
{
    internal abstract float ReadTemperature();
    protected static readonly string TemperatureScript = "SHELL_PATH";
}
