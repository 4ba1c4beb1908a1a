/*
 * Removes characters the platform rejects from file names and paths by deleting each listed
 * character, not substituting another. CleanFullPath splits a path, cleans the directory part with
 * the path rules and the last segment with the stricter file-name rules, then joins them again.
 */
using System.IO;

namespace System.IO {
    public static class PathExtensions {

        public static String CleanFileName(this String fileName) {

            char[] invalids = default(char[]);

            int i = default(int);

            char c = default(char);

            string returnValue = default(string);



            invalids = Path.GetInvalidFileNameChars();

            for (i = 0; i < invalids.Length; i++) {

                //Save the invalid char.

                c = invalids[i];

                // Each pass removes every occurrence of one character, so on Windows "a?b.txt"
                // becomes "ab.txt".
                fileName = fileName.Replace(c.ToString(), String.Empty);

            }

            returnValue = fileName;



            //Return the result.

            return returnValue;

        }



        public static String CleanPath(String path) {

            char[] invalids = default(char[]);

            int i = default(int);

            char c = default(char);

            string returnValue = default(string);



            invalids = Path.GetInvalidPathChars();

            for (i = 0; i < invalids.Length; i++) {

                c = invalids[i];

                path = path.Replace(c.ToString(), String.Empty);

            }

            returnValue = path;



            //Return the result.

            return returnValue;

        }



        public static String CleanFullPath(String path) {

            // The split comes first because directory separators are invalid file-name characters,
            // so running CleanFileName on the whole string would strip them.
            return Path.Combine(PathExtensions.CleanPath(Path.GetDirectoryName(path)), PathExtensions.CleanFileName(Path.GetFileName(path)));

        }

    }
}
