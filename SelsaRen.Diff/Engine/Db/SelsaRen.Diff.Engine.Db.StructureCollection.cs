/*
 * Holds the matched catalog objects of one object class together with a difference filter that
 * decides which compared objects are shown. CheckFilter tests an object's per-code Diff flags
 * against the filter, and the project's TreatFilterAsExclude option reverses the meaning of a
 * match. DifferencesFilterAsXml writes the filter to XML and rebuilds it from XML, using the
 * object class and compatibility level to tell which codes belong to the class.
 */
namespace SelsaRen.Diff.Engine.Db
{
    using SelsaRen.Common.Scripting;
    using SelsaRen.Diff.Engine.Db.CatalogObjects;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// Structure collection
    /// </summary>
    internal class StructureCollection : MatchedObjectsCollection, IStructureCollection
    {
        /// <summary>
        /// Specifies filter of configured objects
        /// </summary>
        private DiffItem differencesFilter = new(true);

        /// <summary>
        /// Initializes a new instance of the <see cref="StructureCollection"/> class
        /// </summary>
        public StructureCollection()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StructureCollection"/> class
        /// </summary>
        /// <param name="caption">Title of the collection</param>
        internal StructureCollection(string caption)
            : base(caption)
        {
        }

        /// <summary>
        /// Diff
        /// </summary>
        public DiffItem Differences
        {
            get
            {
                // With no project the Yukon level is used, so the default difference set can still
                // be built for a collection not yet attached to a project.
                return DiffItem.SqlObjClassToDiffItem(
                    this.ObjectClass,
                    this.CurrentProject == null ? ScriptCompatibilityLevel.Yukon : this.CurrentProject.ComparisonCompatibilityLevel);
            }
        }

        /// <summary>
        /// Diff filter
        /// </summary>
        public DiffItem DifferencesFilter
        {
            get
            {
                return this.differencesFilter;
            }

            set
            {
                this.differencesFilter = value;
            }
        }

        /// <summary>
        /// Check filter
        /// </summary>
        /// <param name="obj">Object</param>
        /// <returns>True if in filter, false otherwise</returns>
        public bool CheckFilter(CatalogObject obj)
        {
            // Objects that were not compared, or compared equal, always pass the filter whatever
            // its settings.
            if (obj.Compared && obj.Different)
            {
                // Filter and object flags are compared index by index; the first index set in both
                // counts as a match. For example, a filter with index 2 set and an object with 2
                // and 5 set match at 2.
                for (int i = 0; i < this.DifferencesFilter.Length; ++i)
                {
                    if (this.DifferencesFilter[i] && obj.Diff[i])
                    {
                        // A match means shown in include mode and hidden in exclude mode.
                        return !this.CurrentProject.Options.CommonGeneral.TreatFilterAsExclude;
                    }
                }

                // With no overlapping flag the result is the reverse: hidden in include mode,
                // shown in exclude mode.
                return this.CurrentProject.Options.CommonGeneral.TreatFilterAsExclude;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// XML filter
        /// </summary>
        public string DifferencesFilterAsXml
        {
            get
            {
                StringBuilder xml = new("");
                xml.AppendFormat(
                    @"<DiffFilter ObjectClass=""{0}"" Compatibility=""{1}"">" + "\r\n",
                    (ulong)this.ObjectClass,
                    (int)this.CurrentProject.ComparisonCompatibilityLevel);
                // Each code returned by Get is written as one DiffCode element holding both its
                // name and its numeric value.
                DiffCode[] diff = this.DifferencesFilter.Get();
                for (int i = 0; i < diff.Length; i++)
                {
                    xml.AppendFormat("\t" + @"<DiffCode Name=""{0}"" Value=""{1}"" />" + "\r\n", diff[i], (uint)diff[i]);
                }

                xml.Append("</DiffFilter>");
                return xml.ToString();
            }
            set
            {
                // Null or empty input leaves the current filter as it is.
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                XmlDocument xmlDocument = new();
                xmlDocument.LoadXml(value);

                // A document without a Compatibility attribute is read at level 80.
                var compatibility = (ScriptCompatibilityLevel)(xmlDocument.DocumentElement.HasAttribute("Compatibility")
                    ? int.Parse(xmlDocument.DocumentElement.GetAttribute("Compatibility")!)
                    : 80);

                // The filter is rebuilt in three passes: all codes on, then the class's own codes
                // off, then the listed codes on. If the class defaults are A, B and C and the XML
                // lists only B, the result has B on, A and C off, and codes outside the class left
                // on.
                this.DifferencesFilter.SetAll(true);

                var orgDef = DiffItem.SqlObjClassToDiffItem(this.ObjectClass, compatibility);
                foreach (var idx in orgDef.Get())
                {
                    this.DifferencesFilter.Set(idx, false);
                }

                foreach (XmlElement node in xmlDocument.DocumentElement.ChildNodes)
                {
                    // Only the Value attribute is used on load. The Name attribute written by the
                    // getter is ignored, and elements without Value are skipped.
                    if (!node.HasAttribute("Value"))
                    {
                        continue;
                    }

                    // A Value that is not an unsigned integer makes uint.Parse throw, leaving the
                    // filter only partly rebuilt.
                    var diffCode = uint.Parse(node.GetAttribute("Value")!);
                    this.DifferencesFilter.Set((DiffCode)diffCode, true);
                }
            }
        }

        /// <summary>
        /// Artificially sets Loaded property
        /// </summary>
        /// <param name="value">Value</param>
        public void SetLoaded(bool value)
        {
            // Writes the inherited reloaded field directly, without performing any load.
            this.reloaded = value;
        }
    }
}
