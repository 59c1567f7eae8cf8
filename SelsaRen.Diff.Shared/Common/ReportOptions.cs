/*
 * Holds one settings object per report format and round-trips them all through XML. Five formats
 * (plain, detailed, structure HTML, Excel, Xml) use StructureHtmlOptions, and SSIS uses
 * SSISHtmlOptions. Each is created with its defaults the first time it is read, and copied
 * whenever it is assigned. GetAsXml serializes the whole graph with a per-instance XmlSerializer.
 * SetXml renames old element names first, then deserializes and pulls the result through Clone and
 * the property setters. The two option classes are flat bool sets, and their field initialisers
 * give the value any flag keeps when its element is absent from saved XML.
 */
using System;
using System.Xml;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using SelsaRen.Diff.Shared.Engine.Helper;

namespace SelsaRen.Diff.Shared.Common
{
    /// <summary>
    /// Report settings for each output format, saved as headless XML in the project.
    /// </summary>
    [Serializable()]
    public class ReportOptions
    {
        /// <summary>
        /// Null until the first GetAsXml or SetXml call on this instance. It is private, so
        /// XmlSerializer does not write it out with the settings.
        /// </summary>
        private XmlSerializer reportOptionsSerializer;
        /// <summary>
        /// Made lazily because building an XmlSerializer is costly; the field is reused for later
        /// calls on the same instance.
        /// </summary>
        private XmlSerializer ReportOptionsSerializer
        {
            get
            {
                if (reportOptionsSerializer == null)
                {
                    reportOptionsSerializer = new XmlSerializer(typeof(ReportOptions));
                }
                return reportOptionsSerializer;
            }
        }

        #region XML
        /// <summary>
        /// Serializes this instance and drops the XML declaration so the fragment can be embedded
        /// in another document.
        /// </summary>
        public string GetAsXml()
        {
            // The StringWriter appends straight into sb, so once Serialize returns, sb holds the
            // whole document. GetHeadlessXml then strips that document's declaration.
            StringBuilder sb = new StringBuilder();
            StringWriter writer = new StringWriter(sb);
            ReportOptionsSerializer.Serialize(writer, this);
            writer.Flush();
            writer.Close();
            return XmlHelper.GetHeadlessXml(sb.ToString());
        }

        /// <summary>
        /// Renames legacy element names before deserializing so older saved settings still load;
        /// entries mapped to an empty name cover elements that no longer exist.
        /// </summary>
        public void SetXml(string s)
        {
            // Each inner pair is old element name then new name. For example, a saved <StructHtml>
            // element is renamed to <StructureHtml> so it binds to the StructureHtml property, and
            // <DifferencesbyObject> gets the capital B its property name needs.
            s = XmlHelper.RenameElements(s, new string[][] {
                                                                new string[]{"StructHtml",                 "StructureHtml"},
                                                                new string[]{"Differ",                     "Different"},
                                                                new string[]{"RecDestinationOnly",         ""},
                                                                new string[]{"RecSourceOnly",              ""},                                                              
                                                                new string[]{"RecDiffer",                  ""},
                                                                new string[]{"ReqEqual",                   ""},
                                                                new string[]{"DifferencesbyObject",        "DifferencesByObject"}
                                                           });
            // If the text does not deserialize, the exception is thrown before Clone runs, so
            // every current setting on this instance stays as it was.
            StringReader sr = new StringReader(s);
            // Deserializes into a temporary instance, then copies its values into this one so
            // existing references stay valid.
            Clone((ReportOptions)ReportOptionsSerializer.Deserialize(sr));
            sr.Close();
        }

        #endregion //XML
        /// <summary>
        /// All six start null; a getter or setter is the only thing that fills them, and a setter
        /// always stores a clone.
        /// </summary>
        StructureHtmlOptions m_structureHtml;
        StructureHtmlOptions m_excel;
        StructureHtmlOptions m_xml;
        StructureHtmlOptions m_structurePlainHtml;
        StructureHtmlOptions m_structureDetailedHtml;
        SSISHtmlOptions m_SSISHtml;

        /// <summary>
        /// Copies the plain, detailed, structure, Excel, Xml and SSIS settings.
        /// </summary>
        public void Clone(ReportOptions ro)
        {
            // Each line reads ro's getter, which makes a default there if ro's field is null, and
            // goes through this instance's setter, which clones it. Afterwards this instance and
            // ro share no option objects, so later edits to either leave the other alone.
            StructurePlainHtml = ro.StructurePlainHtml;
            StructureDetailedHtml = ro.StructureDetailedHtml;
            StructureHtml = ro.StructureHtml;
            Excel = ro.Excel;
            Xml = ro.Xml;
            SSIS = ro.SSIS;
        }

        /// <summary>
        /// Leaves every option field null; the getters supply defaults on demand, so a freshly
        /// built instance still serializes all six sections.
        /// </summary>
        public ReportOptions()
        {
        }

        /// <summary>
        /// Each options getter creates defaults on first access, so the property never returns
        /// null.
        /// </summary>
        public StructureHtmlOptions StructurePlainHtml
        {
            get
            {
                if (m_structurePlainHtml == null)
                {
                    m_structurePlainHtml = new StructureHtmlOptions();
                }
                return m_structurePlainHtml;
            }
            set
            {
                // Stores a copy, so later changes to the passed object do not affect these
                // settings; passing null throws.
                m_structurePlainHtml = (StructureHtmlOptions)value.Clone();
            }
        }
        /// <summary>
        /// Same lazy-default and copy-on-set pattern as StructurePlainHtml: the getter never
        /// returns null, and the setter throws on null.
        /// </summary>
        public StructureHtmlOptions StructureDetailedHtml
        {
            get
            {
                if (m_structureDetailedHtml == null)
                {
                    m_structureDetailedHtml = new StructureHtmlOptions();
                }
                return m_structureDetailedHtml;
            }
            set
            {
                m_structureDetailedHtml = (StructureHtmlOptions)value.Clone();
            }
        }
        public StructureHtmlOptions StructureHtml
        {
            get
            {
                if (m_structureHtml == null)
                {
                    m_structureHtml = new StructureHtmlOptions();
                }
                return m_structureHtml;
            }
            set
            {
                m_structureHtml = (StructureHtmlOptions)value.Clone();
            }
        }
        public StructureHtmlOptions Excel
        {
            get
            {
                if (m_excel == null)
                    m_excel = new StructureHtmlOptions();
                return m_excel;
            }
            set
            {
                m_excel = (StructureHtmlOptions)value.Clone();
            }
        }
        public StructureHtmlOptions Xml
        {
            get
            {
                if (m_xml == null)
                {
                    m_xml = new StructureHtmlOptions();
                }
                return m_xml;
            }
            set
            {
                m_xml = (StructureHtmlOptions)value.Clone();
            }
        }
        /// <summary>
        /// XmlSerializer names the element after the property, so this section is saved as SSIS;
        /// the field name m_SSISHtml plays no part in the XML.
        /// </summary>
        public SSISHtmlOptions SSIS
        {
            get
            {
                if (m_SSISHtml == null)
                {
                    m_SSISHtml = new SSISHtmlOptions();
                }
                return m_SSISHtml;
            }
            set
            {
                m_SSISHtml = (SSISHtmlOptions)value.Clone();
            }
        }
    }

    /// <summary>
    /// Selects which object groups and report sections appear in a structure report; everything
    /// except CheckedOnly is on by default.
    /// </summary>
    [Serializable()]
    public class StructureHtmlOptions : ICloneable
    {
        /// <summary>
        /// Backing field for CheckedOnly, declared apart from its property. Of the thirteen flags
        /// in this class it is the one that starts false; the other twelve start true.
        /// </summary>
        private bool checkedOnly;
        /// <summary>
        /// A shallow copy is enough because every field is a bool.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
        #region Ctor(s)
        /// <summary>
        /// Defaults come only from the field initialisers. They also apply when XmlSerializer
        /// builds an instance, so a flag missing from older saved XML loads as its default rather
        /// than false.
        /// </summary>
        public StructureHtmlOptions()
        {
        }
        #endregion //Ctor(s)

        #region Properties

        private bool different = true;
        public bool Different
        {
            get { return different; }
            set { different = value; }
        }

        private bool equal = true;
        public bool Equal
        {
            get { return equal; }
            set { equal = value; }
        }

        private bool sourceOnly = true;
        public bool SourceOnly
        {
            get { return sourceOnly; }
            set { sourceOnly = value; }
        }

        private bool destinationOnly = true;
        public bool DestinationOnly
        {
            get { return destinationOnly; }
            set { destinationOnly = value; }
        }
        /// <summary>
        /// Off by default because the backing field is not initialised.
        /// </summary>
        public bool CheckedOnly
        {
            get { return checkedOnly; }
            set { checkedOnly = value; }
        }

        private bool comparisonResultsByObject = true;
        public bool ComparisonResultsByObject
        {
            get
            {
                return comparisonResultsByObject;
            }
            set
            {
                comparisonResultsByObject = value;
            }
        }

        private bool objectsCompared = true;
        public bool ObjectsCompared
        {
            get
            {
                return objectsCompared;
            }
            set
            {
                objectsCompared = value;
            }
        }

        private bool comparisonOptions = true;
        public bool ComparisonOptions
        {
            get
            {
                return comparisonOptions;
            }
            set
            {
                comparisonOptions = value;
            }
        }

        private bool reportOptions = true;
        /// <summary>
        /// Inside this class, ReportOptions names this bool, not the ReportOptions type.
        /// XmlSerializer writes it as a nested ReportOptions element under each format's section,
        /// separate from the root element.
        /// </summary>
        public bool ReportOptions
        {
            get
            {
                return reportOptions;
            }
            set
            {
                reportOptions = value;
            }
        }

        private bool comparisonSummary = true;
        public bool ComparisonSummary
        {
            get
            {
                return comparisonSummary;
            }
            set
            {
                comparisonSummary = value;
            }
        }

        /// <summary>
        /// Together with IncludeScripts, this controls the detailed HTML report. If both flags are
        /// off, that report's name cells get no onclick handler. If only this one is off, each
        /// object's difference row is written as null.
        /// </summary>
        private bool differencesByObject = true;
        public bool DifferencesByObject
        {
            get
            {
                return differencesByObject;
            }
            set
            {
                differencesByObject = value;
            }
        }

        private bool summaryReport = true;
        public bool SummaryReport
        {
            get
            {                
                return summaryReport;
            }
            set
            {                
                summaryReport = value;
            }
        }

        /// <summary>
        /// When true, the detailed HTML report includes the interactive scripts resource, and name
        /// cells with a real script id call ShowScriptDifferences. This holds whether or not
        /// DifferencesByObject is on.
        /// </summary>
        private bool includeScripts = true;
        public bool IncludeScripts
        {
            get
            {
                return includeScripts;
            }
            set
            {
                includeScripts = value;
            }
        }
        #endregion //Properties
    }

    /// <summary>
    /// SSIS report settings; unlike the structure options, Equal is off by default.
    /// </summary>
    [Serializable()]
    public class SSISHtmlOptions : ICloneable
    {
        private bool equal;
        /// <summary>
        /// MemberwiseClone also copies the hidden field behind the IncludeProperties auto-property,
        /// so the copy keeps all seven flags.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
        #region Ctor(s)
        /// <summary>
        /// This also runs when XmlSerializer creates an SSIS section, so IncludeProperties reads
        /// true unless the saved XML holds false.
        /// </summary>
        public SSISHtmlOptions()
        {
            // Auto-properties cannot take an initialiser in this style, so the default is set in
            // the constructor.
            this.IncludeProperties = true;
        }
        #endregion //Ctor(s)

        #region Properties

        private bool different = true;
        public bool Different
        {
            get { return different; }
            set { different = value; }
        }

        public bool Equal
        {
            get { return equal; }
            set { equal = value; }
        }

        private bool sourceOnly = true;
        public bool SourceOnly
        {
            get { return sourceOnly; }
            set { sourceOnly = value; }
        }

        private bool destinationOnly = true;
        public bool DestinationOnly
        {
            get { return destinationOnly; }
            set { destinationOnly = value; }
        }

        private bool comparisonOptions = true;
        public bool ComparisonOptions
        {
            get
            {
                return comparisonOptions;
            }
            set
            {
                comparisonOptions = value;
            }
        }

        private bool reportOptions = true;
        public bool ReportOptions
        {
            get
            {
                return reportOptions;
            }
            set
            {
                reportOptions = value;
            }
        }

        /// <summary>
        /// The only flag whose default is set in the constructor rather than by a field
        /// initialiser.
        /// </summary>
        public bool IncludeProperties { get; set; }

        #endregion //Properties
    }

}
