using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

using SelsaRen.Common.Db;
using SelsaRen.Diff.Engine.Helper;

using SelsaRen.Diff.Engine.Internal;
using SelsaRen.Diff.Engine.Options;

using SelsaRen.Diff.Properties;
using SelsaRen.Diff.Engine;

namespace SelsaRen.Diff.Common
{
    /// <summary>
    /// An instance of this class execute a script.
    /// </summary>
    class ScriptExecutor : ProgressHelper
    {
        /// <summary>
        /// Tells event handlers (for example a CheckError subscriber) which of the three stages is
        /// running. It moves forward from PreScript to Script to PostScript during
        /// ExecuteFullScript.
        /// </summary>
        private ScriptOrder currentStep;
        
        /// <summary>
        /// next step
        /// </summary>
        public enum ScriptOrder
        {
            /// <summary>
            /// pre-processing script
            /// </summary>
            PreScript,
            /// <summary>
            /// executing script
            /// </summary>
            Script,
            /// <summary>
            /// post-processing script
            /// </summary>
            PostScript
        };

        #region Variables
        ///<summary>
        /// The Project.
        /// </summary>
        DiffProject diffProject;

        Engine.CoreProject m_project;

        /// <summary>
        /// Database to be synchronized.
        /// </summary>
        Database database;

        string fileName;

        #endregion

        /// <summary>
        /// the last position of progress bar
        /// </summary>
        int currentPercent;

        /// <summary>
        /// the caption of the current progress step
        /// </summary>
        private string progressMessage = string.Empty;

        /// <summary>
        /// an event has been fired up for checking exist any error
        /// </summary>
        public event CancelEventHandler CheckError;

        /// <summary>
        /// start work event
        /// </summary>
        /// <param name="total">full distance</param>
        internal delegate void DelegateOnStartWork(int total);

        /// <summary>
        /// the event has been fired up when works starts
        /// </summary>
        internal event DelegateOnStartWork OnStartWork;

        /// <summary>
        /// update progress event
        /// </summary>
        /// <param name="text">to be displayed</param>
        /// <param name="progress">the progress size</param>
        internal delegate void DelegateOnUpdateProgress(string text, int progress);

        /// <summary>
        /// the event has been fired up when progres bar is updated
        /// </summary>
        internal event DelegateOnUpdateProgress OnUpdateProgress;

        /// <summary>
        /// write message on the cli
        /// </summary>
        /// <param name="text">to be written</param>
        internal delegate void DelegateWriteCliMessage(string text);

        /// <summary>
        /// the event has been fired up for printing message on the cli output
        /// </summary>
        internal event DelegateWriteCliMessage OnCliOutput;
        

        /// <summary>
        /// SQL server errors and warnings
        /// </summary>
        public List<SQLServerMessage> ServerMsgs = new List<SQLServerMessage>();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="diffProject">Diff project</param>
        /// <param name="project">Project</param>
        /// <param name="fileName">the name of the script file</param>
        public ScriptExecutor(DiffProject diffProject, Engine.CoreProject project, string fileName)
        {
            this.diffProject = diffProject;
            this.fileName = fileName;
            m_project = project;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="diffProject">Diff project</param>
        /// <param name="project">project</param>
        public ScriptExecutor(DiffProject diffProject, Engine.CoreProject project)
        {
            this.diffProject = diffProject;
            m_project = project;
            // Without a file name, ExecuteFullScript runs the script text passed to it instead of
            // a file.
            fileName = null;
        }

        internal Engine.CoreProject Project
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
        /// fires up the CheckError event
        /// </summary>
        /// <returns>should the operation be cancelled</returns>
        private bool OnCheckError()
        {
            // With no subscriber the result is false, so execution never cancels.
            bool result = false;
            if (CheckError != null)
            {
                CancelEventArgs args = new CancelEventArgs(false);
                CheckError(this, args);
                result = args.Cancel;
            }
            // The messages are already in ServerMsgs, so a run that goes on clears them and the
            // next stage does not copy them again.
            if (!result)
                DB.ClearErrors();
            return result;
        }

        /// <summary>
        /// Gets the name of the file with the script.
        /// </summary>
        public string FileName
        {
            get
            {
                return fileName;
            }
        }

        /// <summary>
        /// Current step order number
        /// </summary>
        public ScriptOrder CurrentStep
        {
            get
            {
                return currentStep;
            }
        }

        /// <summary>
        /// Gets the Database object underlying the executor.
        /// </summary>
        public Database DB
        {
            get
            {
                return database;
            }
        }


        /// <summary>
        /// Does nothing outside the Pro version. The return value is always true, so callers'
        /// cancellation depends only on OnCheckError.
        /// </summary>
        private bool ExecutePreprocessingScript(Database db)
        {
            if (Core.IsProVersion)
            {
                // A marker line goes into the message list before the server messages, so the log
                // shows which stage produced them.
                ServerMsgs.Add(new SQLServerMessage(strings.ExecutingPreProcessingScript, 0, 0, 0));

                if (m_project.Options.PreProcessingScript.ProcessingScriptType == ProcessingType.Internal)
                {
                    WriteMessageOnCli(" ");
                    WriteMessageOnCli(strings.ExecutingPreProcessingScript);
                    db.ExecuteScript(m_project.Options.PreProcessingScript.Script, false);
                }
                else
                {
                    WriteMessageOnCli(string.Format("\tExecuting the pre-processing script '{0}'",
                        m_project.Options.PreProcessingScript.ProcessingFile));
                    db.ExecuteScriptFile(m_project.Options.PreProcessingScript.ProcessingFile, false);
                }

                // Appends every message the connection has collected since the last error check,
                // which clears them when the run goes on.
                ServerMsgs.AddRange(db.SQLServerMessages);
            }

            return true;
        }

        private bool ExecutePostprocessingScript(Database db)
        {
            if (Core.IsProVersion)
            {
                // The pre-processing script or the main script may have switched databases with
                // USE. The post script must run against the target database.
                if (db.Connection.Database != db.DatabaseInfo.DatabaseName)
                {
                    db.Connection.ChangeDatabase(db.DatabaseInfo.DatabaseName);
                }

                ServerMsgs.Add(new SQLServerMessage(strings.ExecutingPostProcessingScript, 0, 0, 0));

                if (m_project.Options.PostProcessingScript.ProcessingScriptType == ProcessingType.Internal)
                {
                    WriteMessageOnCli(" ");
                    WriteMessageOnCli(strings.ExecutingPostProcessingScript);
                    db.ExecuteScript(m_project.Options.PostProcessingScript.Script, false);
                }
                else
                {
                    WriteMessageOnCli(string.Format("\tExecuting the post-processing script '{0}'",
                        m_project.Options.PostProcessingScript.ProcessingFile));
                    db.ExecuteScriptFile(m_project.Options.PostProcessingScript.ProcessingFile, false);
                }

                ServerMsgs.AddRange(db.SQLServerMessages);
            }

            return true;
        }

        /// <summary>
        /// Writes a message if saved scripts are being processed
        /// </summary>
        /// <param name="message">message to be displayed</param>
        public void WriteMessageOnCli(string message)
        {
            if (OnCliOutput != null)
            {
                OnCliOutput(message);
            }
        }

        /// <summary>
        /// Opens Database connection and executes SQL from the scrpt file.
        /// </summary>
        /// <param name="CP">diff project</param>
        /// <returns>true if successfull</returns>
        public bool ExecuteFullScriptFromFile(Engine.CoreProject CP)
        {
            return ExecuteFullScriptFromFile(CP.DestinationDatabase.DatabaseInfo);
        }

        /// <summary>
        /// Opens Database connection and executes SQL from the script file.
        /// </summary>
        /// <param name="dbi">database information</param>
        /// <returns>true if successfull</returns>
        public bool ExecuteFullScriptFromFile(IDatabaseInfo dbi)
        {
            return ExecuteFullScript(dbi, null);
        }

        ///<summary>
        /// calculates the progress size
        ///</summary>
        ///<returns>progress size</returns>
        private int GetTotalProgress()
        {
            // Each enabled stage adds 100 units: the main script is 0 to 100, the pre script 100
            // more, the post script 100 more. With both enabled the total is 300.
            int result = 100;

            if (m_project.Options.PreProcessingScript.ProcessingScriptType != ProcessingType.None)
            {
                result += 100;
            }
            if (m_project.Options.PostProcessingScript.ProcessingScriptType != ProcessingType.None)
            {
                result += 100;
            }

            return result;
        }

        ///<summary>
        /// starts showing the progress bar
        ///</summary>
        ///<param name="countItems">full distance</param>
        private void StageStart(int countItems)
        {
            if (OnStartWork != null)
            {
                OnStartWork(countItems);
            }
        }

        /// <summary>
        /// update progress after set up a new step
        /// </summary>
        /// <param name="text">caption</param>
        /// <param name="stepValue">progress size</param>
        private void UpdateProgress(string text, int stepValue)
        {
            if (OnUpdateProgress != null)
            {
                OnUpdateProgress(text, stepValue);
            }
        }

        /// <summary>
        /// Only one trailing dot is removed, so "Done.." becomes "Done.".
        /// </summary>
        private string RemoveDot(string text)
        {
            if (text.EndsWith("."))
            {
                return text.Substring(0, text.Length - 1);
            }
            else
            {
                return text;
            }
        }

        /// <summary>
        /// Opens Database connection.
        /// </summary>
        /// <param name="dbi">database information</param>
        /// <param name="script">script to be executed</param>
        /// <returns>true when successful</returns>
        public bool ExecuteFullScript(IDatabaseInfo dbi, string script)
        {
            WriteMessageOnCli("Executing script(s):");
            // The message list is reset for each run, so it holds only this run's messages.
            ServerMsgs.Clear();
            ServerMsgs.Add(new SQLServerMessage(strings.RunningScript, 0, 0, 0));
            AppLog.Info(strings.ScriptExecutionStarted);
            System.DateTime start = System.DateTime.Now;

            int totalSteps = GetTotalProgress();

            // items count to process
            InitProgress(strings.ConnectingDotted, 0, totalSteps);

            // A new Database object is created for each run. The finally block clears it, so DB is
            // null outside a running call.
            database = new Database(dbi);

            // Watch progress bar
            try
            {
                currentPercent = 0;
                currentStep = ScriptOrder.PreScript;
                // The handler is attached before Connect and always removed in the finally block,
                // so executors that are run again do not stack handlers.
                DB.ProgressChanged += db_ProgressChanged;
                DB.DatabaseInfo.Pooling = dbi.Pooling;

                DB.Connect();

                StageStart(totalSteps);

                #region PreProcessing script
                // Only the Pro version runs processing scripts. On other versions the stage is
                // skipped, but GetTotalProgress still reserves 100 units for it.
                if (Core.IsProVersion && (m_project.Options.PreProcessingScript.ProcessingScriptType != ProcessingType.None))
                {
                    progressMessage = strings.ExecutingPreProcessingScript;
                    UpdateProgress(progressMessage, currentPercent);

                    // In GUI mode the script runs only for a project that exists. In command-line
                    // mode it always runs. The progress still advances either way.
                    if (diffProject.IsExists || !Engine.CoreProject.IsGuiMode)
                    {
                        // A true result from OnCheckError stops the run before the main script.
                        // The finally block still runs.
                        if (ExecutePreprocessingScript(DB) && OnCheckError())
                        {
                            return false;
                        }
                        WriteMessageOnCli(string.Format("\t" + strings.ExecutionFinished, "pre-processing", "successfully"));
                        WriteMessageOnCli(" ");
                    }
                    // The main script's progress starts after the pre stage's 100 units. The pre
                    // stage's own reports ran from 0 to 100.
                    currentPercent = 100;
                }
                #endregion

                progressMessage = strings.ExecutingScript;
                UpdateProgress(progressMessage, currentPercent);

                currentStep = ScriptOrder.Script;
                ServerMsgs.Add(new SQLServerMessage(
                    SelsaRen.Diff.Properties.CliStrings.SyncingObjectsToDatabase, 0, 0, 0));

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

                // store all SQL Server messages
                // log backups separately
                string backupString = "BACKUP DATABASE";
                string backupStringNew = "Backup database";

                string restoreString = "RESTORE DATABASE";
                string restoreStringNew = "Restore database";

                // The server messages are copied with text normalized for the log: backup and
                // restore lines are changed to sentence case, and trailing dots are removed. All
                // other fields are kept.
                foreach (SQLServerMessage m in DB.SQLServerMessages)
                {
                    if (m.Message.StartsWith(backupString))
                    {
                        ServerMsgs.Add(new SQLServerMessage(
                            RemoveDot(m.Message.Replace(backupString, backupStringNew)), m.MsgId, m.Severity, m.ScriptLine));
                    }
                    else if (m.Message.StartsWith(restoreString))
                    {
                        ServerMsgs.Add(new SQLServerMessage(
                            RemoveDot(m.Message.Replace(restoreString, restoreStringNew)), m.MsgId, m.Severity, m.ScriptLine));
                    }
                    else if (m.Message.EndsWith("."))
                    {
                        ServerMsgs.Add(new SQLServerMessage(RemoveDot(m.Message), m.MsgId, m.Severity, m.ScriptLine));
                    }
                    else
                    {
                        ServerMsgs.Add(m);
                    }
                }

                if (OnCheckError())
                {
                    return false;
                }
                WriteMessageOnCli("\t" + CliStrings.SyncWasCompletedSuccessfully);
                WriteMessageOnCli(" ");

                #region PostProcessing script
                if (Core.IsProVersion && (m_project.Options.PostProcessingScript.ProcessingScriptType != ProcessingType.None))
                {
                    progressMessage = strings.ExecutingPostProcessingScript;
                    // Set to 200 whether or not the pre stage ran. Without a pre script, the main
                    // script's progress stopped at 100, so the bar jumps.
                    currentPercent = 200;
                    UpdateProgress(progressMessage, currentPercent);

                    currentStep = ScriptOrder.PostScript;

                    if (diffProject.IsExists || !Engine.CoreProject.IsGuiMode)
                    {
                        if (ExecutePostprocessingScript(DB) && OnCheckError())
                        {
                            return false;
                        }
                        WriteMessageOnCli(string.Format("\t" + strings.ExecutionFinished, "post-processing",
                            "successfully"));
                        WriteMessageOnCli(" ");
                    }
                }
                #endregion

                progressMessage = strings.Completed;
                // Jumps to the full total, so the bar always ends full on success.
                UpdateProgress(progressMessage, totalSteps);
            }
            finally
            {
                DB.ProgressChanged -= db_ProgressChanged;
                if (DB.Connection != null)
                {
                    DB.Connection.Close();
                }
                // Cleared even on failure, so DB is null after every call ends.
                database = null;

                AppLog.Info(strings.ScriptExecutionFinished);
                System.TimeSpan duration = System.DateTime.Now.Subtract(start);
                AppLog.Info(String.Format(CultureInfo.CurrentCulture, strings.ScriptExecutionTime,
                                                            duration.TotalMilliseconds));
            }
            return true;
        }

        /// <summary>
        /// Exit-code style result: 1 on failure or on any exception, and 2 on success. The
        /// exception itself is discarded.
        /// </summary>
        internal int Execute()
        {
            try
            {
                if (!ExecuteFullScriptFromFile(m_project))
                {
                    return 1;
                }
            }
            catch (Exception)
            {
                return 1;
            }

            return 2;
        }

        internal bool Cancel()
        {
            return false;
        }

        private void db_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The connection's percentage (0 to 100) is offset into the current stage's range. For
            // example, 40% during the post script reports 240.
            UpdateProgress(progressMessage, currentPercent + e.ProgressPercentage);
        }
    }
}
