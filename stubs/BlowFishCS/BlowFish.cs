// Stand-in for the BlowFishCS library (outside code that can't be had): Blowfish-CBC decryption done by BouncyCastle.
using System;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;

namespace BlowFishCS
{
    public class BlowFish
    {
        private readonly byte[] mKey;

        public BlowFish(byte[] key)
        {
            mKey = key;
        }

        /// <summary>
        /// Text is hex: the first 8 bytes are the IV, the rest the cipher blocks; the plain text is
        /// UTF-8, padded with zero bytes to the block size.
        /// </summary>
        public string Decrypt_CBC(string ct)
        {
            byte[] data = FromHex(ct.Trim());
            if (data.Length < 16 || data.Length % 8 != 0)
                throw new ArgumentException("Invalid cipher text.");
            var cipher = new CbcBlockCipher(new BlowfishEngine());
            cipher.Init(false, new ParametersWithIV(new KeyParameter(mKey), data, 0, 8));
            byte[] plain = new byte[data.Length - 8];
            for (int i = 0; i < plain.Length; i += 8)
                cipher.ProcessBlock(data, 8 + i, plain, i);
            return Encoding.UTF8.GetString(plain).TrimEnd('\0');
        }

        private static byte[] FromHex(string s)
        {
            if (s.Length % 2 != 0)
                throw new ArgumentException("Invalid cipher text.");
            byte[] b = new byte[s.Length / 2];
            for (int i = 0; i < b.Length; i++)
                b[i] = Convert.ToByte(s.Substring(i * 2, 2), 16);
            return b;
        }
    }
}
