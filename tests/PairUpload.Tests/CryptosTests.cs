/*
 * Tests the Cryptos helpers in several ways. Encrypt must change each text and Decrypt must
 * restore it, for non-ASCII text and under heavy parallel use. Decrypt must give an empty string
 * for input that is not cipher text, and EncryptFamilyTree has a fixed output format.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using EncryptDecrypt;
using Xunit;

namespace PairUpload.Tests
{
    public class CryptosTests
    {
        [Fact]
        public void EncryptThenDecryptGivesTheTextBack()
        {
            foreach (string text in new[] { "Widget", "C:\\certs\\user.epf", "pässwörd 42" })
            {
                string cipher = Cryptos.Encrypt(text);
                Assert.NotEqual(text, cipher);
                Assert.Equal(text, Cryptos.Decrypt(cipher));
            }
        }

        [Fact]
        public void EncryptAndDecryptOnManyThreadsAtOnceGiveEachTextBack()
        {
            // Runs 100000 concurrent round trips, each with a distinct text. If calls interfered
            // through shared state, some decrypted text would differ from what was put in.
            Parallel.For(0, 100000, i =>
            {
                string text = "Widget " + i;
                Assert.Equal(text, Cryptos.Decrypt(Cryptos.Encrypt(text)));
            });
        }

        [Fact]
        public void DecryptOfInvalidCipherTextIsEmpty()
        {
            Assert.Equal(string.Empty, Cryptos.Decrypt("not cipher text"));
        }

        [Fact]
        public void EncryptFamilyTreeIsBase64OfUtf16WithPrefix()
        {
            string result = Cryptos.EncryptFamilyTree("Smith");
            // Decoding the result from Base64 and then UTF-16 must give the input with RBP before
            // it, e.g. Smith gives RBPSmith.
            Assert.Equal("RBPSmith", Encoding.Unicode.GetString(Convert.FromBase64String(result)));
        }
    }
}
