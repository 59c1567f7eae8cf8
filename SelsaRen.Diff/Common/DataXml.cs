using System;
using System.Data;
using System.IO;
using System.Text;

namespace SelsaRen.Diff.Common
{
    /// <summary>
    /// Manage DataSet and DataTable XML serialization/deserialization.
    /// </summary>
    public abstract class DataXml
    {
        /// <summary>
        /// The private constructor, together with abstract, keeps the class usable only through its
        /// static members.
        /// </summary>
        private DataXml()
        {
        }

        /// <summary>
        /// Create a XML string from DataSet.
        /// </summary>
        /// <param name="ds">DataSet that will be serialized</param>
        /// <returns>XML string</returns>
        public static string DataSetToXml(DataSet ds)
        {
            StringBuilder sb = new StringBuilder();
            TextWriter str = new StringWriter(sb);
            // The schema is written with the data so that reading back restores column types, not
            // only strings.
            ds.WriteXml(str, XmlWriteMode.WriteSchema);
            str.Flush();
            str.Close();
            return sb.ToString();
        }

        /// <summary>
        /// Create a XML string from DataTable.
        /// </summary>
        /// <param name="dt">DataTable that will be serialized</param>
        /// <returns>XML string</returns>
        public static string DataTableToXml(DataTable dt)
        {
            // The table is copied because a DataTable can belong to only one DataSet; adding the
            // original would throw if it already has one.
            DataSet ds = string.IsNullOrEmpty(dt.TableName) ? new DataSet() : new DataSet(dt.TableName);
            ds.Tables.Add(dt.Copy());

            string xml = DataSetToXml(ds);

            return xml;
        }

        /// <summary>
        /// Hydrates a DataSet with a XML string.
        /// </summary>
        /// <param name="xml">xml string that will be deserialized</param>
        /// <returns>DataSet with XML data (Schema and data)</returns>
        public static DataSet DataSetFromXml(string xml)
        {
            DataSet ds = new DataSet();
            StringReader sr = new StringReader(xml);
            ds.ReadXml(sr);
            sr.Close();

            return ds;
        }

        /// <summary>
        /// Hydrates a DataTable with a XML string.
        /// </summary>
        /// <param name="xml">xml string that will be deserialized</param>
        /// <returns>DataTable with XML data (Schema and data)</returns>
        public static DataTable DataTableFromXml(string xml)
        {
            DataSet dsResult = DataSetFromXml(xml);
            // The table is detached from its DataSet so that the caller may add it to another set;
            // an XML with no tables makes Tables[0] throw.
            DataTable dt = dsResult.Tables[0];
            dsResult.Tables.Remove(dsResult.Tables[0]);

            return dt;
        }
        
        /// <summary>
        /// Compare two datatable for columns names and DataType
        /// </summary>
        /// <param name="dt1">Datatable to compare</param>
        /// <param name="dt2">Datatable to compare</param>
        /// <returns></returns>
        public static bool IsEqualDataTables(DataTable dt1, DataTable dt2)
        {
            if (dt1.Columns.Count != dt2.Columns.Count)
                return false;

            for (int i = 0; i < dt1.Columns.Count; i++)
            {
                // Columns are compared by position, so the same columns in another order count as
                // unequal; rows are not compared.
                if (dt1.Columns[i].ColumnName != dt2.Columns[i].ColumnName ||
                    dt1.Columns[i].DataType != dt2.Columns[i].DataType)
                    return false;
            }

            return true;
        }
    }
}
