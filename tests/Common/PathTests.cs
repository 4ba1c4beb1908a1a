/*
 * Tests conversion between absolute paths and paths relative to a root folder. The root must end
 * with a directory separator to be treated as a folder. It also tests adding that separator and
 * recognizing an absolute path.
 */
using System.IO;
using NORREFEN.Common.IO;
using Xunit;

namespace NORREFEN.Tests.Common
{
    public class PathTests
    {
        /// <summary>
        /// The space in the name makes the tests cover segments with blanks.
        /// </summary>
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "h001 root");

        [Fact]
        public void RelativeAndAbsolutePathsConvertBothWays()
        {
            var full = Path.Combine(Root, "sub dir", "file.txt");
            var rootWithSeparator = PathOperations.AddTraiilingDirectorySeparator(Root);

            var relative = PathOperations.CreateRelativePath(full, rootWithSeparator);
            Assert.Equal(Path.Combine("sub dir", "file.txt"), relative);
            // Relative and absolute forms convert back into each other exactly.
            Assert.Equal(full, PathOperations.CreateAbsolutePath(relative, rootWithSeparator));

            // ".." is resolved against the root folder.
            Assert.Equal(Path.Combine(Path.GetDirectoryName(Root), "other.txt"),
                PathOperations.CreateAbsolutePath(Path.Combine("..", "other.txt"), rootWithSeparator));
            Assert.True(PathOperations.IsPathAbsolute(full));
            Assert.False(PathOperations.IsPathAbsolute(relative));
        }

        [Fact]
        public void RootWithoutTrailingSeparatorCountsAsAFile()
        {
            var full = Path.Combine(Root, "file.txt");
            // Without the separator the last segment of the root is dropped.
            Assert.Equal(Path.Combine(Path.GetFileName(Root), "file.txt"), PathOperations.CreateRelativePath(full, Root));

            var withSeparator = PathOperations.AddTraiilingDirectorySeparator(Root);
            // Adding the separator twice changes nothing.
            Assert.Equal(withSeparator, PathOperations.AddTraiilingDirectorySeparator(withSeparator));
            // A URL-like string also gets "/" appended.
            Assert.Equal("http://h/a/", PathOperations.AddTraiilingDirectorySeparator("http://h/a"));
        }
    }
}
