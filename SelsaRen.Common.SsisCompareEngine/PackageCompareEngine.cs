/*
 * Compares two package versions and routes comparison failures to logging. ComparisonResults
 * checks both inputs, then ComparePackageVersions runs the element comparison at level 0 with the
 * shared progress info. Engine exceptions raised on the way go to WriteToLog, whose result decides
 * whether the exception is rethrown or the method returns null. WriteExceptionToLog traces the
 * message, raises OnExceptionRaised and writes to ExceptionLogger when one is set.
 */
using System;

using System.Resources;
using System.Threading;

using SelsaRen.Common.SsisLoader;
using SelsaRen.Common.SsisLoader.Logging;
using SelsaRen.Common.UI;

namespace SelsaRen.Common.SsisCompareEngine
{
	public class PackageCompareEngine
	{
		private readonly MessageFormatter defaultFormatter = new DefaultFileFormatter();
		private Logger exceptionLogger;
		private IProgressInfo progressInfo;
		private ExceptionSeverity logSeverity = ExceptionSeverity.MEDIUM;


		public delegate void ExceptionRaised(string msg);
		public event ExceptionRaised OnExceptionRaised;

		/// <summary>
		/// Returns true when the caller should rethrow. At or above LogSeverity, or when canceled,
		/// it returns true only if no ExceptionLogger is set. Below that threshold it logs and
		/// always returns true. An exception thrown while logging is wrapped, caught and ignored,
		/// and the method then returns true.
		/// </summary>
		public bool WriteToLog(SsisPackageComparisonEngineException exception)
		{
			try
			{
				bool exceptionThrown = false;
				if ((exception.ExceptionSeverity >= logSeverity) || exception.Canceled)
				{
					if (!this.WriteExceptionToLog(exception))
						exceptionThrown = true;
				}
				else
				{
					this.WriteExceptionToLog(exception);
					exceptionThrown = true;
				}
				return exceptionThrown;
			}
			catch (Exception logException)
			{
				try
				{
					throw new SsisCompareEngineInternalException(logException.Message, logException);
				}
				catch (SsisCompareEngineInternalException)
				{
				}
				return true;
			}

		}

		private bool WriteExceptionToLog(SsisPackageComparisonEngineException exception)
		{
			SelsaRen.Common.Logging.Logger.Trace(defaultFormatter.Format(exception));
			if (OnExceptionRaised != null)
			{
				OnExceptionRaised(defaultFormatter.Format(exception));
			}
			if (exceptionLogger != null)
			{
				// Locking on the logger serialises writes from threads that share one Logger
				// instance.
				lock (exceptionLogger)
				{
					exceptionLogger.Write(exception);
				}
				// The return value only reports whether a logger received the exception; the trace
				// and the event happen either way.
				return true;
			}
			else
			{
				return false;
			}
		}

		public Logger ExceptionLogger
		{
			get { return exceptionLogger; }
			set { exceptionLogger = value; }
		}

		public ExceptionSeverity LogSeverity
		{
			get { return logSeverity; }
			set { logSeverity = value; }
		}

		private VersionComparisonResult ComparePackageVersions(PackageVersion leftVersion, PackageVersion rightVersion)
		{
			KeyHashtable hashtable = new KeyHashtable();
			// The left version's name is the only comparison key, so the root result is keyed by
			// Name.
			hashtable["Name"] = leftVersion.Name;

			PackageVersionCmp verCmp = new PackageVersionCmp();
			{
				verCmp.ProgressInfo = progressInfo;
				verCmp.Level = 0;
            }

			// The cast relies on the root result being a VersionComparisonResult, the type that
			// PackageVersionEx.CreateElementComparisonResult builds.
			return (VersionComparisonResult)ElementEx.CompareWith(leftVersion, rightVersion, hashtable, false, verCmp);
		}

        public VersionComparisonResult ComparisonResults(
                                            PackageVersion leftVersion,
                                            PackageVersion rightVersion)
        {
            try
            {
                if (leftVersion == null)
                {
                    // Null inputs raise FATAL engine exceptions, which the catch below hands to
                    // WriteToLog.
                    throw new SsisPackageComparisonEngineException(ExceptionType.LOADING, ExceptionSeverity.FATAL, Properties.Resources.LEFTPACKAGEVERSIONDOESNOTEXIST);
                }

                if (rightVersion == null)
                {
                    throw new SsisPackageComparisonEngineException(ExceptionType.LOADING, ExceptionSeverity.FATAL, Properties.Resources.RIGHTPACKAGEVERSIONDOESNOTEXIST);
                }

                this.SetProgressMin(0);
                this.SetProgressTo(0);

                this.SetProgressText(string.Format("Resources.COMPARINGPACKAGES", leftVersion.Name, rightVersion.Name));

                return ComparePackageVersions(leftVersion, rightVersion);
            }

            catch (SsisPackageComparisonEngineException exception)
            {
                // If WriteToLog returns false, the exception is swallowed and execution falls
                // through to return null.
                if (this.WriteToLog(exception))
                {
                    throw;
                }
            }
            catch (ThreadInterruptedException)
            {
                throw;
            }
            catch (ThreadAbortException)
            {
                throw;
            }

            catch (NotImplementedException)
            {
                throw;
            }
            return null;

        }
        void SetProgressText(string text) 
        {
        }
        void SetProgressMax(int value) 
        {
        }

        void SetProgressMin(int value) 
        {
        }
        void SetProgressTo(int value) 
        {
        }
        void IncProgress() 
        {
        }

		public IProgressInfo ProgressInfo
		{
			get{ return progressInfo;}
			set{ progressInfo = value;}
		}

		int progressDetail = 1; 
		public int ProgressDetail
		{
			get{ return progressDetail;}
			set{ progressDetail = value;}
		}
	}
}
