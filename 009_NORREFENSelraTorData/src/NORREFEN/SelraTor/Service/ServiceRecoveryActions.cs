/*
 * Configures a Windows service's failure actions through the Service Control Manager: restart
 * after one minute on the first two failures, then reboot. SetServiceRecoveryActions opens the
 * manager, locks its database and opens the service. It then flattens the actions into an
 * unmanaged array of SC_ACTION-shaped pairs and passes that array to ChangeServiceFailureActions.
 * Before that call, SetSecurityPrivilege enables the privilege named by SeShutdownPrivilege on the
 * process token, because a reboot action needs it. Handles and the buffer are released in a
 * finally block in reverse order of acquisition, and every constant is assigned in the static
 * constructor.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using NORREFEN.Common.Runtime;
using NORREFEN.SelraTor.Data;

namespace NORREFEN.SelraTor.Service
{
    public static class ServiceRecoveryActions
    {
        /// <summary>
        /// Pairs an action type with its delay in milliseconds; once flattened, each instance
        /// becomes one native SC_ACTION entry.
        /// </summary>
        private class RecoveryAction
        {
            private readonly ServiceRecoveryActions.RecoveryActionType recoveryAction = ServiceRecoveryActions.RecoveryActionType.Nothing;
            private readonly int delay;

            public ServiceRecoveryActions.RecoveryActionType Type
            {
                get
                {
                    return this.recoveryAction;
                }
            }

            public int Delay
            {
                get
                {
                    return this.delay;
                }
            }

            public RecoveryAction(ServiceRecoveryActions.RecoveryActionType recoveryAction, int delay)
            {
                this.recoveryAction = recoveryAction;
                this.delay = delay;
            }
        }

        /// <summary>
        /// The values run 0 to 3 in declaration order, and the int cast writes them straight into
        /// the native array, so reordering would change the action the manager performs.
        /// </summary>
        private enum RecoveryActionType
        {
            Nothing,
            Restart,
            Reboot,
            RunCommand
        }

        private static readonly string SeShutdownPrivilege;

        private static readonly int TokenAdjustPrivileges;

        private static readonly int TokenQuery;

        private static readonly int SpApa;

        private static readonly int Ssprs;

        private static readonly int ScManagerAllAccess;

        private static readonly int ServiceAllAccess;

        private static readonly int ErrorFailureActions;

        private static readonly int OneMinuteDelay;

        private static readonly int NoRestartPeriod;

        public static void SetServiceRecoveryActions(string serviceName)
        {
            IntPtr serviceControlGenericHandle = IntPtr.Zero;
            IntPtr serviceHandle = IntPtr.Zero;
            // The platform check comes before any handle work, so no native call is attempted off
            // Windows.
            if (Common.Runtime.RuntimeEnvironment.IsRunningOnUnix)
            {
                throw new PlatformNotSupportedException(Module1.bp<string>(2046178824u));
            }
            IntPtr arrayHandle = IntPtr.Zero;
            IntPtr lockHandle = IntPtr.Zero;
            try
            {
                serviceControlGenericHandle = NativeMethods.OpenSCManager(null, null, ServiceRecoveryActions.ScManagerAllAccess);
                if (serviceControlGenericHandle == IntPtr.Zero)
                {
                    throw new Exception(Module1.bp<string>(2865969785u));
                }
                // The database is locked before the service is opened, and it stays locked until
                // the finally block.
                lockHandle = NativeMethods.LockServiceDatabase(serviceControlGenericHandle);
                if (lockHandle == IntPtr.Zero)
                {
                    throw new Exception(Module1.bp<string>(3031768443u));
                }
                serviceHandle = NativeMethods.OpenService(serviceControlGenericHandle, serviceName, ServiceRecoveryActions.ServiceAllAccess);
                if (serviceHandle == IntPtr.Zero)
                {
                    throw new Exception(Module1.bp<string>(1986976213u));
                }

                ArrayList actions = new ArrayList
                {
                    new RecoveryAction(RecoveryActionType.Restart, ServiceRecoveryActions.OneMinuteDelay),
                    new RecoveryAction(RecoveryActionType.Restart, ServiceRecoveryActions.OneMinuteDelay),
                    new RecoveryAction(RecoveryActionType.Reboot, ServiceRecoveryActions.NoRestartPeriod)
                };
                int numActions = actions.Count;
                // Each action becomes two ints, type then delay, so three actions give six ints:
                // [1, 60000, 1, 60000, 2, 0].
                int[] actionValues = new int[numActions * 2];
                int index = 0;
                foreach (RecoveryAction action in actions)
                {
                    actionValues[index++] = (int)action.Type;
                    actionValues[index++] = action.Delay;
                }

                // This must run before ChangeServiceFailureActions, since the list contains a
                // reboot action.
                ServiceRecoveryActions.SetSecurityPrivilege();

                // Eight bytes per action (two 4-byte ints) gives 24 bytes; the copy count is in
                // ints, so it is six, not 24.
                arrayHandle = Marshal.AllocHGlobal(numActions * 8);
                Marshal.Copy(actionValues, 0, arrayHandle, numActions * 2);

                NativeMethods.SERVICE_FAILURE_ACTIONS recoveryActions = default(NativeMethods.SERVICE_FAILURE_ACTIONS);
                // Three entries match the list built above; the reset period is zero, and no
                // command or reboot message is set.
                recoveryActions.cActions = 3;
                recoveryActions.dwResetPeriod = 0;
                recoveryActions.lpCommand = null;
                recoveryActions.lpRebootMsg = null;
                recoveryActions.lpsaActions = arrayHandle;

                if (!NativeMethods.ChangeServiceFailureActions(serviceHandle, ServiceRecoveryActions.Ssprs, ref recoveryActions))
                {
                    // Only the error code held in ErrorFailureActions becomes an exception; any
                    // other failure code returns without raising.
                    if (NativeMethods.GetLastError() == ServiceRecoveryActions.ErrorFailureActions)
                    {
                        throw new Exception(Module1.br<string>(2313107511u));
                    }
                }
            }
            finally
            {
                // FreeHGlobal accepts IntPtr.Zero, so this line also runs correctly when an
                // earlier step threw before the buffer was allocated.
                Marshal.FreeHGlobal(arrayHandle);
                arrayHandle = IntPtr.Zero;
                if (serviceHandle != IntPtr.Zero)
                {
                    NativeMethods.CloseServiceHandle(serviceHandle);
                    serviceHandle = IntPtr.Zero;
                }
                if (lockHandle != IntPtr.Zero)
                {
                    NativeMethods.UnlockServiceDatabase(lockHandle);
                    lockHandle = IntPtr.Zero;
                }
                if (serviceControlGenericHandle != IntPtr.Zero)
                {
                    NativeMethods.CloseServiceHandle(serviceControlGenericHandle);
                    serviceControlGenericHandle = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Returns false if the process token cannot be opened, and throws if the privilege
        /// adjustment leaves a nonzero last error.
        /// </summary>
        private static bool SetSecurityPrivilege()
        {
            IntPtr tokenHandle = IntPtr.Zero;
            IntPtr procHandle = IntPtr.Zero;
            NativeMethods.TOKEN_PRIVILEGES privileges = default(NativeMethods.TOKEN_PRIVILEGES);
            long luid = 0L;
            int returnLength = 0;
            try
            {
                // GetCurrentProcess yields a pseudo-handle, which is why only the token handle is
                // closed in the finally block.
                procHandle = NativeMethods.GetCurrentProcess();
                bool tokenOpened;
                // The two access rights are OR'd together, because the token must be both adjusted
                // and queried.
                tokenOpened = NativeMethods.OpenProcessToken(procHandle, ServiceRecoveryActions.TokenAdjustPrivileges | ServiceRecoveryActions.TokenQuery, ref tokenHandle);
                if (!tokenOpened)
                {
                    return false;
                }
                NativeMethods.LookupPrivilegeValue(null, ServiceRecoveryActions.SeShutdownPrivilege, ref luid);
                privileges.PrivilegeCount = 1;
                privileges.Privileges.Luid = luid;
                privileges.Privileges.Attributes = ServiceRecoveryActions.SpApa;
                NativeMethods.AdjustTokenPrivileges(tokenHandle, false, ref privileges, 0, IntPtr.Zero, ref returnLength);
                // AdjustTokenPrivileges can report success without assigning the privilege, so the
                // last error is checked instead of the return value.
                if (NativeMethods.GetLastError() != 0)
                {
                    throw new Exception(Module1.br<string>(4191257715u));
                }
                return true;
            }
            finally
            {
                if (tokenHandle != IntPtr.Zero)
                {
                    NativeMethods.CloseHandle(tokenHandle);
                }
            }
        }

        /// <summary>
        /// SpApa and Ssprs both hold 2 but feed different calls: the first is the privilege
        /// attribute, the second the info level of the failure-actions change.
        /// </summary>
        static ServiceRecoveryActions()
        {
            SeShutdownPrivilege = Module1.bp<string>(3910762015u);

            TokenAdjustPrivileges = 32;
            TokenQuery = 8;
            SpApa = 2;
            Ssprs = 2;
            // These access masks are passed unchanged to OpenSCManager and OpenService.
            ScManagerAllAccess = 983103;
            ServiceAllAccess = 983551;
            ErrorFailureActions = 5;
            // SC_ACTION delays are in milliseconds, so 60000 is one minute; the reboot entry uses
            // zero.
            OneMinuteDelay = 60000;
            NoRestartPeriod = 0;
        }
    }
}
