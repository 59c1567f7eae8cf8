using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.Diff.Properties;

using SelsaRen.Common.Misc;

namespace SelsaRen.Diff.Common
{
    /// <summary>
    /// Support of the exception errors
    /// </summary>
    [System.Serializable()]
    public class ProjectException : System.Exception
    {
        #region Constructors.
        public ProjectException(string message) : base(message)
        {
        }
        #endregion
    }

    /// <summary>
    /// Report options stored with a project.
    /// </summary>
    [Serializable]
    public class ReportOptions
    {
        /// <summary>
        /// Created on first use and reused for every later GetAsXml and SetXml call on this
        /// instance, so the serializer for the type is built only once per object.
        /// </summary>
        private XmlSerializer ReportOptionsSerializer
        {
            get
            {
                if (reportOptionsSerializer == null)
                {
                    // XmlSerializer over this same type, so every public read/write property below
                    // (StructurePlainHtml through SSIS) becomes an element in the XML.
                    reportOptionsSerializer =
                        new XmlSerializer(typeof(ReportOptions));
                }
                return reportOptionsSerializer;
            }
        }

        private XmlSerializer reportOptionsSerializer;

        /// <summary>
        /// All report option fields start as null and are filled lazily by their property getters,
        /// so a getter never returns null.
        /// </summary>
        private StructureHtmlOptions m_structureHtml;
        private StructureHtmlOptions m_excel;
        private StructureHtmlOptions m_xml;
        private StructureHtmlOptions m_structurePlainHtml;
        private StructureHtmlOptions m_structureDetailedHtml;
        private SSISHtmlOptions m_SSISHtml;

        /// <summary>
        /// Returns formatted XML string from custom project options
        /// </summary>
        /// <returns>Report options settings in XML format</returns>
        public string GetAsXml()
        {
            StringBuilder sb = new StringBuilder();

            StringWriter sw = new StringWriter(sb);
            // Serializes this instance through the public properties. Reading each property runs
            // its lazy getter, so every section is written, including ones never touched.
            ReportOptionsSerializer.Serialize(sw, this);
            sw.Flush();
            sw.Close();
            // The serializer writes an XML declaration at the top; the headless form is returned
            // so the text can be placed inside another XML document.
            return XmlHelper.GetHeadlessXml(sb.ToString());
        }

        /// <summary>
        /// Import XML settings to the report options settings.
        /// </summary>
        /// <param name="s">XML settings to be imported</param>
        public void SetXml(string s)
        {
            // Maps element names from older saved settings onto the current ones before
            // deserializing. Pairs whose new name is empty, such as RecDestinationOnly, go to the
            // helper with an empty target name. Leave these pairs in place or old project files
            // will load with default values.
            s = XmlHelper.RenameElements(s, new string[][] {
                new string[] {"StructHtml", "StructureHtml"},
                new string[] {"Differ", "Different"},
                new string[] {"RecDestinationOnly", ""},
                new string[] {"RecSourceOnly", ""},
                new string[] {"RecDiffer", ""},
                new string[] {"ReqEqual", ""},
                new string[] {"DifferencesbyObject", "DifferencesByObject"}
            });

            StringReader sr = new StringReader(s);

            // The deserializer builds a separate instance, and its values are then copied into
            // this one so that references held by other code stay valid.
            Clone((ReportOptions)ReportOptionsSerializer.Deserialize(sr));

            // The reader is not closed if Deserialize throws, for example on malformed XML.
            sr.Close();
        }

        /// <summary>
        /// Replace values from the cloned options with the parent's.
        /// </summary>
        /// <param name="ro">Report options to be cloned</param>
        public void Clone(ReportOptions ro)
        {
            // Every section is copied, so nothing keeps its earlier value after SetXml or Clone.
            StructurePlainHtml = ro.StructurePlainHtml;
            StructureDetailedHtml = ro.StructureDetailedHtml;
            StructureHtml = ro.StructureHtml;
            Excel = ro.Excel;
            Xml = ro.Xml;
            SSIS = ro.SSIS;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ReportOptions()
        {
        }

        /// <summary>
        /// plain structure report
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
                // The value is cloned so that changing the caller's object later does not change
                // these options. A null value throws here, because Clone is called on it.
                m_structurePlainHtml = (StructureHtmlOptions)value.Clone();
            }
        }

        /// <summary>
        /// detailed structure report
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

        /// <summary>
        /// structure report
        /// </summary>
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

        /// <summary>
        /// Excel structure report
        /// </summary>
        public StructureHtmlOptions Excel
        {
            get
            {
                if (m_excel == null)
                {
                    m_excel = new StructureHtmlOptions();
                }
                return m_excel;
            }
            set
            {
                m_excel = (StructureHtmlOptions)value.Clone();
            }
        }

        /// <summary>
        /// XML structure report
        /// </summary>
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
        /// structure report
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
    /// One set of include/exclude flags for a single structure report format. The defaults show
    /// everything except CheckedOnly.
    /// </summary>
    [Serializable]
    public class StructureHtmlOptions : ICloneable
    {
        // holds all checks

        /// <summary>
        /// Copy this object
        /// </summary>
        /// <returns>this object as object</returns>
        public object Clone()
        {
            // A shallow copy, which is enough here because every field is a bool.
            return MemberwiseClone();
        }

        private bool different = true;

        /// <summary>
        /// check for information about different item
        /// </summary>
        public bool Different
        {
            get
            {
                return different;
            }
            set
            {
                different = value;
            }
        }

        private bool equal = true;

        /// <summary>
        /// check for any information about identic item
        /// </summary>
        public bool Equal
        {
            get
            {
                return equal;
            }
            set
            {
                equal = value;
            }
        }

        private bool sourceOnly = true;

        /// <summary>
        /// check for any information about source only items
        /// </summary>
        public bool SourceOnly
        {
            get
            {
                return sourceOnly;
            }
            set
            {
                sourceOnly = value;
            }
        }

        private bool destinationOnly = true;

        /// <summary>
        /// check for any information about destination only item
        /// </summary>
        public bool DestinationOnly
        {
            get
            {
                return destinationOnly;
            }
            set
            {
                destinationOnly = value;
            }
        }

        private bool checkedOnly;

        /// <summary>
        /// checked items only
        /// </summary>
        public bool CheckedOnly
        {
            get
            {
                return checkedOnly;
            }
            set
            {
                checkedOnly = value;
            }
        }

        private bool comparisonResultsByObject = true;

        /// <summary>
        /// check for any information about comparison results by object
        /// </summary>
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

        /// <summary>
        /// check for any information about objects compared
        /// </summary>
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

        /// <summary>
        /// check for any information about comparison options
        /// </summary>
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
        /// check for any information about report options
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

        /// <summary>
        /// check for any information about comparison summary
        /// </summary>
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

        private bool differencesByObject = true;

        /// <summary>
        /// check for any information about differences by object
        /// </summary>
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

        /// <summary>
        /// check for any information about summary report
        /// </summary>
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

        private bool includeScripts = true;

        /// <summary>
        /// Add script clauses
        /// </summary>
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
    }

    /// <summary>
    /// The flags for the SSIS report. Unlike StructureHtmlOptions, Equal defaults to false, so
    /// identical items are left out unless the user turns them on.
    /// </summary>
    [Serializable]
    public class SSISHtmlOptions : ICloneable
    {
        // holds all checks

        /// <summary>
        /// Copy this object
        /// </summary>
        /// <returns>this object as object</returns>
        public object Clone()
        {
            // A shallow copy. Every field, including the auto-property backing field, is a value
            // type.
            return MemberwiseClone();
        }

        private bool different = true;

        /// <summary>
        /// check for information about different item
        /// </summary>
        public bool Different
        {
            get
            {
                return different;
            }
            set
            {
                different = value;
            }
        }

        private bool equal;

        /// <summary>
        /// check for any information about identic item
        /// </summary>
        public bool Equal
        {
            get
            {
                return equal;
            }
            set
            {
                equal = value;
            }
        }

        private bool sourceOnly = true;

        /// <summary>
        /// check for any information about source only items
        /// </summary>
        public bool SourceOnly
        {
            get
            {
                return sourceOnly;
            }
            set
            {
                sourceOnly = value;
            }
        }

        private bool destinationOnly = true;

        /// <summary>
        /// check for any information about destination only item
        /// </summary>
        public bool DestinationOnly
        {
            get
            {
                return destinationOnly;
            }
            set
            {
                destinationOnly = value;
            }
        }

        private bool comparisonOptions = true;

        /// <summary>
        /// check for any information about comparison options
        /// </summary>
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
        /// check for any information about report options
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

        public bool IncludeProperties
        {
            get;set;
        }

        /// <summary>
        /// IncludeProperties is set here because an auto-property cannot have an initializer under
        /// C# versions older than 6.
        /// </summary>
        public SSISHtmlOptions()
        {
            IncludeProperties = true;
        }
    }
}
