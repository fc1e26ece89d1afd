/*
 * Runs the install progress step and shows an advertising banner while the install runs. The
 * banner fetch and the install start together, and the banner gets at most three seconds to
 * arrive. An overlay banner runs as a separate process for up to MaximumOverlayDisplayTime. An
 * inline banner is shown through AdBanner for MinimumBannerDisplayTime. MinimumDisplayTimeTask
 * completes once the ad handling ends, whether it succeeded or failed, and only then does the step
 * await the install.
 */
using taldario.Banners;
using taldario.Banners.Helper;
using taldario.PDFCreator.Setup.GUI.Banners;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Helper;
using taldario.PDFCreator.Setup.Helper.Translations;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class ProgressAdOfferViewModel : ProgressViewModel
    {
        private readonly IBannerManagerFactory _bannerManagerFactory;
        private readonly IProcessStarter _processStarter;
        private readonly IWindowHandleProvider _windowHandleProvider;
        private UIElement _adBanner;
        private Task<IBanner> _bannerTask;
        private bool _showAdPanel;
        private TaskCompletionSource<bool> _adTaskCompletionSource;

        public TimeSpan MaximumOverlayDisplayTime { get; set; } = TimeSpan.FromSeconds(60);

        public TimeSpan MinimumBannerDisplayTime { get; set; } = TimeSpan.FromSeconds(20);

        public ProgressAdOfferViewModel(IBannerManagerFactory bannerManagerFactory,
            ITranslationUpdater translationUpdater, ISetupRunner setupRunner, ISetupStatusProvider setupStatusProvider,
            IProcessStarter processStarter, IWindowHandleProvider windowHandleProvider)
            : base(translationUpdater, setupRunner, setupStatusProvider)
        {
            _bannerManagerFactory = bannerManagerFactory;
            _processStarter = processStarter;
            _windowHandleProvider = windowHandleProvider;
            _adTaskCompletionSource = new TaskCompletionSource<bool>();

            // MinimumDisplayTimeTask is this source's task, so it completes exactly when
            // ExecuteWorkflowStep calls TrySetResult below.
            MinimumDisplayTimeTask = _adTaskCompletionSource.Task;
        }

        public override Task MinimumDisplayTimeTask { get; }

        public UIElement AdBanner
        {
            get { return _adBanner; }
            set
            {
                SetProperty(ref _adBanner, value);
                // Assigning any banner element also opens the ad panel.
                ShowAdPanel = true;
            }
        }

        public override bool ShowAdPanel
        {
            get { return _showAdPanel; }
            set { SetProperty(ref _showAdPanel, value); }
        }

        public override async Task ExecuteWorkflowStep(UserInput userInput)
        {
            var bannerManager = _bannerManagerFactory.BuildBannerManager(userInput.LanguageIso2LetterCode);
            _bannerTask = bannerManager.GetRandomBanner("setup_progress");

            var delay = TimeSpan.FromSeconds(3);
            // The install starts before any waiting, so fetching the banner never holds it back.
            var installTask = base.ExecuteWorkflowStep(userInput);
            var timeoutTask = Task.Delay(delay);
            // If the banner is not ready within three seconds, no ad is shown in this run, even if
            // the fetch finishes later.
            await Task.WhenAny(_bannerTask, timeoutTask);

            try
            {
                if (_bannerTask.IsCompleted)
                {
                    // IsCompleted is also true for a faulted fetch; awaiting it then rethrows, and
                    // the catch below handles it.
                    var banner = await _bannerTask;

                    // A null banner or any other banner type matches no case, so nothing is shown.
                    switch (banner)
                    {
                        case OverlayBanner overlayBanner:
                            await ShowOverlayBanner(overlayBanner);
                            break;
                        case InlineBanner inlineBanner:
                            AdBanner = inlineBanner.UiElement.Value;
                            await Task.Delay(MinimumBannerDisplayTime);
                            break;
                    }
                }

                // Completed on both the normal path and the exception path, so an ad failure never
                // leaves MinimumDisplayTimeTask pending.
                _adTaskCompletionSource.TrySetResult(true);
            }
            catch (Exception)
            {
                _adTaskCompletionSource.TrySetResult(true);
            }

            // Exceptions from the install itself are not caught here and propagate to the caller.
            await installTask;
        }

        private async Task ShowOverlayBanner(OverlayBanner overlayBanner)
        {
            // Runs on the thread pool so that WaitForExit does not block the UI thread. The main
            // window is unhidden only after the banner process exits.
            var bannerTask = Task.Run(() =>
            {
                var process = _processStarter.StartWithSameElevation(overlayBanner.ExePath, overlayBanner.Arguments);
                process.WaitForExit();

                _windowHandleProvider.UnHideMainWindow();
            });

            var timeOut = Task.Delay(MaximumOverlayDisplayTime);

            // On timeout the banner process is neither stopped nor awaited, and the main window is
            // unhidden only whenever it exits.
            var completedTask = await Task.WhenAny(timeOut, bannerTask);

            // Only a faulted banner task is awaited, which rethrows its exception into
            // ExecuteWorkflowStep's catch; the delay task never faults.
            if (completedTask.IsFaulted)
                await completedTask;
        }
    }
}
