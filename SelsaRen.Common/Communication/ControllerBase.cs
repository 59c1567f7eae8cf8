using SelsaRen.Common.Logging;
using System;
using System.Runtime.ExceptionServices;
using System.ServiceModel;
using System.Threading;
using System.Transactions;

namespace Ssc.Communication
{
    /// <summary>
    /// Calls a WCF service through a fresh client for each call: the client is closed after the call,
    /// aborted when the call fails, and the call is tried again.
    /// </summary>
    /// <typeparam name="TClient">The generated client of the service.</typeparam>
    /// <typeparam name="TChannel">The service contract of the client.</typeparam>
    public abstract class ControllerBase<TClient, TChannel>
        where TClient : ClientBase<TChannel>
        where TChannel : class
    {
        /// <summary>
        /// Creates a client for the service's address.
        /// </summary>
        protected abstract TClient GetClient();

        /// <summary>
        /// Calls <paramref name="call"/> with a new client, up to <paramref name="attempts"/> times,
        /// waiting <paramref name="delayMs"/> milliseconds between attempts; the last error is thrown.
        /// </summary>
        protected T Execute<T>(Func<TClient, T> call, int attempts, int delayMs)
        {
            Exception lastError = null;
            // mono leaves an ambient transaction behind after a NetTcp CreateChannel(): the caller's is put back
            Transaction ambient = Transaction.Current;
            try
            {
                for (int attempt = 1; attempt <= Math.Max(attempts, 1); attempt++)
                {
                    if (attempt > 1 && delayMs > 0)
                    {
                        Thread.Sleep(delayMs);
                    }

                    TClient client = null;
                    T result;
                    try
                    {
                        client = GetClient();
                        result = call(client);
                    }
                    catch (Exception ex)
                    {
                        lastError = ex;
                        Logger.Warning("{0}: attempt {1} of {2} failed: {3}", typeof(TChannel).Name, attempt, attempts, ex.Message);
                        Abort(client);
                        continue;
                    }

                    try
                    {
                        client.Close();
                    }
                    catch (Exception)
                    {
                        // the call went through: a client that can't close is aborted, the call not repeated
                        Abort(client);
                    }
                    return result;
                }
                ExceptionDispatchInfo.Capture(lastError).Throw();
                throw lastError;
            }
            finally
            {
                if (Transaction.Current != ambient)
                {
                    Transaction.Current = ambient;
                }
            }
        }

        private static void Abort(TClient client)
        {
            try
            {
                client?.Abort();
            }
            catch (Exception)
            {
                // mono opens a channel that never opened in order to abort it: there is nothing to abort
            }
        }
    }
}
