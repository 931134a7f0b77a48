// Stand-in for the settings server: HTTP on 127.0.0.1. The game's query for its switches is
// answered with the record in the file given (SettingsRecord.json, which the operator edits),
// encrypted as XmlSaver.Decrypt reads it; any other request, such as the connection probe, gets
// an empty answer.
using System.IO;

namespace Servers
{
    public class SettingsServer : LoopbackServer
    {
        private string recordFile;

        public SettingsServer(string recordFile)
        {
            this.recordFile = recordFile;
        }

        protected override string Answer(string query)
        {
            return query.Contains("appid=") ? SettingsCipher.Encrypt(File.ReadAllText(recordFile)) : "";
        }
    }
}
