using System;
using System.IO;
using System.Text;

/// <summary>
/// Writes and reads the save file, and turns the stored data texts and the server's reply back
/// into plain text: they are kept as Base64 of their UTF-8 bytes.
/// </summary>
public class XmlSaver
{
    public static string Decrypt(string toDecrypt)
    {
        return Encoding.UTF8.GetString(Convert.FromBase64String(toDecrypt.Trim()));
    }

    public void CreateXML(string fileName, string thisData)
    {
        File.WriteAllText(fileName, thisData, new UTF8Encoding(false));
    }

    public string LoadXML(string fileName)
    {
        return File.ReadAllText(fileName, Encoding.UTF8);
    }

    public bool hasFile(string fileName)
    {
        return File.Exists(fileName);
    }
}
