using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.Engine.SourceControls;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.Engine.Helper
{
    using SelsaRen.Common.Scripting;

    class ScriptFolderHelper : ProgressHelper
    {
        private readonly List<ScriptFolderAction> list;
        private readonly bool m_allowDeleteFile;

        private int counter;
        private CoreProject project;

        #region Constructor
        public ScriptFolderHelper(List<ScriptFolderAction> actionList, bool allowDeleteFile, CoreProject project)
        {
            list = actionList;
            this.project = project;
            m_allowDeleteFile = allowDeleteFile;

        }
        #endregion

        #region Public Methods

        internal class ActionComparer : IComparer<ScriptFolderAction>
        {
            public int Compare(ScriptFolderAction x, ScriptFolderAction y)
            {
                // A null destination on either side compares as equal, so actions without a
                // destination keep no defined place. List.Sort is not stable, so such entries may
                // be reordered relative to others.
                if (x.DestinationObject == null || y.DestinationObject == null)
                    return 0;
                return x.DestinationObject.Order.CompareTo(y.DestinationObject.Order);
            }
        }

        public void SynchronizeFolder(ScriptCompatibilityLevel compatibility, SelsaRen.Common.UI.IProgressInfo pi)
        {
            project.StageStart(ProgressStage.SynchronisingToSF, list.Count);

            //PossiblePerfHit - ScriptFolder risk
            ScriptCompatibilityLevel backupLevel = project.Options.ScriptCompatibility;
            // The project options are changed for the duration of the sync and restored at the
            // end. An exception thrown in between leaves them changed, because there is no
            // try/finally.
            project.Options.ScriptCompatibility = compatibility;
            //PossiblePerfHit - hard code added to script all objetcs - workarond for ScriptFolder
            bool backupIgnore = project.Options.IgnoreOptions;
            project.Options.IgnoreOptions = false;

            counter = 0;

            // Actions are grouped by path with case-insensitive keys, because Windows paths that
            // differ only in case name the same file. Every object sharing a path is then written
            // into that one file.
            Dictionary<string, List<ScriptFolderAction>> dict = new Dictionary<string, List<ScriptFolderAction>>(StringComparer.OrdinalIgnoreCase);
            foreach (ScriptFolderAction action in list)
            {
                if (!dict.ContainsKey(action.FilePath))
                    dict.Add(action.FilePath, new List<ScriptFolderAction>());

                dict[action.FilePath].Add(action);
            }

            foreach (string filePath in dict.Keys)
            {
                // The first action of a group decides whether the whole file is added or updated.
                ScriptFolderAction sfa = dict[filePath][0];
                ScriptFileSyncAction opsToPerform = sfa.FileAction;

                //Add all objects of the same type into a single file
                if (opsToPerform == ScriptFileSyncAction.Add)
                {
                    if (CoreProject.IsGuiMode)
                        project.UpdateProgress(string.Format(CultureInfo.CurrentCulture, strings.AddingFileDotted, sfa.FilePath));
                    else 
                        project.UpdateProgress(string.Format(CultureInfo.CurrentCulture, "\t" + strings.AddingFileDotted, sfa.FilePath));

                    // The database settings file is written by the project itself rather than
                    // scripted from an object, and it counts as neither a created nor an updated
                    // file.
                    if (sfa.IsDbSettingsInfoFile)
                    {
                        project.SaveDatabaseSettingsInfo();
                        continue;
                    }

                    // A single action is written on its own; a group sharing the path is written
                    // together into that one file.
                    if (dict[filePath].Count == 1)
                        AddFile(dict[filePath][0]);
                    else
                        UpdateFile(dict[filePath], false);
                }
                else
                {
                    if (CoreProject.IsGuiMode)
                        project.UpdateProgress(string.Format(CultureInfo.CurrentCulture, strings.UpdatingFileDotted, sfa.FilePath));
                    else 
                        project.UpdateProgress(string.Format(CultureInfo.CurrentCulture, "\t" + strings.UpdatingFileDotted, sfa.FilePath));

                    if (sfa.IsDbSettingsInfoFile)
                    {
                        project.SaveDatabaseSettingsInfo();
                        continue;
                    }

                    UpdateFile(dict[filePath], m_allowDeleteFile);
                }
            }

            project.Options.ScriptCompatibility = backupLevel;
            project.Options.IgnoreOptions = backupIgnore;
        }

        public bool DetectReadOnlyFiles()
        {
            foreach (ScriptFolderAction item in list)
            {
                FileInfo info = new FileInfo(item.FilePath);
                // Files that do not yet exist are not treated as read-only.
                if (info.Exists && info.IsReadOnly)
                    return true;
            }

            return false;
        }

        public void TestFilesWritable()
        {
            foreach (ScriptFolderAction item in list)
            {
                FileInfo info = new FileInfo(item.FilePath);
                if (info.Exists)
                {
                    if (info.IsReadOnly)
                        info.IsReadOnly = false;

                    // Opening for write and closing at once proves the file can be written without
                    // changing its contents. Failures surface as exceptions from OpenWrite.
                    // Read-only flags are cleared first as a side effect.
                    using (FileStream fs = info.OpenWrite())
                        fs.Close();
                }
            }
        }

        #endregion

        #region Private members

        /// <summary>
        /// Script files are always written as UTF-8 by StreamWriter, which includes a byte order
        /// mark.
        /// </summary>
        Encoding fileEncoding = Encoding.UTF8;
        public Encoding FileEncoding
        {
            get { return fileEncoding; }
        }

        private void AddFile(ScriptFolderAction action)
        {
            counter++;
            string message;

            if (CoreProject.IsGuiMode)
            {
                message = string.Format(CultureInfo.InvariantCulture, strings.CreatingFile, action.FilePath);
                UpdateProgress(message, counter);
            }

            // check if folders need to be created
            string folderPath = Path.GetDirectoryName(action.FilePath);

            if (!Directory.Exists(folderPath))
                Directory.CreateDirectory(folderPath);

            // A missing source object still has its folder created, but no file is written.
            if (action.SourceObject == null)
                return;

            using (StreamWriter sw = new StreamWriter(action.FilePath, false, this.FileEncoding))
            {
                // PossiblePerfHit - ScriptFolderHelper - This is a dangerous hard coding
                //all table objects need to be scripted in full so the File Location is intact between databases
                //Not Configurable through Project Options
                //[Diff on txt] otherwise the file name is wrong when scripting table-bound triggers/constraints/indexes into a file
                if (action.SourceObject.ObjectClass == SqlObjClass.Table)
                    action.SourceObject.Formater.Options.AddOwnerCommentForParser = true;

                // Full-text indexes are forced into the table script while this file is written,
                // then the caller's setting is put back, so each file holds the complete table.
                bool tmpFulltextIndexesInsideTable = action.SourceObject.Formater.Options.DontScriptFulltextIndexesInsideTable;
                action.SourceObject.Formater.Options.DontScriptFulltextIndexesInsideTable = false;

                ScriptCreate(action.SourceObject, sw);

                if (action.SourceObject.ObjectClass == SqlObjClass.Table)
                    action.SourceObject.Formater.Options.AddOwnerCommentForParser = false;

                action.SourceObject.Formater.Options.DontScriptFulltextIndexesInsideTable = tmpFulltextIndexesInsideTable;
                
                sw.Flush();
                sw.Close();
            }
        }

        private void UpdateFile(List<ScriptFolderAction> actions, bool allowDeleteFile)
        {
            if (actions.Count == 0)
                return;

            counter++;
            string message = string.Format(CultureInfo.InvariantCulture, strings.UpdatingFile, actions[0].FilePath);
            if (CoreProject.IsGuiMode)
                UpdateProgress(message, counter);

            // check if folders need to be created
            string folderPath = Path.GetDirectoryName(actions[0].FilePath);

            if (!Directory.Exists(folderPath))
                Directory.CreateDirectory(folderPath);

            // sort actions of associated objects
            actions.Sort(new ActionComparer());

            bool includesDeletedObject = false;

            // The file is truncated and rewritten from all actions in object-order sequence.
            // Actions with no source object contribute nothing but mark the file as holding a
            // removed object.
            using (StreamWriter sw = new StreamWriter(actions[0].FilePath, false, this.FileEncoding))
            {
                foreach (ScriptFolderAction action in actions)
                {
                    if (action.SourceObject != null)
                    {
                        if (action.SourceObject.ObjectClass == SqlObjClass.Table)
                            action.SourceObject.Formater.Options.AddOwnerCommentForParser = true;

                        ScriptCreate(action.SourceObject, sw);

                        if (action.SourceObject.ObjectClass == SqlObjClass.Table)
                            action.SourceObject.Formater.Options.AddOwnerCommentForParser = false;
                    }
                    else
                    {
                        includesDeletedObject = true;

                    }
                }
                sw.Flush();
                sw.Close();
            }

            // The rewritten file is removed when every grouped object was deleted, but only if
            // deleting is allowed and the source control is not Perforce.
            if (allowDeleteFile && includesDeletedObject && actions.TrueForAll(a => a.SourceObject == null) && !SrcControl.Instance.IsPerforce)
                File.Delete(actions[0].FilePath);
        }

        private void ScriptCreate(SqlObject obj, StreamWriter writer)
        {
            CatalogObject.ScriptCreate(obj, writer);
        }

        #endregion

        #region Helper methods
        /// <summary>
        /// PossiblePerfHit - needs to leverage ProjectMethods.VerifySourceControlFileNameSafe
        /// </summary>
        public static string PrefixReservedFileNames(string filepath)
        {
            // get name
            string name = Path.GetFileName(filepath);
            string ext = "";

            // name has no extension
            int i = name.IndexOf('.');
            // A name with no dot, or one starting with a dot, is returned unchanged.
            if (i <= 0)
                return filepath;

            // get extention
            ext = name.Substring(i);

            // get name without extention
            name = name.Substring(0, i);

            // $ sign needed?
            bool needPrefix = false;


            // Covers COM0-COM9 and LPT0-LPT9, compared case-insensitively against the part before
            // the first dot.
            for (int loop = 0; loop <= 9; loop++)
            {
                if (string.Compare(name, "COM" + loop.ToString(CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase) == 0)
                {
                    needPrefix = true;
                    break;
                }
                if (string.Compare(name, "LPT" + loop.ToString(CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase) == 0)
                {
                    needPrefix = true;
                    break;
                }
            }

            if (string.Compare(name, "CON", StringComparison.OrdinalIgnoreCase) == 0
              || string.Compare(name, "PRN", StringComparison.OrdinalIgnoreCase) == 0
              || string.Compare(name, "AUX", StringComparison.OrdinalIgnoreCase) == 0
              || string.Compare(name, "CLOCK$", StringComparison.OrdinalIgnoreCase) == 0
              || string.Compare(name, "NUL", StringComparison.OrdinalIgnoreCase) == 0
              || name.StartsWith("$", StringComparison.Ordinal))
            {
                needPrefix = true;
            }

            // add prefix
            if (needPrefix)
                name = "$" + name;

            // Everything after the first dot is kept as the extension. Example: "COM1.Table.sql"
            // gives the name "COM1" and the extension ".Table.sql".
            return Path.Combine(Path.GetDirectoryName(filepath), name) + ext;
        }

        #endregion
    }

    abstract class SimilarStrings
    {
        // Maximum size of matching substring
        private const int MaxMatching = 4;


        // each substring of StrA is matched with each substring of StrB
        internal static int IndistinctMatching(string StrA, string StrB)
        {
            // Implementation - the substringss has constant length (Len) , which is computed
            // in the nested loops. By changing an algorithm (straight for-cycle) ,
            // the FunctionName can compare strings regardless of
            // position of the equal char.

            // The maximum size of matching substring is 4 characters.This was
            // determined empirically: if no matching substring has more than 4 characters,
            // then the main matching is 100%, since the main part of both strings is identical.

            if (StrA.Length == 0 || StrB.Length == 0)
                return 0;

            RetCount summary = new RetCount(0, 0);

            for (int i = 1; i <= MaxMatching; i++)
            {
                // This is a main step - each substring of StrA with each substring of StrB
                RetCount count = Matching(StrA, StrB, i);
                summary.CountLike += count.CountLike;
                summary.SubRows += count.SubRows;

                count = Matching(StrB, StrA, i);
                summary.CountLike += count.CountLike;
                summary.SubRows += count.SubRows;
            }

            if (summary.SubRows == 0)
                return 0;
            // Each pass i (1 to 4) adds StrA.Length-i+1 windows from A and StrB.Length-i+1 from B,
            // so SubRows is never zero here for non-empty input; the result is the share of
            // windows that occur anywhere in the other string. Example: "ab" vs "AB" gives 6
            // matches of 6 windows, so 100.
            return (summary.CountLike * 100 / summary.SubRows);
            // The maximal value is 100  - if the substrings StrA
            // and StrB are identical.
        }


        // Function to iterate each substring of StrA with each substring of StrB
        private static RetCount Matching(String StrA, String StrB, int Len)
        {
            RetCount ret = new RetCount(0, 0);
            String SubA; // substring A
            String SubB; // substring B
            // Windows longer than the string give a non-positive bound, so the loop runs zero
            // times and that length adds nothing. Each window of StrA counts at most once, because
            // the inner loop stops at the first match.
            for (int i = 1; i <= (StrA.Length - Len + 1); i++)
            {
                SubA = StrA.Substring(i - 1, Len);
                for (int j = 1; j <= (StrB.Length - Len + 1); j++)
                {
                    SubB = StrB.Substring(j - 1, Len);
                    // Upper-casing both windows makes the comparison case-insensitive, using the
                    // current culture.
                    if (SubA.ToUpper() == SubB.ToUpper())
                    {
                        ret.CountLike++;
                        break;
                    }
                }
                ret.SubRows++;
            }
            return ret;
        }

        private struct RetCount
        {
            internal int SubRows;
            internal int CountLike;
            internal RetCount(int SubRows, int CountLike)
            {
                this.SubRows = SubRows;
                this.CountLike = CountLike;
            }
        }
    }
}
