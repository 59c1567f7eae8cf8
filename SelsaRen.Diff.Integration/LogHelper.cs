/*
 * Writes this component's log entries through the shared Common.Logging.Logger and packs log files
 * into a zip for sending. Each log method first reapplies the logger's file name, folder, size cap
 * and level. The exception and warning methods then mask a connection-string password. Every log
 * method catches its own failures, so none of them throw to the caller, and a failure falls back
 * to a Trace entry tagged with a number that identifies the method. ZipLog writes into
 * Logger.LogFolder, the folder that InitializeLogging assigns.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using SelsaRen.Activation;
using SelsaRen.Activation.UI;
using ICSharpCode.SharpZipLib.Zip;
using SelsaRen.Common.Utils;

namespace SelsaRen.Diff.Integration
{
    public static class LogHelper
    {
        /// <summary>
        /// Major part of this assembly's version, read once when the type loads; it goes into the
        /// log file name, so each major version writes to its own log.
        /// </summary>
        private static readonly int major = Assembly.GetExecutingAssembly().GetName().Version.Major;

        /// <summary>
        /// Initializes logging settings
        /// </summary>
        static void InitializeLogging()
        {
            // Runs at the start of every log call rather than once, so these four settings are
            // reapplied even if other code changed the shared logger between calls.
            Common.Logging.Logger.LogFileName = GetLogFileName();
            Common.Logging.Logger.LogFolder = GetSettingsFolder();
            Common.Logging.Logger.MaxLogSize = 52428800; //50MB
            Common.Logging.Logger.Level = Common.Logging.LoggingLevel.Information;
        }

        /// <summary>
        /// Returns name of log file
        /// </summary>
        /// <returns>Returns name of log file</returns>
        private static string GetLogFileName()
        {
            // {0} is filled with the assembly's major version; for example, major 3 gives
            // SelsaRenDiffIntegration3.log.
            const string defaultLogFilename = "SelsaRenDiffIntegration{0}.log";

            string result = string.Format(defaultLogFilename, major);

            // Assigns the logger here as well; InitializeLogging then assigns the same value
            // again, so the two writes agree.
            Common.Logging.Logger.LogFileName = result;

            return result;
        }

        public static string GetSettingsFolder()
        {
            // Resolves under the current user's local application data folder, for example
            // ...\AppData\Local\SelsaRen\SelsaRenDiffIntegration on a usual Windows profile;
            // InitializeLogging makes this the log folder.
            return Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                @"SelsaRen\SelsaRenDiffIntegration");
        }

        public static Diff2017ActivationManager GetActivationManagerInstance()
        {
            // Only reads the Instance property of the generic DllActivationManager closed over
            // Diff2017ActivationManager.
            return DllActivationManager<Diff2017ActivationManager>.Instance;
        }

        /// <summary>
        /// Logging some exception into log file
        /// </summary>
        /// <param name="ex">Exception to log</param>
        public static void LogException(Exception ex)
        {
            try
            {
                // A null ex fails at ex.Message below and lands in the outer catch, which writes
                // only a Trace entry.
                InitializeLogging();

                string logMessage = ex.Message;

                // don't display password in logs
                try
                {
                    // The match is case-insensitive, and the value ends at ";initial catalog",
                    // otherwise at the next ';', otherwise at the end of the text. For example,
                    // "Data Source=s;Password=abc;Initial Catalog=db" becomes "Data
                    // Source=s;password=****;Initial Catalog=db", with the key written in lower
                    // case.
                    int passwordPos = logMessage.IndexOf("password=", StringComparison.OrdinalIgnoreCase);
                    if (passwordPos >= 0)
                    {
                        int passwordEnd = logMessage.IndexOf(";initial catalog", passwordPos, StringComparison.OrdinalIgnoreCase);
                        if (passwordEnd < 0)
                        {
                            // The search starts at passwordPos, so a ';' that comes before the
                            // password can't be taken as its end.
                            passwordEnd = logMessage.IndexOf(';', passwordPos);
                        }
                        if (passwordEnd < 0)
                        {
                            // With no terminator at all, everything from the match to the end of
                            // the text is replaced.
                            passwordEnd = logMessage.Length;
                        }
                        logMessage = logMessage.Substring(0, passwordPos) + "password=****" + logMessage.Substring(passwordEnd);
                    }
                }
                catch
                {
                }

                Common.Logging.Logger.Error("*DiffIntegration: Exception: {0}\r\n{1}", logMessage, ex.StackTrace);
            }
            catch (Exception ex2)
            {
                //try not to throw exception while handling exception :)
                try
                {
                    // The Exception0 tag marks a failure in this overload; the other log methods
                    // use Exception1, Exception2 and Exception3 in the same way.
                    Common.Logging.Logger.Trace("*DiffIntegration: Exception0: {0}\r\n{1}", ex2.Message, ex2.StackTrace);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Logging some exception into log file
        /// </summary>
        /// <param name="message">Message describing exception</param>
        /// <param name="ex">Exception to log</param>
        public static void LogException(string message, Exception ex)
        {
            try
            {
                // Same steps as LogException(Exception), with the caller's message put in front;
                // only ex.Message goes through the password masking.
                InitializeLogging();

                string logMessage = ex.Message;

                // don't display password in logs
                try
                {
                    int passwordPos = logMessage.IndexOf("password=", StringComparison.OrdinalIgnoreCase);
                    if (passwordPos >= 0)
                    {
                        int passwordEnd = logMessage.IndexOf(";initial catalog", passwordPos, StringComparison.OrdinalIgnoreCase);
                        if (passwordEnd < 0)
                        {
                            passwordEnd = logMessage.IndexOf(';', passwordPos);
                        }
                        if (passwordEnd < 0)
                        {
                            passwordEnd = logMessage.Length;
                        }
                        logMessage = logMessage.Substring(0, passwordPos) + "password=****" + logMessage.Substring(passwordEnd);
                    }
                }
                catch
                {
                }

                Common.Logging.Logger.Error("*DiffIntegration: Exception: {0}: {1}\r\n{2}", message, logMessage, ex.StackTrace);
            }
            catch (Exception ex2)
            {
                //try not to throw exception while handling exception :)
                try
                {
                    // The caller's message is kept in the fallback entry, next to the error that
                    // stopped the Error write.
                    Common.Logging.Logger.Trace("*DiffIntegration: Exception1: {0}: {1}\r\n{2}", message, ex2.Message, ex2.StackTrace);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Logging some information
        /// </summary>
        /// <param name="message">Information to log</param>
        public static void LogInformation(string message)
        {
            try
            {
                // Information text is written without password masking, unlike the exception and
                // warning methods.
                InitializeLogging();

                Common.Logging.Logger.Info(string.Format("*DiffIntegration: {0}", message));
            }
            catch (Exception ex)
            {
                //try not to throw exception while handling exception :)
                try
                {
                    Common.Logging.Logger.Trace("*DiffIntegration: Exception2: {0}: {1}\r\n{2}", message, ex.Message, ex.StackTrace);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Logging some warning
        /// </summary>
        /// <param name="message">Warning to log</param>
        public static void LogWarning(string message)
        {
            try
            {
                InitializeLogging();

                // Warnings get the same masking as exception messages, applied to the caller's own
                // text.
                string logMessage = message;

                // don't display password in logs
                try
                {
                    int passwordPos = logMessage.IndexOf("password=", StringComparison.OrdinalIgnoreCase);
                    if (passwordPos >= 0)
                    {
                        int passwordEnd = logMessage.IndexOf(";initial catalog", passwordPos, StringComparison.OrdinalIgnoreCase);
                        if (passwordEnd < 0)
                        {
                            passwordEnd = logMessage.IndexOf(';', passwordPos);
                        }
                        if (passwordEnd < 0)
                        {
                            passwordEnd = logMessage.Length;
                        }
                        logMessage = logMessage.Substring(0, passwordPos) + "password=****" + logMessage.Substring(passwordEnd);
                    }
                }
                catch
                {
                }

                Common.Logging.Logger.Warning(string.Format("*DiffIntegration: {0}", logMessage));
            }
            catch (Exception ex)
            {
                //try not to throw exception while handling exception :)
                try
                {
                    Common.Logging.Logger.Trace("*DiffIntegration: Exception3: {0}: {1}\r\n{2}", message, ex.Message, ex.StackTrace);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Runs the action on the caller's thread or on a new background thread. In the blocking
        /// case its exceptions reach the caller, and a null action throws there; the thread path
        /// skips a null action.
        /// </summary>
        public static void SendMail(Action sendMailFunction, bool blockCallingThread)
        {
            if (blockCallingThread)
            {
                sendMailFunction();
                return;
            }

            var sendMailExceptionThread = new Thread(() =>
            {
                if (sendMailFunction != null)
                {
                    sendMailFunction();
                }
            })
            {
                // A background thread doesn't keep the process alive, so a send that is still
                // running ends when the application exits.
                IsBackground = true,
            };
            // Must be set before Start, because the apartment can't change once the thread runs;
            // an STA caller, such as a UI thread, gives the action an STA thread too.
            sendMailExceptionThread.SetApartmentState(Thread.CurrentThread.GetApartmentState());

            // Returns without waiting, so the caller gets neither a result nor an error from the
            // send.
            sendMailExceptionThread.Start();
        }

        /// <summary>
        /// Zips one file, or the top-level files of a folder, into LogFolder under the attachment's
        /// name and returns the zip path. Returns null when an old zip can't be deleted or the
        /// source folder can't be made current. Entries are stored by file name only, so the
        /// archive is flat.
        /// </summary>
        public static string ZipLog(Attachment attachment)
        {
            string zippedFilePath = Path.Combine(Common.Logging.Logger.LogFolder, attachment.AttachmentName);

            //if zip file already exists in temp folder, delete it
            try
            {
                // File.Delete doesn't throw for a missing file, so only a locked or protected
                // earlier zip stops the method here.
                File.Delete(zippedFilePath);
            }
            catch (IOException)
            {
                return null;
            }
            catch (UnauthorizedAccessException)
            {
                return null;
            }

            var zipStream = new ZipOutputStream(new FileStream(zippedFilePath, FileMode.OpenOrCreate, FileAccess.Write));
            // SharpZipLib levels run from 0 (store only) to 9 (best compression); 5 sits between
            // speed and size.
            zipStream.SetLevel(5);

            // The current directory is process-wide; it is saved here and restored after zipping,
            // so later relative paths resolve as before.
            string defaultFolder = Directory.GetCurrentDirectory();

            try
            {
                string folderPath = attachment.AttachmentPath;

                // if attachment is file, trim the file's name at the end
                if (!attachment.IsFolder)
                {
                    // For a file, its own directory becomes current; for example, C:\Logs\a.log
                    // gives C:\Logs, and the file is then opened as a.log.
                    folderPath = Path.GetDirectoryName(attachment.AttachmentPath);
                }

                Directory.SetCurrentDirectory(folderPath);
            }
            catch (Exception)
            {
                return null;
            }
            
            string[] files = new string[] { attachment.AttachmentPath };
            if (attachment.IsFolder)
            {
                // Directory.GetFiles with no pattern lists only the folder's direct files;
                // subfolders are not included.
                files = Directory.GetFiles(attachment.AttachmentPath);
            }

            foreach (string fileToZip in files)
            {
                try
                {
                    // Opens by bare file name, which resolves against the directory made current
                    // above.
                    using (var fileStream = File.Open(Path.GetFileName(fileToZip), FileMode.Open, FileAccess.Read))
                    {
                        // The whole file is buffered in memory and then written as one entry.
                        var buffer = new byte[fileStream.Length];
                        fileStream.Read(buffer, 0, (int)fileStream.Length);
                        var zipEntry = new ZipEntry(Path.GetFileName(fileToZip));
                        zipStream.PutNextEntry(zipEntry);
                        zipStream.Write(buffer, 0, buffer.Length);
                        zipStream.CloseEntry();
                    }
                }
                catch (IOException)
                {
                    // A locked or denied file is left out, and the remaining files are still
                    // zipped.
                    continue;
                }
                catch (UnauthorizedAccessException)
                {
                    continue;
                }
            }

            // Finish writes the zip's central directory; Close then closes the zip stream and the
            // FileStream under it.
            zipStream.Finish();
            zipStream.Close();

            Directory.SetCurrentDirectory(defaultFolder);

            return zippedFilePath;
        }
    }
}
