/*
 * Downloads a file with WebClient, forwarding progress percentages to the callback and turning
 * cancellation into a WebException with RequestCanceled status.
 */
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class Downloader : IDownloader
    {
        /// <summary>
        /// Failures and cancellation surface as WebException.
        /// </summary>
        public async Task DownloadFileAsync(string url, string targetFile, CancellationToken cancellationToken, Action<int> progress)
        {
            using (var webClient = new WebClient())
            using (cancellationToken.Register(webClient.CancelAsync))
            {
                webClient.DownloadProgressChanged += (sender, e) => progress(e.ProgressPercentage);
                try
                {
                    // A token already cancelled before the start throws here, so it is reported as
                    // the same WebException.
                    cancellationToken.ThrowIfCancellationRequested();
                    await webClient.DownloadFileTaskAsync(new Uri(url), targetFile);
                }
                catch (OperationCanceledException)
                {
                    throw new WebException("The download was cancelled", WebExceptionStatus.RequestCanceled);
                }
            }
        }
    }
}
