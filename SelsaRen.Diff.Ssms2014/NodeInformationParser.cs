using SelsaRen.Diff.Integration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SelsaRen.Diff.Ssms
{
    /// <summary>
    /// Extracting data from Object Explorer item context info
    /// </summary>
    internal class NodeInformationParser
    {
        // Dictionary keys  
        private const string KEY_DATABASE = "DATABASE";

        // Messages                 
        private const string ERR_PARSING = "Unable to parse node data";

        // Regex
        private const string REGEX_TABLE = @"(?:Table\[\@Name\=\')(?<ItemName>.*)(?:\' and \@Schema)";
        private const string REGEX_VIEW = @"(?:View\[\@Name\=\')(?<ItemName>.*)(?:\' and \@Schema)";
        private const string REGEX_STORED_PROCEDURE = @"(?:StoredProcedure\[\@Name\=\')(?<ItemName>.*)(?:\' and \@Schema)";
        private const string REGEX_USER_DEFINED_FUNCTION = @"(?:UserDefinedFunction\[\@Name\=\')(?<ItemName>.*)(?:\' and \@Schema)";
        private const string REGEX_USER_DEFINED_AGGREGATE = @"(?:UserDefinedAggregate\[\@Name\=\')(?<ItemName>.*)(?:\' and \@Schema)";        
        /// <summary>
        /// Column and parameter patterns end at "']" instead of the schema clause, since those path
        /// steps carry no schema.
        /// </summary>
        private const string REGEX_COLUMN_NAME = @"(?:Column\[\@Name\=\')(?<ItemName>.*)(?:\'\])";
        private const string REGEX_PARAMETER_NAME = @"(?:Param\[\@Name\=\')(?<ItemName>.*)(?:\'\])";        
        /// <summary>
        /// Named group every pattern above captures into; the extractors read only this group.
        /// </summary>
        private const string REGEX_GROUP_NAME = "ItemName";

        // Technical
        Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.INodeInformation m_node;

        // Data        
        string m_username;
        bool m_storeEncryptedPassword;
        string m_password;
        string m_server;
        string m_database;
        string m_schema;
        string m_name;
        string m_nodeType;
        string m_nodeShortType;
        int m_authenticationType;

        // State
        Exception m_lastException;

        /// <summary>
        /// Info parser created from the INodeInformation
        /// </summary>
        public NodeInformationParser(Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.INodeInformation node)
        {
            // When a node is given, its live Context is read on every access and the stored
            // context string is ignored.
            m_node = node;
        }

        /// <summary>
        /// Info parser created with just the context string
        /// </summary>
        public NodeInformationParser(string contextString)
        {
            // Used when no node is available, so parsing works on a plain string.
            m_contextString = contextString;
        }

        /// <summary>
        /// Initialised to empty so the node-based constructor never hands a null context to the
        /// parsers.
        /// </summary>
        string m_contextString = "";
        string GetContextString()
        {
            if (m_node != null) return m_node.Context;
            return m_contextString;
        }

        /// <summary>
        /// Extracting username and password
        /// </summary>
        public string Username { get { return m_username; } }

        /// <summary>
        /// Extracting username and password
        /// </summary>
        public string Password { get { return m_password; } }

        /// <summary>
        /// Extracting server
        /// </summary>
        public string Server { get { return m_server; } }

        /// <summary>
        /// Extracting database
        /// </summary>
        public string Database { get { return m_database; } }

        /// <summary>
        /// Was the current connection persist password flag set to true
        /// </summary>
        public bool StoreEncryptedPassword { get { return m_storeEncryptedPassword; } }

        /// <summary>
        /// Get the Schema of the current node
        /// </summary>
        public string Schema { get { return m_schema; } }

        /// <summary>
        /// Get the name of the current node
        /// </summary>
        public string Name { get { return m_name; } }

        /// <summary>
        /// Get the type of the current node
        /// </summary>
        public string NodeType { get { return m_nodeType; } }

        /// <summary>
        /// If exception happened return it
        /// </summary>
        public Exception LastException
        {
            get { return m_lastException; }
            set { m_lastException = value; }
        }

        /// <summary>
        /// Extract basic node data ussed for all nodes
        /// </summary>
        public bool ExtractBasicNodeData()
        {
            // Any failure while reading the connection or the context is stored in LastException
            // and reported as false, so callers must check the return value.
            try
            {                                                
                m_nodeType = GetNodeType(GetContextString());                
                m_nodeShortType = NodeInformationParser.GetShortTypeFromNodeType(m_nodeType);

                // extract server, database and login from the node's own connection
                SsmsLibrary.SsmsNodeContext nodeContext = new SsmsLibrary.SsmsNodeContext(GetContextString(), m_node.Connection);
                m_server = nodeContext.Server;

                // The node's database, or its connection's; for nodes under a database the context
                // string below supplies it again.
                m_database = nodeContext.Database;

                // extract username and password
                m_authenticationType = nodeContext.IntegratedSecurity ? 0 : 1;

                // 0 - Windows Authentication
                if (m_authenticationType != 0)
                {
                    // Credentials are read only for non-Windows authentication; otherwise
                    // username and password keep their previous values.
                    m_username = nodeContext.UserName;

                    m_password = nodeContext.Password;
                }

                // if not server get information for the node
                if (m_nodeType != "Server" && !string.IsNullOrEmpty(m_nodeType))
                {
                    // The database name in the context string takes priority over the one from the
                    // connection options.
                    int dbNameIndex = GetContextString().IndexOf("]/Database[@Name='");

                    // if Database is part of context string else context string is identical to the connection info
                    if (dbNameIndex != -1)
                    {
                        m_database = GetContextString();
                        // 18 is the length of "]/Database[@Name='", so the substring starts just
                        // after the opening quote; the name runs to the next quote, so a name
                        // holding an escaped quote is cut short.
                        m_database = m_database.Substring(m_database.IndexOf("]/Database[@Name='") + 18);
                        m_database = m_database.Substring(0, m_database.IndexOf("'"));

                        // Schema and name are read only below database level and only when the
                        // path has a schema clause.
                        if ((m_nodeType != "Database") && (GetContextString().IndexOf("' and @Schema='") > -1))
                        {
                            // 15 is the length of "' and @Schema='".
                            m_schema = GetContextString().Substring(GetContextString().IndexOf("' and @Schema='") + 15);
                            m_schema = m_schema.Substring(0, m_schema.IndexOf("'"));

                            // m_nodeShortType is used here, so ExtractItemName has to accept both
                            // the long and the short type names.
                            m_name = ExtractItemName(m_nodeShortType);
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                m_lastException = ex;
                return false;
            }
        }
                
        /// <summary>
        /// Extract the name based on the node short type
        /// </summary>
        private string ExtractItemName(string type)
        {
            // For an unlisted type this stays empty, and the empty pattern matches at every
            // position; no match has a successful ItemName group, so the result is "".
            string regexToUse = "";

            switch (type)
            {
                case "Table":
                    regexToUse = NodeInformationParser.REGEX_TABLE;
                    break;
                case "StoredProcedure":
                case "Procedure":
                    regexToUse = NodeInformationParser.REGEX_STORED_PROCEDURE;
                    break;
                case "View":
                    regexToUse = NodeInformationParser.REGEX_VIEW;
                    break;
                case "Function":
                case "UserDefinedFunction":
                    regexToUse = NodeInformationParser.REGEX_USER_DEFINED_FUNCTION;
                    break;
                case "AggregateFunction":
                case "Aggregate":
                    regexToUse = NodeInformationParser.REGEX_USER_DEFINED_AGGREGATE;
                    break;
            }

            Regex regex = new Regex(regexToUse);

            MatchCollection matches = regex.Matches(GetContextString());

            // match each pattern
            foreach (Match match in matches)
            {
                // Returns the first match only.
                if (match.Groups.Count > 0)
                    if (match.Groups[NodeInformationParser.REGEX_GROUP_NAME].Success)
                    {
                        // clean up text
                        string itemName = CleanupEscapeCharacters(match.Groups[NodeInformationParser.REGEX_GROUP_NAME].ToString());

                        return itemName;
                    }
            }

            return "";
        }

        /// <summary>
        /// Clean up the given string
        /// The escape chatarcter (as used from SMO NodeContext) is a double single quote (two single quotes: '')
        /// This function replaces the double single quote with a single quote
        /// </summary>
        /// <param name="stringToClean">string value</param>
        /// <returns>string with all occurences of escape characters removed</returns>
        private string CleanupEscapeCharacters(string stringToClean)
        {
            // Turns the doubled quote escape back into one quote, e.g. "O''Brien" becomes
            // "O'Brien".
            return stringToClean.Replace("''", "'");
        }

        /// <summary>
        /// Get the node type from the context string
        /// We need to special handle single quote(s) due to:
        /// - [connection_settings] database has a table called 'database_connection_objects', this particulary name has 
        /// a single quote in it which we have to look past
        /// - procedure2_21 has a procedure called 'procedure2_21'_, again this particulary name has a single quote in it
        /// </summary>
        /// <param name="contextInfo">node context info</param>
        /// <returns>node type</returns>
        public static string GetNodeType(string contextInfo)
        {            
            // Quoted values are swapped for "$i$" tokens before splitting on '/', so a slash
            // inside a name cannot split a path step; the loop runs from the last match backwards
            // so earlier match indexes stay valid while the string changes.
            Regex regex = new Regex(@"['][^']+[']");
            
            MatchCollection matches = regex.Matches(contextInfo);

            if(matches != null && matches.Count > 0)
            {
                for (int i = matches.Count - 1; i >= 0; i--)
                {
                    Match match = matches[i];

                    if (match.Index == 0)
                    {
                        // A match at index 0 has no prefix to keep.
                        contextInfo = "$" + i.ToString() + "$" + (contextInfo.Length != match.Length ? contextInfo.Substring(match.Length) : "");
                    }
                    else
                    {
                        contextInfo = contextInfo.Substring(0, match.Index) + "$" + i.ToString() + "$" +
                                  (contextInfo.Length != match.Index + match.Length ?
                                  contextInfo.Substring(match.Index + match.Length) : "");
                    }
                }
            }

            // Each token is put back after the split, so the steps hold the original quoted text
            // again.
            string[] steps = contextInfo.Split('/');

            for (int i = 0; i < steps.Length; i++)
            {
                string value = steps[i];
                for (int j = 0; j < matches.Count; j++)
                {
                    value = value.Replace("$" + j.ToString() + "$", matches[j].Value);
                }
                steps[i] = value;
            }
            
            string returnStr = null;

            // The type is the text of the last path step before its first '[', e.g.
            // "Server[@Name='s']/Database[@Name='d']" gives "Database".
            if (!steps[steps.Length - 1].Contains("["))
            {
                returnStr = steps[steps.Length - 1];
            }
            else
            {
                returnStr = steps[steps.Length - 1].Substring(0, steps[steps.Length - 1].IndexOf("["));
            }

            // Folder nodes take their parent step's type as a prefix, e.g. "Database_Folder", plus
            // the @Type value when there is one. A context with only one step would index out of
            // range here.
            if (returnStr == "Folder")
            {
                string lastStep = steps[steps.Length - 1];                
                
                if (!steps[steps.Length - 2].Contains("["))
                {
                    returnStr = steps[steps.Length - 2] + "_" + returnStr;
                    
                }
                else
                {
                    returnStr = steps[steps.Length - 2].Substring(0, steps[steps.Length - 2].IndexOf("[")) + "_" + returnStr;
                }
                
                if (lastStep.Contains("@Type"))
                {
                    // The offset 7 skips the six characters of "@Type='" after its first; the
                    // value runs up to the last quote in the step.
                    returnStr = returnStr + "_" + lastStep.Substring(lastStep.IndexOf("@Type") + 7, lastStep.LastIndexOf("'") - lastStep.IndexOf("@Type") - 7);
                }
            }                            
            
            return returnStr;                                       
        }

        /// <summary>
        /// Extract the short type from the nodetype (since the long is to long to use for database name and shortype
        /// is to short for comparison operation in switch statement)
        /// </summary>
        /// <param name="nodeType">DTE node type</param>
        /// <returns>SQL Compare SP/Function short type</returns>
        public static string GetShortTypeFromNodeType(string nodeType)
        {
            // Maps the long explorer node types onto the short names that ExtractItemName also
            // accepts; unknown types pass through unchanged.
            switch (nodeType)
            {
                case "Table":
                case "View":
                case "Column":
                    // return as is
                    return nodeType;
                case "StoredProcedure":
                    return "Procedure";
                case "UserDefinedFunction":
                    return "Function";
                case "AggregateFunction":
                    return "Aggregate";
                case "Param":
                    return "Parameter";
                default:
                    // return back nothing special was found
                    return nodeType;
            }
        }

        /// <summary>
        /// Extract table name
        /// </summary>
        public string ExtractTableName()
        {
            return ExtractItemNameByRegEx(NodeInformationParser.REGEX_TABLE);
        }

        /// <summary>
        /// Extract view name
        /// </summary>
        public string ExtractView()
        {
            return ExtractItemNameByRegEx(NodeInformationParser.REGEX_VIEW);
        }

        /// <summary>
        /// Extract column name
        /// </summary>
        public string ExtractColumnName()
        {
            return ExtractItemNameByRegEx(NodeInformationParser.REGEX_COLUMN_NAME);
        }

        /// <summary>
        /// Extract parameter name
        /// </summary>
        public string ExtractParameterName()
        {
            return ExtractItemNameByRegEx(NodeInformationParser.REGEX_PARAMETER_NAME);
        }

        /// <summary>
        /// Extract Stored Procudure name
        /// </summary>
        public string ExtractStoredProcedure()
        {
            return ExtractItemNameByRegEx(NodeInformationParser.REGEX_STORED_PROCEDURE);
        }

        /// <summary>
        /// Extract Stored Procudure or function name (also known as Programmability in SQL SERVER 2005,2008)
        /// </summary>
        public string ExtractStoredProcedureOrFunction()
        {
            string regex = string.Empty;

            // Any "/StoredProcedure" in the context picks the procedure pattern; anything else is
            // treated as a function.
            if (GetContextString().Contains("/StoredProcedure"))
                regex = NodeInformationParser.REGEX_STORED_PROCEDURE;
            else
                regex = NodeInformationParser.REGEX_USER_DEFINED_FUNCTION;

            return ExtractItemNameByRegEx(regex);
        }

        /// <summary>
        /// Extract fucntion name
        /// </summary>
        public string ExtractFunction()
        {
            return ExtractItemNameByRegEx(NodeInformationParser.REGEX_USER_DEFINED_FUNCTION);
        }

        /// <summary>
        /// Extract aggregate name
        /// </summary>
        public string ExtractAggregate()
        {
            return ExtractItemNameByRegEx(NodeInformationParser.REGEX_USER_DEFINED_AGGREGATE);
        }

        /// <summary>
        /// Extract the name of the item using custom regex for each type
        /// </summary>
        /// <param name="regexForElement">Element type</param>
        /// <returns>Name of the item</returns>
        private string ExtractItemNameByRegEx(string regexForElement)
        {
            // Unlike ExtractBasicNodeData, errors here are logged instead of stored, and an empty
            // string is returned.
            try
            {
                Regex regex = new Regex(regexForElement);

                MatchCollection matches = regex.Matches(GetContextString());

                // match each pattern
                foreach (Match match in matches)
                {
                    if (match.Groups.Count > 0)
                        if (match.Groups[NodeInformationParser.REGEX_GROUP_NAME].Success)
                        {
                            // clean up text
                            string itemName = CleanupEscapeCharacters(match.Groups[NodeInformationParser.REGEX_GROUP_NAME].ToString());

                            return itemName;
                        }
                }                
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error extracting object name", ex);
            }

            return string.Empty;
        }

        /// <summary>
        /// Extract the node schema from the given node context info
        /// </summary>
        /// <param name="contextInfo">node context info</param>
        /// <returns></returns>
        internal static string ExtractNodeSchema(string contextInfo)
        {
            try
            {
                // The schema must be non-empty and hold no quote; the first @Schema clause in the
                // string wins.
                Regex regex = new Regex(@"@Schema=['][^']+[']");
                // Lookarounds take the text between the first pair of quotes without the quotes
                // themselves.
                Regex regex2 = new Regex(@"(?<=')(.*?)(?=')");
                
                MatchCollection matches = regex.Matches(contextInfo);

                if (matches != null && matches.Count > 0)
                {
                    string value = matches[0].Value;
                    
                    MatchCollection secondMatch = regex2.Matches(value);

                    // The check repeats the outer match test, not secondMatch; an empty
                    // secondMatch throws here and lands in the catch, which returns "".
                    if(matches != null && matches.Count > 0)
                    {
                        value = secondMatch[0].Value.Replace("'", "");
                        return value;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error ExtractNodeSchema", ex);
            }

            return "";
        }
    }
}
