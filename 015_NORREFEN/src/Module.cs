using System;

internal partial class Module
{
    /// <summary>
    /// event handler for assembly resolution
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    /// <returns></returns>
    internal static System.Reflection.Assembly ResolveAssembly(object sender, ResolveEventArgs args)
    {
        System.Reflection.Assembly jp = null;
        // Only a request whose full name matches the single resolved assembly gets an answer;
        // every other name yields null so that other resolvers or the default probing can still
        // run.
        if (ResolvedAssembly.FullName == args.Name)
            jp = ResolvedAssembly;

        return jp;
    }
}
