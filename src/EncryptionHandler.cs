/*
 * Encrypts and decrypts strings with AES and passes ciphertext around as uppercase hex text. The
 * constructor derives a 256-bit key from a SHA-256 hash of a fixed half key. It derives a 128-bit
 * IV from the first half of a SHA-256 hash of a fixed prefix joined with the caller's salt. Every
 * Encrypt and Decrypt call on the instance reuses both, so Decrypt recovers only text encrypted by
 * an instance built with the same salt.
 */
namespace USBImagingTool
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;

    public class EncryptionHandler
    {

        /// <summary>
        /// 32 bytes selects AES-256; the constructor replaces this array outright.
        /// </summary>
        private byte[] AllowedKey = new byte[32];
        /// <summary>
        /// 16 bytes matches the AES block size, which the IV must equal.
        /// </summary>
        private byte[] AllowedIV = new byte[16];
        private string Salt = "<SALT_PREFIX>";
        private string HalfKey = "<ENCRYPTION_HALF_KEY>";

        public EncryptionHandler(string _salt)
        {
            // A null or empty salt is rejected before any key material is built.
            if (string.IsNullOrEmpty(_salt)) throw new ArgumentNullException("Salt is Empty");
            Salt += _salt;
            var key = GetBytes(HalfKey);
            var IV = GetBytes(Salt);

            using (SHA256 hash = SHA256.Create())
            {
                var hashed_key = hash.ComputeHash(key);
                AllowedKey = Enumerable.Repeat((byte)0x01, 32).ToArray();
                // A SHA-256 hash is 32 bytes, so this copy overwrites the whole key.
                Array.Copy(hashed_key, AllowedKey, hashed_key.Length);

                var hashed_IV = hash.ComputeHash(IV);
                // Only the first 16 of the hash's 32 bytes fit the IV.
                Array.Copy(hashed_IV, AllowedIV, 16);

                hash.Clear();
            }       
        }

        /// <summary>
        /// GetBytes and GetString use the same encoding, so text round-trips through Encrypt and
        /// Decrypt.
        /// </summary>
        private byte[] GetBytes(string _str)
        {
            return Encoding.Default.GetBytes(_str);
        }

        private string GetString(byte[] _str)
        {
            return Encoding.Default.GetString(_str);
        }

        public string Encrypt(string _plainText)
        {
            string convertedString = "";

            byte temp;
            var arrEncryptedBytes = this.Aes_Encrypt(_plainText);

            // Two uppercase hex digits per byte, e.g. 0x0A becomes "0A". PKCS7 padding makes the
            // cipher a multiple of 16 bytes, so a 5-byte plaintext yields 16 bytes and 32
            // characters.
            for(int i=0;i< arrEncryptedBytes.Length; i++)
            {
                temp = arrEncryptedBytes[i];
                convertedString += string.Format("{0:X2}", temp);
            }

            return convertedString;
        }

        private byte[] Aes_Encrypt(string _plainText)
        {
            // A null or empty plaintext throws here. Because key and IV are the same on every
            // call, equal plaintexts give equal ciphertexts from one instance.
            if (string.IsNullOrEmpty(_plainText)) throw new ArgumentNullException("halfKey  is Empty");

            byte[] data_to_encrypt = GetBytes(_plainText);

            using (RijndaelManaged AES = new RijndaelManaged())
            {
                AES.Padding = PaddingMode.PKCS7;
                AES.Key = AllowedKey;
                AES.IV = AllowedIV;

                ICryptoTransform encryptor = AES.CreateEncryptor(AES.Key, AES.IV);

                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                    {
                        cs.Write(data_to_encrypt, 0, data_to_encrypt.Length);
                        // FlushFinalBlock writes the padded last block; ToArray returns the whole
                        // buffer whatever Position is.
                        cs.FlushFinalBlock();

                        ms.Position = 0;

                        return ms.ToArray();
                    }
                }
            }
        }

        public string Decrypt(string _cipherText)
        {
            byte[] buffer = new byte[_cipherText.Length/2];
            string convertedString = "";
            string temp = "";
            int pos = 0;

            // Each completed pair of characters becomes one byte, e.g. "0AFF" gives 0x0A, 0xFF. A
            // trailing unpaired character is dropped, and a non-hex pair throws FormatException.
            for(int i=0; i< _cipherText.Length; i++)
            {
                temp += _cipherText[i];

                if (i % 2 == 1)
                {
                    buffer[pos] = (byte)Convert.ToInt32(temp, 16);
                    temp = "";
                    pos++;
                }
            }
            convertedString = this.Aes_Decrypt(buffer);
            return convertedString;
        }

        private string Aes_Decrypt(byte[] _cipherText)
        {
            if (_cipherText == null || _cipherText.Length == 0) throw new ArgumentNullException("cipherText is Empty");
            string decryptedText = "";

            using (RijndaelManaged AES = new RijndaelManaged())
            {
                AES.Padding = PaddingMode.PKCS7;
                AES.Key = AllowedKey;
                AES.IV = AllowedIV;

                ICryptoTransform decryptor = AES.CreateDecryptor(AES.Key, AES.IV);

                using (MemoryStream ms = new MemoryStream())
                {
                    using(CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Write))
                    {
                        using (StreamReader sr = new StreamReader(ms, Encoding.Default))
                        {
                            cs.Write(_cipherText, 0, _cipherText.Length);
                            // FlushFinalBlock removes the padding and can throw
                            // CryptographicException when the key, IV or data do not match.
                            cs.FlushFinalBlock();

                            // Writing left ms at its end; rewinding lets the reader start at the
                            // first decrypted byte.
                            ms.Position = 0;

                            decryptedText = sr.ReadToEnd();
                            return decryptedText;
                        }
                    }
                }
            }
        }
    }
}
