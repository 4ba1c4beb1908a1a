using System;
using System.IO;
using System.Text;
using System.Data;
using System.Security.Cryptography;
using System.Security;

/// <summary>
/// This static class helps in encrypting and decrypting data with the Triple DES algorythm
/// </summary>
namespace NORREFEN.Helper
{
    public static partial class CryptTripleDES
    {
        #region Decrypt... methods

        #region Decrypt... methods on byte type

        /// <summary>
        /// Decrypt the input encrypted byte array with the given key, with the default InitVector
        /// </summary>
        /// <param name="input">the encrypted data that needs to be decrypted</param>
        /// <param name="key">the encryption key that needs to be used</param>
        /// <returns>decrypted byte array</returns>
        public static byte[] Decrypt(byte[] input, String key)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (input.Length == 0)
                throw new ArgumentException(String.Format(CryptTripleDESResources.ArgumentExceptionLengthNull, "input"), "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);

            return Decrypt(input, key, GetDefaultInitVector());
        }

        /// <summary>
        /// Decrypt the input encrypted byte array with the given key and initialization vector (salt)
        /// </summary>
        /// <param name="input">the encrypted data that needs to be decrypted</param>
        /// <param name="key">the encryption key that needs to be used</param>
        /// <param name="initVector">the initlaization vector (salt) as any string; exactly 8 or 16 characters</param>
        /// <returns>decrypted byte array</returns>
        public static byte[] Decrypt(byte[] input, String key, String initVector)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (input.Length == 0)
                throw new ArgumentException(String.Format(CryptTripleDESResources.ArgumentExceptionLengthNull, "input"), "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);
            if (string.IsNullOrEmpty(initVector))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "initVector");
            if (!IsValidInitVector(initVector))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidInitVector);

            byte[] decryptedBytes = null;
            TripleDESCryptoServiceProvider tDes = new TripleDESCryptoServiceProvider();
            MemoryStream mStream = new MemoryStream();

            using (ICryptoTransform encryptor = tDes.CreateDecryptor(Encoding.GetEncoding(1252).GetBytes(key), Encoding.GetEncoding(1252).GetBytes(initVector)))
            {
                using (CryptoStream cStream = new CryptoStream(mStream, encryptor, CryptoStreamMode.Write))
                {
                    cStream.Write(input, 0, input.Length);
                    cStream.FlushFinalBlock();
                    mStream.Position = 0;
                    decryptedBytes = new Byte[mStream.Length];
                    mStream.Read(decryptedBytes, 0, decryptedBytes.Length);
                }
            }

            return decryptedBytes;
        }

        #endregion Decrypt... methods on byte type

        #region Decrypt... methods on stream type

        /// <summary>
        /// Decrypt the input encrypted stream with the given key, with the default InitVector
        /// </summary>
        /// <param name="input">the encrypted stream that needs to be decrypted</param>
        /// <param name="key">the encryption key that needs to be used</param>
        /// <returns>the decrypted byte array</returns>
        public static byte[] Decrypt(Stream input, String key)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (input.Length == 0)
                throw new ArgumentException(String.Format(CryptTripleDESResources.ArgumentExceptionLengthNull, "input"), "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);

            byte[] inputBytes = new byte[input.Length];
            input.Position = 0;
            input.Read(inputBytes, 0, inputBytes.Length);

            return Decrypt(inputBytes, key, GetDefaultInitVector());
        }

        /// <summary>
        /// Decrypt the input encrypted stream with the given key and initialization vector (salt)
        /// </summary>
        /// <param name="input">the encrypted stream that needs to be decrypted</param>
        /// <param name="key">the encryption key that needs to be used</param>
        /// <param name="initVector">the initlaization vector (salt) as any string; exactly 8 or 16 characters</param>
        /// <returns>the decrypted byte array</returns>
        public static byte[] Decrypt(Stream input, String key, String initVector)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (input.Length == 0)
                throw new ArgumentException(String.Format(CryptTripleDESResources.ArgumentExceptionLengthNull, "input"), "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);
            if (string.IsNullOrEmpty(initVector))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "initVector");
            if (!IsValidInitVector(initVector))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidInitVector);

            byte[] inputBytes = new byte[input.Length];
            input.Position = 0;
            input.Read(inputBytes, 0, inputBytes.Length);

            return Decrypt(inputBytes, key, initVector);
        }

        #endregion Decrypt... methods on stream type

        #region Decrypt... methods on string type

        /// <summary>
        /// Decrypt the input encrypted string with the given key, with the default InitVector
        /// </summary>
        /// <param name="input">the encrypted string that needs to be decrypted</param>
        /// <param name="key">the encryption key that needs to be used</param>
        /// <returns>the decrypted byte array</returns>
        public static byte[] Decrypt(String input, String key)
        {
            if (String.IsNullOrEmpty(input))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);

            // Use encoder to maintain extended ASCII characters that code < 256
            return Decrypt(System.Text.Encoding.GetEncoding(1252).GetBytes(input), key, GetDefaultInitVector());
        }

        /// <summary>
        /// Decrypt the input encrypted string with the given key and initialization vector (salt)
        /// </summary>
        /// <param name="input">the encrypted string that needs to be decrypted</param>
        /// <param name="key">the encryption key that needs to be used</param>
        /// <param name="initVector">the initlaization vector (salt) as any string; exactly 8  or 16 characters</param>
        /// <returns>the decrypted byte array</returns>
        public static byte[] Decrypt(String input, String key, String initVector)
        {
            if (String.IsNullOrEmpty(input))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);
            if (String.IsNullOrEmpty(initVector))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "initVector");
            if (!IsValidInitVector(initVector))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidInitVector);

            return Decrypt(System.Text.Encoding.GetEncoding(1252).GetBytes(input), key, initVector);
        }
        #endregion Decrypt... methods on string type

        #region Decrypt... More on file base methods

        /// <summary>
        /// Simple file based decryption function
        /// </summary>
        /// <param name="fileNameSource">source file name that needs to be derived</param>
        /// <param name="fileNameDestination">desitination file name where the decrypted content is to be saved</param>
        /// <param name="key">the encryption/decryption key</param>
        public static void DecryptFile(String fileNameSource, String fileNameDestination, String key)
        {
            if (String.IsNullOrEmpty(fileNameSource))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "fileNameSource");
            if (!File.Exists(fileNameSource))
                throw new FileNotFoundException(String.Format(CryptTripleDESResources.FileNotFoundException, fileNameSource));
            if (String.IsNullOrEmpty(fileNameDestination))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "fileNameDestination");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);

            DecryptFile(fileNameSource, fileNameDestination, key, GetDefaultInitVector());
        }

        /// <summary>
        /// Simple file based decryption function
        /// </summary>
        /// <param name="fileNameSource">input file name</param>
        /// <param name="fileNameDestination">Output file name</param>
        /// <param name="key">Decryption key</param>
        /// <param name="initVector">Initialization vector</param>
        public static void DecryptFile(string fileNameSource, String fileNameDestination, String key, String initVector)
        {
            if (String.IsNullOrEmpty(fileNameSource))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "fileNameSource");
            if (!File.Exists(fileNameSource))
                throw new FileNotFoundException(String.Format(CryptTripleDESResources.FileNotFoundException, fileNameSource));
            if (String.IsNullOrEmpty(fileNameDestination))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "fileNameDestination");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);
            if (String.IsNullOrEmpty(initVector))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "initVector");
            if (!IsValidInitVector(initVector))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidInitVector);

            byte[] fileContent;
            using (FileStream fStream = new FileStream(fileNameSource, FileMode.Open))
            {
                fileContent = new Byte[fStream.Length];
                fStream.Read(fileContent, 0, fileContent.Length);
            }
            if (fileContent.Length == 0)
                throw new InvalidDataException(CryptTripleDESResources.InvalidDataExceptionFileEmpty);
            fileContent = Decrypt(fileContent, key, initVector);

            using (FileStream fStream = new FileStream(fileNameDestination, FileMode.Create))
            {
                fStream.Write(fileContent, 0, fileContent.Length);
            }
        }

        /// <summary>
        /// Simple file based decryption to a DataSet function
        /// </summary>
        /// <param name="fileName">source file name that needs to be derived</param>
        /// <param name="key">the encryption/decryption key</param>
        /// <returns>Decrypted DataSet</returns>
        public static DataSet DecryptFileToDataSet(String fileName, String key)
        {
            if (String.IsNullOrEmpty(fileName))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "fileName");
            if (!File.Exists(fileName))
                throw new FileNotFoundException(String.Format(CryptTripleDESResources.FileNotFoundException, fileName));
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);

            return DecryptFileToDataSet(fileName, key, GetDefaultInitVector());
        }

        /// <summary>
        /// Simple file based decryption to a DataSet function
        /// </summary> 
        /// <param name="fileName">input file name which contains encrypted data</param>
        /// <param name="key">Decryption key</param>
        /// <param name="initVector">the initlaization vector (salt) as any string; exactly 8 or 16 characters</param>
        /// <returns>Decrypted DataSet</returns>
        public static DataSet DecryptFileToDataSet(String fileName, String key, String initVector)
        {
            if (String.IsNullOrEmpty(fileName))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "fileName");
            if (!File.Exists(fileName))
                throw new FileNotFoundException(String.Format(CryptTripleDESResources.FileNotFoundException, fileName));
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);
            if (String.IsNullOrEmpty(initVector))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "initVector");
            if (!IsValidInitVector(initVector))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidInitVector);

            byte[] fileContent;
            using (FileStream fStream = new FileStream(fileName, FileMode.Open))
            {
                fileContent = new Byte[fStream.Length];
                fStream.Read(fileContent, 0, fileContent.Length);
            }
            if (fileContent.Length == 0)
                throw new InvalidDataException(CryptTripleDESResources.InvalidDataExceptionFileEmpty);
            fileContent = Decrypt(fileContent, key, initVector);

            DataSet ds = new DataSet();
            using (MemoryStream mStream = new MemoryStream())
            {
                mStream.Write(fileContent, 0, fileContent.Length);
                mStream.Position = 0;
                ds.ReadXml(mStream, XmlReadMode.ReadSchema);
            }
            return ds;
        }

        /// <summary>
        /// Simple file based decryption to a decryted byte stream
        /// </summary>
        /// <param name="fileName">source file name that needs to be derived</param>
        /// <param name="key">the encryption/decryption key</param>
        /// <returns>the decrypted stream</returns>
        public static MemoryStream DecryptFileToStream(String fileName, String key)
        {
            if (String.IsNullOrEmpty(fileName))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "fileName");
            if (!File.Exists(fileName))
                throw new FileNotFoundException(String.Format(CryptTripleDESResources.FileNotFoundException, fileName));
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);

            return DecryptFileToStream(fileName, key, GetDefaultInitVector());
        }

        /// <summary>
        /// Simple file based decryption to a decryted byte stream
        /// </summary>
        /// <param name="fileName">input file name which contains encrypted data</param>
        /// <param name="key">the encryption/decryption key</param>
        /// <param name="initVector">the initlaization vector (salt) as any string; exactly 8 or 16 characters</param>
        /// <returns>the decrypted stream</returns>
        public static MemoryStream DecryptFileToStream(String fileName, String key, String initVector)
        {
            if (String.IsNullOrEmpty(fileName))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "fileName");
            if (!File.Exists(fileName))
                throw new FileNotFoundException(String.Format(CryptTripleDESResources.FileNotFoundException, fileName));

            // Decrypt(Stream, ...) checks the content, the key and the init vector.
            using (FileStream fStream = new FileStream(fileName, FileMode.Open))
                return new MemoryStream(Decrypt(fStream, key, initVector));
        }

        #endregion Decrypt... More file base methods
        #region Decrypt... Base64 methods

        /// <summary>
        /// Decrypt the input base64 encoded encrypted data with the given key, with the default InitVector
        /// </summary>
        /// <param name="input">byte array of the encrypted data</param>
        /// <param name="key">the encryption key that needs to be used</param>
        /// <returns>the decrypted string</returns>
        public static String DecryptFromBase64String(byte[] input, String key)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (input.Length == 0)
                throw new ArgumentException(String.Format(CryptTripleDESResources.ArgumentExceptionLengthNull, "input"), "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);

            String ss = System.Text.Encoding.GetEncoding(1252).GetString(input)
                .Replace(CryptTripleDESResources.StringReplacerOld1, CryptTripleDESResources.StringReplacerNew1)
                .Replace(CryptTripleDESResources.StringReplacerOld2, CryptTripleDESResources.StringReplacerNew2);

            return System.Text.Encoding.GetEncoding(1252).GetString
                (Decrypt(Convert.FromBase64String(ss), key, GetDefaultInitVector()));
        }

        /// <summary>
        /// Decrypt the input base64 encoded encrypted data with the given key and initialization vector (salt)
        /// </summary>
        /// <param name="input">byte array of the encrypted data</param>
        /// <param name="key">the encryption key that needs to be used</param>
        /// <param name="initVector">the initlaization vector (salt) as any string; exactly 8 or 16 characters</param>
        /// <returns>the decrypted string</returns>
        public static String DecryptFromBase64String(byte[] input, String key, String initVector)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (input.Length == 0)
                throw new ArgumentException(String.Format(CryptTripleDESResources.ArgumentExceptionLengthNull, "input"), "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);
            if (String.IsNullOrEmpty(initVector))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "initVector");
            if (!IsValidInitVector(initVector))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidInitVector);

            String ss = System.Text.Encoding.GetEncoding(1252).GetString(input)
                .Replace(CryptTripleDESResources.StringReplacerOld1, CryptTripleDESResources.StringReplacerNew1)
                .Replace(CryptTripleDESResources.StringReplacerOld2, CryptTripleDESResources.StringReplacerNew2);

            return System.Text.Encoding.GetEncoding(1252).GetString(
                Decrypt(Convert.FromBase64String(ss), key, initVector));
        }

        /// <summary>
        /// Decrypt the input base64 encoded encrypted data with the given key, with the default InitVector
        /// </summary>
        /// <param name="input">memory stream that contains encrypted data in base64 format</param>
        /// <param name="key">the encryption key that needs to be used</param>
        /// <returns>the decrypted string</returns>
        public static String DecryptFromBase64String(MemoryStream input, String key)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (input.Length == 0)
                throw new ArgumentException(String.Format(CryptTripleDESResources.ArgumentExceptionLengthNull, "input"), "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);

            String ss = System.Text.Encoding.GetEncoding(1252).GetString(input.ToArray())
                .Replace(CryptTripleDESResources.StringReplacerOld1, CryptTripleDESResources.StringReplacerNew1)
                .Replace(CryptTripleDESResources.StringReplacerOld2, CryptTripleDESResources.StringReplacerNew2);

            return System.Text.Encoding.GetEncoding(1252).GetString(Decrypt(Convert.FromBase64String(ss),
                key, GetDefaultInitVector()));
        }

        /// <summary>
        /// Decrypt the input base64 encoded encrypted data with the given key and initialization vector (salt)
        /// </summary>
        /// <param name="input">memory stream that contains encrypted data in base64 format</param>
        /// <param name="key">the encryption key that needs to be used</param>
        /// <param name="initVector">the initlaization vector (salt) as any string; exactly 8 or 16 characters</param>
        /// <returns>the decrypted string</returns>
        public static String DecryptFromBase64String(MemoryStream input, String key, String initVector)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (input.Length == 0)
                throw new ArgumentException(String.Format(CryptTripleDESResources.ArgumentExceptionLengthNull, "input"), "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);
            if (String.IsNullOrEmpty(initVector))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "initVector");
            if (!IsValidInitVector(initVector))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidInitVector);

            String ss = System.Text.Encoding.GetEncoding(1252).GetString(input.ToArray())
                .Replace(CryptTripleDESResources.StringReplacerOld1, CryptTripleDESResources.StringReplacerNew1)
                .Replace(CryptTripleDESResources.StringReplacerOld2, CryptTripleDESResources.StringReplacerNew2);

            return System.Text.Encoding.GetEncoding(1252).GetString(Decrypt(Convert.FromBase64String(ss),
                key, initVector));
        }

        public static String DecryptFromBase64String(String input, String key)
        {
            if (String.IsNullOrEmpty(input))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);

            input = input.Replace(CryptTripleDESResources.StringReplacerOld1, CryptTripleDESResources.StringReplacerNew1);
            input = input.Replace(CryptTripleDESResources.StringReplacerOld2, CryptTripleDESResources.StringReplacerNew2);

            return System.Text.Encoding.GetEncoding(1252).GetString(Decrypt(Convert.FromBase64String(input),
                key, GetDefaultInitVector()));
        }

        public static String DecryptFromBase64String(String input, String key, String initVector)
        {
            if (String.IsNullOrEmpty(input))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);
            if (String.IsNullOrEmpty(initVector))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "initVector");
            if (!IsValidInitVector(initVector))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidInitVector);

            input = input.Replace(CryptTripleDESResources.StringReplacerOld1, CryptTripleDESResources.StringReplacerNew1);
            input = input.Replace(CryptTripleDESResources.StringReplacerOld2, CryptTripleDESResources.StringReplacerNew2);

            return System.Text.Encoding.GetEncoding(1252).GetString(Decrypt(Convert.FromBase64String(input),
                key, initVector));
        }
        #endregion Decrypt... Base64 methods

        #region Decrypt... ToString methods
        public static String DecryptToString(byte[] input, String key)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (input.Length == 0)
                throw new ArgumentException(String.Format(CryptTripleDESResources.ArgumentExceptionLengthNull, "input"), "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);

            return System.Text.Encoding.GetEncoding(1252).GetString(Decrypt(input, key, GetDefaultInitVector()));
        }

        public static String DecryptToString(byte[] input, String key, String initVector)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (input.Length == 0)
                throw new ArgumentException(String.Format(CryptTripleDESResources.ArgumentExceptionLengthNull, "input"), "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);
            if (String.IsNullOrEmpty(initVector))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "initVector");
            if (!IsValidInitVector(initVector))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidInitVector);

            return System.Text.Encoding.GetEncoding(1252).GetString(Decrypt(input, key, initVector));
        }

        public static String DecryptToString(MemoryStream input, String key)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (input.Length == 0)
                throw new ArgumentException(String.Format(CryptTripleDESResources.ArgumentExceptionLengthNull, "input"), "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);

            return System.Text.Encoding.GetEncoding(1252).GetString(Decrypt(input.ToArray(), key,
                GetDefaultInitVector()));
        }

        public static String DecryptToString(MemoryStream input, String key, String initVector)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (input.Length == 0)
                throw new ArgumentException(String.Format(CryptTripleDESResources.ArgumentExceptionLengthNull, "input"), "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);
            if (String.IsNullOrEmpty(initVector))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "initVector");
            if (!IsValidInitVector(initVector))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidInitVector);

            return System.Text.Encoding.GetEncoding(1252).GetString(Decrypt(input.ToArray(), key,
                initVector));
        }

        public static String DecryptToString(String input, String key)
        {
            if (String.IsNullOrEmpty(input))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);

            // Use encoder to maintain extended ASCII characters that code < 256
            return System.Text.Encoding.GetEncoding(1252).GetString(Decrypt(System.Text.Encoding.GetEncoding(1252).GetBytes(input), key, GetDefaultInitVector()));
        }

        public static String DecryptToString(String input, String key, String initVector)
        {
            if (String.IsNullOrEmpty(input))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);
            if (String.IsNullOrEmpty(initVector))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "initVector");
            if (!IsValidInitVector(initVector))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidInitVector);

            // Use encoder to maintain extended ASCII characters that code < 256
            return System.Text.Encoding.GetEncoding(1252).GetString(Decrypt(System.Text.Encoding.GetEncoding(1252).GetBytes(input), key, initVector));
        }
        #endregion Decrypt... ToString methods
        #endregion Decrypt... methods

        #region Encrypt... methods

        #region Encrypt... methods on byte type

        /// <summary>
        /// Encrypt the input byte array with the given key, with the default InitVector
        /// </summary>
        /// <param name="input">byte array that needs to be encrypted</param>
        /// <param name="key">the encryption key that needs to be used</param>
        /// <returns>the encrypted byte array</returns>
        public static byte[] Encrypt(byte[] input, String key)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (input.Length == 0)
                throw new ArgumentException(String.Format(CryptTripleDESResources.ArgumentExceptionLengthNull, "input"), "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);

            return Encrypt(input, key, GetDefaultInitVector());
        }

        /// <summary>
        /// Encrypt the input byte array with the given key and initialization vector (salt)
        /// </summary>
        /// <param name="input">byte array that needs to be encrypted</param>
        /// <param name="key">the encryption key that needs to be used</param>
        /// <param name="initVector">the initlaization vector (salt) as any string; exactly 8 or 16 characters</param>
        /// <returns>the encrypted byte array</returns>
        public static byte[] Encrypt(byte[] input, String key, String initVector)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (input.Length == 0)
                throw new ArgumentException(String.Format(CryptTripleDESResources.ArgumentExceptionLengthNull, "input"), "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);
            if (string.IsNullOrEmpty(initVector))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "initVector");
            if (!IsValidInitVector(initVector))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidInitVector);

            byte[] encryptedBytes = null;
            TripleDESCryptoServiceProvider tDes = new TripleDESCryptoServiceProvider();

            using (ICryptoTransform encryptor = tDes.CreateEncryptor(Encoding.GetEncoding(1252).GetBytes(key), Encoding.GetEncoding(1252).GetBytes(initVector)))
            {
                using (MemoryStream mStream = new MemoryStream())
                {
                    using (CryptoStream cStream = new CryptoStream(mStream, encryptor, CryptoStreamMode.Write))
                    {
                        cStream.Write(input, 0, input.Length);
                        cStream.FlushFinalBlock();
                        mStream.Position = 0;
                        encryptedBytes = new Byte[mStream.Length];
                        mStream.Read(encryptedBytes, 0, encryptedBytes.Length);
                    }
                }
            }
            return encryptedBytes;
        }
        #endregion Encrypt... methods on byte type

        #region Encrypt... methods on stream type

        /// <summary>
        /// Encrypt the input stream type byte array with the given key, with the default InitVector
        /// </summary>
        /// <param name="input">stream that needs to be encrypted</param>
        /// <param name="key">the encryption key that needs to be used</param>
        /// <returns>the encrypted byte array</returns>
        public static byte[] Encrypt(Stream input, String key)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (input.Length == 0)
                throw new ArgumentException(String.Format(CryptTripleDESResources.ArgumentExceptionLengthNull, "input"), "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);

            byte[] inputBytes = new byte[input.Length];
            input.Position = 0;
            input.Read(inputBytes, 0, inputBytes.Length);

            return Encrypt(inputBytes, key, GetDefaultInitVector());
        }

        /// <summary>
        /// Encrypt the input stream type byte array with the given key and initialization vector (salt)
        /// </summary>
        /// <param name="input">stream that needs to be encrypted</param>
        /// <param name="key">the encryption key that needs to be used</param>
        /// <param name="initVector">the initlaization vector (salt) as any string; exactly 8 or 16 characters</param>
        /// <returns>the encrypted byte array</returns>
        public static byte[] Encrypt(Stream input, String key, String initVector)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (input.Length == 0)
                throw new ArgumentException(String.Format(CryptTripleDESResources.ArgumentExceptionLengthNull, "input"), "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);
            if (string.IsNullOrEmpty(initVector))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "initVector");
            if (!IsValidInitVector(initVector))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidInitVector);

            byte[] inputBytes = new byte[input.Length];
            input.Position = 0;
            input.Read(inputBytes, 0, inputBytes.Length);

            return Encrypt(inputBytes, key, initVector);
        }
        #endregion Encrypt... methods on stream type

        #region Encrypt... methods on string type

        /// <summary>
        /// Encrypt the input string with the given key, with the default InitVector
        /// </summary>
        /// <param name="input">string that needs to be encrypted</param>
        /// <param name="key">the encryption key that needs to be used</param>
        /// <returns>the encrypted byte array</returns>
        public static byte[] Encrypt(String input, String key)
        {
            if (String.IsNullOrEmpty(input))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);

            // Use encoder to maintain extended ASCII characters that code < 256
            return Encrypt(System.Text.Encoding.GetEncoding(1252).GetBytes(input), key, GetDefaultInitVector());
        }

        /// <summary>
        /// Encrypt the input string with the given key and initialization vector (salt)
        /// </summary>
        /// <param name="input">string that needs to be encrypted</param>
        /// <param name="key">the encryption key that needs to be used</param>
        /// <param name="initVector">the initlaization vector (salt) as any string; exactly 8 or 16 characters</param>
        /// <returns>the encrypted byte array</returns>
        public static byte[] Encrypt(String input, String key, String initVector)
        {
            if (String.IsNullOrEmpty(input))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);
            if (String.IsNullOrEmpty(initVector))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "initVector");
            if (!IsValidInitVector(initVector))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidInitVector);

            // Use encoder to maintain extended ASCII characters that code < 256
            return Encrypt(System.Text.Encoding.GetEncoding(1252).GetBytes(input), key, initVector);
        }
        #endregion Encrypt... methods on string type

        #region Encrypt... More files methods

        /// <summary>
        /// Simple file based encryption function
        /// </summary>
        /// <param name="fileNameSource">source file name that needs to be derived</param>
        /// <param name="fileNameDestination">desitination file name where the encrypted content is to be saved</param>
        /// <param name="key">the encryption/decryption key</param>
        public static void EncryptFile(String fileNameSource, String fileNameDestination, String key)
        {
            if (String.IsNullOrEmpty(fileNameSource))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "fileNameSource");
            if (!File.Exists(fileNameSource))
                throw new FileNotFoundException(String.Format(CryptTripleDESResources.FileNotFoundException, fileNameSource));
            if (String.IsNullOrEmpty(fileNameDestination))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "fileNameDestination");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);

            EncryptFile(fileNameSource, fileNameDestination, key, GetDefaultInitVector());
        }

        /// <summary>
        /// Simple file based encryption function
        /// </summary>
        /// <param name="fileNameSource">source file name that needs to be derived</param>
        /// <param name="fileNameDestination">desitination file name where the encrypted content is to be saved</param>
        /// <param name="key">the encryption/decryption key</param>
        /// <param name="initVector">the initlaization vector (salt) as any string; exactly 8 or 16 characters</param>
        public static void EncryptFile(String fileNameSource, String fileNameDestination, String key, String initVector)
        {
            if (String.IsNullOrEmpty(fileNameSource))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "fileNameSource");
            if (!File.Exists(fileNameSource))
                throw new FileNotFoundException(String.Format(CryptTripleDESResources.FileNotFoundException, fileNameSource));
            if (String.IsNullOrEmpty(fileNameDestination))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "fileNameDestination");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);
            if (String.IsNullOrEmpty(initVector))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "initVector");
            if (!IsValidInitVector(initVector))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidInitVector);

            byte[] fileContent;
            using (FileStream fStream = new FileStream(fileNameSource, FileMode.Open))
            {
                fileContent = new Byte[fStream.Length];
                fStream.Read(fileContent, 0, fileContent.Length);
            }
            if (fileContent.Length == 0)
                throw new InvalidDataException(CryptTripleDESResources.InvalidDataExceptionFileEmpty);
            fileContent = Encrypt(fileContent, key, initVector);

            using (FileStream fStream = new FileStream(fileNameDestination, FileMode.Create))
            {
                fStream.Write(fileContent, 0, fileContent.Length);
            }
        }

        /// <summary>
        /// Encryption method to work with a MemoryStream
        /// </summary>
        /// <param name="input">input stream</param>
        /// <param name="fileName">output file name</param>
        /// <param name="key">encryption/decryptionmkey</param>
        public static void EncryptStreamToFile(Stream input, string fileName, string key)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (input.Length == 0)
                throw new ArgumentException(String.Format(CryptTripleDESResources.ArgumentExceptionLengthNull, "input"), "input");
            if (String.IsNullOrEmpty(fileName))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "fileName");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);

            EncryptStreamToFile(input, fileName, key, GetDefaultInitVector());
        }

        /// <summary>
        /// Encryption method to work with a MemoryStream
        /// </summary>
        /// <param name="input">input stream</param>
        /// <param name="fileName">output file name</param>
        /// <param name="key">encryption/decryptionmkey</param>
        /// <param name="initVector">the initlaization vector (salt) as any string; exactly 8 or 16 characters</param>
        public static void EncryptStreamToFile(Stream input, string fileName, string key, string initVector)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (input.Length == 0)
                throw new ArgumentException(String.Format(CryptTripleDESResources.ArgumentExceptionLengthNull, "input"), "input");
            if (String.IsNullOrEmpty(fileName))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "fileName");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);
            if (String.IsNullOrEmpty(initVector))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "initVector");
            if (!IsValidInitVector(initVector))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidInitVector);

            using (FileStream fStream = new FileStream(fileName, FileMode.Create))
            {
                byte[] encFileContent = Encrypt(input, key, initVector);
                fStream.Write(encFileContent, 0, encFileContent.Length);
            }
        }

        /// <summary>
        /// Simple file based encryption to a DataSet function. Method writes XMl schema + xml data.
        /// </summary>
        /// <param name="fileName">destination file name</param>
        /// <param name="key">the encryption/decryption key</param>
        public static void EncryptDataSetToFile(DataSet input, String fileName, String key)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (String.IsNullOrEmpty(fileName))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "fileName");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);

            MemoryStream mStream = new MemoryStream();
            try
            {
                input.WriteXml(mStream, XmlWriteMode.WriteSchema);
                EncryptStreamToFile(mStream, fileName, key, GetDefaultInitVector());
            }
            finally
            {
                mStream.Dispose();
            }
        }

        /// <summary>
        /// Simple file based encryption to a DataSet function
        /// </summary>
        /// <param name="fileName">destination file name</param>
        /// <param name="key">the encryption/decryption key</param>
        /// <param name="initVector">the initlaization vector (salt) as any string; exactly 8 or 16 characters</param>
        public static void EncryptDataSetToFile(DataSet input, String fileName, String key, String initVector)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (String.IsNullOrEmpty(fileName))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "fileName");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);
            if (String.IsNullOrEmpty(initVector))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "initVector");
            if (!IsValidInitVector(initVector))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidInitVector);

            MemoryStream mStream = new MemoryStream();
            try
            {
                input.WriteXml(mStream, XmlWriteMode.WriteSchema);
                EncryptStreamToFile(mStream, fileName, key, initVector);
            }
            finally
            {
                mStream.Dispose();
            }
        }
        #endregion Encrypt... More files methods
        #region Encrypt... Base64 methods

        /// <summary>
        /// Encrypt the input byte array with the given key, with the default InitVector
        /// </summary>
        /// <param name="input">byte array to encrypt</param>
        /// <param name="key">the encryption key that needs to be used to encrypt the input</param>
        /// <returns>encrypted data as a base64 string</returns>
        public static String EncryptToBase64String(byte[] input, String key)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (input.Length == 0)
                throw new ArgumentException(String.Format(CryptTripleDESResources.ArgumentExceptionLengthNull, "input"), "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);

            string ss = Convert.ToBase64String(Encrypt(input, key, GetDefaultInitVector()));
            return ss.Replace(CryptTripleDESResources.StringReplacerNew1, CryptTripleDESResources.StringReplacerOld1)
                .Replace(CryptTripleDESResources.StringReplacerNew2, CryptTripleDESResources.StringReplacerOld2);
        }

        /// <summary>
        /// Encrypt the input byte array with the given key and initialization vector (salt)
        /// </summary>
        /// <param name="input">byte array to encrypt</param>
        /// <param name="key">the encryption key that needs to be used to encrypt the input</param>
        /// <param name="initVector">the initlaization vector (salt) as any string; exactly 8 or 16 characters</param>
        /// <returns>encrypted data as a base64 string</returns>
        public static String EncryptToBase64String(byte[] input, String key, String initVector)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (input.Length == 0)
                throw new ArgumentException(String.Format(CryptTripleDESResources.ArgumentExceptionLengthNull, "input"), "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);
            if (String.IsNullOrEmpty(initVector))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "initVector");
            if (!IsValidInitVector(initVector))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidInitVector);

            string ss = Convert.ToBase64String(Encrypt(input, key, initVector));
            return ss.Replace(CryptTripleDESResources.StringReplacerNew1, CryptTripleDESResources.StringReplacerOld1).Replace(CryptTripleDESResources.StringReplacerNew2, CryptTripleDESResources.StringReplacerOld2);
        }

        /// <summary>
        ///  Encrypt the input memory stream with the given key, with the default InitVector
        /// </summary>
        /// <param name="input">memory stream to encrypt</param>
        /// <param name="key">the encryption key that needs to be used to encrypt the input</param>
        /// <returns>encrypted data as a base64 string</returns>
        public static String EncryptToBase64String(MemoryStream input, String key)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (input.Length == 0)
                throw new ArgumentException(String.Format(CryptTripleDESResources.ArgumentExceptionLengthNull, "input"), "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);


            string ss = Convert.ToBase64String(Encrypt(input.ToArray(), key, GetDefaultInitVector()));
            return ss.Replace(CryptTripleDESResources.StringReplacerNew1, CryptTripleDESResources.StringReplacerOld1).Replace(CryptTripleDESResources.StringReplacerNew2, CryptTripleDESResources.StringReplacerOld2);
        }

        /// <summary>
        /// Encrypt the input stream with the given key and initialization vector (salt)
        /// </summary>
        /// <param name="input">stream to encrypt</param>
        /// <param name="key">the encryption key that needs to be used to encrypt the input</param>
        /// <param name="initVector">the initlaization vector (salt) as any string; exactly 8 or 16 characters</param>
        /// <returns>encrypted data as a base64 string</returns>
        public static String EncryptToBase64String(MemoryStream input, String key, String initVector)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (input.Length == 0)
                throw new ArgumentException(String.Format(CryptTripleDESResources.ArgumentExceptionLengthNull, "input"), "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);
            if (String.IsNullOrEmpty(initVector))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "initVector");
            if (!IsValidInitVector(initVector))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidInitVector);


            string ss = Convert.ToBase64String(Encrypt(input.ToArray(), key, initVector));
            ss = ss.Replace(CryptTripleDESResources.StringReplacerNew1, CryptTripleDESResources.StringReplacerOld1);
            return ss.Replace(CryptTripleDESResources.StringReplacerNew2, CryptTripleDESResources.StringReplacerOld2);
        }

        public static String EncryptToBase64String(String input, String key)
        {
            if (String.IsNullOrEmpty(input))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);

            string ss = Convert.ToBase64String(Encrypt(input, key, GetDefaultInitVector()));
            ss = ss.Replace(CryptTripleDESResources.StringReplacerNew1, CryptTripleDESResources.StringReplacerOld1);
            return ss.Replace(CryptTripleDESResources.StringReplacerNew2, CryptTripleDESResources.StringReplacerOld2);
        }

        public static String EncryptToBase64String(String input, String key, String initVector)
        {
            if (String.IsNullOrEmpty(input))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);
            if (String.IsNullOrEmpty(initVector))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "initVector");
            if (!IsValidInitVector(initVector))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidInitVector);

            string ss = Convert.ToBase64String(Encrypt(input, key, initVector));
            ss = ss.Replace(CryptTripleDESResources.StringReplacerNew1, CryptTripleDESResources.StringReplacerOld1);
            return ss.Replace(CryptTripleDESResources.StringReplacerNew2, CryptTripleDESResources.StringReplacerOld2);
        }

        #endregion Encrypt... Base64 methods
        #region Encrypt... ToString methods

        /// <summary>
        /// Encrypt the input byte array with the given key, with the default InitVector
        /// </summary>
        /// <param name="input">byte array that needs to be encrypted</param>
        /// <param name="key">the encryption key that needs to be used</param>
        /// <returns>the stringified encrypted byte array</returns>
        public static String EncryptToString(byte[] input, String key)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (input.Length == 0)
                throw new ArgumentException(String.Format(CryptTripleDESResources.ArgumentExceptionLengthNull, "input"), "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);

            return System.Text.Encoding.GetEncoding(1252).GetString
                (Encrypt(input, key, GetDefaultInitVector()));
        }

        public static String EncryptToString(byte[] input, String key, String initVector)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (input.Length == 0)
                throw new ArgumentException(String.Format(CryptTripleDESResources.ArgumentExceptionLengthNull, "input"), "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);
            if (String.IsNullOrEmpty(initVector))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "initVector");
            if (!IsValidInitVector(initVector))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidInitVector);

            return System.Text.Encoding.GetEncoding(1252).GetString
                (Encrypt(input, key, initVector));
        }

        public static String EncryptToString(MemoryStream input, String key)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (input.Length == 0)
                throw new ArgumentException(String.Format(CryptTripleDESResources.ArgumentExceptionLengthNull, "input"), "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);

            return System.Text.Encoding.GetEncoding(1252).GetString
                (Encrypt(input.ToArray(), key, GetDefaultInitVector()));
        }

        public static String EncryptToString(MemoryStream input, String key, String initVector)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (input.Length == 0)
                throw new ArgumentException(String.Format(CryptTripleDESResources.ArgumentExceptionLengthNull, "input"), "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);
            if (String.IsNullOrEmpty(initVector))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "initVector");
            if (!IsValidInitVector(initVector))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidInitVector);

            return System.Text.Encoding.GetEncoding(1252).GetString
                (Encrypt(input.ToArray(), key, initVector));
        }

        public static String EncryptToString(String input, String key)
        {
            if (String.IsNullOrEmpty(input))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);

            // Use encoder to maintain extended ASCII characters that code < 256
            return System.Text.Encoding.GetEncoding(1252).GetString
                (Encrypt(input, key, GetDefaultInitVector()));
        }

        public static String EncryptToString(String input, String key, String initVector)
        {
            if (String.IsNullOrEmpty(input))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "input");
            if (String.IsNullOrEmpty(key))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "key");
            if (!IsValidKey(key))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidKey);
            if (String.IsNullOrEmpty(initVector))
                throw new ArgumentException(CryptTripleDESResources.ArgumentExceptionNullOrEmpty, "initVector");
            if (!IsValidInitVector(initVector))
                throw new CryptographicException(CryptTripleDESResources.CryptographicExceptionInvalidInitVector);

            // Use encoder to maintain extended ASCII characters that code < 256
            return System.Text.Encoding.GetEncoding(1252).GetString
                (Encrypt(input, key, initVector));
        }
        #endregion Encrypt... ToString methods


        #endregion Encrypt... methods
        /// <summary>
        /// Validate an initializtion vector. Only 8 or 16 bytes char vectors are considered to be valid.
        /// </summary>
        public static bool IsValidInitVector(string initVector)
        {
            bool iRet;
            bool tDesKeyWeak = false;

            iRet = !string.IsNullOrEmpty(initVector);
            if (iRet)
            {
                iRet = (initVector.Length == 8) || (initVector.Length == 16);
                if (iRet)
                {
                    // Vector should be either 8 or 16 bytes char
                    if (initVector.Length == 8)
                    {
                        initVector = initVector + initVector;
                    }

                    tDesKeyWeak = TripleDES.IsWeakKey(System.Text.Encoding.GetEncoding(1252).GetBytes(initVector));
                    iRet = !tDesKeyWeak;
                }
            }
            return iRet;
        }

        public static bool IsValidKey(string key)
        {
            bool iRet;
            bool tDesKeyWeak = false;

            iRet = !string.IsNullOrEmpty(key);
            if (iRet)
            {
                iRet = (key.Length == 16) || (key.Length == 24);
                if (iRet)
                {
                    tDesKeyWeak = TripleDES.IsWeakKey(System.Text.Encoding.GetEncoding(1252).GetBytes(key));
                    iRet = !tDesKeyWeak;

                }
            }
            return iRet;
        }

        #region private data & method

        private static SecureString _defaultInitVector = null;

        private static string GetDefaultInitVector()
        {
            IntPtr unmanagedString = IntPtr.Zero;
            if (_defaultInitVector == null)
            {
                _defaultInitVector = new SecureString();
                string initVector = "B,S*%f-p=BX:(A^A";
                foreach (var c in initVector)
                {
                    _defaultInitVector.AppendChar(c);
                }
                _defaultInitVector.MakeReadOnly();
            }
            try
            {
                unmanagedString = System.Runtime.InteropServices.Marshal.SecureStringToBSTR(_defaultInitVector);
                string readString = System.Runtime.InteropServices.Marshal.PtrToStringBSTR(unmanagedString);
                return readString;
            }
            finally
            {
                // Immediately zero it
                System.Runtime.InteropServices.Marshal.ZeroFreeBSTR(unmanagedString);
            }
        }
        #endregion

    }
}
