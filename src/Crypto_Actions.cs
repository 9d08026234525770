/*
 * Turns a string into Base64 Rijndael ciphertext and back again. The key and IV are both derived
 * from a password by PasswordDeriveBytes, and sKey exposes a built-in pass key for callers that
 * need one. Both methods must build the salt, key and IV the same way, or decryption gives back an
 * empty string.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace JoinDomain
{
    class Crypto_Actions
    {
        /// <summary>
        /// Static, so every instance shares it; it is read through sKey.
        /// </summary>
        private static string passKey = "PLACEHOLDER_PASS_KEY";

        public string sKey
        {
            get { return passKey; }
        }


        public string encryptString(string InputText, string Password)
        {
            RijndaelManaged RijndaelCipher = new RijndaelManaged();

            byte[] PlainText = System.Text.Encoding.Unicode.GetBytes(InputText);
            // The salt is the password's length written as ASCII digits, e.g. a 12-character
            // password gives the two bytes of "12"; decryptString builds the same salt.
            byte[] Salt = System.Text.Encoding.ASCII.GetBytes(Password.Length.ToString());

            PasswordDeriveBytes SecretKey = new PasswordDeriveBytes(Password, Salt);

            // The first 16 derived bytes become the key and the next 16 the IV; decryptString must
            // draw them in this same order.
            ICryptoTransform Encryptor = RijndaelCipher.CreateEncryptor(SecretKey.GetBytes(16), SecretKey.GetBytes(16));

            MemoryStream memoryStream = new MemoryStream();

            CryptoStream cryptoStream = new CryptoStream(memoryStream, Encryptor, CryptoStreamMode.Write);

            cryptoStream.Write(PlainText, 0, PlainText.Length);

            // Writes the final padded block; without it the last partial block would be missing
            // from the buffer.
            cryptoStream.FlushFinalBlock();

            byte[] CipherBytes = memoryStream.ToArray();
            memoryStream.Close();
            cryptoStream.Close();

            string EncryptedData = Convert.ToBase64String(CipherBytes);

            return EncryptedData;
        }


        // Simple decryption method
        public string decryptString(string InputText, string Password)
        {
            try
            {
                RijndaelManaged RijndaelCipher = new RijndaelManaged();

                byte[] EncryptedData = Convert.FromBase64String(InputText);
                byte[] Salt = System.Text.Encoding.ASCII.GetBytes(Password.Length.ToString());

                PasswordDeriveBytes SecretKey = new PasswordDeriveBytes(Password, Salt);

                ICryptoTransform Decryptor = RijndaelCipher.CreateDecryptor(SecretKey.GetBytes(16), SecretKey.GetBytes(16));

                MemoryStream memoryStream = new MemoryStream(EncryptedData);

                CryptoStream cryptoStream = new CryptoStream(memoryStream, Decryptor, CryptoStreamMode.Read);

                // Padding never makes plaintext longer than ciphertext, so a buffer the size of
                // the ciphertext is enough; only DecryptedCount bytes are decoded.
                byte[] PlainText = new byte[EncryptedData.Length];

                int DecryptedCount = cryptoStream.Read(PlainText, 0, PlainText.Length);

                memoryStream.Close();
                cryptoStream.Close();

                string DecryptedData = Encoding.Unicode.GetString(PlainText, 0, DecryptedCount);

                return DecryptedData;

            } catch (Exception)
            {
                // Bad Base64, a wrong password that fails the padding check, or any other error
                // all come back as an empty string.
                return String.Empty;
            }
        }
    }
}
