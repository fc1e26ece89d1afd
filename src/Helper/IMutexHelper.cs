/*
 * Checks whether a named mutex exists and offers an asynchronous wait on one.
 */
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IMutexHelper
    {
        bool Exists(string mutexName);
        Task WaitForMutex(string mutexName);
    }
}
