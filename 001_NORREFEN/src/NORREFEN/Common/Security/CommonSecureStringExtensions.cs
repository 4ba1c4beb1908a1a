namespace NORREFEN.Common.Security
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    public static class CommonSecureStringExtensions
    {
        /// <summary>
        ///     Converts the specified <see cref="string" /> to <see cref="SecureString" />.
        /// </summary>
        /// <param name="current">The <see cref="string" /> to convert.</param>
        /// <returns>The string converted.</returns>
        public static SecureString ToSecureString(this String current)
        {
            var values = current.ToCharArray();

            var result = new SecureString();

            for (var i = 0; i < values.Length; i++)
            {
                var value = values[i];
                result.AppendChar(c: value);
            }

            result.MakeReadOnly();

            return result;
        }

        /// <summary>
        ///     Converts the specified <see cref="SecureString" /> to <see cref="string" />.
        /// </summary>
        /// <param name="current">The <see cref="SecureString" /> to convert.</param>
        /// <returns>The unsecured string.</returns>
        public static String ToUnsecureString(this SecureString current)
        {
            if (current == null)
            {
                return null;
            }

            var result = IntPtr.Zero;

            try
            {
                result = Marshal.SecureStringToGlobalAllocUnicode(s: current);

                return Marshal.PtrToStringUni(ptr: result);
            }
            catch
            {
                return null;
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(s: result);
            }
        }
    }
}
