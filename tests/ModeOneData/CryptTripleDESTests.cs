/*
 * Tests a TripleDES helper. It round-trips bytes, strings through a URL-safe Base64 form, and
 * files to a file or a stream. It also checks that a wrong key fails and that keys and init
 * vectors of a bad form are rejected. Each test instance creates its own temporary folder and
 * deletes it in Dispose. Only the file test writes into it.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using NORREFEN.Helper;
using Xunit;

namespace NORREFEN.Tests.ModeOneData
{
    public class CryptTripleDESTests : IDisposable
    {
        /// <summary>
        /// Both keys are 24 characters long and valid, but they differ, so data encrypted with one
        /// must not decrypt with the other.
        /// </summary>
        private const string Key = "0123456789abcdefGHIJKLMN";
        private const string OtherKey = "NMLKJIHGfedcba9876543210";
        private readonly string folder = Path.Combine(Path.GetTempPath(), "h006-tdes-" + Guid.NewGuid().ToString("N"));

        public CryptTripleDESTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void BytesRoundTripWithTheDefaultInitVector()
        {
            byte[] plain = new byte[1000];
            // A fixed seed makes the random plaintext the same on every run.
            new Random(6).NextBytes(plain);

            byte[] encrypted = CryptTripleDES.Encrypt(plain, Key);

            Assert.NotEqual(plain, encrypted);
            // The cipher works in 8-byte blocks, so the output length is a whole number of blocks.
            Assert.Equal(0, encrypted.Length % 8);
            Assert.Equal(plain, CryptTripleDES.Decrypt(encrypted, Key));
        }

        [Fact]
        public void StringRoundTripsThroughUrlSafeBase64()
        {
            // Non-ASCII characters test the text encoding. The plaintext is about 330 characters
            // long, so the Base64 of the ciphertext is very likely to contain '+' or '/' for the
            // next checks to catch.
            string plain = "Grüße aus der Werkstatt: " + new string('x', 300) + " 1+1=2 / ~";

            string encrypted = CryptTripleDES.EncryptToBase64String(plain, Key, "Init5678Vector90");
            string standard = Convert.ToBase64String(CryptTripleDES.Encrypt(plain, Key, "Init5678Vector90"));

            Assert.DoesNotContain("+", encrypted);
            Assert.DoesNotContain("/", encrypted);
            // Only '+' is mapped to '-' and '/' to '_'. Any '=' padding stays as it is.
            Assert.Equal(standard.Replace('+', '-').Replace('/', '_'), encrypted);
            Assert.Equal(plain, CryptTripleDES.DecryptFromBase64String(encrypted, Key, "Init5678Vector90"));
        }

        [Fact]
        public void FileRoundTripsToAFileAndToAStream()
        {
            string source = Path.Combine(folder, "plain.txt");
            string encrypted = Path.Combine(folder, "plain.enc");
            string decrypted = Path.Combine(folder, "plain.dec");
            byte[] content = Encoding.UTF8.GetBytes("Powerbox configuration\r\nline 2\r\n");
            File.WriteAllBytes(source, content);

            CryptTripleDES.EncryptFile(source, encrypted, Key);
            CryptTripleDES.DecryptFile(encrypted, decrypted, Key);

            Assert.NotEqual(content, File.ReadAllBytes(encrypted));
            Assert.Equal(content, File.ReadAllBytes(decrypted));
            using (MemoryStream stream = CryptTripleDES.DecryptFileToStream(encrypted, Key))
            {
                // The stream is expected back at position 0, so callers can read it from the start
                // without seeking.
                Assert.Equal(0, stream.Position);
                Assert.Equal(content, stream.ToArray());
            }
        }

        [Fact]
        public void AWrongOrInvalidKeyFails()
        {
            byte[] encrypted = CryptTripleDES.Encrypt(Encoding.ASCII.GetBytes("secret configuration data"), Key);

            // Another valid key does not decrypt the data.
            Assert.Throws<CryptographicException>(() => CryptTripleDES.Decrypt(encrypted, OtherKey));
            // Keys must have 16 or 24 characters and must not be weak (equal halves).
            Assert.Throws<CryptographicException>(() => CryptTripleDES.Decrypt(encrypted, "short key"));
            // The first two 8-character blocks of this key are identical, which the helper must
            // treat as a weak key.
            Assert.Throws<CryptographicException>(() => CryptTripleDES.Decrypt(encrypted, "abcdefghabcdefghijklmnop"));
            // Init vectors must have 8 or 16 characters.
            Assert.Throws<CryptographicException>(() => CryptTripleDES.Decrypt(encrypted, Key, "123456789"));
            Assert.False(CryptTripleDES.IsValidKey("0123456789abcdef0123456789abcdef"));
            Assert.True(CryptTripleDES.IsValidInitVector("Init5678Init9012"));
        }
    }
}
