/*
 * Represents a connection to an SSIS package store on a server, identified by a server name and an
 * SSIS version. Those two values are saved as XML attributes, read back from them, and copied when
 * the object is cloned. Connect first checks that the server is installed, then hands a new server
 * connection to the shared package comparer. CheckConnect also loads the package list after a
 * successful connect.
 */
using System;
using System.Linq;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Common.SsisLoader;
using SelsaRen.Common.UI;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Common.Logging;
using System.Xml;

namespace SelsaRen.Diff.Shared.Engine.SSIS
{
    class SSISServerSSISConnection : SSISConnection
    {
        public SSISServerSSISConnection()
        {
            PackageType = SSISType.SSIS;
        }

        public SsisVersion ServerVersion { get; set; }
        public string Server { get; set; }

        public override string ShortConnectionTypeDescription
        {
            get
            {
                return "SSIS package store";
            }
        }

        public override string ShortConnectionDatasourceDescription
        {
            get
            {
                string pack = string.Empty;
                // A package name is added only when exactly one package is checked. For example,
                // server "srv" with only "Pkg1" checked gives "srv(Pkg1)". With no checked
                // packages, or with several, the result is just Server.
                var packages = Packages.Where(x => x.Checked);
                if (packages.Count() == 1)
                {
                    pack = packages.ElementAt(0).Name;
                }
                if (string.IsNullOrEmpty(pack))
                {
                    return Server;
                }

                return string.Format("{0}({1})", Server, pack);
            }
        }

        public override object Clone()
        {
            // The cast uses "as", so if the base clone is not this type, conn is null and null is
            // returned without copying anything.
            SSISServerSSISConnection conn = base.Clone() as SSISServerSSISConnection;
            if (conn != null)
            {
                conn.ServerVersion = this.ServerVersion;
                conn.Server = this.Server;
            }
            return conn;
        }

        protected override SSISConnection GetNewSSISConnection()
        {
            return new SSISServerSSISConnection();
        }

        protected override string GetPropertyString()
        {
            // Server is XML-encoded because it sits inside a quoted attribute value. The version
            // is written by its enum name, which ParsePropertyString reads back with Enum.Parse.
            return string.Format("Server=\"{0}\" SSISVersion=\"{1}\"",
                XmlHelper.XmlEncode(Server),
                ServerVersion);
        }

        protected override void ParsePropertyString(XmlElement props)
        {
            // A missing attribute leaves the current value of the property unchanged.
            if (props.HasAttribute("Server"))
            {
                Server = props.GetAttribute("Server");
            }

            if (props.HasAttribute("SSISVersion"))
            {
                // Enum.Parse throws on text that is not a member name or number of SsisVersion.
                ServerVersion = (SsisVersion)Enum.Parse(typeof(SsisVersion), props.GetAttribute("SSISVersion"));
            }
        }

        public override bool CheckConnect()
        {
            // The package list is fetched only after a successful connect. A failed connect
            // returns false before any listing.
            if (Connect())
            {
                m_packageCompare.GetPackagesList();
            }
            else
            {
                return false;
            }
            return true;
        }

        public override bool Connect()
        {
            try
            {
                // The package comparer is initialised before the install check, so
                // m_packageCompare is ready when ConnectToSsisServer is called.
                InitPackageCompare();
                if (SsisServerConnection.IsServerInstalled(Server, ServerVersion, out string serverVersion))
                {
                    var connection = new SsisServerConnection(Server, ServerVersion);
                    m_packageCompare.ConnectToSsisServer(connection);
                }
                else
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception from the check or the connect is logged and reported as false
                // instead of being thrown.
                Logger.Error("Connect package compare of PackageContainer failed:");
                Logger.Exception(ex);
            }
            return false;
        }
    }
}
