/*
 * Wraps one AES instance, set once from a caller's key, IV and cipher mode, and uses it for two
 * pairs of methods: CryptText with DecryptText on raw ciphertext bytes, and CryptStream with
 * DecryptStream on Base64 text. Each call makes a new transform from the shared instance, so every
 * call uses the same key and IV. GenerateSecureBytes is a static helper that fills an array of the
 * asked length from a cryptographic random generator.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System;

namespace LibX.Security
{
    public class AesCrypto
    {
        #region Fields
        // Instance to encrypt and decrypt files and text.
        private Aes aes;
        #endregion

        #region Constructor
        /// <summary>
        /// Aes rejects a key that is not 16, 24 or 32 bytes and an IV that is not 16 bytes, so
        /// wrong sizes throw here and not on first use.
        /// </summary>
        public AesCrypto(byte[] key, byte[] iv, CipherMode mode)
        {
            aes = Aes.Create();
            aes.Key = key;
            aes.IV = iv;
            aes.Mode = mode;
        }
        #endregion

        #region Encrypt
        /// <summary>
        /// Reads the input from its current position to the end, Base64-encodes it, encrypts that
        /// text, and Base64-encodes the ciphertext again. The result is a new stream at position 0
        /// that DecryptStream reverses. Example: 10 input bytes become 16 Base64 characters, which
        /// encrypt with the default PKCS7 padding to 32 bytes, returned as 44 Base64 bytes.
        /// </summary>
        public Stream CryptStream(Stream stream)
        {
            ICryptoTransform encrypt = aes.CreateEncryptor();
            Stream secureStream;
            MemoryStream buffer = new MemoryStream();

            stream.CopyTo(buffer);
            String textBuffer = Convert.ToBase64String(buffer.ToArray());

            buffer.Close();
            buffer.Dispose();
            
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encrypt, CryptoStreamMode.Write))
                {
                    using (StreamWriter streamWriter = new StreamWriter(cryptoStream))
                    {
                        streamWriter.Write(textBuffer);
                    }
                }
                // The ciphertext is read only after the writer and CryptoStream are disposed,
                // because disposing writes the final padded block. ToArray still works even though
                // the memory stream is closed by then.
                secureStream = new MemoryStream(Encoding.UTF8.GetBytes(Convert.ToBase64String(memoryStream.ToArray())));
            }

            return secureStream;
        }

        // Encrypt a text into bytes.
        public byte[] CryptText(string text)
        {
            ICryptoTransform encrypt = aes.CreateEncryptor();
            byte[] content;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encrypt, CryptoStreamMode.Write))
                {
                    using (StreamWriter streamWriter = new StreamWriter(cryptoStream))
                    {
                        streamWriter.Write(text);
                    }
                }
                // Read after disposal for the same reason as in CryptStream, so the last padded
                // block is included; for example "abc" gives one 16-byte block.
                content = memoryStream.ToArray();
            }
            return content;
		}
		#endregion

		#region Decrypt
		// Decrypt the content of a stream.
		public Stream DecryptStream(Stream stream)
        {
            ICryptoTransform decrypt = aes.CreateDecryptor();
            Stream readStream;
            MemoryStream buffer = new MemoryStream();

            stream.CopyTo(buffer);

            buffer.Close();
            buffer.Dispose();

            // Undoes CryptStream in reverse order: the UTF-8 text is Base64-decoded to ciphertext,
            // decrypted, and the recovered text is Base64-decoded back to the original bytes.
            // Input that is not Base64 text makes Convert.FromBase64String throw.
            using (MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(Encoding.UTF8.GetString(buffer.ToArray()))))
            {
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decrypt, CryptoStreamMode.Read))
                {
                    using (StreamReader streamReader = new StreamReader(cryptoStream))
                    {
                        readStream = new MemoryStream(Convert.FromBase64String(streamReader.ReadToEnd()));
                    }
                }
            }
            
            return readStream;
        }

        // Decrypt bytes into text.
        public string DecryptText(byte[] content)
        {
            // The content must be the whole ciphertext from CryptText made with the same key, IV
            // and mode. The text is read back as UTF-8, as CryptText's writer wrote it.
            ICryptoTransform decrypt = aes.CreateDecryptor();
            string readText = "";
            using (MemoryStream memoryStream = new MemoryStream(content))
            {
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decrypt, CryptoStreamMode.Read))
                {
                    using (StreamReader streamReader = new StreamReader(cryptoStream))
                    {
                        readText = streamReader.ReadToEnd();
                    }
                }
            }
            return readText;
        }
        #endregion

        // generate a secure random bytes to be used in the encryption.
        public static byte[] GenerateSecureBytes(int length)
        {
            RNGCryptoServiceProvider getSecurity = new RNGCryptoServiceProvider();
            byte[] outByte = new byte[length];

            // Fills outByte one byte per call to the generator. A length of 0 gives an empty
            // array, and a negative length throws when the array is created.
            for (int i = 0; i <= length - 1; i++)
            {
                byte[] b = new byte[1];
                getSecurity.GetBytes(b);
                outByte[i] = b[0];
            }
            return outByte;
        }
    }
}
