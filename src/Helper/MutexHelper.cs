/*
 * Checks for and waits on named system mutexes without holding them. Exists opens or creates the
 * mutex and reports it as existing when this call did not create it. WaitForMutex blocks a pool
 * thread until the mutex can be acquired, then releases it at once.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using NLog;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public class MutexHelper : IMutexHelper
    {
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public bool Exists(string mutexName)
        {
            try
            {
                var (mutex, exclusivelyOwned) = GetMutex(mutexName);
                using (mutex)
                {
                    // The out flag is true only when this call created the mutex, so false means
                    // another handle already had it. The handle is disposed right after, so a
                    // mutex created here can disappear again.
                    var exists = !exclusivelyOwned;
                    _logger.Debug("Mutex exists: " + exists);
                    return exists;
                }
            }
            catch (Exception)
            {
                // Any error opening the mutex, such as access denied, reports it as not existing.
                return false;
            }
        }

        private (Mutex Mutex, bool ExclusivelyOwned) GetMutex(string mutexName)
        {
            var mutex = new Mutex(false, mutexName, out var exclusivelyOwned);
            return (mutex, exclusivelyOwned);
        }

        public async Task WaitForMutex(string mutexName)
        {
            // The blocking wait runs on a pool thread so the awaiting caller stays free. There is
            // no timeout, so the task ends only when the mutex is free or an error occurs.
            await Task.Run(() =>
            {
                try
                {
                    // If no mutex by this name exists yet, this creates an unowned one, so WaitOne
                    // returns at once.
                    var (mutex, _) = GetMutex(mutexName);
                    using (mutex)
                    {
                        // An abandoned mutex throws here and counts as released. A mutex acquired
                        // by WaitOne is released at once, so this wait never holds it.
                        mutex.WaitOne();
                        mutex.ReleaseMutex();
                        _logger.Debug("MSI Mutex was released");
                    }
                }
                catch
                {
                }
            });
        }
    }
}
