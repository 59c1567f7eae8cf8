/*
 * Holds the matched objects of one object class together with a per-difference-code filter. The
 * collection decides whether a compared object passes that filter, honoring the project's exclude
 * mode, and saves or restores the filter as XML. The XML records the object class and
 * compatibility level, so restoring can first reset the codes that apply to that class at that
 * level.
 */
using System;
using System.Text;
using SelsaRen.Diff.Shared.Engine.Comments;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using System.Xml;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.Engine.Db
{
    internal class StructureCollection : MatchedObjectsCollection, IStructureCollection
    {       
        #region Fields
        private DiffItem differencesFilter = new DiffItem(true);
        #endregion

        #region Methods
        public StructureCollection() : base(){}
        internal StructureCollection(string caption): base(caption){}

        #endregion

        #region Properties
        /// <summary>
        /// Returns calculated difference info
        /// </summary>
        public DiffItem Differences
        {
            get
            {
                // Recomputed on each read from the object class and the project's comparison
                // level. SqlServer2005 is assumed when there is no project.
                return DiffItem.SqlObjClassToDiffItem(this.ObjectClass,(this.CurrentProject == null
                ? ScriptCompatibilityLevel.SqlServer2005
                :this.CurrentProject.ComparisonCompatibilityLevel));
            }
        }

        /// <summary>
        /// differences filter
        /// </summary>
        public DiffItem DifferencesFilter
        {
            get { return differencesFilter; }
            set { differencesFilter = value; }
        }


        /// <summary>
        /// Check filter rules over the differences
        /// </summary>
        /// <param name="obj">Object to check</param>
        /// <returns>True when the object pass filter test</returns>
        public bool CheckFilter(CatalogObject obj)
        {
            // Objects not yet compared, or compared with no differences, always pass.
            if (obj.Compared && obj.Different)
            {
                // Object has differences, populate the result list
                for (int i = 0; i < this.DifferencesFilter.Length; ++i)
                {
                    // A match needs a code that is set both in the filter and in the object's
                    // diff. For example, filter {A} and diff {A, B} match, so the object passes
                    // when the filter includes and fails when it excludes.
                    if (this.DifferencesFilter[i] && obj.Diff[i])
                    {
                        return (this.CurrentProject.Options.CommonGeneral.TreatFilterAsExclude ? false : true);
                    }
                }

                // No shared code gives the opposite outcome of a match.
                return (this.CurrentProject.Options.CommonGeneral.TreatFilterAsExclude ? true : false);  
            }

            return true;
        }

        /// <summary>
        /// DifferencesFilterAsXml
        /// </summary>
        public string DifferencesFilterAsXml
        {
            get
            {
                StringBuilder sb = new StringBuilder("");
                // Writes the class and level as numbers, then one element per filtered code with
                // its name and numeric value.
                sb.AppendFormat("<DiffFilter ObjectClass=\"{0}\" Compatibility=\"{1}\">\r\n",
                    (ulong)this.ObjectClass,
                    (int)this.CurrentProject.ComparisonCompatibilityLevel
                );
                DiffCode[] codes = this.DifferencesFilter.Get();
                foreach (DiffCode code in codes)
                {
                    sb.AppendFormat("\t<DiffCode Name=\"{0}\" Value=\"{1}\" />\r\n",
                        code,
                        (uint)code
                    );

                }
                sb.Append("</DiffFilter>");

                return sb.ToString();
            }
            set 
            {
                // Null or empty input leaves the current filter unchanged.
                if (string.IsNullOrEmpty(value)) return;
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(value);

                // A missing Compatibility attribute is read as SqlServer2000.
                ScriptCompatibilityLevel cmp = (ScriptCompatibilityLevel)(doc.DocumentElement.HasAttribute("Compatibility")
                    ? int.Parse(doc.DocumentElement.GetAttribute("Compatibility"))
                    : (int)ScriptCompatibilityLevel.SqlServer2000);

                // Everything is set first, then the codes that apply to this class at the stored
                // level are cleared. Codes that do not apply stay set, and only applicable codes
                // listed in the XML are set again.
                this.DifferencesFilter.SetAll(true);

                DiffItem diff = DiffItem.SqlObjClassToDiffItem(this.ObjectClass, cmp);
                foreach (DiffCode item in diff.Get())
                {
                    this.DifferencesFilter.Set(item, false);
                }

                // Every child node is taken as an element, and only its numeric Value is used.
                // Name is ignored. Bad XML or a non-numeric value throws after the reset above has
                // already been applied.
                foreach (XmlElement element in doc.DocumentElement.ChildNodes)
                {
                    if (element.HasAttribute("Value"))
                    {
                        uint filterValue = uint.Parse(element.GetAttribute("Value"));

                        this.DifferencesFilter.Set((DiffCode)filterValue, true);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the reload flag kept by the base collection.
        /// </summary>
        public void SetLoaded(bool value)
        {
            this.reloaded = value;
        }
        #endregion
    }
}
