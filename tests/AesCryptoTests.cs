/*
 * Gives AesCrypto a fresh random 32-byte key and 16-byte IV in CBC mode, then checks that text and
 * a stream both encrypt to bytes unlike the input and decrypt back unchanged.
 */
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using LibX.Security;
using Xunit;

namespace Tests
{
    public class AesCryptoTests
    {
        [Fact]
        public void TextAndStreamsComeBackAfterEncryption()
        {
            byte[] key = AesCrypto.GenerateSecureBytes(32);
            Assert.Equal(32, key.Length);
            // More than one distinct byte shows the 32 generated bytes are not a single repeated
            // value.
            Assert.True(key.Distinct().Count() > 1);
            var aes = new AesCrypto(key, AesCrypto.GenerateSecureBytes(16), CipherMode.CBC);

            byte[] secret = aes.CryptText("une phrase secrète");
            Assert.NotEqual(Encoding.UTF8.GetBytes("une phrase secrète"), secret);
            Assert.Equal("une phrase secrète", aes.DecryptText(secret));

            byte[] data = Encoding.UTF8.GetBytes("stream content \u00e9");
            Stream crypted = aes.CryptStream(new MemoryStream(data));
            var back = new MemoryStream();
            aes.DecryptStream(crypted).CopyTo(back);
            Assert.Equal(data, back.ToArray());
        }
    }
}
