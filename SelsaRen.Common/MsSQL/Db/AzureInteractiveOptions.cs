using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.MsSQL.Db
{
    /// <summary>
    /// The interactive Azure login settings used per server, kept in the user's application data
    /// so that a server's settings come back the next time it is connected to.
    /// </summary>
    public class AzureInteractiveOptions
    {
        private static readonly Lazy<AzureInteractiveOptions> s_instance =
            new Lazy<AzureInteractiveOptions>(() => new AzureInteractiveOptions(DefaultFilePath));
        private readonly string m_filePath;
        private readonly List<AzureInteractiveClient> m_clients = new List<AzureInteractiveClient>();

        /// <summary>
        /// Creates the store kept in a file (read when it exists).
        /// </summary>
        public AzureInteractiveOptions(string filePath)
        {
            m_filePath = filePath;
            Load();
        }

        /// <summary>The settings of the user.</summary>
        public static AzureInteractiveOptions Instance
        {
            get { return s_instance.Value; }
        }

        private static string DefaultFilePath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "SelsaRen", "AzureInteractiveOptions.xml");
            }
        }

        /// <summary>
        /// A copy of the settings kept for a server (its name in any case), or null.
        /// </summary>
        public AzureInteractiveClient FindAzureOptionsByServerName(string serverName)
        {
            AzureInteractiveClient client = m_clients.FirstOrDefault(c => string.Equals(c.ServerName, serverName, StringComparison.OrdinalIgnoreCase));
            return client == null ? null : client.Clone();
        }

        /// <summary>
        /// Keeps the settings of a server (replacing those it had) and writes the file.
        /// </summary>
        public void Save(AzureInteractiveClient client)
        {
            if (client == null || string.IsNullOrEmpty(client.ServerName))
            {
                return;
            }
            m_clients.RemoveAll(c => string.Equals(c.ServerName, client.ServerName, StringComparison.OrdinalIgnoreCase));
            m_clients.Add(client.Clone());
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(m_filePath));
                using (FileStream stream = File.Create(m_filePath))
                {
                    new XmlSerializer(typeof(List<AzureInteractiveClient>)).Serialize(stream, m_clients);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                Logger.Exception(ex);
            }
        }

        private void Load()
        {
            if (!File.Exists(m_filePath))
            {
                return;
            }
            try
            {
                using (FileStream stream = File.OpenRead(m_filePath))
                {
                    m_clients.AddRange((List<AzureInteractiveClient>)new XmlSerializer(typeof(List<AzureInteractiveClient>)).Deserialize(stream));
                }
            }
            catch (Exception ex) when (ex is IOException || ex is InvalidOperationException || ex is UnauthorizedAccessException)
            {
                Logger.Exception(ex);
            }
        }
    }
}
