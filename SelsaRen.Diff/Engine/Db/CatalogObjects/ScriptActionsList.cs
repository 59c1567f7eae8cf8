/*
 * Collects ScriptAction objects in a dictionary keyed by ScriptAction.Key, holding at most one
 * action per key. AddScriptAction asks Contains whether to skip, replace or insert. With the same
 * key, a source-side action replaces the stored one and a destination-side one is refused. A
 * create and an unnamed check-constraint drop for the same foreign key or reference resolve to the
 * create. Script then writes every stored action to a stream.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using System.Collections;
using System.Globalization;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    public class ScriptActionsList : IEnumerable
    {
        public Dictionary<string, ScriptAction> List
        {
            get { return list; }
        }
        private Dictionary<string, ScriptAction> list = new Dictionary<string, ScriptAction>();

        public ScriptActionsList()
        {
        }

        /// <summary>
        /// Adds new script action to the collection, verifies is it already there.
        /// </summary>
        /// <param name="action">Script action object.</param>
        /// <returns>False if the action has no key or is already there from the destination side, otherwise true.</returns>
        public bool AddScriptAction(ScriptAction action)
        {
            // Null and empty keys are refused before Contains runs; Contains reads action.Key
            // directly.
            if (action == null)
                return false;

            if (action.Key == null || action.Key == string.Empty)
                return false;

            bool noNeedAddAction;
            bool itemIsExist = Contains(action, out noNeedAddAction);

            // If noNeedAddAction is set, the action is dropped but true is still returned. On a
            // match, a destination-side action returns false and keeps the stored one. Otherwise
            // any same-key entry is removed first, so Add never meets a duplicate key.
            if (!noNeedAddAction)
            {
                if (itemIsExist)
                {
                    if (action.InSource == false)
                        return false;
                    List.Remove(action.Key);
                }
                List.Add(action.Key, action);
            }

            return true;
        }

        public void RemoveActionsByObject(SqlSubObject subObject)
        {
            // Only foreign keys and references give a non-empty key. AddScriptAction never stores
            // an empty key, so other sub-objects remove nothing unless List was edited directly.
            string key = ScriptAction.BuildKeyForForeignReference(subObject);

            if (List.ContainsKey(key))
                List.Remove(key);
        }

        /// <summary>
        /// Check if action is contained in list already.
        /// </summary>
        /// <param name="action">Action to lookup.</param>
        /// <returns>Boolean value which represent if action is contained in list.</returns>
        public bool Contains(ScriptAction action, out bool noNeedAddAction)
        {
            noNeedAddAction = false;

            ScriptAction searchedAction;
            List.TryGetValue(action.Key, out searchedAction);

            if (searchedAction != null )
            {
                if (searchedAction.SubObject != null)
                {
                    // A stored check-drop meets a new create for a foreign key or reference: the
                    // stored action is removed and false is returned, so AddScriptAction inserts
                    // the create in its place.
                    if ((searchedAction.SubObject is SqlReference || searchedAction.SubObject is SqlForeignKey) && 
                        searchedAction.ActionType == ScriptActionType.ScriptUnnamedCheckConstraintDrop && action.ActionType == ScriptActionType.ScriptCreate)
                    {
                        // There is not need to match check and create at different level, only at the same level.
                        List.Remove(action.Key);
                        return false;
                    }
                }

                if (searchedAction.SubObject != null)
                {
                    // A stored create meets a new check-drop: the flag makes AddScriptAction
                    // discard the new action. The scans below still run, but the caller ignores
                    // their result in this case.
                    if ((searchedAction.SubObject is SqlReference || searchedAction.SubObject is SqlForeignKey) && 
                        searchedAction.ActionType == ScriptActionType.ScriptCreate && action.ActionType == ScriptActionType.ScriptUnnamedCheckConstraintDrop)
                    {
                        // There is not need to match check and create at different level, only at the same level.
                        noNeedAddAction = true;
                    }
                }
               
                if (!noNeedAddAction)
                    return true;
            }

            // With no direct match, a foreign key is compared with every stored foreign key or
            // reference by their FK table-name text. This finds a match even if a stored action's
            // Key was changed through its setter.
            SqlForeignKey sqlForeignKey = action.SubObject as SqlForeignKey;
            if (sqlForeignKey != null)
            {
                string boundObjectKey = string.Format(CultureInfo.InvariantCulture,"FK{0}-{1}-{2}", sqlForeignKey.FKTable.QualifiedName, sqlForeignKey.RefTable.QualifiedName, sqlForeignKey.Name);

                foreach (ScriptAction i in List.Values)
                {
                    SqlForeignKey fk = i.SubObject as SqlForeignKey;
                    if (fk != null)
                    {
                        string tempString = string.Format(CultureInfo.InvariantCulture, "FK{0}-{1}-{2}", fk.FKTable.QualifiedName, fk.RefTable.QualifiedName, fk.Name);
                        if (boundObjectKey == tempString)
                            return true;
                    }

                    SqlReference sr = i.SubObject as SqlReference;
                    if (sr != null)
                    {
                        string tempString = string.Format("FK{0}-{1}-{2}", sr.FKTable.QualifiedName, sr.RefTable.QualifiedName, sr.Name);
                        if (boundObjectKey == tempString)
                            return true;
                    }
                }
            }

            // Same scan for a SqlReference: a reference and a foreign key with equal tables and
            // name count as the same constraint.
            SqlReference sqlReference = action.SubObject as SqlReference;
            if (sqlReference != null)
            {
                string boundObjectKey = string.Format(CultureInfo.InvariantCulture,"FK{0}-{1}-{2}", sqlReference.FKTable.QualifiedName, sqlReference.RefTable.QualifiedName, sqlReference.Name);
                
                foreach (ScriptAction i in List.Values)
                {
                    SqlForeignKey fk = i.SubObject as SqlForeignKey;
                    if (fk != null)
                    {
                        string tempString = string.Format(CultureInfo.InvariantCulture, "FK{0}-{1}-{2}", fk.FKTable.QualifiedName, fk.RefTable.QualifiedName, fk.Name);
                        if (boundObjectKey == tempString)
                            return true;
                    }

                    SqlReference sr = i.SubObject as SqlReference;
                    if (sr != null)
                    {
                        string tempString = string.Format(CultureInfo.InvariantCulture, "FK{0}-{1}-{2}", sr.FKTable.QualifiedName, sr.RefTable.QualifiedName, sr.Name);
                        if (boundObjectKey == tempString)
                            return true;
                    }
                }
            }

            return false;

        }

        /// <summary>
        /// Building the action computes its key, then the same add rules apply.
        /// </summary>
        public bool AddScriptAction(CatalogObject catalogObject, SqlObject sqlObject, SqlSubObject subObject, ScriptActionType actionType, bool inSource)
        {
            ScriptAction action = new ScriptAction(catalogObject, sqlObject, subObject, actionType, inSource);
            return AddScriptAction(action);
        }

        public bool Script(System.IO.StreamWriter scriptStream)
        {
            // Dictionary does not guarantee enumeration order, so actions are written in whatever
            // order it yields. Order 0 leaves each parent's Order unchanged. Individual results
            // are ignored, and the method returns true regardless.
            foreach (ScriptAction action in list.Values)
            {
                action.Script(scriptStream, 0);
            }
            return true;
        }

        public IEnumerator GetEnumerator()
        {
            return list.Values.GetEnumerator();
        }
    }
}
