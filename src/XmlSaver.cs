using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Writes and reads the save file, and decrypts the stored data texts and the settings server's
/// reply. All of them are kept as Base64 of their UTF-8 text encrypted with AES (CBC, PKCS7) under
/// the game's key; the settings server encrypts its replies the same way.
/// </summary>
public class XmlSaver
{
    private static byte[] key = Encoding.ASCII.GetBytes("WallClimberKey16");
    private static byte[] iv = Encoding.ASCII.GetBytes("WallClimberIV_16");

    public static string Decrypt(string toDecrypt)
    {
        using (Aes aes = Aes.Create())
        {
            byte[] data = Convert.FromBase64String(toDecrypt.Trim());
            return Encoding.UTF8.GetString(aes.CreateDecryptor(key, iv).TransformFinalBlock(data, 0, data.Length));
        }
    }

    private static string Encrypt(string toEncrypt)
    {
        using (Aes aes = Aes.Create())
        {
            byte[] data = Encoding.UTF8.GetBytes(toEncrypt);
            return Convert.ToBase64String(aes.CreateEncryptor(key, iv).TransformFinalBlock(data, 0, data.Length));
        }
    }

    public void CreateXML(string fileName, string thisData)
    {
        File.WriteAllText(fileName, Encrypt(thisData));
    }

    public string LoadXML(string fileName)
    {
        return Decrypt(File.ReadAllText(fileName));
    }

    public bool hasFile(string fileName)
    {
        return File.Exists(fileName);
    }
}
