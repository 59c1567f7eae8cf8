/*
 * Represents one create or drop step for a database object or one of its sub-objects. Its string
 * key lets ScriptActionsList detect duplicates. The key is computed once in the constructor, so
 * changing the object properties afterwards leaves Key as it was unless it is set again.
 * BuildScript returns the script as a string. Script writes to a stream and can briefly change the
 * Order of the sub-object's parent, restoring it afterwards.
 */
using System;
using SelsaRen.Common.Scripting;
using System.Globalization;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    public class ScriptAction
    {
        #region Fields
        /// <summary>
        /// Defaults to the source side. InSource and InDestination read and write this one flag, so
        /// setting either one flips the other.
        /// </summary>
        private bool inSource = true;
        private string key = string.Empty;
        private CatalogObject scriptObject;
        private SqlObject sqlObject;
        private SqlSubObject subObject;
        private ScriptActionType actionType;
        #endregion

        #region Properties
        public CatalogObject ScriptObject
        {
            get { return scriptObject; }
            set { scriptObject = value; }
        }
        public SqlObject SqlScriptObject
        {
            get { return sqlObject; }
            set { sqlObject = value; }
        }
        public SqlSubObject SubObject
        {
            get { return subObject; }
            set { subObject = value; }
        }
        public ScriptActionType ActionType
        {
            get { return actionType; }
            set { actionType = value; }
        }
        public bool InSource
        {
            get { return inSource; }
            set { inSource = value; }
        }
        public bool InDestination
        {
            get { return !inSource; }
            set { inSource = !value; }
        }
        public string Key
        {
            get { return key; }
            set { key = value; }
        }
        #endregion

        #region Construction
        /// <summary>
        /// The properties are assigned before BuildKey runs because the key reads the sub-object,
        /// the SQL object and the action type.
        /// </summary>
        internal ScriptAction(CatalogObject catalogObject, SqlObject sqlObject, SqlSubObject subObject, ScriptActionType actionType, bool inSource)
        {
            ScriptObject = catalogObject;
            SqlScriptObject = sqlObject;
            SubObject = subObject;
            ActionType = actionType;
            InSource = inSource;
            Key = BuildKey();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Foreign keys and references share one key shape: FK, then referencing table, referenced
        /// table and name. For example, tables A and B with name N give FKA-B-N. The action type is
        /// not included, so a create and a drop of the same constraint get the same key, which is
        /// what the matching in ScriptActionsList compares. Any other sub-object type, or null,
        /// gives an empty string.
        /// </summary>
        internal static string BuildKeyForForeignReference(SqlSubObject subObject)
        {
            SqlForeignKey sqlForeignKey = subObject as SqlForeignKey;
            if (sqlForeignKey != null)
            {
                return string.Format(CultureInfo.InvariantCulture, "FK{0}-{1}-{2}", sqlForeignKey.FKTable.QualifiedName, sqlForeignKey.RefTable.QualifiedName, sqlForeignKey.Name);
            }
            SqlReference sr = subObject as SqlReference;
            if (sr != null)
            {
                return string.Format(CultureInfo.InvariantCulture, "FK{0}-{1}-{2}", sr.FKTable.QualifiedName, sr.RefTable.QualifiedName, sr.Name);
            }
            return string.Empty;
        }

        internal string BuildKey()
        {

            // Key shapes, tried in order. First the FK key. For a bound object: BO plus object
            // name, class name, sub-object key and column, without the action type. For other
            // sub-objects: the same parts ending in the action type. Without a sub-object: object
            // name, action type and Body, so T with ScriptDrop gives T-ScriptDrop-Body.
            if (subObject != null)
            {
                string fkName = ScriptAction.BuildKeyForForeignReference(subObject);
                if(string.IsNullOrEmpty(fkName))
                {
                    SqlBoundObject sqlBoundObject = SubObject as SqlBoundObject;
                    if(sqlBoundObject != null)
                    {
                        return string.Format(CultureInfo.InvariantCulture, "BO{0}-{1}-{2}-{3}", 
                            SqlScriptObject.QualifiedName, SubObject.ObjectClassName, SubObject.Key, sqlBoundObject.ColumnName);
                    }
                    return string.Format(CultureInfo.InvariantCulture, "{0}-{1}-{2}-{3}",
                    SqlScriptObject.QualifiedName, SubObject.ObjectClassName, SubObject.Key, ActionType);
                }
                return fkName;
            }
            return string.Format(CultureInfo.InvariantCulture, "{0}-{1}-Body", SqlScriptObject.QualifiedName, ActionType);
        }

        /// <summary>
        /// Builds script.
        /// </summary>
        /// <param name="script">Output script.</param>
        /// <returns>The result.</returns>
        public bool BuildScript(out string script)
        {
            script = string.Empty;

            if (subObject != null)
            {
                switch (ActionType)
                {
                    case ScriptActionType.ScriptCreate:
                        return subObject.ScriptCreate(out script);

                    case ScriptActionType.ScriptDrop:
                        return subObject.ScriptDrop(out script);

                    // The unnamed check-constraint drop joins summary, check-before-drop statement
                    // and disable state. A sub-object that is not a SqlConstraint leaves the
                    // script empty but still returns true.
                    case ScriptActionType.ScriptUnnamedCheckConstraintDrop:
                        SqlConstraint sqlConstraint = subObject as SqlConstraint;
                        if (sqlConstraint != null)
                        {
                            script =
                                sqlConstraint.Formater.ProcessSummary(ActionType, sqlConstraint);
                            script += sqlConstraint.CheckBeforeDropStatement;
                            script += sqlConstraint.ScriptDisableState(string.Empty);
                        }
                        return true;

                    // Any other action type returns false with an empty script.
                    default:
                        return false;
                }
            }
            else
            {
                switch (ActionType)
                {
                    case ScriptActionType.ScriptCreate:
                        return SqlScriptObject.ScriptCreate(out script);

                    case ScriptActionType.ScriptDrop:
                        return SqlScriptObject.ScriptDrop(out script);

                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Scripts the current action to the given StreamWriter.
        /// </summary>
        /// <param name="scriptStream">StreamWriter object.</param>
        /// <param name="order">Order of subobject scripting.</param>
        /// <returns>Boolean value which represents the result.</returns>
        public bool Script(System.IO.StreamWriter scriptStream, long order)
        {
            if (subObject != null)
            {
                // The parent's Order is saved here and restored in the finally block, so any
                // override lasts only for this call, even if scripting throws. An order of 0 keeps
                // the parent's own Order; ScriptActionsList.Script always passes 0.
                long currentOrder = subObject.Parent.Order;

                /// It means that it must changed order script is over reference FK.
                if (order != 0)
                    subObject.Parent.Order = order;
                try
                {
                    switch (ActionType)
                    {
                        case ScriptActionType.ScriptCreate:
                            return subObject.ScriptCreate(scriptStream);

                        case ScriptActionType.ScriptDrop:
                            SqlReference reference = subObject as SqlReference;

                            // A reference drop is scripted from its FKTable. The parent is swapped
                            // to FKTable, whose Order is set to the passed order (including 0),
                            // and both are put back once ScriptDrop returns.
                            if (reference != null)
                            {
                                ISqlObject parent = subObject.Parent;
                                reference.Parent = reference.FKTable;
                                long sourcceScriptOrder = reference.Parent.Order;
                                reference.Parent.Order = order;
                                bool result = subObject.ScriptDrop(scriptStream);
                                reference.Parent.Order = sourcceScriptOrder;
                                reference.Parent = parent;

                                return result;
                            }
                            return subObject.ScriptDrop(scriptStream);
                        // Writes the same three parts as BuildScript, but the check-before-drop
                        // text goes straight to the stream, and foreign keys and references get a
                        // trailing formatter delimiter.
                        case ScriptActionType.ScriptUnnamedCheckConstraintDrop:
                            SqlConstraint sqlConstraint = subObject as SqlConstraint;
                            if (sqlConstraint != null)
                            {
                                scriptStream.Write(sqlConstraint.Formater.ProcessSummary(ActionType, sqlConstraint));
                                sqlConstraint.ScriptCheckBeforeDrop(scriptStream);
                                scriptStream.Write(sqlConstraint.ScriptDisableState(string.Empty));
                                if (sqlConstraint is SqlForeignKey || sqlConstraint is SqlReference)
                                {
                                    scriptStream.Write(sqlConstraint.Formater.Delimiter);
                                }
                            }
                            return true;

                        default:
                            return false;
                    }
                }
                finally
                {
                    subObject.Parent.Order = currentOrder;
                }
            }
            else
            {
                // Without a sub-object no Order is touched, and only create and drop are scripted
                // on the whole object.
                switch (ActionType)
                {
                    case ScriptActionType.ScriptCreate:
                        return SqlScriptObject.ScriptCreate(scriptStream);

                    case ScriptActionType.ScriptDrop:
                        return SqlScriptObject.ScriptDrop(scriptStream);

                    default:
                        return false;
                }
            }
        }
        #endregion
    }
}
