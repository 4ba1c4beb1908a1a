namespace NORREFEN.Common.IO
{
    using System;
    using System.IO;

    /// <summary>
    /// Provides general <see cref="Path"/>-related operations.
    /// </summary>
    public static class PathOperations
    {
        /// <summary>
        /// Creates a <see cref="Uri"/>-relative path from a full path.
        /// </summary>
        /// <param name="relativeRoot">The path to which the result should be relative to.</param>
        /// <param name="fullPath">The path to be made relative.</param>
        /// <returns>Relative path from a full path.</returns>
        public static string CreateRelativePath(string fullPath, string relativeRoot)
        {
            Uri fullUri;
            string relativePath;

            // Uri with UriKind.Absolute throws UriFormatException when fullPath is not rooted, so
            // both arguments must be absolute.
            fullUri = new Uri(fullPath, UriKind.Absolute);
            // MakeRelativeUri treats a root without a trailing separator as a file, so the result
            // is relative to its parent folder; AddTraiilingDirectorySeparator can be applied to
            // the root first.
            relativePath = new Uri(relativeRoot, UriKind.Absolute).MakeRelativeUri(fullUri).ToString();
            // MakeRelativeUri percent-escapes characters such as spaces ("%20"), which must be
            // undone to get a usable file path.
            relativePath = Uri.UnescapeDataString(relativePath);
            // Uri results always use '/', so they are turned back into the platform separator.
            relativePath = relativePath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            return relativePath;
        }

        /// <summary>
        /// Creates an absolute path from a relative path.
        /// </summary>
        /// <param name="relativePath">The relative path to be made absolute.</param>
        /// <param name="relativeRoot">The path to which <paramref name="relativePath"/> should be relative to.</param>
        /// <returns>Absolute path from a relative path.</returns>
        public static string CreateAbsolutePath(string relativePath, string relativeRoot)
        {
            string absolutePath;

            // relativeRoot is taken as a file path and only its directory is kept, so a folder
            // root needs a trailing separator or its last segment is dropped.
            relativeRoot = Path.GetDirectoryName(relativeRoot);
            absolutePath = Path.Combine(relativeRoot, relativePath);

            // GetFullPath resolves ".." and "." segments, e.g. "C:\a\b" + "..\c.txt" gives
            // "C:\a\c.txt".
            absolutePath = Path.GetFullPath(new Uri(absolutePath).LocalPath);
            return absolutePath;
        }

        /// <summary>
        /// Adds the directory separator character as a trailing character.
        /// </summary>
        /// <param name="path">The path to append the trailing character.</param>
        /// <returns>Path having a trailing directory separator character.</returns>
        public static string AddTraiilingDirectorySeparator(string path)
        {
            string altSeparator;
            string separator;

            char separatorChar;

            separatorChar = Path.DirectorySeparatorChar;

            separator = separatorChar.ToString();

            separatorChar = Path.AltDirectorySeparatorChar;

            altSeparator = separatorChar.ToString();

            // Trailing whitespace is removed first so "C:\dir\ " is seen as already ending in a
            // separator.
            path = path.TrimEnd();
            // A path that already ends in either separator is returned unchanged, so the call is
            // idempotent.
            if (path.EndsWith(separator) || path.EndsWith(altSeparator))
            {
                return path;
            }

            // Use AltDirectorySeparatorChar as well, e.g., in Uri hrefs
            if (path.Contains(altSeparator))
            {
                return path + altSeparator;
            }

            return path + separator;
        }

        /// <summary>
        /// Determines whether a given path is absolute.
        /// </summary>
        /// <param name="path">The path to be checked.</param>
        /// <returns><see cref="bool"/> value indicating whether the given path is absolute.</returns>
        public static bool IsPathAbsolute(string path)
        {
            return Path.IsPathRooted(path);
        }

        /// <summary>
        /// Checks the specified path, casts it into 8.3-noted <see cref="System.Text.StringBuilder"/> and gets the file name.
        /// </summary>
        /// <param name="fullPath">The path of the file to get the result from.</param>
        /// <returns>The 8.3-noted file name of the file located in the <paramref name="fullPath"/>.</returns>
        /// <exception cref="FileNotFoundException"/>
        public static string GetEightPointThreeFileName(this string fullPath)
        {
            System.Text.StringBuilder shortPath;
            int shortPathLength;
            string fileName;

            if (!File.Exists(fullPath))
            {
                throw new FileNotFoundException();
            }

            // 260 is the classic MAX_PATH length; longer short names do not fit the buffer.
            shortPath = new System.Text.StringBuilder(260);

            // A return of 0 means the call failed, and the method then returns null instead of
            // throwing.
            try
            {
                shortPathLength = NativeMethods.GetShortPathName(fullPath, shortPath, shortPath.Capacity);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                // No kernel32 (Mono on Unix): such file systems keep no 8.3 aliases, and for a
                // name without one GetShortPathName hands the path back unchanged.
                shortPath.Append(fullPath);
                shortPathLength = shortPath.Length;
            }

            if (shortPathLength != 0)
            {
                // Only the last segment is returned, e.g. "PROGRA~1" from a full short path.
                fileName = Path.GetFileName(shortPath.ToString());
                return fileName;
            }

            fileName = null;

            return fileName;
        }
    }
}
