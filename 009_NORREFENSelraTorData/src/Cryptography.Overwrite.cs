using System;

namespace NORREFEN.SelraTor.Data
{
	public sealed partial class Cryptography
	{
		/// <summary>
		/// Overwrites the characters of a string in memory with zeros, so clear text (a key, a
		/// decoded licence) does not stay readable after use. Only strings made at run time may be
		/// passed: the string is changed in place. Null and empty strings are left alone.
		/// </summary>
		public static unsafe void OverwriteString(string value)
		{
			if (string.IsNullOrEmpty(value))
				return;

			fixed (char* chars = value)
			{
				for (var i = 0; i < value.Length; i++)
					chars[i] = '\0';
			}
		}

		/// <summary>
		/// Overwrites a byte array with zeros. Null is left alone.
		/// </summary>
		public static void OverwriteByteArray(byte[] value)
		{
			if (value == null)
				return;

			Array.Clear(value, 0, value.Length);
		}
	}
}
