using System;
using System.Globalization;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Text;

namespace NORREFEN.SelraTor.Data
{
	/// <summary>
	/// Encryption class for the NORREFEN SDK.
	/// </summary>
	public sealed partial class Cryptography : IDisposable
	{
		private static readonly byte[] cryptoKeyBytes = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_24_BYTES");
		private static readonly byte[] cryptoVectorBytes = Encoding.ASCII.GetBytes("IV_PLACEHOLDER16");
		private static readonly byte[] encryptedCryptoVector = Encoding.ASCII.GetBytes("ENCRYPTED_VECTOR_PLACEHOLDER_32B");

		private SecureString cryptoKey;
		private SecureString cryptoVector;

		private static SecureString cryptoKeyCleartext;
		private static SecureString cryptoVectorCleartext;

		/// <summary>
		/// Initializes a new instance of the <see cref="Cryptography" /> class with a cryptographic key and a hardcoded vector.
		/// </summary>
		/// <param name="cryptoKey">The cryptographic key.</param>
		public Cryptography(SecureString cryptoKey)
		{
			if (cryptoKey != null)
			{
				if ((cryptoKey.Length != 16) && (cryptoKey.Length != 24))
				{
					throw new ArgumentException(Resources.ArgumentException_CryptoKeyLength);
				}
				else
				{
					this.cryptoKey = cryptoKey.Copy();
					this.cryptoVector = GetSecureStringFromEncryptedByteArray(Cryptography.encryptedCryptoVector);
				}
			}
			else
			{
				throw new ArgumentNullException(nameof(cryptoKey));
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Cryptography" /> class with a cryptographic key and a hardcoded vector with an option to dispose the key and vector.
		/// </summary>
		/// <param name="cryptoKey">The cryptographic key.</param>
		/// <param name="disposeParameters">Option to dispose the cryptographic vector and later the key.</param>
		public Cryptography(SecureString cryptoKey, bool disposeParameters)
		{
			#region Parameter validation

			try
			{
				if (cryptoKey == null)
				{
					throw new ArgumentNullException(nameof(cryptoKey));
				}
				else
				{
					if ((cryptoKey.Length != 16) && (cryptoKey.Length != 24))
					{
						throw new ArgumentException(Resources.ArgumentException_CryptoKeyLength);
					}
				}
			}
			catch
			{
				// Dispose parameters if desired
				if (disposeParameters)
				{
					if (cryptoKey != null) cryptoKey.Dispose();
				}

				throw;
			}

			#endregion Parameter validation

			try
			{
				this.cryptoKey = cryptoKey.Copy();
				this.cryptoVector = GetSecureStringFromEncryptedByteArray(Cryptography.encryptedCryptoVector);
			}
			finally
			{
				// Dispose parameters if desired
				if (disposeParameters)
				{
					cryptoKey.Dispose();
				}
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Cryptography" /> class with a cryptographic key and a hardcoded vector.
		/// Uses only a part of the provided SecureString
		/// </summary>
		/// <param name="cryptoKey">The cryptographic key.</param>
		/// <param name="startPosition">Position in SecureString to start</param>
		/// <param name="length">Length of key in SecureString</param>
		public Cryptography(SecureString cryptoKey, int startPosition, int length)
		{
			if (cryptoKey == null)
			{
				throw new ArgumentNullException(nameof(cryptoKey));
			}
			if (startPosition < 0)
			{
				throw new ArgumentException(Resources.ArgumentException_StartPositionLesserZero);
			}
			if (startPosition > (Int32.MaxValue - length))
			{
				throw new ArgumentException(Resources.ArgumentException_StartPositionLastIndex);
			}
			if ((length != 16) && (length != 24))
			{
				throw new ArgumentException(Resources.ArgumentException_CryptoKeyLength);
			}
			if ((startPosition + length) > cryptoKey.Length)
			{
				throw new ArgumentOutOfRangeException();
			}

			string cryptoKeyString = GetStringFromSecureString(cryptoKey);

			try
			{
				this.cryptoKey = new SecureString();
				for (int i = 0; i < length; i++)
					this.cryptoKey.AppendChar(cryptoKeyString[startPosition + i]);
				this.cryptoKey.MakeReadOnly();

				this.cryptoVector = GetSecureStringFromEncryptedByteArray(Cryptography.encryptedCryptoVector);
			}
			finally
			{
				OverwriteString(cryptoKeyString);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Cryptography" /> class with a cryptographic key and a hardcoded vector, using only a part of the provided String
		/// </summary>
		/// <param name="cryptoKey">The cryptographic key.</param>
		/// <param name="startPosition">Position in String to start</param>
		/// <param name="length">Length of key in String</param>
		public Cryptography(String cryptoKey, int startPosition, int length)
		{
			if (String.IsNullOrWhiteSpace(cryptoKey))
			{
				throw new ArgumentNullException(nameof(cryptoKey));
			}
			if (startPosition < 0)
			{
				throw new ArgumentException(Resources.ArgumentException_StartPositionLesserZero);
			}
			if (startPosition > (Int32.MaxValue - length))
			{
				throw new ArgumentException(Resources.ArgumentException_StartPositionLastIndex);
			}
			if ((length != 16) && (length != 24))
			{
				throw new ArgumentException(Resources.ArgumentException_CryptoKeyLength);
			}
			if ((startPosition + length) > cryptoKey.Length)
			{
				throw new ArgumentOutOfRangeException();
			}

			this.cryptoKey = new SecureString();
			for (int i = 0; i < length; i++)
				this.cryptoKey.AppendChar(cryptoKey[startPosition + i]);
			this.cryptoKey.MakeReadOnly();

			this.cryptoVector = GetSecureStringFromEncryptedByteArray(Cryptography.encryptedCryptoVector);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Cryptography" /> class with a cryptographic key and a hardcoded vector.
		/// Uses only a part of the provided SecureString
		/// </summary>
		/// <param name="cryptoKey">The cryptographic key.</param>
		/// <param name="startPosition">Position in SecureString to start</param>
		/// <param name="length">Length of key in SecureString</param>
		/// <param name="disposeParameters">Boolean parameter to specify if the cryptographic key has to be disposed.</param>
		public Cryptography(SecureString cryptoKey, int startPosition, int length, bool disposeParameters)
		{
			#region Parameter validation

			try
			{
				if (cryptoKey == null)
				{
					throw new ArgumentNullException(nameof(cryptoKey));
				}
				if (startPosition < 0)
				{
					throw new ArgumentException(Resources.ArgumentException_StartPositionLesserZero);
				}
				if (startPosition > (Int32.MaxValue - length))
				{
					throw new ArgumentException(Resources.ArgumentException_StartPositionLastIndex);
				}
				if ((length != 16) && (length != 24))
				{
					throw new ArgumentException(Resources.ArgumentException_CryptoKeyLength);
				}
				if ((startPosition + length) > cryptoKey.Length)
				{
					throw new ArgumentOutOfRangeException();
				}
			}
			catch
			{
				// Dispose parameters if desired
				if (disposeParameters)
				{
					if (cryptoKey != null) cryptoKey.Dispose();
				}

				throw;
			}

			#endregion Parameter validation

			string cryptoKeyString = GetStringFromSecureString(cryptoKey);

			try
			{
				this.cryptoKey = new SecureString();
				for (int i = 0; i < length; i++)
					this.cryptoKey.AppendChar(cryptoKeyString[startPosition + i]);
				this.cryptoKey.MakeReadOnly();

				this.cryptoVector = GetSecureStringFromEncryptedByteArray(Cryptography.encryptedCryptoVector);
			}
			finally
			{
				OverwriteString(cryptoKeyString);

				// Dispose parameters if desired
				if (disposeParameters)
				{
					cryptoKey.Dispose();
				}
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Cryptography" /> class with a cryptographic key and a hardcoded vector, using only a part of the provided String
		/// </summary>
		/// <param name="cryptoKey">The cryptographic key.</param>
		/// <param name="startPosition">Position in String to start</param>
		/// <param name="length">Length of key in String</param>
		/// <param name="disposeParameters">Boolean parameter to specify if the cryptographic key has to be disposed.</param>
		public Cryptography(String cryptoKey, int startPosition, int length, bool disposeParameters)
		{
			#region Parameter validation

			try
			{
				if (String.IsNullOrWhiteSpace(cryptoKey))
				{
					throw new ArgumentNullException(nameof(cryptoKey));
				}
				if (startPosition < 0)
				{
					throw new ArgumentException(Resources.ArgumentException_StartPositionLesserZero);
				}
				if (startPosition > (Int32.MaxValue - length))
				{
					throw new ArgumentException(Resources.ArgumentException_StartPositionLastIndex);
				}
				if ((length != 16) && (length != 24))
				{
					throw new ArgumentException(Resources.ArgumentException_CryptoKeyLength);
				}
				if ((startPosition + length) > cryptoKey.Length)
				{
					throw new ArgumentOutOfRangeException();
				}
			}
			catch
			{
				// Dispose parameters if desired
				if (disposeParameters)
				{
					OverwriteString(cryptoKey);
				}

				throw;
			}

			#endregion Parameter validation

			try
			{
				this.cryptoKey = new SecureString();
				for (int i = 0; i < length; i++)
					this.cryptoKey.AppendChar(cryptoKey[startPosition + i]);
				this.cryptoKey.MakeReadOnly();

				this.cryptoVector = GetSecureStringFromEncryptedByteArray(Cryptography.encryptedCryptoVector);
			}
			finally
			{
				// Dispose parameters if desired
				if (disposeParameters)
				{
					OverwriteString(cryptoKey);
				}
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Cryptography" /> class with a cryptographic key and cryptographic vector.
		/// </summary>
		/// <param name="cryptoKey">The cryptographic key.</param>
		/// <param name="cryptoVector">The cryptographic vector.</param>
		public Cryptography(SecureString cryptoKey, SecureString cryptoVector)
		{
			if (cryptoKey != null)
			{
				if ((cryptoKey.Length != 16) && (cryptoKey.Length != 24))
				{
					throw new ArgumentException(Resources.ArgumentException_CryptoKeyLength);
				}
				else
				{
					if (cryptoVector != null)
					{
						if ((cryptoVector.Length != 8) && (cryptoVector.Length != 16))
						{
							throw new ArgumentException(Resources.ArgumentException_CryptoVectorLength);
						}
						else
						{
							this.cryptoKey = cryptoKey.Copy();
							this.cryptoVector = cryptoVector.Copy();
						}
					}
					else
					{
						throw new ArgumentNullException(nameof(cryptoVector));
					}
				}
			}
			else
			{
				throw new ArgumentNullException(nameof(cryptoKey));
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Cryptography" /> class with a cryptographic key and cryptographic vector. With an option to dispose both parameters.
		/// </summary>
		/// <param name="cryptoKey">The cryptographic key.</param>
		/// <param name="cryptoVector">The cryptographic vector.</param>
		/// <param name="disposeParameters">Option to dispose the cryptographic vector and later the key.</param>
		public Cryptography(SecureString cryptoKey, SecureString cryptoVector, bool disposeParameters)
		{
			#region Parameter validation

			try
			{
				if (cryptoKey == null)
				{
					throw new ArgumentNullException(nameof(cryptoKey));
				}
				else
				{
					if ((cryptoKey.Length != 16) && (cryptoKey.Length != 24))
					{
						throw new ArgumentException(Resources.ArgumentException_CryptoKeyLength);
					}

					if (cryptoVector == null)
					{
						throw new ArgumentNullException(nameof(cryptoVector));
					}
					else
					{
						if ((cryptoVector.Length != 8) && (cryptoVector.Length != 16))
						{
							throw new ArgumentException(Resources.ArgumentException_CryptoVectorLength);
						}
					}
				}
			}
			catch
			{
				// Dispose parameters if desired
				if (disposeParameters)
				{
					if (cryptoKey != null) cryptoKey.Dispose();
					if (cryptoVector != null) cryptoVector.Dispose();
				}

				throw;
			}

			#endregion Parameter validation

			try
			{
				this.cryptoKey = cryptoKey.Copy();
				this.cryptoVector = cryptoVector.Copy();
			}
			finally
			{
				// Dispose parameters if desired
				if (disposeParameters)
				{
					cryptoKey.Dispose();
					cryptoVector.Dispose();
				}
			}
		}

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);

			System.GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		/// <param name="disposing">Indicates that dispose was called by the Dispose method.</param>
		private void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Free other state (managed objects).
				if (this.cryptoKey != null)
				{
					this.cryptoKey.Dispose();
					this.cryptoKey = null;
				}

				if (this.cryptoVector != null)
				{
					this.cryptoVector.Dispose();
					this.cryptoVector = null;
				}
			}
		}

		/// <summary>
		/// Gets the clear text cryptographic key.
		/// </summary>
		/// <value>The clear text cryptographic key.</value>
		private static SecureString CryptoKeyCleartext
		{
			get
			{
				if (cryptoKeyCleartext == null)
				{
					byte[] clearTextBytes = Cryptography.cryptoKeyBytes;
					cryptoKeyCleartext = new SecureString();
					for (int i = 0; i < 24; i++)
					{
						cryptoKeyCleartext.AppendChar(System.Convert.ToChar(clearTextBytes[i]));
					}

					cryptoKeyCleartext.MakeReadOnly();
					OverwriteByteArray(clearTextBytes);
				}

				return cryptoKeyCleartext;
			}
		}

		/// <summary>
		/// Gets the clear text cryptographic vector.
		/// </summary>
		/// <value>The clear text cryptographic vector.</value>
		private static SecureString CryptoVectorCleartext
		{
			get
			{
				if (cryptoVectorCleartext == null)
				{
					byte[] clearTextBytes = Cryptography.cryptoVectorBytes;
					cryptoVectorCleartext = new SecureString();
					for (int i = 0; i < 16; i++)
					{
						cryptoVectorCleartext.AppendChar(System.Convert.ToChar(clearTextBytes[i]));
					}

					cryptoVectorCleartext.MakeReadOnly();
					OverwriteByteArray(clearTextBytes);
				}

				return cryptoVectorCleartext;
			}
		}

		#region Key/Vector

		#region Changing Key and Vector

		#region Changing Key

		/// <summary>
		/// Change the key of an existing Cryptography Object.
		/// </summary>
		/// <param name="cryptoKey">The cryptographic key.</param>
		public void ChangeKey(SecureString cryptoKey)
		{
			if (cryptoKey == null)
			{
				throw new ArgumentNullException(nameof(cryptoKey));
			}
			else
			{
				if ((cryptoKey.Length != 16) && (cryptoKey.Length != 24))
				{
					throw new ArgumentException(Resources.ArgumentException_CryptoKeyLength);
				}
			}

			this.cryptoKey = cryptoKey.Copy();
		}

		/// <summary>
		/// Change the key of an existing Cryptography Object.
		/// </summary>
		/// <param name="cryptoKey">The cryptographic key.</param>
		/// <param name="disposeParameter">Boolean parameter to specify if the cryptographic key has to be disposed.</param>
		public void ChangeKey(SecureString cryptoKey, bool disposeParameter)
		{
			#region Parameter validation

			try
			{
				if (cryptoKey == null)
				{
					throw new ArgumentNullException(nameof(cryptoKey));
				}
				else
				{
					if ((cryptoKey.Length != 16) && (cryptoKey.Length != 24))
					{
						throw new ArgumentException(Resources.ArgumentException_CryptoKeyLength);
					}
				}
			}
			catch
			{
				// Dispose parameter if desired
				if (disposeParameter)
				{
					if (cryptoKey != null) cryptoKey.Dispose();
				}

				throw;
			}

			#endregion Parameter validation

			try
			{
				this.cryptoKey = cryptoKey.Copy();
			}
			finally
			{
				// Dispose parameters if desired
				if (disposeParameter)
				{
					cryptoKey.Dispose();
				}
			}
		}

		/// <summary>
		/// Changes the key of an existing Cryptography Object.
		/// Uses only a part of the provided SecureString
		/// </summary>
		/// <param name="cryptoKey">The cryptographic key.</param>
		/// <param name="startPosition">Position in SecureString to start</param>
		/// <param name="length">Length of key in SecureString</param>
		public void ChangeKey(SecureString cryptoKey, int startPosition, int length)
		{
			if (cryptoKey == null)
			{
				throw new ArgumentNullException(nameof(cryptoKey));
			}
			if (startPosition < 0)
			{
				throw new ArgumentException(Resources.ArgumentException_StartPositionLesserZero);
			}
			if (startPosition > (Int32.MaxValue - length))
			{
				throw new ArgumentException(Resources.ArgumentException_StartPositionLastIndex);
			}
			if ((length != 16) && (length != 24))
			{
				throw new ArgumentException(Resources.ArgumentException_CryptoKeyLength);
			}
			if ((startPosition + length) > cryptoKey.Length)
			{
				throw new ArgumentOutOfRangeException();
			 }

			string cryptoKeyString = GetStringFromSecureString(cryptoKey);

			try
			{
				this.cryptoKey = new SecureString();
				for (int i = 0; i < length; i++)
					this.cryptoKey.AppendChar(cryptoKeyString[startPosition + i]);
				this.cryptoKey.MakeReadOnly();
			}
			finally
			{
				OverwriteString(cryptoKeyString);
			}
		}

		/// <summary>
		/// Changes the key of an existing Cryptography Object.
		/// Uses only a part of the provided SecureString
		/// </summary>
		/// <param name="cryptoKey">The cryptographic key.</param>
		/// <param name="startPosition">Position in String to start</param>
		/// <param name="length">Length of key in String</param>
		public void ChangeKey(String cryptoKey, int startPosition, int length)
		{
			if (String.IsNullOrWhiteSpace(cryptoKey))
			{
				throw new ArgumentNullException(nameof(cryptoKey));
			}
			if (startPosition < 0)
			{
				throw new ArgumentException(Resources.ArgumentException_StartPositionLesserZero);
			}
			if (startPosition > (Int32.MaxValue - length))
			{
				throw new ArgumentException(Resources.ArgumentException_StartPositionLastIndex);
			}
			if ((length != 16) && (length != 24))
			{
				throw new ArgumentException(Resources.ArgumentException_CryptoKeyLength);
			}
			if ((startPosition + length) > cryptoKey.Length)
			{
				throw new ArgumentOutOfRangeException();
			}

			this.cryptoKey = new SecureString();
			for (int i = 0; i < length; i++)
				this.cryptoKey.AppendChar(cryptoKey[startPosition + i]);
			this.cryptoKey.MakeReadOnly();
		}

		/// <summary>
		/// Change the key of an existing Cryptography Object.
		/// Uses only a part of the provided SecureString
		/// </summary>
		/// <param name="cryptoKey">The cryptographic key.</param>
		/// <param name="startPosition">Position in SecureString to start</param>
		/// <param name="length">Length of key in SecureString</param>
		/// <param name="disposeParameters">Boolean parameter to specify if the cryptographic key has to be disposed.</param>
		public void ChangeKey(SecureString cryptoKey, int startPosition, int length, bool disposeParameters)
		{
			#region Parameter validation

			try
			{
				if (cryptoKey == null)
				{
					throw new ArgumentNullException(nameof(cryptoKey));
				}
				if (startPosition < 0)
				{
					throw new ArgumentException(Resources.ArgumentException_StartPositionLesserZero);
				}
				if (startPosition > (Int32.MaxValue - length))
				{
					throw new ArgumentException(Resources.ArgumentException_StartPositionLastIndex);
				}
				if ((length != 16) && (length != 24))
				{
					throw new ArgumentException(Resources.ArgumentException_CryptoKeyLength);
				}
				if ((startPosition + length) > cryptoKey.Length)
				{
					throw new ArgumentOutOfRangeException();
				}
			}
			catch
			{
				// Dispose parameters if desired
				if (disposeParameters)
				{
					if (cryptoKey != null) cryptoKey.Dispose();
				}

				throw;
			}

			#endregion Parameter validation

			string cryptoKeyString = GetStringFromSecureString(cryptoKey);

			try
			{
				this.cryptoKey = new SecureString();
				for (int i = 0; i < length; i++)
					this.cryptoKey.AppendChar(cryptoKeyString[startPosition + i]);
				this.cryptoKey.MakeReadOnly();
			}
			finally
			{
				OverwriteString(cryptoKeyString);

				// Dispose parameters if desired
				if (disposeParameters)
				{
					cryptoKey.Dispose();
				}
			}
		}

		/// <summary>
		/// Change the key of an existing Cryptography Object.
		/// Uses only a part of the provided SecureString
		/// </summary>
		/// <param name="cryptoKey">The cryptographic key.</param>
		/// <param name="startPosition">Position in String to start</param>
		/// <param name="length">Length of key in String</param>
		/// <param name="disposeParameters">Boolean parameter to specify if the cryptographic key has to be disposed.</param>
		public void ChangeKey(String cryptoKey, int startPosition, int length, bool disposeParameters)
		{
			#region Parameter validation

			try
			{
				if (String.IsNullOrWhiteSpace(cryptoKey))
				{
					throw new ArgumentNullException(nameof(cryptoKey));
				}
				if (startPosition < 0)
				{
					throw new ArgumentException(Resources.ArgumentException_StartPositionLesserZero);
				}
				if (startPosition > (Int32.MaxValue - length))
				{
					throw new ArgumentException(Resources.ArgumentException_StartPositionLastIndex);
				}
				if ((length != 16) && (length != 24))
				{
					throw new ArgumentException(Resources.ArgumentException_CryptoKeyLength);
				}
				if ((startPosition + length) > cryptoKey.Length)
				{
					throw new ArgumentOutOfRangeException();
				}
			}
			catch
			{
				// Dispose parameters if desired
				if (disposeParameters)
				{
					OverwriteString(cryptoKey);
				}

				throw;
			}

			#endregion Parameter validation

			try
			{
				this.cryptoKey = new SecureString();
				for (int i = 0; i < length; i++)
					this.cryptoKey.AppendChar(cryptoKey[startPosition + i]);
				this.cryptoKey.MakeReadOnly();
			}
			finally
			{
				// Dispose parameters if desired
				if (disposeParameters)
				{
					OverwriteString(cryptoKey);
				}
			}
		}

		#endregion Changing Key

		#region Changing Vector

		/// <summary>
		/// Changes the vector of an existing Cryptography Object.
		/// </summary>
		/// <param name="cryptoVector">The cryptographic vector.</param>
		public void ChangeVector(SecureString cryptoVector)
		{
			if (cryptoVector != null)
			{
				if ((cryptoVector.Length != 8) && (cryptoVector.Length != 16))
				{
					throw new ArgumentException(Resources.ArgumentException_CryptoKeyLength);
				}
			}
			else
			{
				throw new ArgumentNullException(nameof(cryptoVector));
			}

			this.cryptoVector = cryptoVector.Copy();
		}

		/// <summary>
		/// Changes the vector of an existing Cryptography Object.
		/// </summary>
		/// <param name="cryptoVector">The cryptographic vector.</param>
		/// <param name="disposeParameter">Boolean parameter to specify if the cryptographic vector has to be disposed.</param>
		public void ChangeVector(SecureString cryptoVector, bool disposeParameter)
		{
			#region Parameter validation

			try
			{
				if (cryptoVector == null)
				{
					throw new ArgumentNullException(nameof(cryptoVector));
				}
				else
				{
					if ((cryptoVector.Length != 8) && (cryptoVector.Length != 16))
					{
						throw new ArgumentException(Resources.ArgumentException_CryptoKeyLength);
					}
				}
			}
			catch
			{
				// Dispose parameter if desired
				if (disposeParameter)
				{
					if (cryptoVector != null) cryptoVector.Dispose();
				}

				throw;
			}

			#endregion Parameter validation

			try
			{
				this.cryptoVector = cryptoVector.Copy();
			}
			finally
			{
				// Dispose parameters if desired
				if (disposeParameter)
				{
					cryptoVector.Dispose();
				}
			}
		}

		/// <summary>
		/// Changes the vector of an existing Cryptography Object.
		/// Uses only a part of the provided SecureString
		/// </summary>
		/// <param name="cryptoVector">The cryptographic vector.</param>
		/// <param name="startPosition">Position in SecureString to start</param>
		/// <param name="length">Length of vector in SecureString</param>
		public void ChangeVector(SecureString cryptoVector, int startPosition, int length)
		{
			if (cryptoVector == null)
			{
				throw new ArgumentNullException(nameof(cryptoVector));
			}
			if (startPosition < 0)
			{
				throw new ArgumentException(Resources.ArgumentException_StartPositionLesserZero);
			}
			if (startPosition > (Int32.MaxValue - length))
			{
				throw new ArgumentException(Resources.ArgumentException_StartPositionLastIndex);
			}
			if ((length != 8) && (length != 16))
			{
				throw new ArgumentException(Resources.ArgumentException_CryptoVectorLength);
			}
			if ((startPosition + length) > cryptoVector.Length)
			{
				throw new ArgumentOutOfRangeException();
			}

			string cryptoVectorString = GetStringFromSecureString(cryptoVector);

			try
			{
				this.cryptoVector = new SecureString();
				for (int i = 0; i < length; i++)
					this.cryptoVector.AppendChar(cryptoVectorString[startPosition + i]);
				this.cryptoVector.MakeReadOnly();
			}
			finally
			{
				OverwriteString(cryptoVectorString);
			}
		}

		/// <summary>
		/// Changes the vector of an existing Cryptography Object.
		/// Uses only a part of the provided String
		/// </summary>
		/// <param name="cryptoVector">The cryptographic vector.</param>
		/// <param name="startPosition">Position in String to start</param>
		/// <param name="length">Length of vector in String</param>
		public void ChangeVector(String cryptoVector, int startPosition, int length)
		{
			if (String.IsNullOrWhiteSpace(cryptoVector))
			{
				throw new ArgumentNullException(nameof(cryptoVector));
			}
			if (startPosition < 0)
			{
				throw new ArgumentException(Resources.ArgumentException_StartPositionLesserZero);
			}
			if (startPosition > (Int32.MaxValue - length))
			{
				throw new ArgumentException(Resources.ArgumentException_StartPositionLastIndex);
			}
			if ((length != 8) && (length != 16))
			{
				throw new ArgumentException(Resources.ArgumentException_CryptoVectorLength);
			}
			if ((startPosition + length) > cryptoVector.Length)
			{
				throw new ArgumentOutOfRangeException();
			}

			this.cryptoVector = new SecureString();
			for (int i = 0; i < length; i++)
				this.cryptoVector.AppendChar(cryptoVector[startPosition + i]);
			this.cryptoVector.MakeReadOnly();
		}

		/// <summary>
		/// Changes the vector of an existing Cryptography Object.
		/// Uses only a part of the provided SecureString
		/// </summary>
		/// <param name="cryptoVector">The cryptographic vector.</param>
		/// <param name="startPosition">Position in SecureString to start</param>
		/// <param name="length">Length of vector in SecureString</param>
		/// <param name="disposeParameters">Boolean parameter to specify if the cryptographic vector has to be disposed.</param>
		public void ChangeVector(SecureString cryptoVector, int startPosition, int length, bool disposeParameters)
		{
			#region Parameter validation

			try
			{
				if (cryptoVector == null)
				{
					throw new ArgumentNullException(nameof(cryptoVector));
				}
				if (startPosition < 0)
				{
					throw new ArgumentException(Resources.ArgumentException_StartPositionLesserZero);
				}
				if (startPosition > (Int32.MaxValue - length))
				{
					throw new ArgumentException(Resources.ArgumentException_StartPositionLastIndex);
				}
				if ((length != 8) && (length != 16))
				{
					throw new ArgumentException(Resources.ArgumentException_CryptoVectorLength);
				}
				if ((startPosition + length) > cryptoVector.Length)
				{
					throw new ArgumentOutOfRangeException();
				}
			}
			catch
			{
				// Dispose parameters if desired
				if (disposeParameters)
				{
					if (cryptoVector != null) cryptoVector.Dispose();
				}

				throw;
			}

			#endregion Parameter validation

			string cryptoVectorString = GetStringFromSecureString(cryptoVector);

			try
			{
				this.cryptoVector = new SecureString();
				for (int i = 0; i < length; i++)
					this.cryptoVector.AppendChar(cryptoVectorString[startPosition + i]);
				this.cryptoVector.MakeReadOnly();
			}
			finally
			{
				OverwriteString(cryptoVectorString);

				// Dispose parameters if desired
				if (disposeParameters)
				{
					cryptoVector.Dispose();
				}
			}
		}

		/// <summary>
		/// Changes the vector of an existing Cryptography Object.
		/// Uses only a part of the provided String
		/// </summary>
		/// <param name="cryptoVector">The cryptographic vector.</param>
		/// <param name="startPosition">Position in String to start</param>
		/// <param name="length">Length of vector in String</param>
		/// <param name="disposeParameters">Boolean parameter to specify if the cryptographic vector has to be disposed.</param>
		public void ChangeVector(String cryptoVector, int startPosition, int length, bool disposeParameters)
		{
			#region Parameter validation

			try
			{
				if (String.IsNullOrWhiteSpace(cryptoVector))
				{
					throw new ArgumentNullException(nameof(cryptoVector));
				}
				if (startPosition < 0)
				{
					throw new ArgumentException(Resources.ArgumentException_StartPositionLesserZero);
				}
				if (startPosition > (Int32.MaxValue - length))
				{
					throw new ArgumentException(Resources.ArgumentException_StartPositionLastIndex);
				}
				if ((length != 8) && (length != 16))
				{
					throw new ArgumentException(Resources.ArgumentException_CryptoVectorLength);
				}
				if ((startPosition + length) > cryptoVector.Length)
				{
					throw new ArgumentOutOfRangeException();
				}
			}
			catch
			{
				// Dispose parameters if desired
				if (disposeParameters)
				{
					OverwriteString(cryptoVector);
				}

				throw;
			}

			#endregion Parameter validation

			try
			{
				this.cryptoVector = new SecureString();
				for (int i = 0; i < length; i++)
					this.cryptoVector.AppendChar(cryptoVector[startPosition + i]);
				this.cryptoVector.MakeReadOnly();
			}
			finally
			{
				// Dispose parameters if desired
				if (disposeParameters)
				{
					OverwriteString(cryptoVector);
				}
			}
		}

		#endregion Changing Vector

		#endregion Changing Key and Vector

		#endregion Key/Vector

		#region Hash Functions

		#region ComputeMD5HashForFile

		/// <summary>
		/// Computes a MD5 hash value for the given file.
		/// </summary>
		/// <param name="filePath">The file path to the file that needs to be encrypted into a MD5 hash value.</param>
		/// <returns>Returns the generated MD5 hash value as a capital alphanumeric string.</returns>
		public static string ComputeMD5HashForFile(string filePath)
		{
			#region Parameter validation

			if (String.IsNullOrWhiteSpace(filePath))
			{
				throw new ArgumentNullException(nameof(filePath));
			}

			filePath = filePath.Trim();

			char[] filePathChars = Path.GetInvalidPathChars();

			for (int i = 0; i < filePathChars.Length; i++)
			{
				char c = filePathChars[i];

				if (filePath.Contains(c.ToString()))
				{
					throw new InvalidDataException(filePath);
				}
			}

			if (!File.Exists(filePath))
			{
				throw new FileNotFoundException(String.Format(CultureInfo.InvariantCulture, Resources.FileNotFoundException, filePath));
			}

			#endregion Parameter validation

			FileStream fileStream = null;

			// Open file
			try
			{
				fileStream = File.OpenRead(filePath);
			}
			catch
			{
				return null;
			}

			// Hash file
			MD5 md5 = new MD5CryptoServiceProvider();
			byte[] md5Hash = null;

			try
			{
				md5Hash = md5.ComputeHash(fileStream);
			}
			catch
			{
				return null;
			}
			finally
			{
				// Close file
				fileStream.Close();
				fileStream.Dispose();
			}

			// Convert results to string
			return BitConverter.ToString(md5Hash).Replace(@"-", string.Empty);
		}

		#endregion ComputeMD5HashForFile

		#region ComputeMD5HashForByteArray

		/// <summary>
		/// Computes a MD5 hash value for the given byte array.
		/// </summary>
		/// <param name="value">The byte array that needs to be encrypted into a MD5 hash value.</param>
		/// <returns>Returns the generated MD5 hash value as a capital alphanumeric string.</returns>
		public static string ComputeMD5HashForByteArray(byte[] value)
		{
			#region Parameter validation

			if (value == null)
			{
				throw new ArgumentNullException(nameof(value));
			}

			if (value.Length == 0)
			{
				throw new ArgumentNullException(nameof(value));
			}

			#endregion Parameter validation

			MD5 md5 = new MD5CryptoServiceProvider();
			byte[] result = null;

			// Hash value
			try
			{
				result = md5.ComputeHash(value);
			}
			catch
			{
				return null;
			}

			// Convert results to string
			return BitConverter.ToString(result).Replace(@"-", string.Empty);
		}

		#endregion ComputeMD5HashForByteArray

		#endregion Hash Functions

		#region Encryption/Decryption

		#region Rijndael

		#region DecryptByteArray

		/// <summary>
		/// Rijndaels the decrypt byte array.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>Decrypted byte array.</returns>
		public byte[] RijndaelDecryptByteArray(byte[] value)
		{
			#region Parameter validation

			if (value == null)
			{
				throw new ArgumentNullException(nameof(value));
			}

			if (value.Length == 0)
			{
				throw new ArgumentNullException(nameof(value));
			}

			#endregion Parameter validation

			byte[] base64KeyBytes = GetByteArrayFromSecureString(this.cryptoKey);
			byte[] base64VectorBytes = GetByteArrayFromSecureString(this.cryptoVector);

			RijndaelManaged rm = new RijndaelManaged();
			byte[] test = null;

			try
			{
				using (var decryptor = rm.CreateDecryptor(base64KeyBytes, base64VectorBytes))
				using (var ms = new MemoryStream())
				using (var cryptoStream = new CryptoStream(ms, decryptor, CryptoStreamMode.Write))
				{
					cryptoStream.Write(value, 0, value.Length);
					cryptoStream.FlushFinalBlock();
					ms.Position = 0;
					test = new byte[ms.Length];
					ms.Read(test, 0, test.Length);
					OverwriteByteArray(ms.GetBuffer());
				}
			}
			finally
			{
				rm.Clear();
				OverwriteByteArray(base64KeyBytes);
				OverwriteByteArray(base64VectorBytes);
				base64KeyBytes = null;
				base64VectorBytes = null;
			}

			return test;
		}

		#endregion DecryptByteArray

		#region DecryptFile

		/// <summary>
		/// Rijndaels the decrypt file.
		/// Decrypts bytes.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		/// <returns>Decrypted byte array.</returns>
		public byte[] RijndaelDecryptFile(string filePath)
		{
			#region Parameter validation

			if (String.IsNullOrWhiteSpace(filePath))
			{
				throw new ArgumentNullException(nameof(filePath));
			}

			filePath = filePath.Trim();

			char[] filePathChars = Path.GetInvalidPathChars();

			for (int i = 0; i < filePathChars.Length; i++)
			{
				char c = filePathChars[i];

				if (filePath.Contains(c.ToString()))
				{
					throw new InvalidDataException(filePath);
				}
			}

			if (!File.Exists(filePath))
			{
				throw new FileNotFoundException(String.Format(CultureInfo.InvariantCulture, Resources.FileNotFoundException, filePath));
			}

			#endregion Parameter validation

			byte[] encryptedBytes = null;

			try
			{
				using (FileStream fileStream = new FileStream(filePath, FileMode.Open))
				{
					encryptedBytes = new byte[fileStream.Length];
					fileStream.Read(encryptedBytes, 0, encryptedBytes.Length);
				}

				return RijndaelDecryptByteArray(encryptedBytes);
			}
			finally
			{
				OverwriteByteArray(encryptedBytes);
				encryptedBytes = null;
			}
		}

		/// <summary>
		/// Rijndaels the decrypt file.
		/// Decrypts bytes.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		/// <param name="decryptedData">The decrypted data.</param>
		public void RijndaelDecryptFile(string filePath, ref MemoryStream decryptedData)
		{
			#region Parameter validation

			if (String.IsNullOrWhiteSpace(filePath))
			{
				throw new ArgumentNullException(nameof(filePath));
			}

			filePath = filePath.Trim();

			char[] filePathChars = Path.GetInvalidPathChars();

			for (int i = 0; i < filePathChars.Length; i++)
			{
				char c = filePathChars[i];

				if (filePath.Contains(c.ToString()))
				{
					throw new InvalidDataException(filePath);
				}
			}

			if (!File.Exists(filePath))
			{
				throw new FileNotFoundException(String.Format(CultureInfo.InvariantCulture, Resources.FileNotFoundException, filePath));
			}

            #endregion Parameter validation

            byte[] encryptedBytes = null;

            try
            {
                using (FileStream fileStream = new FileStream(filePath, FileMode.Open))
                {
                    encryptedBytes = new byte[fileStream.Length];
                    fileStream.Read(encryptedBytes, 0, encryptedBytes.Length);
                }

                encryptedBytes = RijndaelDecryptByteArray(encryptedBytes);
                decryptedData = new MemoryStream(encryptedBytes.Length);
                decryptedData.Write(encryptedBytes, 0, encryptedBytes.Length);
                decryptedData.Flush();
                decryptedData.Position = 0;
            }
            finally
            {
                OverwriteByteArray(encryptedBytes);
                encryptedBytes = null;
            }
        }

		/// <summary>
		/// Rijndaels the decrypt file.
		/// Decrypts bytes.
		/// Base64 decoding can be done however since we discourage that do not use it in this method.
		/// </summary>
		/// <param name="sourceFile">The source file.</param>
		/// <param name="destinationFile">The destination file.</param>
		public void RijndaelDecryptFile(String sourceFile, String destinationFile)
		{
			#region Parameter validation

			if (String.IsNullOrWhiteSpace(sourceFile))
			{
				throw new ArgumentNullException(nameof(sourceFile));
			}

			if (String.IsNullOrWhiteSpace(destinationFile))
			{
				throw new ArgumentNullException(nameof(destinationFile));
			}

			#region Pre-processing parameters

			sourceFile = sourceFile.Trim();
			destinationFile = destinationFile.Trim();

			#endregion Pre-processing parameters

			char[] filePathChars = Path.GetInvalidPathChars();

			for (int i = 0; i < filePathChars.Length; i++)
			{
				char c = filePathChars[i];

				if (sourceFile.Contains(c.ToString()))
				{
					throw new InvalidDataException(sourceFile);
				}

				if (destinationFile.Contains(c.ToString()))
				{
					throw new InvalidDataException(destinationFile);
				}
			}

			if (!File.Exists(sourceFile))
			{
				throw new FileNotFoundException(sourceFile);
			}

			#endregion Parameter validation

			byte[] encryptedBytes = null;

			try
			{
				using (FileStream fileStreamOfEncryptedFile = new FileStream(sourceFile, FileMode.Open))
				{
					encryptedBytes = new byte[fileStreamOfEncryptedFile.Length];
					fileStreamOfEncryptedFile.Read(encryptedBytes, 0, encryptedBytes.Length);
				}

				encryptedBytes = RijndaelDecryptByteArray(encryptedBytes);

				using (FileStream fileStreamOfDecryptedFile = new FileStream(destinationFile, FileMode.Create))
				{
					fileStreamOfDecryptedFile.Write(encryptedBytes, 0, encryptedBytes.Length);
					fileStreamOfDecryptedFile.Flush();
				}
			}
			finally
			{
				OverwriteByteArray(encryptedBytes);
				encryptedBytes = null;
			}
		}

		#endregion DecryptFile

		#region DecryptString

		/// <summary>
		/// Decrypts a string.
		/// </summary>
		/// <param name="value">The string value to be decrypted.</param>
		/// <param name="codePage">
		/// The codepage. Choose 16 bits encoding for unicode characters for reliable results.
		/// </param>
		/// <param name="isBase64">if set to <c>true</c> [is base64].</param>
		/// <param name="isBase64ForWeb">if set to <c>true</c> [is base64 for web].</param>
		/// <returns>Decrypted string value.</returns>
		/// <example>To generate the encrypted string with a compatible codepage run: [System.Convert]::[Convert]::ToBase64String([System.Text.Encoding]::GetEncoding(65001).GetBytes($value))</example>
		public string RijndaelDecryptString(string value, int codePage, bool isBase64, bool isBase64ForWeb)
		{
			#region Parameter validation

			if (String.IsNullOrWhiteSpace(value))
			{
				throw new ArgumentNullException(nameof(value));
			}

			if (codePage < 0 || codePage > 0xffff)
			{
				throw new ArgumentOutOfRangeException("codePage", Resources.ArgumentOutOfRangeException_Parameter);
			}

			#endregion Parameter validation

			byte[] base64Bytes = null;

			try
			{
				// Backup from browser
				if (isBase64ForWeb)
				{
					value = value.Replace("_2D", "-");
					value = value.Replace("_3D", "=");
				}

				if (isBase64)
				{
					base64Bytes = System.Convert.FromBase64String(value);
				}
				else
				{
					base64Bytes = Encoding.GetEncoding(codePage).GetBytes(value);
				}

				base64Bytes = RijndaelDecryptByteArray(base64Bytes);

				return Encoding.GetEncoding(codePage).GetString(base64Bytes);
			}
			finally
			{
				OverwriteByteArray(base64Bytes);
				base64Bytes = null;
			}
		}

		#endregion DecryptString

		#region EncryptByteArray

		/// <summary>
		/// Encrypts a byte array.
		/// </summary>
		/// <param name="value">The byte value to be encrypted.</param>
		/// <returns>Encrypted byte array.</returns>
		public byte[] RijndaelEncryptByteArray(byte[] value)
		{
			#region Parameter validation

			if (value == null)
			{
				throw new ArgumentNullException(nameof(value));
			}

			if (value.Length == 0)
			{
				return value;
			}

			#endregion Parameter validation

			byte[] base64KeyBytes = GetByteArrayFromSecureString(this.cryptoKey);
			byte[] base64VectorBytes = GetByteArrayFromSecureString(this.cryptoVector);

			RijndaelManaged rm = new RijndaelManaged();
			byte[] test = null;

			try
			{
				using(var encryptor = rm.CreateEncryptor(base64KeyBytes, base64VectorBytes))
				using(var ms = new MemoryStream())
				using(var cryptoStream = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
				{
					cryptoStream.Write(value, 0, value.Length);
					cryptoStream.FlushFinalBlock();
					ms.Position = 0;
					test = new byte[ms.Length];
					ms.Read(test, 0, test.Length);
					OverwriteByteArray(ms.GetBuffer());
				}
			}
			finally
			{
				rm.Clear();
				OverwriteByteArray(base64KeyBytes);
				OverwriteByteArray(base64VectorBytes);
				base64KeyBytes = null;
				base64VectorBytes = null;
			}

			return test;
		}

		#endregion EncryptByteArray

		#region EncryptFile

		/// <summary>
		/// Encrypts a file.
		/// </summary>
		/// <param name="filePath">Path to file that will be encrypted/decrypted.</param>
		/// <returns>Encrypted/decrypted bytes.</returns>
		public byte[] RijndaelEncryptFile(string filePath)
		{
			#region Parameter validation

			if (String.IsNullOrWhiteSpace(filePath))
			{
				throw new ArgumentNullException(nameof(filePath));
			}

			filePath = filePath.Trim();

			char[] filePathChars = Path.GetInvalidPathChars();

			for (int i = 0; i < filePathChars.Length; i++)
			{
				char c = filePathChars[i];

				if (filePath.Contains(c.ToString()))
				{
					throw new InvalidDataException(filePath);
				}
			}

			if (!File.Exists(filePath))
			{
				throw new FileNotFoundException(String.Format(CultureInfo.InvariantCulture, Resources.FileNotFoundException, filePath));
			}

			#endregion Parameter validation

			byte[] decryptedBytes = null;

			try
			{
				using (FileStream fileStream = new FileStream(filePath, FileMode.Open))
				{
					decryptedBytes = new byte[fileStream.Length];
					fileStream.Read(decryptedBytes, 0, decryptedBytes.Length);
				}

				return RijndaelEncryptByteArray(decryptedBytes);
			}
			finally
			{
				OverwriteByteArray(decryptedBytes);
				decryptedBytes = null;
			}
		}

		/// <summary>
		/// Encrypts a file.
		/// </summary>
		/// <param name="filePath">The file path of the file that needs to be encrypted.</param>
		/// <param name="encryptedData">The encrypted data (ref holds the encrypted stream).</param>
		public void RijndaelEncryptFile(string filePath, ref MemoryStream encryptedData)
		{
			#region Parameter validation

			if (String.IsNullOrWhiteSpace(filePath))
			{
				throw new ArgumentNullException(nameof(filePath));
			}

			filePath = filePath.Trim();

			char[] filePathChars = Path.GetInvalidPathChars();

			for (int i = 0; i < filePathChars.Length; i++)
			{
				char c = filePathChars[i];

				if (filePath.Contains(c.ToString()))
				{
					throw new InvalidDataException(filePath);
				}
			}

			if (!File.Exists(filePath))
			{
				throw new FileNotFoundException(String.Format(CultureInfo.InvariantCulture, Resources.FileNotFoundException, filePath));
			}

            #endregion Parameter validation

            byte[] decryptedBytes = null;

            try
            {
                using (FileStream fileStream = new FileStream(filePath, FileMode.Open))
                {
                    decryptedBytes = new byte[fileStream.Length];
                    fileStream.Read(decryptedBytes, 0, decryptedBytes.Length);
                }

                decryptedBytes = RijndaelEncryptByteArray(decryptedBytes);
                encryptedData = new MemoryStream(decryptedBytes.Length);
                encryptedData.Write(decryptedBytes, 0, decryptedBytes.Length);
                encryptedData.Flush();
                encryptedData.Position = 0;
            }
            finally
            {
                OverwriteByteArray(decryptedBytes);
                decryptedBytes = null;
            }
        }

		/// <summary>
		/// Encrypts a file.
		/// </summary>
		/// <param name="sourceFile">The source file.</param>
		/// <param name="destinationFile">The destination file.</param>
		public void RijndaelEncryptFile(String sourceFile, String destinationFile)
		{
			#region Parameter validation

			if (String.IsNullOrWhiteSpace(sourceFile))
			{
				throw new ArgumentNullException(nameof(sourceFile));
			}

			if (String.IsNullOrWhiteSpace(destinationFile))
			{
				throw new ArgumentNullException(nameof(destinationFile));
			}

			#region Pre-processing parameters

			sourceFile = sourceFile.Trim();
			destinationFile = destinationFile.Trim();

			#endregion Pre-processing parameters

			char[] filePathChars = Path.GetInvalidPathChars();

			for (int i = 0; i < filePathChars.Length; i++)
			{
				char c = filePathChars[i];

				if (sourceFile.Contains(c.ToString()))
				{
					throw new InvalidDataException(sourceFile);
				}

				if (destinationFile.Contains(c.ToString()))
				{
					throw new InvalidDataException(destinationFile);
				}
			}

			if (!File.Exists(sourceFile))
			{
				throw new FileNotFoundException(sourceFile);
			}

			#endregion Parameter validation

			byte[] decryptedBytes = null;

			try
			{
				using (FileStream fileStreamOfDecryptedFile = new FileStream(sourceFile, FileMode.Open))
				{
					decryptedBytes = new byte[fileStreamOfDecryptedFile.Length];
					fileStreamOfDecryptedFile.Read(decryptedBytes, 0, decryptedBytes.Length);
				}

				decryptedBytes = RijndaelEncryptByteArray(decryptedBytes);

				using (FileStream fileStreamOfEncryptedFile = new FileStream(destinationFile, FileMode.Create))
				{
					fileStreamOfEncryptedFile.Write(decryptedBytes, 0, decryptedBytes.Length);
					fileStreamOfEncryptedFile.Flush();
				}
			}
			finally
			{
				OverwriteByteArray(decryptedBytes);
				decryptedBytes = null;
			}
		}

		#endregion EncryptFile

		#region EncryptString

		/// <summary>
		/// Encrypts a string.
		/// Can achieve better security by changing the key and vector.
		/// Increase the fuzzyness by making the vectors and keys per user unique or even per message (sacrifices performance).
		/// </summary>
		/// <param name="value">The string value to be encrypted.</param>
		/// <param name="codePage">
		/// The codepage. Choose 16 bits encoding for unicode characters for reliable results.
		/// </param>
		/// <param name="makeBase64">
		/// Return the string in Base64 format.
		/// This format has your encrypted string in a flat string and it can be used on windows and browsers.
		/// Keep this value false if using for browsers, no decode available in both.
		/// </param>
		/// <param name="makeBase64ForWeb">
		/// Return the string in Base64 format, compatible with browsers.
		/// This option overrules MakeBase64.
		/// Keep this value false if using for windows computers.
		/// </param>
		/// <returns>Encrypted string value.</returns>
		public string RijndaelEncryptString(SecureString value, int codePage, bool makeBase64, bool makeBase64ForWeb)
		{
			#region Parameter validation

			bool isInvalid = ((value == null) || (value.Length == 0));

			if (isInvalid)
			{
				throw new ArgumentNullException(nameof(value));
			}

			isInvalid = ((codePage < 0) || (codePage > 0xffff));

			if (isInvalid)
			{
				throw new ArgumentOutOfRangeException("codePage", Resources.ArgumentOutOfRangeException_Parameter);
			}

			#endregion Parameter validation

			string plainText = GetStringFromSecureString(value);
			byte[] base64Bytes = new byte[value.Length];

			string returnValue;

			try
			{
				base64Bytes = RijndaelEncryptByteArray(Encoding.GetEncoding(codePage).GetBytes(plainText));
				OverwriteString(plainText);

				if (makeBase64)
				{
					plainText = System.Convert.ToBase64String(base64Bytes);
				}
				else
				{
					plainText = Encoding.GetEncoding(codePage).GetString(base64Bytes);
				}

				// Backup from browser
				if (makeBase64ForWeb)
				{
					plainText = plainText.Replace("-", "_2D");
					plainText = plainText.Replace("=", "_3D");
				}

				returnValue = plainText;
			}
			finally
			{
				OverwriteByteArray(base64Bytes);
				base64Bytes = null;
				value = null;
			}

			return returnValue;
		}

		/// <summary>
		/// Encrypts a string.
		/// Can achieve better security by changing the key and vector.
		/// Increase the fuzzyness by making the vectors and keys per user unique or even per message (sacrifices performance).
		/// </summary>
		/// <param name="value">The string value to be encrypted.</param>
		/// <param name="codePage">
		/// The codepage. Choose 16 bits encoding for unicode characters for reliable results.
		/// </param>
		/// <param name="makeBase64">
		/// Return the string in Base64 format.
		/// This format has your encrypted string in a flat string and it can be used on windows and browsers.
		/// Keep this value false if using for browsers, no decode available in both.
		/// </param>
		/// <param name="makeBase64ForWeb">
		/// Return the string in Base64 format, compatible with browsers.
		/// This option overrules MakeBase64.
		/// Keep this value false if using for windows computers.
		/// </param>
		/// <returns>Encrypted string value.</returns>
		public string RijndaelEncryptString(string value, int codePage, bool makeBase64, bool makeBase64ForWeb)
		{
			#region Parameter validation

			if (String.IsNullOrWhiteSpace(value))
			{
				throw new ArgumentNullException(nameof(value));
			}

			if (codePage < 0 || codePage > 0xffff)
			{
				throw new ArgumentOutOfRangeException("codePage", Resources.ArgumentOutOfRangeException_Parameter);
			}

			#endregion Parameter validation

			byte[] base64Bytes = new byte[value.Length];

			string returnValue;

			try
			{
				base64Bytes = RijndaelEncryptByteArray(Encoding.GetEncoding(codePage).GetBytes(value));

				if (makeBase64)
				{
					value = System.Convert.ToBase64String(base64Bytes);
				}
				else
				{
					value = Encoding.GetEncoding(codePage).GetString(base64Bytes);
				}

				// Backup from browser
				if (makeBase64ForWeb)
				{
					value = value.Replace("-", "_2D");
					value = value.Replace("=", "_3D");
				}

				returnValue = value;
			}
			finally
			{
				OverwriteByteArray(base64Bytes);
				base64Bytes = null;
				value = null;
			}

			return returnValue;
		}

		#endregion EncryptString

		#endregion Rijndael

		#region Helper functions

		#region Equals

		/// <summary>
		/// Check if two SecureStrings are the same.
		/// </summary>
		/// <param name="a">The left SecureString.</param>
		/// <param name="b">The right SecureString.</param>
		/// <param name="useSameCase">Indicat whether the casing of the SecureStrings should also be equal.</param>
		/// <returns>A boolean indicating whether the SecureStrings are the same.</returns>
		public static bool Equals(SecureString a, SecureString b, bool useSameCase)
		{
			if ((a == null && b == null) || ((a != null && b != null) && (a.Length == b.Length)))
			{
				string firstString = null;
				string secondString = null;

				try
				{
					firstString = useSameCase ? GetStringFromSecureString(a, false) : GetStringFromSecureString(a, false).ToUpperInvariant();
					secondString = useSameCase ? GetStringFromSecureString(b, false) : GetStringFromSecureString(b, false).ToUpperInvariant();
					return firstString.Equals(secondString);
				}
				finally
				{
					OverwriteString(firstString);
					OverwriteString(secondString);
					firstString = null;
					secondString = null;
				}
			}
			else
			{
				return false;
			}
		}

		#endregion Equals

		#region GetByteArrayFromSecureString

		/// <summary>
		/// Converts the secure string to byte array.
		/// </summary>
		/// <param name="value">The secure string.</param>
		/// <returns>Read-only cleartext representation of the secure string.</returns>
		public static byte[] GetByteArrayFromSecureString(SecureString value)
		{
			return GetByteArrayFromSecureString(value, false);
		}

		/// <summary>
		/// Converts the secure string parameter to a non-secure cleartext byte array equivalent.
		/// </summary>
		/// <param name="value">The SecureString.</param>
		/// <param name="disposeParameter">if set to <c>true</c> [dispose parameter].</param>
		/// <returns>Read-only cleartext representation of the secure string.</returns>
		/// <remarks>
		/// SecureString is the simplest form of storing a password or any other confidential data within a process.
		/// To read it back it is not safe to read as an ordinary string because of garbage collection.
		/// We will use the Marshal class to convert it to a binary string (bstr) and that will clear it.
		/// Please dispose the SecureString afterwards if you want to keep it safe.
		/// </remarks>
		public static byte[] GetByteArrayFromSecureString(SecureString value, bool disposeParameter)
		{
			#region Parameter validation

			try
			{
				if (value == null)
				{
					return null;
				}

				if (value.Length == 0)
				{
					return null;
				}
			}
			catch
			{
				// Dispose parameters if desired
				if (disposeParameter)
				{
					if (value != null) value.Dispose();
					value = null;
				}

				throw;
			}

			#endregion Parameter validation

			IntPtr bstr = IntPtr.Zero;
			string str = string.Empty;
			byte[] plainText = null;

			byte[] charToBytes = new byte[1];
			try
			{
				bstr = System.Runtime.InteropServices.Marshal.SecureStringToBSTR(value);
				str = System.Runtime.InteropServices.Marshal.PtrToStringBSTR(bstr);
				// Free the BSTR
				System.Runtime.InteropServices.Marshal.ZeroFreeBSTR(bstr);
				plainText = new byte[str.Length];
				for (int i = 0; i < str.Length; i++)
				{
					try
					{
						charToBytes[0] = System.Convert.ToByte(System.Convert.ToChar(str.Substring(i, 1), CultureInfo.InvariantCulture));
						plainText[i] = charToBytes[0];
					}
					finally
					{
						OverwriteByteArray(charToBytes);
					}
				}

				return plainText;
			}
			finally
			{
				OverwriteString(str);
				bstr = IntPtr.Zero;

				// Dispose parameters if desired
				if (disposeParameter)
				{
					if (value != null) value.Dispose();
					value = null;
				}
			}
		}

		#endregion GetByteArrayFromSecureString

		#region GetSecureStringFromEncryptedByteArray

		/// <summary>
		/// Load a SecureString from an encrypted byte array.
		/// </summary>
		/// <param name="value">The encrypted byte array.</param>
		/// <returns>The decrypted SecureString.</returns>
		public static SecureString GetSecureStringFromEncryptedByteArray(byte[] value)
		{
			return GetSecureStringFromEncryptedByteArray(value, false);
		}

		/// <summary>
		/// Load a SecureString from an encrypted byte array.
		/// </summary>
		/// <param name="value">The encrypted byte array.</param>
		/// <param name="disposeParameter">Boolean parameter to specify if the encrypted byte array has to be disposed.</param>
		/// <returns>The decrypted SecureString.</returns>
		public static SecureString GetSecureStringFromEncryptedByteArray(byte[] value, bool disposeParameter)
		{
			#region Parameter validation

			try
			{
				if (value == null)
				{
					throw new ArgumentNullException(nameof(value));
				}

				if (value.Length == 0)
				{
					throw new ArgumentNullException(nameof(value));
				}
			}
			catch
			{
				// Dispose parameter if desired
				if (disposeParameter)
				{
					if (value != null)
					{
						OverwriteByteArray(value);
						value = null;
					}
				}

				throw;
			}

			#endregion Parameter validation

			byte[] plainTextArray = null;
			SecureString plainText = new SecureString();

			try
			{
				using (Cryptography encryption = new Cryptography(CryptoKeyCleartext, CryptoVectorCleartext, false))
				{
					plainTextArray = encryption.RijndaelDecryptByteArray(value);
				}

				// Load encrypted config
				for (int i = 0; i < plainTextArray.Length; i++)
				{
					plainText.AppendChar(System.Convert.ToChar(plainTextArray[i]));
				}

				plainText.MakeReadOnly();

				return plainText;
			}
			finally
			{
				OverwriteByteArray(plainTextArray);

				// Dispose parameter if desired
				if (disposeParameter)
				{
					if (value != null)
					{
						OverwriteByteArray(value);
						value = null;
					}
				}
			}
		}

		#endregion GetSecureStringFromEncryptedByteArray

		#region GetSecureStringFromString

		/// <summary>
		/// Loads a SecureString from a string.
		/// </summary>
		/// <param name="value">The string value.</param>
		/// <returns>Load the string in secure memory of this machine.</returns>
		public static SecureString GetSecureStringFromString(string value)
		{
			return GetSecureStringFromString(value, false);
		}

		/// <summary>
		/// Loads a SecureString from a string.
		/// </summary>
		/// <param name="value">The string value.</param>
		/// <param name="disposeParameter">if set to <c>true</c> [dispose parameter].</param>
		/// <returns>Load the string in secure memory of this machine.</returns>
		public static SecureString GetSecureStringFromString(string value, bool disposeParameter)
		{
			#region Parameter validation

			if (String.IsNullOrWhiteSpace(value))
			{
				return null;
			}

			#endregion Parameter validation

			SecureString secureString = null;

			try
			{
				secureString = new SecureString();
				for (int i = 0; i < value.Length; i++)
				{
					secureString.AppendChar(value[i]);
				}

				secureString.MakeReadOnly();

				return secureString;
			}
			finally
			{
				// Dispose parameter if desired
				if (disposeParameter)
				{
					if (value != null)
					{
						OverwriteString(value);
						value = null;
					}
				}
			}
		}

		#endregion GetSecureStringFromString

		#region GetStringFromSecureString

		/// <summary>
		/// Converts the secure string to a string.
		/// </summary>
		/// <param name="value">The secure string.</param>
		/// <returns>Read-only regular cleartext representation of the secure string.</returns>
		public static string GetStringFromSecureString(SecureString value)
		{
			return GetStringFromSecureString(value, false);
		}

		/// <summary>
		/// Converts the secure string parameter to a non-secure cleartext equivalent.
		/// </summary>
		/// <param name="value">The SecureString.</param>
		/// <param name="disposeParameter">if set to <c>true</c> [dispose parameter].</param>
		/// <returns>Read-only regular cleartext representation of the secure string.</returns>
		/// <remarks>
		/// SecureString is the simplest form of storing a password or any other confidential data within a process.
		/// To read it back it is not safe to read as an ordinary string because of garbage collection.
		/// We will use the Marshal class to convert it to a binary string (bstr) and that will clear it.
		/// Please dispose the SecureString afterwards if you want to keep it safe.
		/// </remarks>
		public static string GetStringFromSecureString(SecureString value, bool disposeParameter)
		{
			#region Parameter validation

			if (value == null)
			{
				return string.Empty;
			}

			if (value.Length == 0)
			{
				return string.Empty;
			}

			#endregion Parameter validation

			var valuePointer = IntPtr.Zero;
			string retVal = string.Empty;

			try
			{
				valuePointer = System.Runtime.InteropServices.Marshal.SecureStringToBSTR(value);
				retVal = System.Runtime.InteropServices.Marshal.PtrToStringBSTR(valuePointer);
			}
			finally
			{
				// Dispose parameter if desired
				if (disposeParameter)
				{
					if (value != null)
					{
						value.Dispose();
						value = null;
					}
				}

				System.Runtime.InteropServices.Marshal.ZeroFreeBSTR(valuePointer);
			}

			return retVal;
		}

		#endregion GetStringFromSecureString

		#endregion Helper functions

		#region Triple DES

		#region DecryptFile

		/// <summary>
		/// Triples the DES decrypt file.
		/// Decrypts bytes.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		/// <returns>Decrypted byte array.</returns>
		public byte[] TripleDESDecryptFile(string filePath)
		{
			#region Parameter validation

			if (String.IsNullOrWhiteSpace(filePath))
			{
				throw new ArgumentNullException(nameof(filePath));
			}

			filePath = filePath.Trim();

			var invalidpathChars = Path.GetInvalidPathChars();

			for (int i = 0; i < invalidpathChars.Length; i++)
			{
				char c = invalidpathChars[i];

				if (filePath.Contains(c.ToString()))
				{
					throw new InvalidDataException(filePath);
				}
			}

			if (!File.Exists(filePath))
			{
				throw new FileNotFoundException(String.Format(CultureInfo.InvariantCulture, Resources.FileNotFoundException, filePath));
			}

			#endregion Parameter validation

			byte[] encryptedBytes = null;

			try
			{
				using (FileStream fileStream = new FileStream(filePath, FileMode.Open))
				{
					encryptedBytes = new byte[fileStream.Length];
					fileStream.Read(encryptedBytes, 0, encryptedBytes.Length);
				}

				return TripleDESDecryptByteArray(encryptedBytes);
			}
			finally
			{
				OverwriteByteArray(encryptedBytes);
				encryptedBytes = null;
			}
		}

		/// <summary>
		/// Triples the DES decrypt file.
		/// Decrypts bytes.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		/// <param name="decryptedData">The decrypted data.</param>
		public void TripleDESDecryptFile(string filePath, ref MemoryStream decryptedData)
		{
			#region Parameter validation

			if (String.IsNullOrWhiteSpace(filePath))
			{
				throw new ArgumentNullException(nameof(filePath));
			}

			filePath = filePath.Trim();

			char[] filePathChars = Path.GetInvalidPathChars();

			for (int i = 0; i < filePathChars.Length; i++)
			{
				char c = filePathChars[i];

				if (filePath.Contains(c.ToString()))
				{
					throw new InvalidDataException(filePath);
				}
			}

			if (!File.Exists(filePath))
			{
				throw new FileNotFoundException(String.Format(CultureInfo.InvariantCulture, Resources.FileNotFoundException, filePath));
			}

            #endregion Parameter validation

            byte[] encryptedBytes = null;

            try
            {
                using (FileStream fileStream = new FileStream(filePath, FileMode.Open))
                {
                    encryptedBytes = new byte[fileStream.Length];
                    fileStream.Read(encryptedBytes, 0, encryptedBytes.Length);
                }

                encryptedBytes = TripleDESDecryptByteArray(encryptedBytes);
                decryptedData = new MemoryStream(encryptedBytes.Length);
                decryptedData.Write(encryptedBytes, 0, encryptedBytes.Length);
                decryptedData.Flush();
                decryptedData.Position = 0;
            }
            finally
            {
                OverwriteByteArray(encryptedBytes);
                encryptedBytes = null;
            }
        }

		/// <summary>
		/// Triples the DES decrypt file.
		/// Decrypts bytes.
		/// Base64 decoding can be done however since we discourage that do not use it in this method.
		/// </summary>
		/// <param name="sourceFile">The source file.</param>
		/// <param name="destinationFile">The destination file.</param>
		public void TripleDESDecryptFile(string sourceFile, string destinationFile)
		{
			#region Parameter validation

			if (String.IsNullOrWhiteSpace(sourceFile))
			{
				throw new ArgumentNullException(nameof(sourceFile));
			}

			if (String.IsNullOrWhiteSpace(destinationFile))
			{
				throw new ArgumentNullException(nameof(destinationFile));
			}

			#region Pre-processing parameters

			sourceFile = sourceFile.Trim();
			destinationFile = destinationFile.Trim();

			#endregion Pre-processing parameters

			char[] filePathChars = Path.GetInvalidPathChars();

			for (int i = 0; i < filePathChars.Length; i++)
			{
				char c = filePathChars[i];

				if (sourceFile.Contains(c.ToString()))
				{
					throw new InvalidDataException(sourceFile);
				}

				if (destinationFile.Contains(c.ToString()))
				{
					throw new InvalidDataException(destinationFile);
				}
			}

			if (!File.Exists(sourceFile))
			{
				throw new FileNotFoundException(sourceFile);
			}

			#endregion Parameter validation

			byte[] encryptedBytes = null;

			try
			{
				using (FileStream fileStreamOfEncryptedFile = new FileStream(sourceFile, FileMode.Open))
				{
					encryptedBytes = new byte[fileStreamOfEncryptedFile.Length];
					fileStreamOfEncryptedFile.Read(encryptedBytes, 0, encryptedBytes.Length);
				}

				encryptedBytes = TripleDESDecryptByteArray(encryptedBytes);

				using (FileStream fileStreamOfDecryptedFile = new FileStream(destinationFile, FileMode.Create))
				{
					fileStreamOfDecryptedFile.Write(encryptedBytes, 0, encryptedBytes.Length);
					fileStreamOfDecryptedFile.Flush();
				}
			}
			finally
			{
				OverwriteByteArray(encryptedBytes);
				encryptedBytes = null;
			}
		}

		#endregion DecryptFile

		#region DecryptString

		/// <summary>
		/// Decrypts a string.
		/// </summary>
		/// <param name="value">The string value to be decrypted.</param>
		/// <param name="codePage">
		/// The codepage. Choose 16 bits encoding for unicode characters for reliable results.
		/// </param>
		/// <param name="isBase64">
		/// Is the given encrypted string a Base64 encoded string.
		/// </param>
		/// <param name="isBase64ForWeb">if set to <c>true</c> [is base64 for web].</param>
		/// <returns>Decrypted string value.</returns>
		/// <example>To generate the encrypted string with a compatible codepage run: [System.Convert]::[Convert]::ToBase64String([System.Text.Encoding]::GetEncoding(65001).GetBytes($value))</example>
		public string TripleDESDecryptString(string value, int codePage, bool isBase64, bool isBase64ForWeb)
		{
			#region Parameter validation

			if (String.IsNullOrWhiteSpace(value))
			{
				throw new ArgumentNullException(nameof(value));
			}

			if (codePage < 0 || codePage > 0xffff)
			{
				throw new ArgumentOutOfRangeException("codePage", Resources.ArgumentOutOfRangeException_Parameter);
			}

			#endregion Parameter validation

			byte[] base64Bytes = null;

			try
			{
				// Backup from browser
				if (isBase64ForWeb)
				{
					value = value.Replace("_2D", "-");
					value = value.Replace("_3D", "=");
				}

				if (isBase64)
				{
					base64Bytes = System.Convert.FromBase64String(value);
				}
				else
				{
					base64Bytes = Encoding.GetEncoding(codePage).GetBytes(value);
				}

				base64Bytes = TripleDESDecryptByteArray(base64Bytes);

				return Encoding.GetEncoding(codePage).GetString(base64Bytes);
			}
			finally
			{
				OverwriteByteArray(base64Bytes);
				base64Bytes = null;
			}
		}

		#endregion DecryptString

		#region EncryptFile

		/// <summary>
		/// Encrypts a file.
		/// </summary>
		/// <param name="filePath">Path to file that will be encrypted/decrypted.</param>
		/// <returns>Encrypted/decrypted bytes.</returns>
		public byte[] TripleDESEncryptFile(string filePath)
		{
			#region Parameter validation

			if (String.IsNullOrWhiteSpace(filePath))
			{
				throw new ArgumentNullException(nameof(filePath));
			}

			filePath = filePath.Trim();

			char[] filePathChars = Path.GetInvalidPathChars();

			for (int i = 0; i < filePathChars.Length; i++)
			{
				char c = filePathChars[i];

				if (filePath.Contains(c.ToString()))
				{
					throw new InvalidDataException(filePath);
				}
			}

			if (!File.Exists(filePath))
			{
				throw new FileNotFoundException(String.Format(CultureInfo.InvariantCulture, Resources.FileNotFoundException, filePath));
			}

			#endregion Parameter validation

			byte[] decryptedBytes = null;

			try
			{
				using (FileStream fileStream = new FileStream(filePath, FileMode.Open))
				{
					decryptedBytes = new byte[fileStream.Length];
					fileStream.Read(decryptedBytes, 0, decryptedBytes.Length);
				}

				return TripleDESEncryptByteArray(decryptedBytes);
			}
			finally
			{
				OverwriteByteArray(decryptedBytes);
				decryptedBytes = null;
			}
		}

		/// <summary>
		/// Encrypts a file.
		/// </summary>
		/// <param name="filePath">The file path of the file that needs to be encrypted.</param>
		/// <param name="encryptedData">The encrypted data (ref holds the encrypted stream).</param>
		public void TripleDESEncryptFile(string filePath, ref MemoryStream encryptedData)
		{
			#region Parameter validation

			if (String.IsNullOrWhiteSpace(filePath))
			{
				throw new ArgumentNullException(nameof(filePath));
			}

			filePath = filePath.Trim();

			char[] filePathChars = Path.GetInvalidPathChars();

			for (int i = 0; i < filePathChars.Length; i++)
			{
				char c = filePathChars[i];

				if (filePath.Contains(c.ToString()))
				{
					throw new InvalidDataException(filePath);
				}
			}

			if (!File.Exists(filePath))
			{
				throw new FileNotFoundException(String.Format(CultureInfo.InvariantCulture, Resources.FileNotFoundException, filePath));
			}

            #endregion Parameter validation

            byte[] decryptedBytes = null;

            try
            {
                using (FileStream fileStream = new FileStream(filePath, FileMode.Open))
                {
                    decryptedBytes = new byte[fileStream.Length];
                    fileStream.Read(decryptedBytes, 0, decryptedBytes.Length);
                }

                decryptedBytes = TripleDESEncryptByteArray(decryptedBytes);
                encryptedData = new MemoryStream(decryptedBytes.Length);
                encryptedData.Write(decryptedBytes, 0, decryptedBytes.Length);
                encryptedData.Flush();
                encryptedData.Position = 0;
            }
            finally
            {
                OverwriteByteArray(decryptedBytes);
                decryptedBytes = null;
            }
        }

		/// <summary>
		/// Encrypts a file.
		/// </summary>
		/// <param name="sourceFile">The source file.</param>
		/// <param name="destinationFile">The destination file.</param>
		public void TripleDESEncryptFile(string sourceFile, string destinationFile)
		{
			#region Parameter validation

			if (String.IsNullOrWhiteSpace(sourceFile))
			{
				throw new ArgumentNullException(nameof(sourceFile));
			}

			if (String.IsNullOrWhiteSpace(destinationFile))
			{
				throw new ArgumentNullException(nameof(destinationFile));
			}

			#region Pre-processing parameters

			sourceFile = sourceFile.Trim();
			destinationFile = destinationFile.Trim();

			#endregion Pre-processing parameters

			char[] filePathChars = Path.GetInvalidPathChars();

			for (int i = 0; i < filePathChars.Length; i++)
			{
				char c = filePathChars[i];

				if (sourceFile.Contains(c.ToString()))
				{
					throw new InvalidDataException(sourceFile);
				}

				if (destinationFile.Contains(c.ToString()))
				{
					throw new InvalidDataException(destinationFile);
				}
			}

			if (!File.Exists(sourceFile))
			{
				throw new FileNotFoundException(sourceFile);
			}

			#endregion Parameter validation

			byte[] decryptedBytes = null;

			try
			{
				using (FileStream fileStreamOfDecryptedFile = new FileStream(sourceFile, FileMode.Open))
				{
					decryptedBytes = new byte[fileStreamOfDecryptedFile.Length];
					fileStreamOfDecryptedFile.Read(decryptedBytes, 0, decryptedBytes.Length);
				}

				decryptedBytes = TripleDESEncryptByteArray(decryptedBytes);

				using (FileStream fileStreamOfEncryptedFile = new FileStream(destinationFile, FileMode.Create))
				{
					fileStreamOfEncryptedFile.Write(decryptedBytes, 0, decryptedBytes.Length);
					fileStreamOfEncryptedFile.Flush();
				}
			}
			finally
			{
				OverwriteByteArray(decryptedBytes);
				decryptedBytes = null;
			}
		}

		#endregion EncryptFile

		#region EncryptString

		/// <summary>
		/// Encrypts a string.
		/// Can achieve better security by changing the key and vector.
		/// Increase the fuzzyness by making the vectors and keys per user unique or even per message (sacrifices performance).
		/// </summary>
		/// <param name="value">The string value to be encrypted.</param>
		/// <param name="codePage">
		/// The codepage. Choose 16 bits encoding for unicode characters for reliable results.
		/// </param>
		/// <param name="makeBase64">
		/// Return the string in Base64 format.
		/// This format has your encrypted string in a flat string and it can be used on windows and browsers.
		/// Keep this value false if using for browsers, no decode available in both.
		/// </param>
		/// <param name="makeBase64ForWeb">
		/// Return the string in Base64 format, compatible with browsers.
		/// This option overrules MakeBase64.
		/// Keep this value false if using for windows computers.
		/// </param>
		/// <returns>Encrypted string value.</returns>
		public string TripleDESEncryptString(SecureString value, int codePage, bool makeBase64, bool makeBase64ForWeb)
		{
			#region Parameter validation

			bool valid = ((value == null) || (value.Length == 0));

			if (valid)
			{
				throw new ArgumentNullException(nameof(value));
			}

			if (codePage < 0 || codePage > 0xffff)
			{
				throw new ArgumentOutOfRangeException("codePage", Resources.ArgumentOutOfRangeException_Parameter);
			}

			#endregion Parameter validation

			string plainText = GetStringFromSecureString(value);
			byte[] base64Bytes = new byte[value.Length];

			string returnValue;

			try
			{
				base64Bytes = TripleDESEncryptByteArray(Encoding.GetEncoding(codePage).GetBytes(plainText));
				OverwriteString(plainText);

				if (makeBase64)
				{
					plainText = System.Convert.ToBase64String(base64Bytes);
				}
				else
				{
					plainText = Encoding.GetEncoding(codePage).GetString(base64Bytes);
				}

				// Backup from browser
				if (makeBase64ForWeb)
				{
					plainText = plainText.Replace("-", "_2D");
					plainText = plainText.Replace("=", "_3D");
				}

				returnValue = plainText;
			}
			finally
			{
				OverwriteByteArray(base64Bytes);
				base64Bytes = null;
				value = null;
			}

			return returnValue;
		}

		/// <summary>
		/// Encrypts a string.
		/// Can achieve better security by changing the key and vector.
		/// Increase the fuzzyness by making the vectors and keys per user unique or even per message (sacrifices performance).
		/// </summary>
		/// <param name="value">The string value to be encrypted.</param>
		/// <param name="codePage">
		/// The codepage. Choose 16 bits encoding for unicode characters for reliable results.
		/// </param>
		/// <param name="makeBase64">
		/// Return the string in Base64 format.
		/// This format has your encrypted string in a flat string and it can be used on windows and browsers.
		/// Keep this value false if using for browsers, no decode available in both.
		/// </param>
		/// <param name="makeBase64ForWeb">
		/// Return the string in Base64 format, compatible with browsers.
		/// This option overrules MakeBase64.
		/// Keep this value false if using for windows computers.
		/// </param>
		/// <returns>Encrypted string value.</returns>
		public string TripleDESEncryptString(string value, int codePage, bool makeBase64, bool makeBase64ForWeb)
		{
			#region Parameter validation

			if (String.IsNullOrWhiteSpace(value))
			{
				throw new ArgumentNullException(nameof(value));
			}

			if (codePage < 0 || codePage > 0xffff)
			{
				throw new ArgumentOutOfRangeException("codePage", Resources.ArgumentOutOfRangeException_Parameter);
			}

			#endregion Parameter validation

			byte[] base64Bytes = new byte[value.Length];

			string returnValue;

			try
			{
				base64Bytes = TripleDESEncryptByteArray(Encoding.GetEncoding(codePage).GetBytes(value));

				if (makeBase64)
				{
					value = System.Convert.ToBase64String(base64Bytes);
				}
				else
				{
					value = Encoding.GetEncoding(codePage).GetString(base64Bytes);
				}

				// Backup from browser
				if (makeBase64ForWeb)
				{
					value = value.Replace("-", "_2D");
					value = value.Replace("=", "_3D");
				}

				returnValue = value;
			}
			finally
			{
				OverwriteByteArray(base64Bytes);
				base64Bytes = null;
				value = null;
			}

			return returnValue;
		}

		#endregion EncryptString

		#region TripleDESEncryptByteArray

		/// <summary>
		/// Triples the DES encrypt byte array.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>Encrypted byte array.</returns>
		public byte[] TripleDESEncryptByteArray(byte[] value)
		{
			#region Parameter validation

			if (value == null)
			{
				throw new ArgumentNullException(nameof(value));
			}

			if (value.Length == 0)
			{
				throw new ArgumentNullException(nameof(value));
			}

			#endregion Parameter validation

			byte[] key = GetByteArrayFromSecureString(this.cryptoKey);
			byte[] vector = GetByteArrayFromSecureString(this.cryptoVector);

			TripleDESCryptoServiceProvider tripleDES = new TripleDESCryptoServiceProvider();
			byte[] test = null;

			try
			{
				using (var encryptor = tripleDES.CreateEncryptor(key, vector))
				using (var ms = new MemoryStream())
				using (var cryptoStream = new CryptoStream(ms, encryptor, CryptoStreamMode.Write)) 
				{
					cryptoStream.Write(value, 0, value.Length);
					cryptoStream.FlushFinalBlock();
					ms.Position = 0;
					test = new byte[ms.Length];
					ms.Read(test, 0, test.Length);
				}
			}
			finally
			{
				tripleDES.Clear();
				OverwriteByteArray(key);
				OverwriteByteArray(vector);
				tripleDES = null;
				key = null;
				vector = null;
			}

			return test;
		}

		#endregion TripleDESEncryptByteArray

		#region TripleDESDecryptByteArray

		/// <summary>
		/// Triples the DES decrypt byte array.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>Decrypted byte array.</returns>
		public byte[] TripleDESDecryptByteArray(byte[] value)
		{
			#region Parameter validation

			if (value == null)
			{
				throw new ArgumentNullException(nameof(value));
			}

			if (value.Length == 0)
			{
				return value;
			}

			#endregion Parameter validation

			byte[] key = GetByteArrayFromSecureString(this.cryptoKey);
			byte[] vector = GetByteArrayFromSecureString(this.cryptoVector);

			TripleDESCryptoServiceProvider tripleDES = new TripleDESCryptoServiceProvider();
			byte[] test = null;

			try
			{
				using (var decryptor = tripleDES.CreateDecryptor(key, vector))
				using (var ms = new MemoryStream())
				using (var cryptoStream = new CryptoStream(ms, decryptor, CryptoStreamMode.Write)) 
				{
					cryptoStream.Write(value, 0, value.Length);
					cryptoStream.FlushFinalBlock();
					ms.Position = 0;
					test = new byte[ms.Length];
					ms.Read(test, 0, test.Length);
					OverwriteByteArray(ms.GetBuffer());
				}
			}
			finally
			{
				tripleDES.Clear();
				OverwriteByteArray(key);
				OverwriteByteArray(vector);
				tripleDES = null;
				key = null;
				vector = null;
			}

			return test;
		}

		#endregion TripleDESDecryptByteArray

		#endregion Triple DES

		#endregion Encryption/Decryption
	}
}
