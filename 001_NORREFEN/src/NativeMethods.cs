/*
 * Declares the Win32 GetShortPathName import, which writes into a caller-sized StringBuilder
 * buffer.
 */
using System.Runtime.InteropServices;
using System.Text;

internal class NativeMethods
{
	[DllImport("kernel32.dll", EntryPoint = "GetShortPathName", CharSet = CharSet.Unicode, SetLastError = true)]
	public static extern int GetShortPathName(string pathName, StringBuilder shortName, int cbShortName);
}
