/*
 * Describes a package source in an SSIS package store, identified by a server name and an
 * SsisVersion. Connect checks that the store for that version is installed before giving an
 * SsisServerConnection to the engine from InitPackageCompare. CheckConnect reuses Connect and then
 * lists packages. The server name and version are the only XML properties.
 */
using System;
using System.Linq;
using System.Xml;
using SelsaRen.Common.SsisLoader;
using SelsaRen.Common.SsisLoader.Connections;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Common.Logging;

namespace SelsaRen.Diff.Engine.SSIS
{
    class SSISServerSSISConnection : SSISConnection
    {
        public SsisVersion ServerVersion { get; set; }
        public string Server { get; set; }

        public SSISServerSSISConnection()
        {
            PackageType = SSISType.SSIS;
        }

        public override string ShortConnectionTypeDescription
        {
            get { return "SSIS package store"; }
        }
        public override string ShortConnectionDatasourceDescription
        {
            get
            {
                string packageName = string.Empty;
                //if single package selected, add 
                var selectedPackages = Packages.Where(x => x.Checked);
                if (selectedPackages.Count() == 1)
                    packageName = selectedPackages.ElementAt(0).Name;

                // With no single checked package, the bare Server value is returned, which may be
                // null if it was never set.
                if (string.IsNullOrEmpty(packageName))
                    return Server;
                return String.Format("{0}({1})", Server, packageName);
            }
        }
        public override object Clone()
        {
            SSISServerSSISConnection result = base.Clone() as SSISServerSSISConnection;
            if (result != null)
            {
                result.ServerVersion = ServerVersion;
                result.Server = Server;
            }
            
            return result;
        }
        protected override SSISConnection GetNewSSISConnection()
        {
            return new SSISServerSSISConnection();
        }
        protected override string GetPropertyString()
        {
            // ServerVersion is written by its enum name, which Enum.Parse in ParsePropertyString
            // turns back into the value.
            return string.Format("Server=\"{0}\" SSISVersion=\"{1}\"", XmlHelper.XmlEncode(Server), ServerVersion);
        }

        /// <summary>
        /// Unlike the SQL Server classes, nothing is reset first, so a missing attribute keeps the
        /// current Server or ServerVersion. Enum.Parse throws on text that is not an SsisVersion
        /// name or number.
        /// </summary>
        protected override void ParsePropertyString(XmlElement props)
        {
            if (props.HasAttribute("Server"))
                Server = props.GetAttribute("Server");

            if (props.HasAttribute("SSISVersion"))            
                ServerVersion = (SsisVersion) Enum.Parse(typeof(SsisVersion),props.GetAttribute("SSISVersion"));            
        }

        public override bool CheckConnect()
        {
            // A failed Connect returns false here instead of throwing. A failure in
            // GetPackagesList still reaches the caller.
            if (Connect())
            {
                m_packageCompare.GetPackagesList();
            }
            else
                return false;

            return true;
        }
        public override bool Connect()
        {
            try
            {
                InitPackageCompare();

                SsisServerConnection connection;
                string serverErrorMessage;
                // The engine is given a connection only when IsServerInstalled reports the store
                // for this version; otherwise false is returned without contacting the engine.
                if (SsisServerConnection.IsServerInstalled(Server, ServerVersion, out serverErrorMessage))
                {
                    connection = new SsisServerConnection(Server, ServerVersion);
                    m_packageCompare.ConnectToSsisServer(connection);
                }
                else
                    return false;
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error("Connect package compare of PackageContainer failed:");
                Logger.Exception(ex);
            }

            return false;
        }

    }
}
