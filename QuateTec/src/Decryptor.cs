/*
 * Encrypts and decrypts byte arrays with Rijndael, deriving the key and IV from a fixed password
 * and salt, and can write UTF-8 text to a file in encrypted form. Encrypt_Data and Decrypt_Data
 * derive identical key material, so each reverses the other.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace QuateTec
{
    static class Decryptor
    {
        private static byte[] Salt = Encoding.ASCII.GetBytes("SALT_PLACEHOLDER");
        private static byte[] _Password = Encoding.ASCII.GetBytes("PASSWORD_PLACEHOLDER");


        public static byte[] Encrypt_Data(byte[] DataToEncrypt)
        {
            RijndaelManaged RijndaelCipher = new RijndaelManaged();
            PasswordDeriveBytes SecretKey = new PasswordDeriveBytes(_Password, Salt);
            // The key must be taken before the IV, because both come from one PasswordDeriveBytes
            // stream. With default sizes the key is its first 32 bytes and the IV the next 16, and
            // both methods must keep this order.
            RijndaelCipher.Key = SecretKey.GetBytes(RijndaelCipher.KeySize / 8);
            RijndaelCipher.IV = SecretKey.GetBytes(RijndaelCipher.BlockSize / 8);
            return RijndaelCipher.CreateEncryptor().TransformFinalBlock(DataToEncrypt, 0, DataToEncrypt.Length);
        } // public static byte[] Encrypt_Data(byte[] DataToEncrypt)


        public static byte[] Decrypt_Data(byte[] EncryptedData)
        {
            RijndaelManaged RijndaelCipher = new RijndaelManaged();
            PasswordDeriveBytes SecretKey = new PasswordDeriveBytes(_Password, Salt);
            RijndaelCipher.Key = SecretKey.GetBytes(RijndaelCipher.KeySize / 8);
            RijndaelCipher.IV = SecretKey.GetBytes(RijndaelCipher.BlockSize / 8);
            // Input that Encrypt_Data did not produce, or that has been altered, usually fails the
            // padding check and throws CryptographicException.
            return RijndaelCipher.CreateDecryptor().TransformFinalBlock(EncryptedData, 0, EncryptedData.Length);
        } // static byte[] Decrypt_Data(byte[] EncryptedData)


        public static void SaveStringToEncryptedFile(String OutputFileName, String DataString)
        {
            byte[] OutputData = Encrypt_Data(Encoding.UTF8.GetBytes(DataString));
            File.WriteAllBytes(OutputFileName, OutputData);
        } // public static void SaveStringToEncryptedFile(String OutputFileName, String DataString)
    } // static class Decryptor
} // namespace QuateTec
