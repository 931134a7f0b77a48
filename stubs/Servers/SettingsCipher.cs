// The settings server's side of the game's text encoding (a stand-in for the server): the record it
// sends, and the data files shipped with the game, are Base64 of the UTF-8 text encrypted with AES
// (CBC, PKCS7) under the game's key; XmlSaver.Decrypt in the game reads them.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Servers
{
    public static class SettingsCipher
    {
        private static byte[] key = Encoding.ASCII.GetBytes("WallClimberKey16");
        private static byte[] iv = Encoding.ASCII.GetBytes("WallClimberIV_16");

        public static string Encrypt(string plain)
        {
            using (Aes aes = Aes.Create())
            {
                byte[] data = Encoding.UTF8.GetBytes(plain);
                return Convert.ToBase64String(aes.CreateEncryptor(key, iv).TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}
