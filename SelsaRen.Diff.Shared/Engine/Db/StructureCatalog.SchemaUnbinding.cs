/*
 * Generates the SQL that removes schema binding from procedures and views before a change, and
 * restores it afterwards, alongside the scripts that drop and recreate table constraints.
 * ProcessUnbindingObjects puts the queued binding actions in order and gives each one a position.
 * For each unbind action it calls UnbindSchemaBindingObject, which fills a "before" script and
 * possibly an "after" script. These scripts are stored in the caller's scriptBefore and
 * scriptAfter sorted lists. Each step also adds a summary entry to CurrentProject.Summaries.
 * CompareByTopOrderUserAddRolesForCreate orders such summaries by TopOrder and then by SubOrder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using System.IO;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Common.MergeDiff;

namespace SelsaRen.Diff.Shared.Engine.Db
{
    public partial class StructureCatalog : IStructureCatalog
    {
        /// <summary>
        /// Appends an ALTER script without schema binding to before, and for unchanged objects, or
        /// objects whose ANSI and Body diffs are clear, appends a rebinding script to after; other
        /// object kinds leave both strings untouched.
        /// </summary>
        protected void UnbindSchemaBindingObject(ScriptAction action, ref string before, ref string after, long unbindOrder)
        {
            if (action.ScriptObject != null && action.SqlScriptObject != null)
            {
                if (action.SqlScriptObject.ObjectClass == SqlObjClass.Procedure || action.SqlScriptObject.ObjectClass == SqlObjClass.View)
                {
                    SqlCommentedObject obj = action.SqlScriptObject as SqlCommentedObject;
                    if (obj != null)
                    {
                        // The existence-check option is saved and turned off only while the
                        // unbinding ALTER is written, so that the object's shared formatter
                        // settings are unchanged for later scripting.
                        bool savedCheckForExistence = obj.Body.Formater.Options.CheckForExistence;
                        obj.Body.Formater.Options.CheckForExistence = false;

                        MemoryStream m = new MemoryStream();
                        StreamWriter sw = new StreamWriter(m);
                        // The ALTER is rendered into a memory stream, rewound and read back as
                        // text, so that RemoveSchemaBinding can edit it as a string.
                        obj.Body.ScriptAlter(obj.Body, sw);
                        sw.Flush();
                        m.Seek(0, SeekOrigin.Begin);
                        string script = string.Empty;
                        ScriptFormatProvider.MemoryStreamToString(m, out script);
                        CatalogObject.RemoveSchemaBinding(ref script);
                        action.ScriptObject.isUnbinded = true;

                        sw.Close();
                        obj.Body.Formater.Options.CheckForExistence = savedCheckForExistence;

                        before += script;

                        string detailsEx = string.Format(GuiStrings.SummaryUnbindEx, obj.Owner, obj.Name);
                        SelsaRen.Diff.Shared.Engine.Comments.Summary s = new SelsaRen.Diff.Shared.Engine.Comments.Summary(detailsEx, GuiStrings.SummaryUnbind, obj, null);
                        CurrentProject.Summaries.Add(s, 1);
                        s.TopOrder = unbindOrder;
                        action.ScriptObject.isUnbinded = true;

                        // Rebinding is scripted only when the object is not going to be recreated
                        // and its body and ANSI settings are unchanged; otherwise the after string
                        // stays empty.
                        if (action.ScriptObject != null && !action.ScriptObject.EnforceCreate)
                        {
                            if (action.ScriptObject.Equal || (action.ScriptObject.Different && !action.ScriptObject.Diff.Get(DiffCode.ANSI) && !action.ScriptObject.Diff.Get(DiffCode.Body)))
                            {
                                savedCheckForExistence = obj.Body.Formater.Options.CheckForExistence;
                                obj.Body.Formater.Options.CheckForExistence = false;

                                string execSqlscript = string.Empty;
                                bool saveIncludeErrors = obj.Body.Formater.Options.IncludeError;
                                bool saveUseBlankDelimiter = obj.Body.Formater.Options.UseBlankDelimiter;
                                // Error handling is switched off and blank delimiters are switched
                                // on for this ALTER, because it is wrapped as dynamic SQL by
                                // EncloseInExecuteSql; both settings are restored straight
                                // afterwards.
                                obj.Body.Formater.Options.IncludeError = false;
                                obj.Body.Formater.Options.UseBlankDelimiter = true;
                                obj.Body.ScriptAlter(obj.Body, out execSqlscript);
                                execSqlscript = obj.Body.Formater.EncloseInExecuteSql(execSqlscript);
                                obj.Body.Formater.Options.IncludeError = saveIncludeErrors;
                                obj.Body.Formater.Options.UseBlankDelimiter = saveUseBlankDelimiter;

                                m = new MemoryStream();
                                sw = new StreamWriter(m);
                                // Only views that compare equal get their existing indexes
                                // scripted after the rebinding ALTER, so the after script is the
                                // wrapped ALTER followed by any CREATE INDEX statements.
                                if (action.ScriptObject.Equal)
                                {
                                    SqlView view = action.SqlScriptObject as SqlView;
                                    if (view != null && view.Indexes.Count > 0)
                                    {
                                        view.ScriptCreateIndexes(sw);
                                    }
                                }
                                sw.Flush();
                                m.Seek(0, SeekOrigin.Begin);
                                script = string.Empty;
                                SelsaRen.Common.Scripting.ScriptFormatProvider.MemoryStreamToString(m, out script);
                                sw.Close();
                                obj.Body.Formater.Options.CheckForExistence = savedCheckForExistence;

                                after += execSqlscript + script;

                                string detailsExBind = string.Format(GuiStrings.SummaryBindEx, obj.Owner, obj.Name);
                                SelsaRen.Diff.Shared.Engine.Comments.Summary sBind = new SelsaRen.Diff.Shared.Engine.Comments.Summary(detailsExBind, GuiStrings.SummaryBind, obj, null);
                                CurrentProject.Summaries.Add(sBind, 1);
                                // The bind summary is placed by the object's create order, not by
                                // unbindOrder, so it is listed with the object's creation.
                                sBind.TopOrder = action.ScriptObject.CreateOrder;
                            }
                        }
                    }
                }
            }
        }

        private void ProcessUnbindingObjects(SortedList scriptBefore, SortedList scriptAfter, long beforeTransactionMaxOrder)
        {
            // Keys put all drop-binding actions first (counting up from long.MinValue), then
            // unbind actions by object order, then add-binding actions (counting down from
            // long.MaxValue, so later ones sort earlier); Add throws if two unbind actions share
            // an order.
            SortedList<long, ScriptAction> SortedbindActions = new SortedList<long, ScriptAction>();
            long minValue = long.MaxValue;
            long maxValue = long.MinValue;
            foreach (ScriptAction action in unbindSchemaBindingActions.List.Values)
            {
                if (action.ActionType == ScriptActionType.AddSchemaBinding)
                {
                    SortedbindActions.Add(minValue--, action);
                }
                else if (action.ActionType == ScriptActionType.DropSchemaBinding)
                {
                    SortedbindActions.Add(maxValue++, action);
                }
                else if (action.ActionType == ScriptActionType.UnSchemaBinding)
                {
                    // An Order of 0 counts as unset, and the object's CreateOrder is used in its
                    // place.
                    if (action.SqlScriptObject != null && action.SqlScriptObject.Order != 0)
                    {
                        SortedbindActions.Add(action.SqlScriptObject.Order, action);
                    }
                    else
                    {
                        SortedbindActions.Add(action.ScriptObject.CreateOrder, action);
                    }
                }
            }

            int i = 0;
            foreach (long order in SortedbindActions.Keys)
            {
                ScriptAction action = SortedbindActions[order];
                // The positions count down as the loop moves forward: with
                // beforeTransactionMaxOrder 100 and three actions, i = 0, 1, 2 give 103, 102, 101,
                // all above the existing before-transaction entries.
                long use = beforeTransactionMaxOrder + SortedbindActions.Count - i;
                if (action.ActionType == ScriptActionType.UnSchemaBinding)
                {
                    string before = string.Empty;
                    string after = string.Empty;
                    UnbindSchemaBindingObject(action, ref before, ref after, use);
                    // The before script is stored even when it is empty; a repeated position would
                    // make the non-generic SortedList.Add throw.
                    scriptBefore.Add(use, before);
                    // After scripts are keyed by CreateOrder, and only the first script for a
                    // given order is kept.
                    if (!string.IsNullOrEmpty(after) && action.ScriptObject != null && !scriptAfter.ContainsKey(action.ScriptObject.CreateOrder))
                    {
                        scriptAfter.Add(action.ScriptObject.CreateOrder, after);
                    }
                }
                else if (action.ActionType == ScriptActionType.AddSchemaBinding)
                {
                    CatalogTable table = action.ScriptObject as CatalogTable;
                    if (table != null && action.SubObject != null && !table.NeedFullRecreate && !table.EnforceCreate)
                    {
                        // Constraint re-creation goes at the very end of scriptAfter
                        // (long.MaxValue, long.MaxValue - 1, ...); the constraint is still
                        // recorded as created even if the key was already taken.
                        if (!scriptAfter.ContainsKey(long.MaxValue - i))
                        {
                            scriptAfter.Add(long.MaxValue - i, table.ScriptCreateConstraint(action.SubObject));
                        }
                        table.createdSqlConstraints.Add(action.SubObject);
                    }
                }
                else if (action.ActionType == ScriptActionType.DropSchemaBinding)
                {
                    CatalogTable table = action.ScriptObject as CatalogTable;
                    if (table != null && action.SubObject != null)
                    {
                        // Constraint drops go at the very start of scriptBefore (long.MinValue +
                        // i), so they run before any unbinding.
                        if (!scriptBefore.ContainsKey(long.MinValue + i))
                        {
                            scriptBefore.Add(long.MinValue + i, table.ScriptDropConstraint(action.SubObject));
                        }
                        table.droppedSqlConstraints.Add(action.SubObject);
                    }
                }

                i++;
            }
        }
        /// <summary>
        /// Comparison for sorting summaries: ascending by TopOrder, with ties broken by SubOrder,
        /// and null entries are treated as having 1 for both. For example, TopOrder 5/SubOrder 2
        /// against TopOrder 5/SubOrder 1 gives 1.
        /// </summary>
        private int CompareByTopOrderUserAddRolesForCreate(SelsaRen.Diff.Shared.Engine.Comments.Summary x, SelsaRen.Diff.Shared.Engine.Comments.Summary y)
        {
            long valueX = 1;
            long valueY = 1;
            if (x != null) valueX = x.TopOrder;
            if (y != null) valueY = y.TopOrder;
            int res;
            if (valueX == valueY)
            {
                // Math.Sign turns the long difference into the -1, 0 or 1 that the int return
                // value needs.
                res = Math.Sign((x != null ? x.SubOrder : 1) - (y != null ? y.SubOrder : 1));
                return res;
            } else {
                res = Math.Sign(valueX - valueY);
                return res;
            }
        }        
    }
}
