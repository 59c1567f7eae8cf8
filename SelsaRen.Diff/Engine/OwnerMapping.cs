/*
 * Holds a case-sensitive table of owner pairs, each with a master owner, a target owner and a
 * Checked flag, and answers lookups in both directions. Add inserts a row and appends the same
 * pair to OwnersMapList, so both grow together when filled through it. AsXml writes every row as
 * an OwnerMapping element. It reads such elements back through Add, which drops exact duplicate
 * pairs.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Text;
using SelsaRen.Diff.Engine.Helper;

namespace SelsaRen.Diff.Engine
{
    public class OwnerMapping
    {
        /// <summary>
        /// These names are both the DataTable column names and the XML attribute names in AsXml.
        /// The Select filters spell the master and target names out as literals, so a rename must
        /// change both places.
        /// </summary>
        internal const string Checked = "Checked";
        internal const string OwnerMaster = "OwnerMaster";
        internal const string OwnerTarget = "OwnerTarget";

        #region Fields

        /// <summary>
        /// A master may map to several targets and a target to several masters, because only an
        /// exact master/target pair is rejected as a duplicate.
        /// </summary>
        private DataTable ownerMapping;

        #endregion

        #region Construction

        internal OwnerMapping()
        {
            // The list starts empty beside the empty table, and Add and the AsXml setter keep the
            // two filled in step.
            ownerMapping = OwnerMapping.CreateMappingTable();
            OwnersMapList = new List<OwnerMappingPair>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the mapping of owners in pairs => (Master, Target)
        /// </summary>
        public List<OwnerMappingPair> OwnersMapList { get; internal set; }


        /// <summary>
        /// Создает схему таблицы отображения
        /// </summary>
        internal static DataTable CreateMappingTable()
        {
            DataTable table = new DataTable("OwnerMapping");
            // CaseSensitive makes Select compare owner names exactly, so "dbo" and "DBO" are
            // distinct owners and can both be mapped.
            table.CaseSensitive = true;
            table.Columns.Add(Checked, System.Type.GetType("System.Boolean"));
            table.Columns.Add(OwnerMaster, System.Type.GetType("System.String"));
            table.Columns.Add(OwnerTarget, System.Type.GetType("System.String"));
            return table;
        }


        /// <summary>
        /// Gets or sets the mapping of owners
        /// </summary>
        public System.Data.DataTable OwnersMap
        {
            get
            {
                return ownerMapping;
            }
            set
            {
                ownerMapping = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the mapped owners.
        /// </summary>
        /// <param name="ownerToBeMapped">The owner to be mapped.</param>
        public string[] GetMappedOwners(string ownerToBeMapped)
        {
            // Returns null, not an empty array, when no row has this master. Otherwise it returns
            // every mapped target in table row order. The owner name goes through
            // SqlHelper.SqlQuoted before it is placed in the filter expression.
            string[] result = null;
            DataRow[] rows = ownerMapping.Select("OwnerMaster" + "=" + SqlHelper.SqlQuoted(ownerToBeMapped));
            if (rows.Length != 0)
            {
                result = new string[rows.Length];
                int i = 0;
                foreach (DataRow rowRowOwners in rows)
                {
                    result[i] = (string)rowRowOwners[OwnerTarget];
                    i++;
                }
            }
            return result;
        }


        /// <summary>
        /// Similar to GetMappedOwners. Only, this takes target-to-master paramaters and return string[] of masters
        /// </summary>
        public string[] GetMappedOwnersTargetToSource(string ownerToBeMapped)
        {
            // A null owner gives an empty array, but a non-null owner with no match still gives
            // null, so callers must handle both results.
            if (ownerToBeMapped == null) return new string[] { };
            string[] result = null;
            DataRow[] rows = ownerMapping.Select("OwnerTarget" + "=" + SqlHelper.SqlQuoted(ownerToBeMapped));
            if (rows.Length != 0)
            {
                result = new string[rows.Length];
                int i = 0;
                foreach (DataRow rowRowOwners in rows)
                {
                    result[i] = (string)rowRowOwners[OwnerMaster];
                    i++;
                }
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Scans rows in order and returns the target of the first row whose master equals the
        /// argument under ordinal comparison. With no match, including an empty table, the owner
        /// comes back unchanged. Example: rows dbo-&gt;sales and dbo-&gt;hr give sales for dbo,
        /// while guest gives guest.
        /// </summary>
        public string GetMapppedOwner(string ownerToBeMapped)
        {
            if (ownerMapping.Rows.Count > 0)
            {
                foreach (DataRow row in ownerMapping.Rows)
                {
                    if ((string) row[OwnerMaster] == ownerToBeMapped)
                    {
                        return (string) row[OwnerTarget];
                    }
                }
            }

            return ownerToBeMapped;
        }

        /// <summary>
        /// True when this exact master/target pair has a row, whatever its Checked value is.
        /// </summary>
        public bool IsValidMapping(string ownerMaster, string ownerTarget)
        {
            return ownerMapping.Select("OwnerMaster" + "=" + SqlHelper.SqlQuoted(ownerMaster) +
                    " And OwnerTarget" + "=" + SqlHelper.SqlQuoted(ownerTarget)).Length > 0;
        }
        /// <summary>
        /// Returns false and changes nothing when the exact pair already exists, so loading the
        /// same XML twice adds no duplicates. Otherwise the row and a matching OwnerMappingPair are
        /// added together.
        /// </summary>
        public bool Add(bool isChecked, string ownerMaster, string ownerTarget)
        {
            if (ownerMapping.Select("OwnerMaster" + "=" + SqlHelper.SqlQuoted(ownerMaster) +
                    " And OwnerTarget" + "=" + SqlHelper.SqlQuoted(ownerTarget)).Length != 0)
            {
                return false;
            }
            DataRow row = ownerMapping.NewRow();
            row.BeginEdit();
            row[Checked] = isChecked;
            row[OwnerMaster] = ownerMaster;
            row[OwnerTarget] = ownerTarget;
            row.EndEdit();
            ownerMapping.Rows.Add(row);

            OwnersMapList.Add(new OwnerMappingPair(ownerMaster, ownerTarget));
            return true;
        }

        /// <summary>
        /// Adds the pair as checked.
        /// </summary>
        public bool Add(string ownerMaster, string ownerTarget)
        {
            return Add(true, ownerMaster, ownerTarget);
        }

        public string AsXml
        {
            get
            {
                // Each row becomes one self-closing OwnerMapping element under an OwnerMappings
                // root. A null Checked value is written as "1", and both owner names pass through
                // XmlHelper.XmlEncode before going into the attributes.
                StringBuilder result = new StringBuilder();
                result.Append("<OwnerMappings>\r\n");
                foreach (DataRow row in ownerMapping.Rows)
                {
                    result.AppendFormat("\t<OwnerMapping {0}=\"{1}\" {2}=\"{3}\" {4}=\"{5}\" />\r\n",
                        Checked, row.IsNull(Checked) ? "1" : ((bool) row[Checked] ? "1" : "0"),
                        OwnerMaster, XmlHelper.XmlEncode(row[OwnerMaster].ToString()),
                        OwnerTarget, XmlHelper.XmlEncode(row[OwnerTarget].ToString()));
                }

                result.Append("</OwnerMappings>\r\n");
                return result.ToString();
            }
            set
            {
                // Null or empty text leaves the current mapping as it is, and any other text
                // replaces it completely. Both collections are cleared before LoadXml runs, so
                // text that fails to parse throws after the old pairs are gone.
                if (String.IsNullOrEmpty(value))
                {
                    return;
                }

                ownerMapping.Clear();
                OwnersMapList.Clear();

                XmlDocument document = new XmlDocument();
                // A null XmlResolver stops the document from resolving external resources such as
                // DTDs while it loads.
                document.XmlResolver = null;
                document.LoadXml(value);
                // This pass finds OwnerMapping elements nested in an OwnerMappings element beneath
                // the root, which covers documents that wrap the list inside another root.
                foreach (XmlElement element in document.DocumentElement.SelectNodes("./OwnerMappings/OwnerMapping"))
                {
                    bool isChecked = "1" == element.GetAttribute(Checked);
                    string owner = element.GetAttribute(OwnerMaster);
                    string target = element.GetAttribute(OwnerTarget);
                    Add(isChecked, owner, target);
                }

                // This pass reads OwnerMapping elements directly under the root, the layout the
                // getter writes. Only Checked="1" counts as checked, so a missing attribute reads
                // as empty and unchecked. A pair found by both passes is kept once, because Add
                // skips duplicates.
                foreach (XmlElement element in document.DocumentElement.SelectNodes("./OwnerMapping"))
                {
                    bool isChecked = "1" == element.GetAttribute(Checked);
                    string owner = element.GetAttribute(OwnerMaster);
                    string target = element.GetAttribute(OwnerTarget);
                    Add(isChecked, owner, target);
                }
            }
        }
        #region OwnersMappingPair

        /// <summary>
        /// Pair of owners Master -> Target
        /// </summary>
        public class OwnerMappingPair
        {
            public OwnerMappingPair() { }
            public OwnerMappingPair(string m, string t)
            {
                Master = m; Target = t;
            }

            public string Master { get; set; }

            public string Target { get; set; }
        }

        #endregion
    }
}
