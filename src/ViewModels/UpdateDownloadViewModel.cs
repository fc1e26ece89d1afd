/*
 * Runs an overlay that offers a setup update and downloads it. Cancel marks the interaction as
 * unsuccessful and closes the overlay. Download writes the installer to a temporary file, reports
 * progress, and compares the file's MD5 hash with the hash the interaction expects. On a match,
 * the interaction receives Success and the temporary path and is finished. On a mismatch or a web
 * error, the temporary file is deleted and a failure message is shown with the button reset to No,
 * leaving the overlay open.
 */
using taldario.Obsidian;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.Helper.Translations;
using taldario.Translatable;
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using NLog;
using SystemInterface.IO;
using taldario.PDFCreator.Setup.Shared.Helper;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class UpdateDownloadViewModel : OverlayViewModelBase<UpdateDownloadInteraction, UpdateDownloadTranslation>
    {
        private readonly IFile _file;
        private readonly IDownloader _downloader;
        private readonly IPath _path;
        private readonly IHashHelper _hashHelper;

        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private int _progress;
        private string _cancelButtonText;
        private string _updateMessage;

        /// <summary>
        /// A fresh source is created each time a download starts, so a token cancelled by an
        /// earlier attempt does not abort the next one. CancelExecute cancels whichever source is
        /// current.
        /// </summary>
        private CancellationTokenSource _downloadCancellationTokenSource = new CancellationTokenSource();


        public AsyncCommand DownloadCommand { get; }
        public ICommand CancelCommand { get; }

        public UpdateDownloadViewModel(ITranslationUpdater translationUpdater, IFile file,
            IDownloader downloader, IPath path, IHashHelper hashHelper)
            : base(translationUpdater)
        {
            _file = file;
            _downloader = downloader;
            _path = path;
            _hashHelper = hashHelper;
            // Before a download the button declines the update and reads No. DownloadExecute
            // switches it to Cancel, and a failure switches it back.
            CancelButtonText = Translation.No;
            CancelCommand = new DelegateCommand(CancelExecute);
            DownloadCommand = new AsyncCommand(DownloadExecute);
        }

        /// <summary>
        /// Header and message are rebuilt for each new interaction so they show its online version.
        /// UpdateHeader has a private auto-setter without notification, which is why the change is
        /// raised explicitly.
        /// </summary>
        protected override void HandleInteractionObjectChanged()
        {
            UpdateHeader = Translation.GetUpdateHeader(Interaction.OnlineVersion);
            UpdateMessage = Translation.UpdateAvailable;
            RaisePropertyChanged(nameof(UpdateHeader));
        }

        public int Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;
                RaisePropertyChanged(nameof(Progress));
            }
        }

        public string CancelButtonText
        {
            get { return _cancelButtonText; }
            set
            {
                _cancelButtonText = value;
                RaisePropertyChanged(nameof(CancelButtonText));
            }
        }

        public string UpdateHeader { get; private set; }

        public string UpdateMessage
        {
            get { return _updateMessage; }
            set
            {
                _updateMessage = value;
                RaisePropertyChanged(nameof(UpdateMessage));
            }
        }

        private void CancelExecute(object obj)
        {
            _logger.Info("Cancelling download");
            // Cancelling the token lets a running download stop. If that surfaces as a
            // WebException, the handler below skips the failure message because the overlay is
            // already closed here.
            _downloadCancellationTokenSource.Cancel();
            Interaction.Success = false;
            FinishInteraction();
        }

        private async Task DownloadExecute(object o)
        {
            _logger.Info("Starting download");
            CancelButtonText = Translation.Cancel;
            _downloadCancellationTokenSource = new CancellationTokenSource();

            var tempSetupFilename = _path.GetTempFileName();
            _logger.Info("Download filename is {0}", tempSetupFilename);

            try
            {
                await _downloader.DownloadFileAsync(Interaction.Url, tempSetupFilename,
                    _downloadCancellationTokenSource.Token, progress => { Progress = progress; });
                _logger.Info("Download completed");

                var md5 = _hashHelper.GetMd5FileHash(tempSetupFilename);
                // The comparison ignores case, so uppercase and lowercase hex forms of the same
                // digest match.
                if (string.Compare(md5, Interaction.Md5Hash, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    _logger.Warn("The MD5 hashes do not match!");
                    ShowDownloadFailed();
                    TryDeleteTempFile(tempSetupFilename);
                    return;
                }

                Interaction.Success = true;
                Interaction.TempSetupPath = tempSetupFilename;
                FinishInteraction();
            }
            catch (WebException ex)
            {
                _logger.Warn(ex, "Error while downloading file");
                TryDeleteTempFile(tempSetupFilename);
                // A failure message appears only for errors the user did not cause by cancelling;
                // after a cancel, the file is removed without any message.
                if (_downloadCancellationTokenSource.IsCancellationRequested == false)
                {
                    ShowDownloadFailed();
                }
            }
        }
        private void ShowDownloadFailed()
        {
            UpdateMessage = Translation.DownloadFailed;
            CancelButtonText = Translation.No;
            Progress = 0;
        }

        public override string Title => "";

        private void TryDeleteTempFile(string path)
        {
            // Deletion errors are logged and swallowed, so cleanup never replaces the download
            // outcome with a new exception.
            try
            {
                _logger.Warn("Deleting temporary file {0}", path);
                _file.Delete(path);
            }
            catch
            {
                _logger.Warn("Could not delete temporary file {0}", path);
            }
        }
    }
}
