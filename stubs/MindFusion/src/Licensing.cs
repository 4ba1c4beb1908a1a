// Stand-in for MindFusion diagramming (MindFusion.Licensing): the licence registration the
// Structure Editor (part 015) calls. It records the call and nothing more. Not the vendor's code.
using System.Collections.Generic;

namespace MindFusion.Licensing
{
    public static class LicenseManager
    {
        private static readonly List<string> _licenses = new List<string>();

        /// <summary>Records a licence string; nothing is checked or unlocked.</summary>
        public static void AddLicense(string license)
        {
            lock (_licenses) _licenses.Add(license);
        }

        /// <summary>The strings passed to AddLicense so far.</summary>
        public static IList<string> Licenses
        {
            get { lock (_licenses) return _licenses.ToArray(); }
        }
    }
}
