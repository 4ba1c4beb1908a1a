/*
 * Declares a serializable, COM-visible exception type whose constructors only pass an optional
 * message and inner exception to the matching base Exception constructors.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace NORREFEN.Common.Security.Cryptography
{
	[Serializable]
	[ComVisible(true)]
	public class InvalidChecksumException : Exception
	{
		public InvalidChecksumException()
		{
		}

		public InvalidChecksumException(string message) : base(message)
		{
		}

		/// <summary>
		/// Deserialization constructor: the base rebuilds the exception's state from info.
		/// </summary>
		protected InvalidChecksumException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public InvalidChecksumException(string message, Exception innerException): base(message, innerException)
		{
		}
	}
}
