/*
 * Declares an asynchronous file download with cancellation and a percentage progress callback.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public interface IDownloader
    {
        Task DownloadFileAsync(string url, string targetFile, CancellationToken cancellationToken, Action<int> progress);
    }
}
