/*
 * Declares P/Invoke signatures with sequential structs laid out to match the Win32 structures they
 * are marshalled to, and keeps no state. Handles from OpenSCManager and OpenService are released
 * with CloseServiceHandle, and a token from OpenProcessToken with CloseHandle.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Windows API functions that this part calls: the service control manager (service recovery
/// actions), process token privileges, kernel32 and user32.GetGuiResources (system information).
/// Windows only; the callers check the platform first.
/// </summary>
internal static class NativeMethods
{
	/// <summary>
	/// Unicode with LPWStr string fields gives the wide-character layout that ChangeServiceConfig2W
	/// reads.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct SERVICE_FAILURE_ACTIONS
	{
		public int dwResetPeriod;
		[MarshalAs(UnmanagedType.LPWStr)] public string lpRebootMsg;
		[MarshalAs(UnmanagedType.LPWStr)] public string lpCommand;
		public int cActions;
		/// <summary>
		/// Points to unmanaged memory holding cActions SC_ACTION entries; the caller allocates and
		/// frees it.
		/// </summary>
		public IntPtr lpsaActions;
	}

	/// <summary>
	/// Pack = 4 keeps the Win32 layout: an 8-byte LUID directly followed by 4-byte attributes, 12
	/// bytes in all rather than 16.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	internal struct LUID_AND_ATTRIBUTES
	{
		public long Luid;
		public int Attributes;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	internal struct TOKEN_PRIVILEGES
	{
		public int PrivilegeCount;
		/// <summary>
		/// Holds a single entry, so PrivilegeCount can only be 1.
		/// </summary>
		public LUID_AND_ATTRIBUTES Privileges;
	}

	[DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
	internal static extern IntPtr OpenSCManager(string machineName, string databaseName, int desiredAccess);

	[DllImport("advapi32.dll", SetLastError = true)]
	internal static extern IntPtr LockServiceDatabase(IntPtr scManager);

	[DllImport("advapi32.dll", SetLastError = true)]
	internal static extern bool UnlockServiceDatabase(IntPtr scLock);

	[DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
	internal static extern IntPtr OpenService(IntPtr scManager, string serviceName, int desiredAccess);

	/// <summary>
	/// The managed name differs from the export, so the entry point names the wide variant;
	/// infoLevel tells which structure the last argument is.
	/// </summary>
	[DllImport("advapi32.dll", EntryPoint = "ChangeServiceConfig2W", CharSet = CharSet.Unicode, SetLastError = true)]
	internal static extern bool ChangeServiceFailureActions(IntPtr service, int infoLevel, ref SERVICE_FAILURE_ACTIONS info);

	[DllImport("advapi32.dll", SetLastError = true)]
	internal static extern bool CloseServiceHandle(IntPtr scObject);

	[DllImport("advapi32.dll", SetLastError = true)]
	internal static extern bool OpenProcessToken(IntPtr processHandle, int desiredAccess, ref IntPtr tokenHandle);

	[DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
	internal static extern bool LookupPrivilegeValue(string systemName, string name, ref long luid);

	/// <summary>
	/// It can return true without assigning every privilege, so callers must also check the last
	/// error.
	/// </summary>
	[DllImport("advapi32.dll", SetLastError = true)]
	internal static extern bool AdjustTokenPrivileges(IntPtr tokenHandle, bool disableAllPrivileges, ref TOKEN_PRIVILEGES newState, int bufferLength, IntPtr previousState, ref int returnLength);

	[DllImport("kernel32.dll")]
	internal static extern IntPtr GetCurrentProcess();

	[DllImport("kernel32.dll", SetLastError = true)]
	internal static extern bool CloseHandle(IntPtr handle);

	[DllImport("kernel32.dll")]
	internal static extern int GetLastError();

	[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
	internal static extern IntPtr GetModuleHandle(string moduleName);

	/// <summary>
	/// Export names are ANSI, so the procedure name is marshalled as ANSI.
	/// </summary>
	[DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
	internal static extern IntPtr GetProcAddress(IntPtr module, string procName);

	[DllImport("user32.dll")]
	internal static extern uint GetGuiResources(IntPtr process, uint flags);
}
