using System;
using System.Data;
using System.Text;
using System.IO;

namespace SelsaRen.Diff.Shared.Common
{
    /// <summary>
    /// Provides Xml formatting of tables and datasets
    /// </summary>
    public abstract class DataXml
    {
        /// <summary>
        /// With only a private constructor, the abstract class cannot be derived from or created.
        /// Only its static members are used.
        /// </summary>
        private DataXml()
        {
        }

        #region DataSet XML functions methods

        /// <summary>
        /// Creates XSD and XML data format for Dataset
        /// </summary>
        /// <param name="ds">DataSet object to be formated to XML</param>
        /// <returns>string containing Dataset in a XML format</returns>
        public static string DataSetToXml(DataSet ds)
        {
            #region Initialize objects

            StringBuilder sb = new StringBuilder();
            StringWriter sw = new StringWriter(sb);

            #endregion

            // The schema is written inline with the data, so DataSetFromXml can rebuild the column
            // types without a separate XSD.
            ds.WriteXml(sw, XmlWriteMode.WriteSchema);
            sw.Flush();
            sw.Close();
            return sb.ToString();
        }
        #endregion


        #region DataTable XML methods

        /// <summary>
        /// Serialize Datatable to XML where it generates XSD and XML data
        /// </summary>
        /// <param name="dt">Datatable to serialize</param>
        /// <returns>Return string formatted as Xml</returns>
        public static string DataTableToXml(DataTable dt)
        {

            #region Initialize objects

            DataSet dataSetObj = dt.TableName.Length > 0 ? new DataSet(dt.TableName) : new DataSet();

            #endregion

            // Add copy of table to Dataset object Tables collection
            dataSetObj.Tables.Add(dt.Copy());

            // Serialize Dataset object as Xml string that contains XSD and diffgram
            string tableXmlString = DataSetToXml(dataSetObj);
            return tableXmlString;
        }

        /// <summary>
        /// Deserialize DataSet from XML string that contains XSD and diffram
        /// </summary>
        /// <param name="xml">XML formated string with data and DataSet definitions</param>
        public static DataSet DataSetFromXml(string xml)
        {
            DataSet dataSet = new DataSet();

            StringReader sr = new StringReader(xml);

            // With a blank or malformed string, ReadXml throws an exception rather than returning
            // an empty DataSet.
            dataSet.ReadXml(sr);
            sr.Close();

            return dataSet;
        }

        /// <summary>
        /// Deserialize DataSet from XML string that contains XSD and diffram
        /// and convert DataTable form DataSet
        /// </summary>
        /// <param name="xml">XML formated string with data and Datatable definitions</param>
        public static DataTable DataTableFromXml(string xml)
        {
            #region Initialize objects

            DataSet dataSet = DataSetFromXml(xml);
            // Only the first table is taken, and extra tables are ignored. If the XML holds no
            // table, this throws.
            DataTable resultDT = dataSet.Tables[0];
            // A table still attached to a DataSet cannot be added to another one. Removing it here
            // lets the caller add it elsewhere.
            dataSet.Tables.Remove(dataSet.Tables[0]);
            #endregion

            return resultDT;
        }
        #endregion

        /// <summary>
        /// Compares two datatable by columns
        /// </summary>
        /// <param name="dt1">First table to compare</param>
        /// <param name="dt2">Second table to compare</param>
        /// <returns>Returns true if compared tables have same columns</returns>
        public static bool IsEqualDataTables(DataTable dt1, DataTable dt2)
        {

            #region Check columns count
            if (dt1.Columns.Count != dt2.Columns.Count)
            {
                return false;
            }
            #endregion

            for (int i = 0; i < dt1.Columns.Count; i++)
            {
                // compare column name
                if (dt1.Columns[i].ColumnName != dt2.Columns[i].ColumnName)
                    return false;

                // compare column type
                if (dt1.Columns[i].DataType != dt2.Columns[i].DataType)
                    return false;
            }

            return true;
        }
    }
}
