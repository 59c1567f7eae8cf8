/*
 * Maps catalog object classes to 16-pixel image identifiers for the object comparison grid, and
 * defines two small types the grid uses: a delegate that turns row formatting on or off, and
 * ValueItem, a value, text and image triple for lookup lists. GetImageIndex is static and needs no
 * instance. The instance side holds the column name constants and the SaveChecked entry points.
 */
using System;
using System.Collections;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;

namespace SelsaRen.Diff.Shared.UI
{
	/// <summary>
	/// This class contains helper methods for objects comparison grid
	/// </summary>
	public class DiffGridHelper
	{
        #region Private consts

        private const string COLUMN_TYPE = "Type";

        private const string COLUMN_NAME = "Name";

        /// <summary>
        /// Internal rather than private, so other types in this assembly can name the checked
        /// column by the same string.
        /// </summary>
        internal const string COLUMN_CHECKED = "Checked";

        #endregion

        #region Private fields

        private readonly Hashtable selectedList = new Hashtable(1000);
        private readonly Hashtable checkedList = new Hashtable(1000);

        #endregion

        #region Public methods
        /// <summary>
        /// Single-column form. It forwards to the two-column overload with string.Empty as the
        /// second column name, so both forms end in the same method.
        /// </summary>
        public void SaveChecked(string columnName)
        {
            SaveChecked(columnName, string.Empty);
        }

        public void SaveChecked(string columnName1, string columnName2)
        {
        }

        /// <summary>
        /// Returns image for database object
        /// </summary>
        /// <param name="objType">Class of database object</param>
        /// <returns>Image index from ImageHelper.Png16 enum for database object</returns>
        internal static ImageHelper.Png16 GetImageIndex(SqlObjClass objType)
        {
            // Classes with no case here, such as ApplicationRole or ExtendedProperty, fall through
            // to CHECK_UNDEFINED rather than raising an error, so a new SqlObjClass member shows
            // the undefined image until it gets a case. GridSource.GetTypeIcon maps the same
            // classes from a table but returns -1 for unknown ones, so the two lookups disagree on
            // unmapped input.
            switch (objType)
            {
                // AggregateFunction is drawn with the general function image, since the switch
                // uses no separate aggregate image.
                case SqlObjClass.AggregateFunction:
                    return ImageHelper.Png16.OBJECT_FUNCTION;
                case SqlObjClass.Trigger:
                    return ImageHelper.Png16.OBJECT_TRIGGER;
                case SqlObjClass.View:
                    return ImageHelper.Png16.OBJECT_VIEW;
                case SqlObjClass.Table:
                    return ImageHelper.Png16.OBJECT_TABLE;
                case SqlObjClass.Type:
                    return ImageHelper.Png16.OBJECT_DATATYPE;
                case SqlObjClass.Procedure:
                    return ImageHelper.Png16.OBJECT_PROCEDURE;
                case SqlObjClass.Default:
                    return ImageHelper.Png16.OBJECT_DEFAULT;
                case SqlObjClass.User:
                    return ImageHelper.Png16.OBJECT_USER;
                case SqlObjClass.Role:
                    return ImageHelper.Png16.OBJECT_ROLE;
                case SqlObjClass.Rule:
                    return ImageHelper.Png16.OBJECT_RULE;
                case SqlObjClass.FullTextCatalog:
                    return ImageHelper.Png16.OBJECT_FULLTEXT_CATALOG;
                case SqlObjClass.FullTextStopList:
                    return ImageHelper.Png16.OBJECT_FULLTEXT_STOPLIST;
                case SqlObjClass.Schema:
                    return ImageHelper.Png16.OBJECT_SCHEMA;
                case SqlObjClass.Synonym:
                    return ImageHelper.Png16.OBJECT_SYNONYM;
                case SqlObjClass.DatabaseDdlTrigger:
                    return ImageHelper.Png16.OBJECT_DDL_TRIGGER;
                case SqlObjClass.EventNotification:
                    return ImageHelper.Png16.OBJECT_EVENT_NOTIFY;
                case SqlObjClass.SearchPropertyList:
                    return ImageHelper.Png16.OBJECT_SEARCH_PROPERTY_LIST;
                case SqlObjClass.Assembly:
                    return ImageHelper.Png16.OBJECT_ASSEMBLY;
                case SqlObjClass.Credential:
                    return ImageHelper.Png16.OBJECT_CREDENTIAL;
                case SqlObjClass.PartitionFunction:
                    return ImageHelper.Png16.OBJECT_PARTITION_FUNCTION;
                case SqlObjClass.PartitionScheme:
                    return ImageHelper.Png16.OBJECT_PARTITION_SCHEME;
                case SqlObjClass.Queue:
                    return ImageHelper.Png16.OBJECT_QUEUE;
                case SqlObjClass.RemoteServiceBinding:
                    return ImageHelper.Png16.OBJECT_REMOTE_SERVICE_BINDING;
                case SqlObjClass.ContractType:
                    return ImageHelper.Png16.OBJECT_CONTRACT;
                case SqlObjClass.MessageType:
                    return ImageHelper.Png16.OBJECT_MESSAGE_TYPE;
                case SqlObjClass.Route:
                    return ImageHelper.Png16.OBJECT_ROUTE;
                case SqlObjClass.Service:
                    return ImageHelper.Png16.OBJECT_SERVICE;
                case SqlObjClass.ExternalDataSource:
                    return ImageHelper.Png16.OBJECT_EXTERNAL_DATA_SOURCE;
                case SqlObjClass.XmlSchemaCollection:
                    return ImageHelper.Png16.OBJECT_XML_SCHEMA_COLLECTION;
                case SqlObjClass.ExternalFileFormat:
                    return ImageHelper.Png16.OBJECT_EXTERNAL_FILE_FORMAT;
                case SqlObjClass.Sequence:
                    return ImageHelper.Png16.OBJECT_SEQUENCE;
            }
            return ImageHelper.Png16.CHECK_UNDEFINED;
        }

        /// <summary>
        /// Enable formatting row event handler
        /// </summary>
        /// <param name="enable">Enabled flag</param>
        public delegate void EnableRowFormatting(bool enable);

		/// <summary>
		/// This class encapsulates value/text pair
		/// used for storing lookup dataset values
		/// </summary>
		public class ValueItem
		{
            /// <summary>
            /// These three fields are readonly and are exposed by the Value, Text and ImageIndex
            /// properties.
            /// </summary>
            private readonly int ii;
            private readonly object val;
            private readonly string txt;
            private SqlObjClass sqlObjClass;
		    private string tp;
		    private DiffCode d;
		    private string v;
				
		    public ValueItem(SqlObjClass sqlObjClass, string tp)
            {
                this.sqlObjClass = sqlObjClass;
                this.tp = tp;
            }
            
            public ValueItem(DiffCode d, string v)
            {
                this.d = d;
                this.v = v;
            }
            
            /// <summary>
            /// Only this constructor fills the fields that Value, Text and ImageIndex return. An
            /// item built with either other constructor reports null, null and 0. For example, new
            /// ValueItem(5, "Tables", (int)ImageHelper.Png16.OBJECT_TABLE) gives a Value of a boxed
            /// 5, a Text of "Tables" and the table image index.
            /// </summary>
            public ValueItem(object value, string text, int imageIndex)
			{
				val = value;
				txt = text;
                ii = imageIndex;
            }
			
			public object Value
			{
				// The value comes back as the boxed object that was stored, so callers cast it
				// back to the type they put in.
				get  { return val; }
			}

			public string Text
			{
				get  { return txt; }
			}
			
			public int ImageIndex
			{
                get { return ii; }
            }
        }
        #endregion
    }
}
