/*
 * Holds warnings about a schema comparison and the templates they are built from. A Warning
 * carries one message with a priority, an order value, an optional source object and
 * source-control flags; a static counter shared by every instance hands out order values.
 * WarningCollection keeps one template per warning type, either built in or loaded from XML. Its
 * Add overloads copy a template, fill its placeholders with the given arguments and store the copy
 * in a sorted list under a running key, so enumeration follows insertion order. Queries filter the
 * stored warnings by priority or object name, render their captions as text, or export them to
 * XML.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.Engine.Comments
{
    /// <summary>
    /// Only the caption-only constructor and SetNextCounter read the shared orderCounter; the other
    /// constructors take order from the caller but still advance the counter by one.
    /// </summary>
    public class Warning
    {
        /// <summary>
        /// Set only by the source-control constructor, and readonly, so it cannot change
        /// afterwards.
        /// </summary>
        private readonly bool isSourceControlFile;
        /// <summary>
        /// Starts false and changes only through the IsSourceControlFileLocked setter;
        /// WarningCollection.HasWarningOnLockedFile scans this flag.
        /// </summary>
        private bool isSourceControlFileLocked;
        /// <summary>
        /// Static, so every Warning in the process shares it; it keeps growing across collections
        /// until ClearCounter resets it.
        /// </summary>
        private static int orderCounter = 0;
        /// <summary>
        /// Position value used for sorting or comparison; in WarningCollection it is not the key
        /// under which the warning is stored.
        /// </summary>
        private int order;

        /// <summary>
        /// Resets the shared counter so the next Warning(string) or SetNextCounter call gets order
        /// 0; WarningCollection.Clear does not do this.
        /// </summary>
        public static void ClearCounter()
        {
            orderCounter = 0;
        }

        /// <summary>
        /// Warning priority
        /// </summary>
        private WarningPriority priority = WarningPriority.High;

        /// <summary>
        /// Warning message
        /// </summary>
        private string caption = "";

        /// <summary>
        /// Warning destription
        /// </summary>
        private string description = "";

        /// <summary>
        /// Warning source object
        /// </summary>
        private SqlObject srcObject;

        /// <summary>
        /// Warning object name
        /// </summary>
        private string objectName = "";

        /// <summary>
        /// Warning constructor
        /// </summary>
        /// <param name="caption">Warning message</param>
        public Warning(string caption)
        {
            // The caption doubles as the description, and the priority keeps its field default of
            // High, unlike the templates, which are Medium.
            this.caption = caption;
            description = caption;
            // Takes the current shared value and then advances it; for example, after ClearCounter
            // the first two such warnings get orders 0 and 1.
            order = orderCounter;
            orderCounter++;
        }
        
        /// <summary>
        /// Warning constructor
        /// </summary>
        /// <param name="order">Warning order</param>
        /// <param name="priority">Warning priority</param>
        /// <param name="caption">Warning message</param>
        /// <param name="description">Warning description</param>
        public Warning(int order, WarningPriority priority, string caption, string description)
        {
            this.order = order;
            this.caption = caption;
            this.description = description;
            this.priority = priority;
            // The counter advances even though order came from the caller, so each template built
            // in WarningCollection's constructor moves it on as well.
            orderCounter++;
        }

        /// <summary>
        /// Warning constructor
        /// </summary>
        /// <param name="order">Warning order</param>
        /// <param name="priority">Warning priority</param>
        /// <param name="caption">Warning message</param>
        /// <param name="description">Warning description</param>
        /// <param name="srcObject">Source object</param>
        public Warning(int order, WarningPriority priority, string caption, string description, SqlObject srcObject)
        {
            this.order = order;
            this.caption = caption;
            this.description = description;
            this.srcObject = srcObject;
            this.priority = priority;
            // With a null object ObjectName stays empty, so GetWarningsByObject never returns this
            // warning.
            if (srcObject != null)
                this.objectName = srcObject.QualifiedName;
            orderCounter++;
        }

        /// <summary>
        /// Warning constructor - Source control file update
        /// </summary>
        /// <param name="order">Warning order</param>
        /// <param name="priority">Warning priority</param>
        /// <param name="caption">Warning message</param>
        /// <param name="file">Source Control file</param>
        /// <param name="response">Source Control operation response</param>
        public Warning(int order, WarningPriority priority, string caption, ISourceControlItem file, ISourceControlResponse response)
        {
            // For this kind, description is always empty and srcObject null; objectName names
            // either the whole source-control operation or the file's repository path.
            isSourceControlFile = true;
            this.order = order;
            if (file == null)
                objectName = GuiStrings.WarningObjectSourceControl;
            else
                objectName = GuiStrings.WarningObjectSourceControlFile + file.RepositoryPath;
            description = string.Empty;
            srcObject = null;
            this.priority = priority;
            // With no response the passed caption is used; with a response the caption argument is
            // ignored and replaced by the joined messages.
            if (response == null)
                this.caption = caption;
            else
            {
                StringBuilder errorMessage = new StringBuilder();
                foreach (ISourceControlResponseItem responseItem in response.Items)
                {
                    // A line break goes before every message except the first, so items "A" and
                    // "B" give "A", a line break, then "B"; a response with no items gives an
                    // empty caption.
                    if (errorMessage.Length > 0)
                        errorMessage.AppendLine();

                    errorMessage.Append(responseItem.Message);
                }
                this.caption = errorMessage.ToString();
            }
            orderCounter++;
        }

        /// <summary>
        /// Warning order
        /// </summary>
        public int Order
        {
            get { return this.order; }
            set { order = value; }
        }
        /// <summary>
        /// Warning priority
        /// </summary>
        public WarningPriority Priority
        {
            get { return priority; }
            set { priority = value; }
        }
        /// <summary>
        /// Warning priority as integer
        /// </summary>
        public int IntPriority
        {
            // Casts without a range check, so any integer is accepted, including ones that match
            // no named priority.
            get { return (int)priority; }
            set { priority = (WarningPriority)value; }
        }
        /// <summary>
        /// Warning message
        /// </summary>
        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }
        /// <summary>
        /// Warning destription
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        /// <summary>
        /// Warning source object
        /// </summary>
        public SqlObject SrcObject
        {
            get { return srcObject; }
            set { srcObject = value; }
        }

        /// <summary>
        /// Warning object name
        /// </summary>
        public string ObjectName 
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// Warning on source control file
        /// </summary>
        public bool IsSourceControlFile
        {
            get { return isSourceControlFile; }
        }

        /// <summary>
        /// Warning on source control locked file
        /// </summary>
        public bool IsSourceControlFileLocked
        {
            // This setter is the only place the flag is raised; no constructor sets it.
            get { return isSourceControlFileLocked; }
            set
            {
                isSourceControlFileLocked = value;
            }
        }

        /// <summary>
        /// Sets the warning unique counter (used for different comparisons)
        /// </summary>
        public void SetNextCounter()
        {
            // Gives this warning a fresh order from the shared counter; for example, a counter of
            // 5 sets order 5 and leaves the counter at 6.
            order = orderCounter;
            orderCounter++;
        }
    }

    /// <summary>
    /// Warnings collection
    /// </summary>
    public class WarningCollection : IWarningCollection
    {
        /// <summary>
        /// Extract text constants
        /// </summary>
        protected static class WarningText
        {
            /// <summary>
            /// Templates are format strings whose {n} slots are filled by the matching Add
            /// overload, so the arguments passed must cover every placeholder or string.Format
            /// throws a FormatException; for example, ColumnDataLoss needs two.
            /// </summary>
            internal const string IncorrectCreateStatement = "Possibly incorrect create statement for {0} may cause script failure";
            internal const string TableDataLoss = "Dropping or recreating table [{0}] may cause table data loss";
            internal const string ColumnDataLoss = "Dropping column [{0}].[{1}] may cause data loss";
            internal const string AlteringIdentity = "Cannot alter IDENTITY {0} on table [{1}]. The table will be rebuilt.";
            internal const string AlteringFilegroup = "The filegroup of table [{0}] has changed. The table will be rebuilt.";
            internal const string ColumnOrderChanged = "Column order in table [{0}] has changed. The table will be rebuilt.";
            internal const string ColumnTruncating = "Changing column length in {0} for table {1} may cause data loss or script failure";
            internal const string NotNullableWhithoutDefault = "Column [{0}] should be added to the table [{1}] but is marked as NOT NULL and has no default value. Predefined default value was added.";
            internal const string AlteringComputed = "Cannot alter computed column [{0}] on table [{1}]. The table will be rebuilt.";
            internal const string ChangingToNotNull = "Changing column [{0}] from NULL to NOT NULL in table[{1}] may cause data loss or script failure.";
            internal const string ChangingPrecision = "Changing column precision or scale in {0} for table {1} may cause data loss or script failure.";
            internal const string AlteringBuiltInTypeToUser = "Altering column {0} with built-in type to column {1} with user type may cause script failure.";
            internal const string AlteringUserTypeToBuiltIn = "Altering column {0} with user type to column {1} with built-in type may cause script failure.";
            /// <summary>
            /// Both password templates take the principal name as {0} and the password text as {1}.
            /// </summary>
            internal const string AppRoleWithDefaultPassword = "Application role {0} will be created with default password '{1}'.";
            internal const string UserWithDefaultPassword = "User {0} will be created with default password '{1}'.";
            internal const string DataCopyWhilePreservingMayFail = "Copying data from table [{0}] column [{1}] while data preservation may cause script failure.";
        }

        /// <summary>
        /// Maximum warning counter
        /// </summary>
        private int maxWarning = 0;

        /// <summary>
        /// Warnings list
        /// </summary>
        private SortedList newWarnings = new SortedList();

        /// <summary>
        /// Warnings by type list
        /// </summary>
        private System.Collections.Hashtable warningsByType = new System.Collections.Hashtable();

        /// <summary>
        /// Constructor
        /// </summary>
        internal WarningCollection()
        {
            // Keys here are WarningType enum values, while the XML constructor uses plain int ids,
            // which is why GetWarningByType tries both; every built-in template starts at Medium
            // priority with a fixed order value.
            warningsByType.Add(WarningType.IncorrectCreateStatement,
                new Warning(1, WarningPriority.Medium, WarningText.IncorrectCreateStatement,
                WarningText.IncorrectCreateStatement));

            warningsByType.Add(WarningType.TableDataLoss,
                new Warning(2, WarningPriority.Medium, WarningText.TableDataLoss,
                WarningText.TableDataLoss));

            warningsByType.Add(WarningType.ColumnDataLoss,
                new Warning(3, WarningPriority.Medium, WarningText.ColumnDataLoss,
                WarningText.ColumnDataLoss));

            warningsByType.Add(WarningType.AlteringIdentity,
                new Warning(4, WarningPriority.Medium, WarningText.AlteringIdentity,
                WarningText.AlteringIdentity));

            warningsByType.Add(WarningType.AlteringFilegroup,
                new Warning(5, WarningPriority.Medium, WarningText.AlteringFilegroup,
                WarningText.AlteringFilegroup));

            warningsByType.Add(WarningType.ColumnOrderChanged,
                new Warning(6, WarningPriority.Medium, WarningText.ColumnOrderChanged,
                WarningText.ColumnOrderChanged));

            warningsByType.Add(WarningType.ColumnTruncating,
                new Warning(7, WarningPriority.Medium, WarningText.ColumnTruncating,
                WarningText.ColumnTruncating));

            warningsByType.Add(WarningType.NotNullableWhithoutDefault,
                new Warning(8, WarningPriority.Medium, WarningText.NotNullableWhithoutDefault,
                WarningText.NotNullableWhithoutDefault));

            warningsByType.Add(WarningType.AlteringComputed,
                new Warning(9, WarningPriority.Medium, WarningText.AlteringComputed,
                WarningText.AlteringComputed));

            warningsByType.Add(WarningType.ChangingToNotNull,
                new Warning(10, WarningPriority.Medium, WarningText.ChangingToNotNull,
                WarningText.ChangingToNotNull));

            warningsByType.Add(WarningType.ChangingPrecision,
                new Warning(11, WarningPriority.Medium, WarningText.ChangingPrecision,
                WarningText.ChangingPrecision));

            warningsByType.Add(WarningType.AlteringBuiltInTypeToUser,
                new Warning(12, WarningPriority.Medium, WarningText.AlteringBuiltInTypeToUser,
                WarningText.AlteringBuiltInTypeToUser));

            warningsByType.Add(WarningType.AlteringUserTypeToBuiltIn,
                new Warning(13, WarningPriority.Medium, WarningText.AlteringUserTypeToBuiltIn,
                WarningText.AlteringUserTypeToBuiltIn));

            warningsByType.Add(WarningType.AppRoleWithDefaultPassword,
                new Warning(14, WarningPriority.Medium, WarningText.AppRoleWithDefaultPassword,
                WarningText.AppRoleWithDefaultPassword));

            warningsByType.Add(WarningType.UserWithDefaultPassword,
                new Warning(15, WarningPriority.Medium, WarningText.UserWithDefaultPassword,
                WarningText.UserWithDefaultPassword));

            // This template's order is 29 rather than the next number in sequence; the value stays
            // on the template only, since the Add overloads give each copy a new order.
            warningsByType.Add(WarningType.DataCopyWhilePreservingMayFail,
                new Warning(29, WarningPriority.Medium, WarningText.DataCopyWhilePreservingMayFail,
                WarningText.DataCopyWhilePreservingMayFail));
        }

        /// <summary>
        /// Load warnings from xml
        /// </summary>
        /// <param name="xmlContent">Xml contents</param>
        internal WarningCollection(string xmlContent)
        {
            // Builds templates from XML instead of the built-in list; each child element of the
            // root that has both Id and Caption becomes one template keyed by its integer Id.
            XmlDocument doc = new XmlDocument();
            // Clearing the resolver stops the document from fetching external DTDs or entities
            // while it loads.
            doc.XmlResolver = null;
            doc.LoadXml(xmlContent);
            if (doc.DocumentElement.HasChildNodes)
            {
                foreach (XmlElement el in doc.DocumentElement.ChildNodes)
                {
                    if (el.HasAttribute("Id") && el.HasAttribute("Caption"))
                    {
                        // Parsed with the invariant culture; a non-numeric Id throws
                        // FormatException, and a repeated Id makes Hashtable.Add throw
                        // ArgumentException.
                        int id = Convert.ToInt32(el.GetAttribute("Id"), CultureInfo.InvariantCulture);
                        string caption = el.GetAttribute("Caption");
                        string description = "";
                        // These defaults apply when the optional attributes are absent: an empty
                        // description and Medium priority. Priority must be a number, so
                        // Priority="2" is cast to the enum member whose value is 2.
                        WarningPriority priority = WarningPriority.Medium;
                        if (el.HasAttribute("Description"))
                            description = el.GetAttribute("Description");
                        if (el.HasAttribute("Priority"))
                            priority = (WarningPriority)Convert.ToInt32(el.GetAttribute("Priority"), CultureInfo.InvariantCulture);

                        warningsByType.Add(id, new Warning(id, priority, caption, description));
                    }
                }
            }
        }

        /// <summary>
        /// Check for source control locked file
        /// </summary>
        /// <returns>If source control locked file warning found</returns>
        public bool HasWarningOnLockedFile()
        {
            // Linear scan that returns at the first locked-file warning; an empty collection gives
            // false.
            foreach (Warning warning in newWarnings.Values)
            {
                if (warning.IsSourceControlFileLocked)
                    return true;
            }
            return false;
        }
        #region Add methods
        /// <summary>
        /// Add warning
        /// </summary>
        /// <param name="warning">Warning object</param>
        public void Add(Warning warning)
        {
            // Each stored warning gets the next key, so the SortedList enumerates in insertion
            // order. The other Add overloads advance maxWarning before calling this one, so each
            // of their calls moves it by two; for example, on an empty collection Add("x") is
            // stored under key 2.
            maxWarning++;
            newWarnings.Add(maxWarning, warning);
        }
        /// <summary>
        /// Add warning
        /// </summary>
        /// <param name="warningText">Warning message</param>
        public void Add(string warningText)
        {
            // The Warning's order comes from the static counter, not from maxWarning.
            maxWarning++;
            this.Add(new Warning(warningText));
        }

        /// <summary>
        /// Returns the current warning type for the warning type passed in
        /// </summary>
        /// <param name="warningType">Type we want to return the warning for</param>
        internal Warning GetWarningByType(WarningType warningType)
        {
            // Templates loaded from XML are keyed by int and built-in ones by enum value, so both
            // forms are tried, int first; null is returned when neither is present.
            Warning w = null;
            if (warningsByType.Contains((int)warningType))
                w = warningsByType[(int)warningType] as Warning;
            else if (warningsByType.Contains(warningType))
                w = warningsByType[warningType] as Warning;
            return w;
        }

        /// <summary>
        /// Add warning without parameters
        /// </summary>
        /// <param name="warningType">Warning type</param>
        public void Add(WarningType warningType)
        {
            // The counter advances even when the type has no template and nothing is added, which
            // leaves a gap in the keys.
            maxWarning++;
            Warning w = GetWarningByType(warningType);

            if (w == null)
                return;

            // Stores a copy rather than the template itself, so editing the stored warning leaves
            // the template unchanged. Trace on an empty collection: maxWarning becomes 1, the copy
            // gets order 1, and Add(Warning) stores it under key 2.
            this.Add(new Warning(maxWarning, w.Priority, w.Caption, w.Description));
        }
        /// <summary>
        /// Add warning with 1 parameter
        /// </summary>
        /// <param name="warningType">Warning type</param>
        /// <param name="param0">Warning parameter</param>
        public void Add(WarningType warningType, string param0)
        {
            maxWarning++;
            Warning srcW = GetWarningByType(warningType);
            
            if (srcW == null)
                return;

            // Fills the placeholders in both caption and description using the invariant culture;
            // for example, TableDataLoss with "Orders" yields "Dropping or recreating table
            // [Orders] may cause table data loss". string.Format ignores arguments beyond the
            // placeholders.
            Warning w = new Warning(maxWarning, srcW.Priority,
                string.Format(CultureInfo.InvariantCulture, srcW.Caption, param0),
                string.Format(CultureInfo.InvariantCulture, srcW.Description, param0));
            this.Add(w);
        }
        /// <summary>
        /// Add warning with 2 parameters
        /// </summary>
        /// <param name="warningType">Warning type</param>
        /// <param name="param0">Warning first parameter</param>
        /// <param name="param1">Warning secong parameter</param>
        public void Add(WarningType warningType, string param0, string param1)
        {
            // Same flow as the one-argument overload, with {0} and {1} filled; for example,
            // ColumnDataLoss with "T" and "C" gives "Dropping column [T].[C] may cause data loss".
            maxWarning++;
            Warning srcW = GetWarningByType(warningType);

            if (srcW == null)
                return;

            Warning w = new Warning(maxWarning, srcW.Priority,
                String.Format(CultureInfo.InvariantCulture, srcW.Caption, param0, param1),
                String.Format(CultureInfo.InvariantCulture, srcW.Description, param0, param1));
            this.Add(w);
        }
        /// <summary>
        /// Add warning with 3 parameters
        /// </summary>
        /// <param name="warningType">Warning type</param>
        /// <param name="param0">Warning first parameter</param>
        /// <param name="param1">Warning secong parameter</param>
        public void Add(WarningType warningType, string param0, string param1, string param2)
        {
            // The built-in templates have no {2}, so for them the third value goes unused.
            maxWarning++;
            Warning srcW = GetWarningByType(warningType);

            if (srcW == null)
                return;

            Warning w = new Warning(maxWarning, srcW.Priority,
                String.Format(CultureInfo.InvariantCulture, srcW.Caption, param0, param1, param2),
                String.Format(CultureInfo.InvariantCulture, srcW.Description, param0, param1, param2));
            this.Add(w);
        }
        #endregion

        #region Add methods with SqlObjects
        /// <summary>
        /// Add warning
        /// </summary>
        /// <param name="warningText">Warning message</param>
        /// <param name="obj">Source object</param>
        public void Add(string warningText, SqlObject obj)
        {
            // Builds an ad hoc warning with High priority and an order taken from the static
            // counter, not from a template.
            maxWarning++;
            Warning w = new Warning(warningText);
            // Setting SrcObject through the property leaves ObjectName as the empty string, unlike
            // the constructor that takes a SqlObject, so GetWarningsByObject does not match
            // warnings added this way.
            w.SrcObject = obj;
            this.Add(w);
        }
        /// <summary>
        /// Add warning with source object
        /// </summary>
        /// <param name="warningType">Warning type</param>
        /// <param name="obj">Source object</param>
        public void Add(WarningType warningType, SqlObject obj)
        {
            // Passing obj to the constructor also copies its QualifiedName into ObjectName when
            // obj is not null, and that name is what GetWarningsByObject matches on.
            maxWarning++;
            Warning srcW = GetWarningByType(warningType);

            if (srcW == null)
                return;

            Warning w = new Warning(maxWarning, srcW.Priority, srcW.Caption, srcW.Description, obj);
            this.Add(w);
        }
        /// <summary>
        /// Add warning with source object and 1 parameters
        /// </summary>
        /// <param name="warningType">Warning type</param>
        /// <param name="param0">Warning first parameter</param>
        /// <param name="obj">Source object</param>
        public void Add(WarningType warningType, string param0, SqlObject obj)
        {
            // Formats the template as the one-argument overload does and ties the result to obj,
            // so GetWarningsByObject can find it later.
            maxWarning++;
            Warning srcW = GetWarningByType(warningType);

            if (srcW == null)
                return;

            Warning w = new Warning(maxWarning, srcW.Priority,
                String.Format(CultureInfo.InvariantCulture, srcW.Caption, param0),
                String.Format(CultureInfo.InvariantCulture, srcW.Description, param0), obj);
            this.Add(w);
        }
        /// <summary>
        /// Add warning with source object and 2 parameters
        /// </summary>
        /// <param name="warningType">Warning type</param>
        /// <param name="param0">Warning first parameter</param>
        /// <param name="param1">Warning secong parameter</param>
        /// <param name="obj">Source object</param>
        public void Add(WarningType warningType, string param0, string param1, SqlObject obj)
        {
            maxWarning++;
            Warning srcW = GetWarningByType(warningType);

            if (srcW == null)
                return;

            Warning w = new Warning(maxWarning, srcW.Priority,
                String.Format(CultureInfo.InvariantCulture, srcW.Caption, param0, param1),
                String.Format(CultureInfo.InvariantCulture, srcW.Description, param0, param1), obj);
            this.Add(w);
        }
        /// <summary>
        /// Add warning with source object and 3 parameters
        /// </summary>
        /// <param name="warningType">Warning type</param>
        /// <param name="param0">Warning first parameter</param>
        /// <param name="param1">Warning secong parameter</param>
        /// <param name="param2">Warning third parameter</param>
        /// <param name="obj">Source object</param>
        public void Add(WarningType warningType, string param0, string param1, string param2, SqlObject obj)
        {
            maxWarning++;
            Warning srcW = GetWarningByType(warningType);

            if (srcW == null)
                return;

            Warning w = new Warning(maxWarning, srcW.Priority,
                String.Format(CultureInfo.InvariantCulture, srcW.Caption, param0, param1, param2),
                String.Format(CultureInfo.InvariantCulture, srcW.Description, param0, param1, param2), obj);
            this.Add(w);
        }
        #endregion

        #region Enumeration methods
        /// <summary>
        /// Warnings count
        /// </summary>
        public int Count
        {
            // Counts stored warnings only; the templates in warningsByType are not included.
            get { return newWarnings.Count; }
        }

        /// <summary>
        /// Clear the warnings
        /// </summary>
        public void Clear()
        {
            // Resets the key counter and the stored warnings but leaves the templates and the
            // static Warning counter untouched.
            maxWarning = 0;
            newWarnings.Clear();
        }

        /// <summary>
        /// Get enumerator
        /// </summary>
        /// <returns>Warnings enumerator</returns>
        public IEnumerator GetEnumerator()
        {
            // Enumerates the Warning values in key order, which is insertion order.
            return newWarnings.GetValueList().GetEnumerator();
        }

        /// <summary>
        /// Returns the highest level warning found in the collection.
        /// </summary>
        /// <returns>The highest level warning found, -1 if none found.</returns>
        public int GetMaxLevel()
        {
            if (Count <= 0)
                return -1;
            // Starting at 0 means a non-empty collection never reports less than 0, while -1 is
            // kept for the empty case.
            int maxLevel = 0;
            foreach (int order in newWarnings.GetKeyList())
            {
                Warning w = newWarnings[order] as Warning;
                if (maxLevel < (int)w.Priority)
                    maxLevel = (int)w.Priority;
            }
            return maxLevel;
        }

        /// <summary>
        ///  Get warningsList -> Warning.Caption
        /// </summary>
        /// <returns>Warnings list</returns>
        public string[] GetWarningsList()
        {
            // Returns null rather than an empty array when there are no warnings; GetWarnings
            // checks for that.
            if (Count <= 0)
                return null;
            string[] lst = new string[Count];
            int i = 0;
            foreach (int order in newWarnings.GetKeyList())
            {
                lst[i] = (newWarnings[order] as Warning).Caption;
                i++;
            }
            return lst;
        }
        /// <summary>
        ///  Get warnings -> Warning.Caption
        /// </summary>
        /// <returns>Captions list</returns>
        public string GetWarnings()
        {
            string[] list = GetWarningsList();
            if (list == null || list.Length == 0)
                return "";
            StringBuilder warnings = new StringBuilder("");
            foreach (string warning in list)
                warnings.AppendFormat(CultureInfo.InvariantCulture, "{0}\r\n", warning);
            return warnings.ToString();
        }

        /// <summary>
        ///  Get warnings
        /// </summary>
        /// <returns>Warning list</returns>
        public Warning[] GetWarningList()
        {
            // Uses Low as the threshold, so every warning whose priority value is at least Low's
            // is returned.
            return GetWarningList(WarningPriority.Low);
        }

        /// <summary>
        ///  Get warnings
        /// </summary>
        /// <param name="lowestPriority">The lowest warning priority to include</param>
        /// <returns>Warning list</returns>
        public Warning[] GetWarningList(WarningPriority lowestPriority)
        {
            if (Count <= 0)
                return (new Warning[] { });
            List<Warning> warningsList = new List<Warning>();
            foreach (object order in newWarnings.GetKeyList())
            {
                Warning tWarning = newWarnings[order] as Warning;
                // Compares the enum's underlying values, so lowestPriority is an inclusive lower
                // bound; an empty collection gives an empty array rather than null.
                if (tWarning.Priority >= lowestPriority)
                    warningsList.Add(newWarnings[order] as Warning);
            }
            return warningsList.ToArray();
        }

        /// <summary>
        ///  Get warnings by priority
        /// </summary>
        /// <param name="priority">Priority</param>
        /// <returns>Warning list</returns>
        public Warning[] GetWarningsByPriority(WarningPriority priority)
        {
            if (Count <= 0)
                return (new Warning[] { });
            List<Warning> warningsList = new List<Warning>();
            foreach (object order in newWarnings.GetKeyList())
            {
                Warning tWarning = newWarnings[order] as Warning;
                // Matches the priority exactly, unlike GetWarningList, which keeps priorities at
                // or above the threshold.
                if (tWarning.Priority == priority)
                    warningsList.Add(newWarnings[order] as Warning);
            }
            return warningsList.ToArray();
        }

        /// <summary>
        ///  Get warnings by SqlObject
        /// </summary>
        /// <param name="sqlObject">SqlObject</param>
        /// <returns>Warning list</returns>
        public Warning[] GetWarningsByObject(SqlObject sqlObject)
        {
            // A null object or an empty collection gives an empty array; matching is by name
            // string, so two distinct objects with the same QualifiedName share their warnings.
            if (Count <= 0 || sqlObject == null)
                return (new Warning[] { });
            List<Warning> warningsList = new List<Warning>();
            foreach (object order in newWarnings.GetKeyList())
            {
                Warning tWarning = newWarnings[order] as Warning;
                // Compares with the object's QualifiedName, which the constructors use to fill
                // ObjectName.
                if (tWarning.ObjectName == sqlObject.QualifiedName)
                    warningsList.Add(newWarnings[order] as Warning);
            }
            return warningsList.ToArray();
        }
        #endregion

        #region Save methods
        /// <summary>
        /// Export warnings to xml
        /// </summary>
        /// <param name="path">Xml path</param>
        public void ExportToXml(string path)
        {
            // Writes one Warning element per stored warning under a Warnings root, in key order,
            // each with Priority, Caption and Description attributes.
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateElement("Warnings"));
            foreach (Warning warn in this.newWarnings.Values)
            {
                XmlElement warningEl = doc.CreateElement("Warning");
                XmlAttribute att = doc.CreateAttribute("Priority");
                // Priority is written as the enum member's name, not its number, and no Id
                // attribute is written.
                att.Value = warn.Priority.ToString();
                warningEl.Attributes.Append(att);
                
                att = doc.CreateAttribute("Caption");
                att.Value = warn.Caption;
                warningEl.Attributes.Append(att);
                
                att = doc.CreateAttribute("Description");
                att.Value = warn.Description;
                warningEl.Attributes.Append(att);
                doc.DocumentElement.AppendChild(warningEl);
            }
            // Save overwrites any existing file at path.
            doc.Save(path);
        }
        #endregion
    }
}
