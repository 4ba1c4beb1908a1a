// Stand-in for the external licence manager NORREFEN.ULM.License.exe that
// NORREFEN.SelraTor.Data.License starts to register, create or query a licence. It grants
// nothing: whatever it is asked, it answers with no licence data on standard output and exits
// with code 1, which License treats as a refusal.
using System;

namespace NORREFEN.ULM.License
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            Console.Error.WriteLine("Licence manager stand-in: no licence is granted.");
            return 1;
        }
    }
}
