using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.Engine.Db.CatalogObjects
{
    /// <summary>
    /// High level script action for an item with support for additional subobjects
    /// </summary>
    public class ScriptAction
    {
        /// <summary>
        /// Defaults to the source side until the constructor assigns it.
        /// </summary>
        private bool inSource = true;

        private CatalogObject scriptObject;
        /// <summary>
        /// CatalogObject object this script action is for
        /// </summary>
        public CatalogObject ScriptObject
        {
            get { return scriptObject; }
            set { scriptObject = value; }
        }

        #region Script references

        private SqlObject sqlObject;
        /// <summary>
        /// SqlObject reference to the sql scripting engine object
        /// </summary>
        public SqlObject SqlScriptObject
        {
            get { return sqlObject; }
            set { sqlObject = value; }
        }

        private SqlSubObject subObject;
        /// <summary>
        /// SqlSubObject reference to the sql scripting engine subobject.Can be null
        /// </summary>
        public SqlSubObject SubObject
        {
            get { return subObject; }
            set { subObject = value; }
        }
        #endregion

        #region Action and source type
        private ScriptActionType actionType;
        /// <summary>
        /// Script type of action: Create, change, drop
        /// </summary>
        public ScriptActionType ActionType
        {
            get { return actionType; }
            set { actionType = value; }
        }

        /// <summary>
        /// Indicates that action is stored on the source side
        /// </summary>
        public bool InSource
        {
            get
            {
                return inSource;
            }
            set
            {
                inSource = value;
            }
        }
        /// <summary>
        /// Indicates that action is stored on the destination side
        /// </summary>
        public bool InDestination
        {
            get
            {
                return !inSource;
            }
            set
            {
                inSource = !value;
            }
        }
        #endregion

        #region Key
        private string key = "";
        /// <summary>
        /// Returns the key unique for this action
        /// </summary>
        public string Key
        {
            get { return key; }
            set { key = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Creates new script action
        /// </summary>
        /// <param name="catalogObject">CatalogObject object for which the action is</param>
        /// <param name="sqlObject">sql object for which the action is</param>
        /// <param name="subObject">subobject for which the action is, if any (may be null)</param>
        /// <param name="actionType">action type to perform</param>
        /// <param name="inSource">indicates the master side if true, target side if false (the default, taken by the dependent actions on target objects)</param>
        internal ScriptAction(CatalogObject catalogObject, SqlObject sqlObject, SqlSubObject subObject, ScriptActionType actionType, bool inSource = false)
        {
            ScriptObject = catalogObject;
            SqlScriptObject = sqlObject;
            SubObject = subObject;
            ActionType = actionType;
            InSource = inSource;
            // The key is computed once here; changing SubObject or ActionType afterwards does not
            // update it.
            Key = BuildKey();
        }
        #endregion

        /// <summary>
        /// Returns the same key for a SqlForeignKey and a SqlReference with matching tables and
        /// name, and does not include the action type, so create, drop and disable of one foreign
        /// key collide in the list. Returns empty for any other subobject type.
        /// </summary>
        internal static string BuildKeyForForeignReference(SqlSubObject subObject)
        {
            //Foreign index has the same name as Foreign key constraint
            //We want to add the Drop Foreign Index to the Drop Foreign Key constraint
            //and add Create Foreign Key constraint to the Create Foreign Index

            //We won't to mix Foreign Index and Foreign Key constraint because
            //we will have the same script twice so we need to find the connection between
            //Index and Foreign Key constraint
            SqlForeignKey fk = subObject as SqlForeignKey;
            if (fk != null)
            {
                return string.Format(CultureInfo.InvariantCulture, "FK{0}-{1}-{2}", fk.FKTable.QualifiedName, fk.RefTable.QualifiedName, fk.Name);
            }
            SqlReference sref = subObject as SqlReference;
            if (sref != null)
            {
                return string.Format(CultureInfo.InvariantCulture, "FK{0}-{1}-{2}", sref.FKTable.QualifiedName, sref.RefTable.QualifiedName, sref.Name);
            }
            return "";
        }

        /// <summary>
        /// Builds unique key for Sql Object or Sub Object
        /// </summary>
        /// <returns>generated key string</returns>
        internal string BuildKey()
        {
            if (SubObject != null)
            {
                string result = BuildKeyForForeignReference(subObject);
                if (string.IsNullOrEmpty(result))
                {
                    SqlBoundObject bObj = SubObject as SqlBoundObject;
                    if (bObj != null)
                    {
                        // Bound objects include the column name and omit the action type, so
                        // create and drop of one binding share a key and replace each other.
                        return String.Format(CultureInfo.InvariantCulture, "BO{0}-{1}-{2}-{3}", SqlScriptObject.QualifiedName, SubObject.ObjectClassName, SubObject.Key, bObj.ColumnName);
                    }

                    // Other subobjects include the action type, so a create and a drop of the same
                    // subobject coexist.
                    return String.Format(CultureInfo.InvariantCulture, "{0}-{1}-{2}-{3}", SqlScriptObject.QualifiedName, SubObject.ObjectClassName, SubObject.Key, ActionType);
                }
                return result;
            }

            // Whole-object actions are keyed by qualified name, action type and "Body".
            return String.Format(CultureInfo.InvariantCulture, "{0}-{1}-Body", SqlScriptObject.QualifiedName, ActionType);
        }

        /// <summary>
        /// Generates the script
        /// </summary>
        /// <param name="script">generated script</param>
        /// <returns>indicates that given script need not to be separated</returns>
        public bool BuildScript(out string script)
        {
            script = "";

            SqlConstraint cnst;

            if (SubObject != null)
            {
                switch (ActionType)
                {
                    case ScriptActionType.Create:
                        return SubObject.ScriptCreate(out script);
                    case ScriptActionType.Drop:
                        return SubObject.ScriptDrop(out script);
                    // Disable only produces text for constraints; for other subobjects the script
                    // stays empty but true is still returned.
                    case ScriptActionType.Disable:
                        cnst = SubObject as SqlConstraint;
                        if (cnst != null)
                        {
                            script = cnst.Formater.ProcessSummary(ActionType, cnst);
                            script += cnst.CheckBeforeDropStatement;
                            script += cnst.ScriptDisableState("");
                        }
                        return true;
                }
            }
            else
            {
                switch (ActionType)
                {
                    case ScriptActionType.Create:
                        return SqlScriptObject.ScriptCreate(out script);
                    case ScriptActionType.Drop:
                        return SqlScriptObject.ScriptDrop(out script);
                }
            }
            // Reached for action types not handled above, including Disable on a whole object.
            return false;
        }

        /// <summary>
        /// Script actions declared for a CatalogObject
        /// </summary>
        /// <param name="scriptStream">StreamWriter object to write content in</param>
        /// <param name="order"></param>
        /// <returns>true for successful, otherwise false</returns>
        public bool Script(StreamWriter scriptStream, long order)
        {
            if (SubObject != null)
            {
                // The parent's order is overridden temporarily and restored in finally, even if
                // scripting throws.
                long saveOrder = SubObject.Parent.Order;

                // An order of 0 keeps the parent's current order.
                if (order != 0)
                {
                    SubObject.Parent.Order = order;
                }

                try
                {
                    switch (ActionType)
                    {
                        case ScriptActionType.Create:
                            return SubObject.ScriptCreate(scriptStream);

                        case ScriptActionType.Drop:
                            SqlReference fk = SubObject as SqlReference;
                            if (fk != null) //SQL Server 2000 referenced Foreign Key
                            {
                                // For a drop, the reference is scripted as if owned by its
                                // foreign-key table; parent and order are put back afterwards so
                                // the object graph is unchanged.
                                ISqlObject saveparent = SubObject.Parent;
                                fk.Parent = fk.FKTable;
                                long old = fk.Parent.Order;
                                fk.Parent.Order = order;
                                bool result = SubObject.ScriptDrop(scriptStream);
                                fk.Parent.Order = old;
                                fk.Parent = saveparent;
                                return result;
                            }
                            return SubObject.ScriptDrop(scriptStream);
                        case ScriptActionType.Disable:
                            SqlConstraint cnst = SubObject as SqlConstraint;
                            if (cnst != null)
                            {
                                scriptStream.Write(cnst.Formater.ProcessSummary(ActionType, cnst));
                                cnst.ScriptCheckBeforeDrop(scriptStream);
                                scriptStream.Write(cnst.ScriptDisableState(""));

                                // Foreign-key disables get an explicit delimiter after the
                                // statement.
                                if (cnst is SqlForeignKey || cnst is SqlReference)
                                {
                                    scriptStream.Write(cnst.Formater.Delimiter);
                                }
                            }
                            return true;
                    }
                }
                finally
                {
                    SubObject.Parent.Order = saveOrder;
                }
            }
            else
            {
                switch (ActionType)
                {
                    case ScriptActionType.Create:
                        return SqlScriptObject.ScriptCreate(scriptStream);
                    case ScriptActionType.Drop:
                        return SqlScriptObject.ScriptDrop(scriptStream);
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Script actions container object for CatalogObject class
    /// </summary>
    public class ScriptActionsList : IEnumerable
    {

        /// <summary>
        /// List of script actions
        /// </summary>
        public Dictionary<string, ScriptAction> List
        {
            get { return list; }
        }
        private Dictionary<string, ScriptAction> list = new Dictionary<string, ScriptAction>();

        #region Constructor
        /// <summary>
        /// Creates new script action list
        /// </summary>
        public ScriptActionsList()
        {
        }
        #endregion

        #region Add
        /// <summary>
        /// Adds new item to the list, ifitem has already been added, do nothing and return false
        /// </summary>
        /// <param name="action">ScriptAction object to add</param>
        /// <returns>true if successful otherwise false</returns>
        public bool AddScriptAction(ScriptAction action)
        {
            if (action == null)
            {
                return false;
            }

            // Actions without a key cannot be stored in the dictionary and are rejected.
            if (string.IsNullOrEmpty(action.Key))
            {
                return false;
            }

            bool reverseKeys2Exist;
            //cheks if there are duplicate ScriptAction objects
            //for the referenced constraint for example
            bool added = Contains(action, out reverseKeys2Exist);

            // When a matching foreign-key create already exists, the disable is skipped and still
            // reported as added.
            if (!reverseKeys2Exist)
            {
                if (added)
                {
                    // On a key clash, a source-side action replaces the stored one; a
                    // destination-side action is rejected.
                    if (!action.InSource)
                    {
                        return false;
                    }
                    List.Remove(action.Key);
                }
                List.Add(action.Key, action);
            }

            return true;
        }

        /// <summary>
        /// Remove all actions connected to a specific sql subobject
        /// <param name="subObject">sql subobject to search for</param>
        /// </summary>
        public void RemoveActionsByObject(SqlSubObject subObject)
        {
            var key = ScriptAction.BuildKeyForForeignReference(subObject);
            if (List.ContainsKey(key))
                List.Remove(key);
        }

        /// <summary>
        /// Returns true when an action with the same key, or a foreign key/reference with the same
        /// tables and name, is already stored. noNeedAddAction is set when the new disable is
        /// covered by an existing create.
        /// </summary>
        public bool Contains(ScriptAction action, out bool noNeedAddAction)
        {
            noNeedAddAction = false;
            ScriptAction containsAction;
            List.TryGetValue(action.Key, out containsAction);
            if (containsAction != null)
            {
                if (containsAction.SubObject != null)
                {
                    //after Base table creation, referenced index of the referenced foreign key
                    //will be created together with a table creation(because referenced index and
                    //foreign key constrainst are on the reference table)
                    if (containsAction.SubObject is SqlReference || containsAction.SubObject is SqlForeignKey)
                    {
                        // A create supersedes a pending disable of the same foreign key: the
                        // disable is removed and false lets the create be added.
                        if (containsAction.ActionType == ScriptActionType.Disable && action.ActionType == ScriptActionType.Create)
                        {
                            List.Remove(action.Key);

                            return false;
                        }
                    }
                }

                if (containsAction.SubObject != null)
                {
                    if ((containsAction.SubObject is SqlReference || containsAction.SubObject is SqlForeignKey) && containsAction.ActionType == ScriptActionType.Create && action.ActionType == ScriptActionType.Disable)
                    {
                        noNeedAddAction = true;
                    }
                }

                if (!noNeedAddAction)
                {
                    return true;
                }
            }

            // Fallback scan matching foreign keys and references by tables and name, regardless of
            // the stored key.
            foreach (ScriptAction containsscriptAction in List.Values)
            {
                var fk = action.SubObject as SqlForeignKey;
                if (fk != null)
                {
                    string key = string.Format(CultureInfo.InvariantCulture, "FK{0}-{1}-{2}", fk.FKTable.QualifiedName, fk.RefTable.QualifiedName, fk.Name);
                    SqlForeignKey containsfk = containsscriptAction.SubObject as SqlForeignKey;
                    if (containsfk != null)
                    {
                        string containsKey = string.Format(CultureInfo.InvariantCulture, "FK{0}-{1}-{2}", containsfk.FKTable.QualifiedName, containsfk.RefTable.QualifiedName, containsfk.Name);
                        if (key == containsKey)
                        {
                            return true;
                        }
                    }
                    SqlReference containssref = containsscriptAction.SubObject as SqlReference;
                    if (containssref != null)
                    {
                        string containsKey = String.Format("FK{0}-{1}-{2}", containssref.FKTable.QualifiedName, containssref.RefTable.QualifiedName, containssref.Name);
                        if (key == containsKey)
                        {
                            return true;
                        }
                    }
                }
                SqlReference sref = action.SubObject as SqlReference;
                if (sref != null)
                {
                    string key = string.Format(CultureInfo.InvariantCulture, "FK{0}-{1}-{2}", sref.FKTable.QualifiedName, sref.RefTable.QualifiedName, sref.Name);
                    SqlForeignKey containsfk = containsscriptAction.SubObject as SqlForeignKey;
                    if (containsfk != null)
                    {
                        string containsKey = string.Format(CultureInfo.InvariantCulture, "FK{0}-{1}-{2}", containsfk.FKTable.QualifiedName, containsfk.RefTable.QualifiedName, containsfk.Name);
                        if (key == containsKey)
                        {
                            return true;
                        }
                    }
                    SqlReference containssref = containsscriptAction.SubObject as SqlReference;
                    if (containssref != null)
                    {
                        string containsKey = string.Format(CultureInfo.InvariantCulture, "FK{0}-{1}-{2}", containssref.FKTable.QualifiedName, containssref.RefTable.QualifiedName, containssref.Name);
                        if (key == containsKey)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Adds new item to the list
        /// <param name="catalogObject">CatalogObject about this action</param>
        /// <param name="sqlObject">sql object about this action</param>
        /// <param name="subObject">sub object</param>
        /// <param name="actionType">Diff.ScriptActionType for this action</param>
        /// <param name="inSource">indicates that action is on master or target side(master = true)</param>
        /// </summary>
        /// <returns>true if successful otherwise false</returns>
        public bool AddScriptAction(CatalogObject catalogObject, SqlObject sqlObject, SqlSubObject subObject, ScriptActionType actionType, bool inSource = false)
        {
            ScriptAction sa = new ScriptAction(catalogObject, sqlObject, subObject, actionType, inSource);
            return AddScriptAction(sa);
        }

        #endregion
        #region Script

        /// <summary>
        /// Script all actions
        /// <param name="scriptStream">FileStream object to write script in</param>
        /// <returns>true if successful otherwise true</returns>
        /// </summary>
        public bool Script(StreamWriter scriptStream)
        {
            // Actions are written in dictionary order, with each parent's own order (0);
            // individual failures are ignored and true is always returned.
            foreach (ScriptAction action in List.Values)
            {
                action.Script(scriptStream, 0);
            }
            return true;
        }
        #endregion

        public IEnumerator GetEnumerator()
        {
            return list.Values.GetEnumerator();
        }
    }
}
