/*
 * Picks the SSISConnection subclass that matches the Type attribute of the first SSISConnection
 * element under the given element. It returns a new, empty instance; its properties and packages
 * are not read here, since SSISConnection.ParseXml does that.
 */
using System;
using System.Xml;

namespace SelsaRen.Diff.Engine.SSIS
{
    /// <summary>
    /// Factory object for creating new SSIS connection objects
    /// </summary>
    public static class SSISConnectionFactory
    {
        /// <summary>
        /// Returns a new SSIS connection object of the type stored in XML
        /// </summary>
        /// <param name="el">Element holding the SSIS connection</param>
        public static SSISConnection Get(XmlElement el)
        {
            // The result stays null when no SSISConnection element is found.
            SSISConnection result = null;
            XmlNodeList list = el.GetElementsByTagName("SSISConnection");
            if (list != null && list.Count > 0)
            {
                XmlElement element = list[0] as XmlElement;
                if (element != null)
                {
                    // GetXml writes Type as a number, which Enum.Parse accepts. A missing or
                    // non-numeric, non-name value throws instead of returning null.
                    SSISType packageType = (SSISType)Enum.Parse(typeof(SSISType), element.GetAttribute("Type"));
                    switch (packageType)
                    {
                        case SSISType.SQLServerPackage:
                            result = new SQLServerSSISConnection();
                            break;
                        case SSISType.Package:
                            result = new FileSSISConnection();
                            break;
                        case SSISType.SSIS:
                            result = new SSISServerSSISConnection();
                            break;
                        case SSISType.SSISDBCatalog:
                            result = new SSISDBCatalogSSISConnection();
                            break;
                        case SSISType.SSISProjectFile:
                            result = new SSISProjectConnection();
                            break;
                        // A number that matches no listed member falls through here and gives
                        // null.
                        default:
                            break;
                    }
                }
            }
            return result;
        }
    }
}
