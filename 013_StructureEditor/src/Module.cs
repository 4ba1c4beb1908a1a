/*
 * Resolves assembly load requests from one cached assembly, matched by exact full name, returning
 * null otherwise.
 */
using System;

internal partial class Module {
    internal static System.Reflection.Assembly CachedAssembly;

    internal static System.Reflection.Assembly ResolveAssembly(object sender, ResolveEventArgs args) {
        System.Reflection.Assembly result;
        // CachedAssembly must be assigned beforehand, since a null value throws here.
        if (CachedAssembly.FullName != args.Name) {
            result = null;
        } else {
            result = CachedAssembly;
        }

        return result;
    }
}
