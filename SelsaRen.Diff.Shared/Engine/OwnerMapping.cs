/*
 * Keeps owner mappings from a master name to a target name in a case-sensitive DataTable, with a
 * parallel list of pairs that Add fills. Lookups run against the table in either direction, and
 * the AsXml property turns the table into an XML fragment and back. Reading XML clears the table
 * and the pair list, then re-adds each element through Add, so duplicate pairs in the input are
 * dropped.
 */
#region Usings

using System;
using System.Data;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Helper;

#endregion

namespace SelsaRen.Diff.Shared.Engine
{
    public class OwnerMapping
    {
        #region Member variables
        /// <summary>
        /// Has the Checked, OwnerMaster and OwnerTarget columns built by CreateMappingTable;
        /// several rows may share a master or a target.
        /// </summary>
        private DataTable ownerMapping;
        internal const string Checked = "Checked";
        internal const string OwnerMaster = "OwnerMaster";
        internal const string OwnerTarget = "OwnerTarget";
        #endregion

        #region Constructors
        internal OwnerMapping()
        {
            this.ownerMapping = CreateMappingTable();
            this.OwnersMapList = new List<OwnerMappingPair>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Filled alongside the table by Add; the internal setter means only this assembly can
        /// replace the list.
        /// </summary>
        public List<OwnerMappingPair> OwnersMapList { get; internal set; }
        #endregion

        #region Methods

        #region Creating schema's
        internal static DataTable CreateMappingTable()
        {
            DataTable mapping = new DataTable("OwnerMapping");
            // Case-sensitive, so Select filters treat "dbo" and "DBO" as different owners.
            mapping.CaseSensitive = true;
            mapping.Columns.Add(OwnerMapping.Checked, Type.GetType("System.Boolean"));
            mapping.Columns.Add(OwnerMapping.OwnerMaster, Type.GetType("System.String"));
            mapping.Columns.Add(OwnerMapping.OwnerTarget, Type.GetType("System.String"));
            return mapping;
        }
        #endregion

        #region Working with table
        
        public DataTable OwnersMap
        {
            get { return ownerMapping; }
            set { ownerMapping = value; }
        }

        /// <summary>
        /// Returns every target mapped from the master name in table order, or null when none
        /// match. Example: rows dbo→sales and dbo→hr give ["sales", "hr"].
        /// </summary>
        public string[] GetMappedOwners(string ownerToBeMapped)
        {
            string[] retOwners = null;
            DataRow[] foundOwners = ownerMapping.Select("OwnerMaster=" + SqlHelper.SqlQuoted(ownerToBeMapped));
            if (foundOwners.Length > 0)
            {
                retOwners = new string[foundOwners.Length];
                int i = 0;
                foreach (DataRow owner in foundOwners)
                {
                    retOwners[i] = (string) owner[OwnerMapping.OwnerTarget];
                    i++;
                }
            }
            return retOwners;
        }

        public string[] GetMappedOwnersTargetToSource(string ownerToBeMapped)
        {
            // A null name gives an empty array, while a name with no matching rows gives null.
            if (ownerToBeMapped == null) return new string[0];
            string[] retOwners = null;
            DataRow[] foundOwners = ownerMapping.Select("OwnerTarget=" + SqlHelper.SqlQuoted(ownerToBeMapped));
            if (foundOwners.Length > 0)
            {
                retOwners = new string[foundOwners.Length];
                int i = 0;
                foreach (DataRow owner in foundOwners)
                {
                    retOwners[i] = (string)owner[OwnerMapping.OwnerMaster];
                    i++;
                }
            }
            return retOwners;
        }

        /// <summary>
        /// Returns the target of the first row whose master equals the name by ordinal string
        /// comparison, or the name itself when no row matches, so unmapped owners pass through
        /// unchanged.
        /// </summary>
        public string GetMapppedOwner(string ownerToBeMapped)
        {
            if (ownerMapping.Rows.Count > 0)
            {
                foreach (DataRow map in ownerMapping.Rows)
                {
                    if ((string) map[OwnerMapping.OwnerMaster] == ownerToBeMapped)
                    {
                        return (string) map[OwnerMapping.OwnerTarget];
                    }
                }
            }
            return ownerToBeMapped;
        }

        /// <summary>
        /// True only when this exact master and target pair is stored; the Checked flag is ignored.
        /// </summary>
        public bool IsValidMapping(string ownerMaster, string ownerTarget)
        {
            DataRow[] foundMatch = ownerMapping.Select("OwnerMaster=" + SqlHelper.SqlQuoted(ownerMaster) + " And OwnerTarget=" + SqlHelper.SqlQuoted(ownerTarget));
            return (foundMatch.Length > 0);
        }

        /// <summary>
        /// Rejects a pair already in the table and returns false. Checked is not part of the match,
        /// so adding the same pair with a different flag keeps the first row. On success the pair
        /// is also appended to OwnersMapList.
        /// </summary>
        public bool Add(bool isChecked, string ownerMaster, string ownerTarget)
        {
            DataRow[] foundMatch = ownerMapping.Select("OwnerMaster=" + SqlHelper.SqlQuoted(ownerMaster) + " And OwnerTarget=" + SqlHelper.SqlQuoted(ownerTarget));
            if (foundMatch.Length > 0)
            {
                return false;
            }
            DataRow mapped = ownerMapping.NewRow();
            mapped.BeginEdit();
            mapped[OwnerMapping.Checked] = isChecked;
            mapped[OwnerMapping.OwnerMaster] = ownerMaster;
            mapped[OwnerMapping.OwnerTarget] = ownerTarget;
            mapped.EndEdit();

            ownerMapping.Rows.Add(mapped);

            // OwnersMapList is kept in step through Add and the AsXml setter, which clears it
            // with the table. Replacing OwnersMap does not touch it.
            this.OwnersMapList.Add(new OwnerMappingPair(ownerMaster, ownerTarget));
            return true;
        }

        public bool Add(string ownerMaster, string ownerTarget)
        {
            // Adds the pair as checked.
            return this.Add(true, ownerMaster, ownerTarget);
        }

        #endregion
        #region Persisting

        public string AsXml
        {
            get
            {
                // Writes one self-closing element per row under an OwnerMappings root. Checked is
                // written as "1" or "0", and a null Checked is written as "1"; names are
                // XML-encoded.
                StringBuilder xml = new StringBuilder();

                xml.Append("<OwnerMappings>\r\n");
                foreach (DataRow map in this.ownerMapping.Rows)
                {
                    xml.AppendFormat("\t<OwnerMapping {0}=\"{1}\" {2}=\"{3}\" {4}=\"{5}\" />\r\n",
                                     OwnerMapping.Checked,                                     
                                     map.IsNull(OwnerMapping.Checked) ? "1" : (bool)map[OwnerMapping.Checked] ? "1" : "0",
                                     OwnerMapping.OwnerMaster, XmlHelper.XmlEncode(map[OwnerMapping.OwnerMaster].ToString()),
                                     OwnerMapping.OwnerTarget, XmlHelper.XmlEncode(map[OwnerMapping.OwnerTarget].ToString()));
                }
                xml.Append("</OwnerMappings>\r\n");
                return xml.ToString();
            }
            set
            {
                // Null or empty input leaves the current mappings untouched; otherwise both the
                // table and OwnersMapList are emptied before loading.
                if (string.IsNullOrEmpty(value)) return;
                this.ownerMapping.Clear();
                this.OwnersMapList.Clear();
                XmlDocument mappings = new XmlDocument();
                mappings.LoadXml(value);
                // Elements nested as OwnerMappings/OwnerMapping under the root element are read
                // first.
                foreach (XmlElement map in mappings.DocumentElement.SelectNodes("./OwnerMappings/OwnerMapping"))
                {
                	// Only the exact text "1" means checked, so a missing Checked attribute loads
                	// as false even though the getter writes a null Checked as "1".
                	bool isChecked = "1" == map.GetAttribute(OwnerMapping.Checked);
                	string masterOwner = map.GetAttribute(OwnerMapping.OwnerMaster);
                	string targetOwner = map.GetAttribute(OwnerMapping.OwnerTarget);
                    this.Add(isChecked, masterOwner, targetOwner);
                }
                // section for backward campatibility
                foreach (XmlElement map in mappings.DocumentElement.SelectNodes("./OwnerMapping"))
                {
                    // OwnerMapping elements directly under the root, the layout the getter writes,
                    // are read here; Add drops any pair already loaded by the first loop.
                    bool isChecked = "1" == map.GetAttribute(OwnerMapping.Checked);
                    string masterOwner = map.GetAttribute(OwnerMapping.OwnerMaster);
                    string targetOwner = map.GetAttribute(OwnerMapping.OwnerTarget);
                    this.Add(isChecked, masterOwner, targetOwner);
                }
            }
        }
        #endregion

        /// <summary>
        /// Plain master and target pair kept in OwnersMapList; it carries no Checked flag.
        /// </summary>
        public class OwnerMappingPair
        {
            public OwnerMappingPair() { }
            public OwnerMappingPair(string m, string t)
            {
                this.Master = m;
                this.Target = t;
            }
            
            public string Master { get; set; }

            public string Target { get; set; }
        }
        #endregion
    }
}
