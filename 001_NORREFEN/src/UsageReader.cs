/// <summary>
/// Base for platform usage readers; both subclasses run commands through /bin/sh.
/// </summary>
internal abstract class UsageReader {
	internal abstract float ReadUsage();
	protected static readonly string UsageScript = "/bin/sh";
}
