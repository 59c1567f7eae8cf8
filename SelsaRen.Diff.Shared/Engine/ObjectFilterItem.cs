/*
 * Models one entry of the object filter, which is one of two kinds. A status entry (Different,
 * Equal, Missing, Additional) is built from a name and an image. An object-type entry is built
 * from a SqlObjClass, which also gives it a version group, an image and a category. Either kind
 * carries a checked flag and an optional filter condition string, and writes both to an
 * ObjectFilter XML element and reads them back. The parameterless and name-based constructors mark
 * the entry as a status item, while the SqlObjClass constructor clears every status flag and
 * records the class that HasObjectType, FullTypeName and Enabled test.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.UI;
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;

namespace SelsaRen.Diff.Shared.Engine
{
    /// <summary>
    /// Object filter item
    /// </summary>
    public class ObjectFilterItem
    {
        /// <summary>
        /// These are the version group names that GetSqlVersion returns. Status, with its leading
        /// space, is both the version and the category of entries made by the two status
        /// constructors.
        /// </summary>
        internal const string Sql2000 = "Common";
        internal const string Sql2005 = "Other";
        internal const string Status = " Status";

        /// <summary>
        /// Child entries. Every constructor leaves this null; the collection assigns its shared
        /// object list here for the all-objects entry.
        /// </summary>
        private List<ObjectFilterItem> items = null;

        /// <summary>
        /// A disabled-looking copy of image, built on the first GrayImage read and cached after
        /// that.
        /// </summary>
        private Image grayImage;

        private bool check;
        public bool Check
        {
            get { return check; }
            set { check = value; }
        }

        public bool IsStatusFilterItem { get; set; }
        public bool IsStatusEqualFilterItem { get; set; }
        public bool IsStatusNotEqualFilterItem { get; set; }
        public bool IsStatusMissingFilterItem { get; set; }
        public bool IsStatusAddedFilterItem { get; set; }

        private readonly string type;
        public string Type
        {
            get { return type; }
        }

        /// <summary>
        /// Empty when the entry has no object class, as for status entries.
        /// </summary>
        public string FullTypeName => objClass.HasValue ? SqlHelper.SqlObjClassFullNameMultiple((SqlObjClass)objClass) : "";

        private readonly SqlObjClass? objClass;
        public SqlObjClass? ObjType
        {
            get { return objClass; }
        }

        private readonly string version;
        public string Version
        {
            get { return version; }
        }

        private readonly Image image;
        public Image Image
        {
            get { return image; }
        }

        public List<ObjectFilterItem> Items { get => items; set => items = value; }
        public bool HasObjectType => objClass != null;

        public Image GrayImage
        {
            get
            {
                if (grayImage == null)
                {
                    // Cloning first gives a bitmap of the same size to draw on. DrawImageDisabled
                    // then paints the greyed original over it.
                    grayImage = ((Image)image.Clone());
                    using (Graphics g = Graphics.FromImage(grayImage))
                    {
                        ControlPaint.DrawImageDisabled(g, image, 0, 0, Color.Transparent);
                    }
                }

                return grayImage;
            }
        }

        /// <summary>
        /// Enabled?
        /// </summary>
        public bool Enabled
        {
            get
            {
                // An object entry is enabled only when the project catalog is not empty and either
                // the current project's load options include its class or it is the SqlNone entry.
                // Entries without a class, the status ones, are always enabled.
                if (objClass != null)
                {
                    if (Commons.CurrentProject.Options.Load[(SqlObjClass)objClass] || (objClass == SqlObjClass.SqlNone))
                        return (Commons.CurrentProject.Catalog.Count > 0);

                    return false;
                }

                return true;
            }
        }

        private readonly string category;
        public string Category
        {
            get { return category; }
        }

        /// <summary>
        /// default constructor
        /// </summary>
        public ObjectFilterItem()
        {
            check = false;
            type = "";
            // Using Status for both version and category keeps status entries grouped apart from
            // the object groups.
            version = category = Status;
            image = null;
            objClass = null;

            IsStatusFilterItem = true;
            IsStatusEqualFilterItem = false;
            IsStatusNotEqualFilterItem = false;
            IsStatusMissingFilterItem = false;
            IsStatusAddedFilterItem = false;
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="check">check</param>
        /// <param name="type">name</param>
        /// <param name="image">image</param>
        public ObjectFilterItem(bool check, string type, Image image)
        {
            this.check = check;
            this.type = type;
            this.version = category = Status;
            this.image = image;
            this.objClass = null;

            IsStatusFilterItem = true;
            IsStatusEqualFilterItem = false;
            IsStatusNotEqualFilterItem = false;
            IsStatusMissingFilterItem = false;
            IsStatusAddedFilterItem = false;

            // Names are matched ignoring case, so "equal" also sets IsStatusEqualFilterItem. Any
            // other name leaves all four specific flags false while IsStatusFilterItem stays true,
            // so CheckCatalogObject never lets such an entry reject an object.
            if (string.Compare(type, "Different", StringComparison.OrdinalIgnoreCase) == 0)
            {
                IsStatusNotEqualFilterItem = true;
            }
            else if (string.Compare(type, "Equal", StringComparison.OrdinalIgnoreCase) == 0)
            {
                IsStatusEqualFilterItem = true;
            }
            else if (string.Compare(type, "Missing", StringComparison.OrdinalIgnoreCase) == 0)
            {
                IsStatusMissingFilterItem = true;
            }
            else if (string.Compare(type, "Additional", StringComparison.OrdinalIgnoreCase) == 0)
            {
                IsStatusAddedFilterItem = true;
            }

        }

        public ObjectFilterItem(bool check, SqlObjClass type, string category)
        {
            this.check = check;
            // SqlFulltextStoplist gets the fixed type name "FulltextStoplist" instead of its enum
            // name; every other class uses ToString. Type is the string that Import and
            // CheckCatalogObject compare against.
            if (type == SqlObjClass.SqlFulltextStoplist) // hack
            {
                this.type = "FulltextStoplist";
            } else
            {
                this.type = type.ToString();
            }
            this.version = GetSqlVersion(type);
            // The image comes from the shared image list, at the index the grid helper assigns to
            // this class.
            this.image = ImageHelper.Instance[DiffGridHelper.GetImageIndex(type)];
            this.category = category;
            this.objClass = type;
            IsStatusFilterItem = false;
            IsStatusEqualFilterItem = false;
            IsStatusNotEqualFilterItem = false;
            IsStatusMissingFilterItem = false;
            IsStatusAddedFilterItem = false;
        }


        /// <summary>
        /// Visible?
        /// </summary>
        public bool Visible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Get sql version name
        /// </summary>
        /// <param name="objClass">sql object</param>
        /// <returns>Version name</returns>
        private static string GetSqlVersion(SqlObjClass objClass)
        {
            // The listed classes fall in the Sql2000 group ("Common"). Every other class, SqlNone
            // included, goes to Sql2005 ("Other").
            switch (objClass)
            {
                case SqlObjClass.SqlScalarFunction: // Common 
                case SqlObjClass.SqlView:
                case SqlObjClass.SqlUserTable:
                case SqlObjClass.SqlStoredProcedure:
                case SqlObjClass.SqlTrigger:
                case SqlObjClass.SqlDefault:
                case SqlObjClass.SqlRule:
                case SqlObjClass.SqlRole:
                case SqlObjClass.SqlUserDefinedDataType:
                case SqlObjClass.SqlUser:
                case SqlObjClass.SqlFulltextCatalog:
                    return Sql2000;
              default: // 2005 and 2008
                  return Sql2005;
            }
        }

        private string filterCondition;
        public string FilterCondition
        {
            get { return filterCondition; }
            set {
                filterCondition = value;
            }
        }
        /// <summary>
        /// The getter XML-encodes the condition for writing into element text, but the setter
        /// stores the value unchanged. FromXml passes InnerText, which XmlDocument has already
        /// decoded.
        /// </summary>
        public string FilterConditionAsXML
        {
            get { return XmlHelper.XmlEncode(FilterCondition); }
            set { FilterCondition = value; }
        }
        /// <summary>
        /// AsXml
        /// </summary>
        public string AsXml
        {
            get
            {
                var res = new StringBuilder();
                // Type is the key Import matches on. For object entries it is the class name; for
                // the all-objects entry it is the SqlNone name.
                res.AppendFormat("\t<ObjectFilter Checked=\"{0}\" Type=\"{1}\">\r\n", (Check ? "1" : "0"), type);
                res.AppendFormat("\t\t<FilterCondition>{0}</FilterCondition>\r\n", FilterConditionAsXML);
                res.Append("\r\n\t</ObjectFilter>\r\n");
                return res.ToString();
            }
        }

        /// <summary>
        /// From Xml
        /// </summary>
        /// <param name="node">current node</param>
        public void FromXml(XmlNode node)
        {
            // Only "1" counts as checked, and a missing attribute keeps the current Check value.
            // Likewise, a missing FilterCondition child keeps the current condition.
            if (node.Attributes["Checked"] != null)
            {
                check = (string.Compare(node.Attributes["Checked"].Value, "1", StringComparison.Ordinal) == 0);
            }

            var n = node.SelectSingleNode("FilterCondition");
            if (n != null)
            {
                FilterConditionAsXML = n.InnerText;
            }
        }
    }
}
