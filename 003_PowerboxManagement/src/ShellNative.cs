/*
 * Declares the Windows shell's SHGetFileInfo for P/Invoke, along with flag and file-attribute
 * constants and the struct it fills.
 */
using System.Runtime.InteropServices;

internal static class ShellNative
{
    public const uint IconFlag = 0x000000100; // get icon
    public const uint NoFlags = 0x000000000;
    public const uint ReadOnlyAttribute = 0x000000001;
    public const uint DirectoryAttribute = 0x000000010;
    public const uint NormalAttribute = 0x000000080;
    /// <summary>
    /// Has the same value as DirectoryAttribute, so both name the same bit.
    /// </summary>
    public const uint FolderAttribute = 0x000000010;

    [DllImport("shell32.dll", EntryPoint = "SHGetFileInfo")]
    public static extern nint SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi,
        uint cbSizeFileInfo, uint uFlags);

    /// <summary>
    /// The field order and the fixed 260- and 80-character buffers must match the native layout
    /// that SHGetFileInfo writes into.
    /// </summary>
    public struct SHFILEINFO
    {
        public nint IconHandle;
        public int IconIndex;
        public uint Attributes;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)] public string DisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)] public string TypeName;
    };
}
