/*
 * Runs a synchronization script against a destination database on one connection, optionally
 * wrapped by pre- and post-processing scripts taken from the project options. ExecuteFullScript
 * drives the run: it opens the connection that CreateDatabase supplies and runs the stages in
 * order. After each stage it copies the driver's server messages into ServerMsgs and raises
 * CheckError so subscribers can stop the run. Progress goes out through OnStartWork and
 * OnUpdateProgress on a scale of 100 units per stage, and currentPercent and progressMessage are
 * shared between the run and the driver's ProgressChanged handler. Command-line text goes out
 * through OnCliOutput, and Execute turns a whole run into an integer exit code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Db;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Engine.Options;

using SelsaRen.Diff.Shared.Properties;
namespace SelsaRen.Diff.Shared.Common
{
    /// <summary>
    /// Runs a synchronization script against the destination database, with optional pre- and
    /// post-processing scripts, and collects server messages and progress.
    /// </summary>
    public class ScriptExecutor : ProgressHelper
    {
        /// <summary>
        /// Only its IsExists is read here, to decide whether processing scripts run while in GUI
        /// mode.
        /// </summary>
        private readonly DiffProject diffProject;
        /// <summary>
        /// When set, the main script is read from this file and the script text passed to
        /// ExecuteFullScript is ignored; null means that text is used instead.
        /// </summary>
        private readonly string fileName;

        /// <summary>
        /// Raised after each stage that ran; a subscriber sets Cancel to true to stop the run
        /// before the next stage.
        /// </summary>
        public event CancelEventHandler CheckError;
        /// <summary>
        /// Cleared at the start of every ExecuteFullScript and then filled in stage order: a
        /// heading message for each stage, followed by that stage's server messages.
        /// </summary>
        public List<BaseServerMessage> ServerMsgs = new List<BaseServerMessage>();
        /// <summary>
        /// Label of the stage now running; db_ProgressChanged reuses it so the driver's progress
        /// events keep the stage text.
        /// </summary>
        private string progressMessage = string.Empty;

        public ScriptExecutor(DiffProject diffProject, CoreProject project, string fileName)
        {
            this.diffProject = diffProject;            
            this.fileName = fileName;
            this.m_project = project;
        }

        /// <summary>
        /// Leaves fileName null, so ExecuteFullScript runs its script text argument.
        /// </summary>
        public ScriptExecutor(DiffProject diffProject, CoreProject project)
        {
            this.diffProject = diffProject;
            m_project = project;
            fileName = null;
        }

        private CoreProject m_project;
        /// <summary>
        /// Replacing the project changes which options and destination database the next run uses.
        /// </summary>
        internal CoreProject Project
        {
            get
            {
                return m_project;
            }
            set
            {
                m_project = value;
            }
        }

        /// <summary>
        /// Lets subscribers look at the messages collected so far and stop execution by setting
        /// Cancel; with no subscribers it returns false.
        /// </summary>
        private bool OnCheckError()
        {
            bool cancel = false;

            if (CheckError != null)
            {
                CancelEventArgs args = new CancelEventArgs(false);
                CheckError(this, args);

                cancel = (args.Cancel);
            }

            // The messages are already in ServerMsgs, so a run that goes on clears them and the
            // next stage does not copy them again.
            if (!cancel)
                DB.ClearErrors();
            return cancel;
        }

        public string FileName
        {
            get { return fileName; }
        }

        /// <summary>
        /// Values follow the run order; CurrentStep exposes the active one so event handlers can
        /// tell stages apart.
        /// </summary>
        public enum ScriptOrder
        {
            PreScript,
            Script,
            PostScript
        }

        /// <summary>
        /// Set to PreScript at the start of every run, even when no pre-processing script is
        /// configured.
        /// </summary>
        private ScriptOrder currentStep;
        
        public ScriptOrder CurrentStep
        {
            get { return currentStep; }
        }
        
        /// <summary>
        /// Holds a connection only while ExecuteFullScript runs; its finally block sets it back to
        /// null.
        /// </summary>
        private BaseConnection database;

        public BaseConnection DB
        {
            get { return database; }
        }

        /// <summary>
        /// Runs only in the Pro edition with a project; the script comes either from the project
        /// text or from an external file.
        /// </summary>
        private bool ExecutePreprocessingScript(MsSQLConnection db)
        {
            // The caller has already checked that the type is not None, so the else branch is
            // reached for any configured type other than Internal.
            if (Core.IsProVersion && m_project != null)
            {
                ServerMsgs.Add(new SqlServerMessage(strings.ExecutingPreProcessingScript));
                if (m_project.Options.PreProcessingScript.ProcessingScriptType ==
                        ProcessingType.Internal)
                {
                    WriteMessageOnCli(" ");
                    WriteMessageOnCli(strings.ExecutingPreProcessingScript);
                    db.ExecuteScript(m_project.Options.PreProcessingScript.Script, false);                    
                }
                else
                {
                        WriteMessageOnCli(String.Format("\tExecuting the pre-processing script '{0}'", m_project.Options.PreProcessingScript.ProcessingFile));
                        db.ExecuteScriptFile(m_project.Options.PreProcessingScript.ProcessingFile, false);
                }
                // The driver's messages for this stage are appended unchanged right after the
                // stage heading, unlike the main-script messages, which are rewritten.
                ServerMsgs.AddRange(db.SQLServerMessages);
            }
            // Returns true on every path, so the caller always goes on to OnCheckError after the
            // script runs.
            return true;
        }

        private bool ExecutePostprocessingScript(MsSQLConnection db)
        {
            if (Core.IsProVersion && m_project != null)
            {
                // Earlier scripts may have switched database, so the connection goes back to the
                // target before post-processing.
                if (db.Connection.Database != db.DatabaseInfo.DatabaseName)
                {
                    db.Connection.ChangeDatabase(db.DatabaseInfo.DatabaseName);
                }
                ServerMsgs.Add(new SqlServerMessage(strings.ExecutingPostProcessingScript));
                if (m_project.Options.PostProcessingScript.ProcessingScriptType ==
                        ProcessingType.Internal)
                {
                    WriteMessageOnCli(" ");
                    WriteMessageOnCli(strings.ExecutingPostProcessingScript);
                    db.ExecuteScript(m_project.Options.PostProcessingScript.Script, false);
                }
                else
                {
                        WriteMessageOnCli(String.Format("\tExecuting the post-processing script '{0}'", m_project.Options.PostProcessingScript.ProcessingFile));
                        db.ExecuteScriptFile(m_project.Options.PostProcessingScript.ProcessingFile, false);
                }
                ServerMsgs.AddRange(db.SQLServerMessages);
            }
            return true;
        }

        #region Delegates
        /// <summary>
        /// Receives the total progress units for the run, as computed by GetTotalProgress.
        /// </summary>
        internal delegate void DelegateOnStartWork(int total);
        internal event DelegateOnStartWork OnStartWork;
        internal delegate void DelegateOnUpdateProgress(string text, int progress);
        
        internal event DelegateOnUpdateProgress OnUpdateProgress;
        
        internal delegate void DelegateWriteCliMessage(string text);
        /// <summary>
        /// Progress offset of the current stage, 0, 100 or 200; driver percentages are added to it.
        /// </summary>
        private int currentPercent;

        #endregion //Delegates

        internal event DelegateWriteCliMessage OnCliOutput;

        /// <summary>
        /// With no OnCliOutput subscriber the message is dropped.
        /// </summary>
        public void WriteMessageOnCli(string message)
        {
            if (OnCliOutput != null)
            {
                OnCliOutput(message);
            }
        }

        public bool ExecuteFullScriptFromFile(BaseConnectionInfo dbi)
        {
            return ExecuteFullScript(dbi, null);
        }

        /// <summary>
        /// Each stage gets 100 progress units: 100 for the main script, plus 100 for each
        /// configured processing script, up to 300.
        /// </summary>
        private int GetTotalProgress()
        {
            // Example: pre-processing Internal and post-processing None gives 100 + 100 = 200.
            // Only the project options are checked, not the edition, so a configured script that
            // is skipped still adds its 100 units.
            int result = 100;
            if (m_project != null && m_project.Options.PreProcessingScript.ProcessingScriptType
                != ProcessingType.None)
            {
                result += 100;
            }
            if (m_project != null && m_project.Options.PostProcessingScript.ProcessingScriptType
                != ProcessingType.None)
            {
                result += 100;
            }
            return result;
        }
        private void StageStart(int countItems)
        {
            if (OnStartWork != null)
                OnStartWork(countItems);
        }

        private void UpdateProgress(string text, int stepValue)
        {
            if (OnUpdateProgress != null)
            {
                OnUpdateProgress(text, stepValue);
            }
        }

        /// <summary>
        /// Removes at most one trailing period: "Done." becomes "Done", and "Done.." becomes
        /// "Done.".
        /// </summary>
        private string RemoveDot(string text)
        {
            if (text.EndsWith("."))
                return text.Substring(0, text.Length - 1);
            return text;
        }

        /// <summary>
        /// Override point for another connection type; when it returns something other than an
        /// MsSQLConnection, the cast in ExecuteFullScript gives null and the pooling copy is
        /// skipped.
        /// </summary>
        protected virtual BaseConnection CreateDatabase(BaseConnectionInfo dbi)
        {
            return new MsSQLConnection(dbi as MsSQLConnectionInfo);
        }
        /// <summary>
        /// Runs the stages in order on one connection. Returns false when a CheckError subscriber
        /// cancels, and true otherwise. The connection is always closed.
        /// </summary>
        public bool ExecuteFullScript(BaseConnectionInfo dbi, string script)
        {
            WriteMessageOnCli("Executing script(s):");
            ServerMsgs.Clear();
            ServerMsgs.Add(new SqlServerMessage(strings.RunningScript));
            AppLog.Info(strings.ScriptExecutionStarted);
            DateTime dtStart = DateTime.Now;
            // Computed once before connecting; it is both the progress maximum and the final value
            // reported on completion.
            int maxProgress = GetTotalProgress();
            
            InitProgress(strings.ConnectingDotted, 0, maxProgress);
            database = CreateDatabase(dbi);
            // Null when CreateDatabase returns another connection type; the processing-script
            // methods take this typed reference.
            MsSQLConnection db = this.DB as MsSQLConnection;

            try
            {
                currentPercent = 0;
                currentStep = ScriptOrder.PreScript;

                // Subscribed before connecting so the finally block can always unsubscribe.
                DB.ProgressChanged += db_ProgressChanged;

                if (db != null)
                {
                    // Copies the caller's pooling choice onto the connection's own settings before
                    // Connect opens it.
                    db.DatabaseInfo.Pooling = (dbi as MsSQLConnectionInfo).Pooling;
                }
                
                DB.Connect();
                // Raised only after Connect returns; a failed connect goes straight to the finally
                // block without starting the work.
                StageStart(maxProgress);
                if (Core.IsProVersion && m_project != null && m_project.Options.PreProcessingScript.ProcessingScriptType != ProcessingType.None)
                {
                    progressMessage = strings.ExecutingPreProcessingScript;
                    UpdateProgress(progressMessage, currentPercent);

                    // Processing scripts run only for a saved project or outside the GUI.
                    if (diffProject.IsExists || !CoreProject.IsGuiMode)
                    {
                        // A cancel here returns false through the finally block, which still
                        // unsubscribes and closes the connection.
                        if (ExecutePreprocessingScript(db))
                            if (OnCheckError())
                                return false;
                        WriteMessageOnCli(String.Format("\t" + strings.ExecutionFinished, "pre-processing", "successfully"));
                        WriteMessageOnCli(" ");
                    }
                    // Set even if the pre-script was skipped, so main-script progress starts at
                    // 100 whenever a pre-script is configured.
                    currentPercent = 100;
                }

                progressMessage = strings.ExecutingScript;
                UpdateProgress(progressMessage, currentPercent);
                currentStep = ScriptOrder.Script;
                ServerMsgs.Add(new SqlServerMessage(CliStrings.SyncingObjectsToDatabase));
                WriteMessageOnCli("\t" + CliStrings.SyncingObjectsToDatabase);
                // A file name given to the constructor takes precedence over the script argument.
                if (!string.IsNullOrEmpty(fileName))
                {
                    DB.ExecuteScriptFile(fileName, false);
                }
                else
                {
                    DB.ExecuteScript(script, false);
                }

                //correct backup/restore waw finished messages
                string backupMessage = @"BACKUP DATABASE";
                string correctedBackupMessage = @"Backup database";
                string restoreMessage = "RESTORE DATABASE";
                string correctedRestoreMessage = "Restore database";

                // Server messages are copied with backup/restore prefixes changed to sentence case
                // and trailing periods removed; other messages are added as they are.
                foreach (BaseServerMessage message in DB.SQLServerMessages)
                {
                    if (message.Message.StartsWith(backupMessage))
                    {
                        // Example: "BACKUP DATABASE successfully processed 300 pages." becomes
                        // "Backup database successfully processed 300 pages"; the rewritten
                        // message keeps the original script line and passes 0 for the two middle
                        // constructor arguments.
                        ServerMsgs.Add(new SqlServerMessage(RemoveDot(message.Message.Replace(backupMessage, correctedBackupMessage)), 0, 0, message.ScriptLine));
                    }
                    else if (message.Message.StartsWith(restoreMessage))
                    {
                        ServerMsgs.Add(
                            new SqlServerMessage(RemoveDot(message.Message.Replace(restoreMessage, correctedRestoreMessage))
                                , 0, 0, message.ScriptLine));
                    }
                    else if (message.Message.EndsWith("."))
                    {
                        ServerMsgs.Add(new SqlServerMessage(RemoveDot(message.Message), 0, 0, message.ScriptLine));
                    }
                    else
                    {
                        ServerMsgs.Add(message);
                    }
                }
                // Checked even when no server message arrived, so a subscriber can still cancel
                // here and skip post-processing.
                if (OnCheckError())
                    return false;
                WriteMessageOnCli("\t" + CliStrings.SyncWasCompletedSuccessfully);
                WriteMessageOnCli(" ");
               
                if (Core.IsProVersion && m_project != null && m_project.Options.PostProcessingScript.ProcessingScriptType !=
                    ProcessingType.None)
                {
                    progressMessage = strings.ExecutingPostProcessingScript;
                    // Post-processing progress starts at 200, which assumes a pre-processing stage
                    // is also configured.
                    currentPercent = 200;
                    UpdateProgress(progressMessage, currentPercent);
                    // currentStep changes to PostScript only inside this block, so a run without
                    // post-processing ends with Script.
                    currentStep = ScriptOrder.PostScript;
                    if (diffProject.IsExists || !CoreProject.IsGuiMode)
                    {
                        if (ExecutePostprocessingScript(db))
                            if (OnCheckError())
                                return false;
                        WriteMessageOnCli(String.Format("\t" + strings.ExecutionFinished, "post-processing", "successfully"));
                        WriteMessageOnCli(" ");
                    }                   
                }

                progressMessage = strings.Completed;
                // Reports the full total, so progress ends at the maximum even when a configured
                // stage was skipped.
                UpdateProgress(progressMessage, maxProgress);
            }
            finally
            {
                // Runs on normal completion, on the cancel returns and on exceptions, so the
                // handler subscription and the connection never outlive the run.
                DB.ProgressChanged -= db_ProgressChanged;
                DB.CloseConnection();
                // Cleared so DB is null outside a run.
                database = null;
                AppLog.Info(strings.ScriptExecutionFinished);

                // The logged time covers connecting, every stage and closing the connection.
                TimeSpan timeDiff = DateTime.Now.Subtract(dtStart);
                AppLog.Info(string.Format(CultureInfo.CurrentCulture, strings.ScriptExecutionTime, timeDiff.TotalMilliseconds));
            }
            return true;
        }

        /// <summary>
        /// Exit code: 2 on success, 1 on cancellation or any exception.
        /// </summary>
        public virtual int Execute()
        {
            try
            {
                
                // Uses the project's destination database; a null project raises an exception that
                // the catch below turns into 1.
                if (ExecuteFullScriptFromFile(m_project.DestinationDatabase.DatabaseInfo) == false)
                    return 1;
            }
            catch (Exception)
            {
                return 1;
            }
            return 2;
        }

        /// <summary>
        /// Returns false on every call and changes no state.
        /// </summary>
        internal bool Cancel()
        {
            return false;
        }       
        
        /// <summary>
        /// Adds the driver's percentage for the current stage to the stage offset, so each stage
        /// fills its own 100-unit range.
        /// </summary>
        void db_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Example: during the main script after a pre-processing stage, currentPercent is 100,
            // so a driver report of 40 is shown as 140.
            UpdateProgress(progressMessage, currentPercent + e.ProgressPercentage);
        }
    }
}
