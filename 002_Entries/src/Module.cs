// Stand-in for the hidden-string accessor class of NORREFEN.Data.Embedded.FileContainer, whose
// bodies are not in the repository. Each member returns a stable placeholder made of its own name
// (here "p2", the format of the version in the container's magic identifier). Nothing is decoded.
internal static class Module
{
    internal static string p2
    {
        get { return nameof(p2); }
    }
}
