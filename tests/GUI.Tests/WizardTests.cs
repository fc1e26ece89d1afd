/*
 * Runs single setup-wizard view models against a shared Fakes object and checks when the task
 * returned by ExecuteWorkflowStep completes. Each test also checks what the step records into
 * UserInput, into SetupStatusProvider or as a started process. The progress test writes the
 * install result into the status provider, and FinalViewModel reads it back to decide whether its
 * page is shown. The running-apps test holds the PDFCreator mutex on a separate thread to simulate
 * a running instance.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using SystemInterface.Diagnostics;
using taldario.PDFCreator.Setup.GUI;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.DesignTime;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.SetupStatusExtension;
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Helper;
using taldario.PDFCreator.Setup.Shared.Helper;
using Xunit;

namespace GUI.Tests
{
    public class WizardTests
    {
        private readonly DefaultLanguageTranslationUpdater _updater = new DefaultLanguageTranslationUpdater();
        private readonly Fakes _fakes = new Fakes();
        private readonly SetupStatusProvider _status = new SetupStatusProvider();
        /// <summary>
        /// InstallDirectory and LicenseKey are read back by the final page when it builds the
        /// priority-support link and the path of the program to start.
        /// </summary>
        private readonly UserInput _userInput = new UserInput { InstallDirectory = "/opt/pdfcreator", LicenseKey = "AAAAA-BBBBB" };

        /// <summary>
        /// Only the edition varies; _fakes serves as the URL opener's process starter, the version
        /// helper and the remaining dependencies it implements.
        /// </summary>
        private FinalViewModel Final(IEditionProperties edition) =>
            new FinalViewModel(_updater, new UrlOpenCommand(_fakes), _fakes, edition, _status, _fakes);

        /// <summary>
        /// ErrorViewModel holds a WPF Visibility and cannot load under Mono; its step requires
        /// !InstalledSuccessfully().
        /// </summary>
        [Theory]
        [InlineData(0, ExitReason.Success, SetupResult.Success)]
        [InlineData(1603, ExitReason.GenericMsiError, SetupResult.Failed)]
        public async Task ProgressReportsInstallResult_FinalOrErrorStepFollows(int exitCode, ExitReason reason, SetupResult result)
        {
            // The fake runner returns this result from RunInstall, so the exit code, reason and
            // result seen by the status come straight from the inline data, e.g. 1603 with
            // GenericMsiError and Failed.
            _fakes.Result = new InstallResult(exitCode, reason, result);
            await new ProgressViewModel(_updater, _fakes, _status).ExecuteWorkflowStep(_userInput);

            var status = _status.Status;
            Assert.True(status.IsCompleted);
            Assert.Equal((exitCode, reason, result), (status.MsiExitCode, status.ExitReason, status.Result));
            var installed = result == SetupResult.Success;
            Assert.Equal(installed, status.InstalledSuccessfully());
            // The final page is required only after a successful install; for the 1603 case it
            // must be skipped.
            Assert.Equal(installed, Final(new FreeEditionProperties()).IsStepRequired(_userInput));
        }

        [Fact]
        public void SecondChance_RecordsAcceptanceAndCompletes()
        {
            var vm = new ArchitectSecondChanceViewModel(_updater, _fakes);
            Assert.True(vm.IsStepRequired(_userInput));
            // The returned task is not awaited: it only completes once the user's choice is made
            // through the command.
            var step = vm.ExecuteWorkflowStep(_userInput);

            vm.ContinueWithArchitectCommand.Execute(null);

            Assert.True(step.IsCompleted);
            Assert.True(_userInput.PdfArchitectIsSelected);
            Assert.Equal(PdfArchitectSecondChance.ArchitectSelectionYes, _userInput.PdfArchitectSecondChanceSelection);
        }

        [Fact]
        public async Task RunningApps_WaitsUntilBlockingAppCloses()
        {
            var appStarted = new ManualResetEventSlim();
            var appClosing = new ManualResetEventSlim();
            // A dedicated thread owns the mutex, because a mutex can only be released by the
            // thread that acquired it, and an async continuation may resume on another thread.
            var app = new Thread(() =>
            {
                using (var mutex = new Mutex(true, CheckForRunningAppsViewModel.PdfCreatorMutexName))
                {
                    appStarted.Set();
                    appClosing.Wait();
                    mutex.ReleaseMutex();
                }
            });
            app.Start();
            // Waiting here guarantees the mutex is already held before the view model checks for
            // running apps.
            appStarted.Wait();
            var vm = new CheckForRunningAppsViewModel(_updater, new MutexHelper());
            Assert.True(vm.IsStepRequired(_userInput));

            var step = vm.ExecuteWorkflowStep(_userInput);
            Assert.False(step.IsCompleted);
            // While the mutex is held, the step stays pending and shows the warning formatted with
            // the application name.
            Assert.Equal(vm.Translation.FormatAppIsRunning("PDFCreator"), vm.WarningMessage);

            appClosing.Set();
            // The helper releases the mutex it waited for, so the next pass finds no app running.
            Assert.Same(step, await Task.WhenAny(step, Task.Delay(10000)));
        }

        [Fact]
        public void ServiceConfig_ApplyTwice_CompletesTheStepOnce()
        {
            // The system account needs no user picker, message or logon check.
            var vm = new ServiceConfigViewModel(_updater, null, null, null);
            var step = vm.ExecuteWorkflowStep(_userInput);

            // Applying a second time must not disturb the step that the first apply already
            // completed.
            vm.ApplyCommand.Execute(null);
            vm.ApplyCommand.Execute(null);

            Assert.True(step.IsCompleted);
        }

        [Fact]
        public void FinalPage_OpensPrioritySupport_StartsPdfCreator()
        {
            // The free edition offers no priority support, so the command is disabled.
            Assert.False(Final(new FreeEditionProperties()).PrioritySupportCommand.CanExecute(null));
            var final = Final(new ProfessionalEditionProperties());
            var step = final.ExecuteWorkflowStep(_userInput);

            final.PrioritySupportCommand.Execute(null);
            // The test expects the build-number text "4.2.1 (Build 3527)" from the fake to appear
            // in the query as "4.2.1_Build_3527", next to the edition and the license key from
            // _userInput.
            Assert.Equal("https://go.support.example/priority-support?edition=professional&version=4.2.1_Build_3527&license_key=AAAAA-BBBBB", _fakes.Started);

            final.StartPDFCreatorCommand.Execute(null);
            // The program path is the install directory joined with PDFCreator.exe, started
            // unelevated, and starting it completes the final step.
            Assert.Equal(Path.Combine("/opt/pdfcreator", "PDFCreator.exe"), _fakes.Started);
            Assert.True(step.IsCompleted);
        }

        /// <summary>
        /// Only StartUnelevated records anything. The other process starts, version queries and
        /// architect-tool calls return defaults, so the wizard steps see no PDF Architect
        /// installed.
        /// </summary>
        private class Fakes : IProcessStarter, IPDFCreatorVersionHelper, IPdfArchitectTool, ISetupRunner
        {
            public string Started;
            public InstallResult Result;
            public IProcess StartWithSameElevation(ProcessStartInfo startInfo) => null;
            public IProcess StartWithSameElevation(string fileName, string arguments) => null;
            public IProcess StartUnelevated(string fileName) { Started = fileName; return null; }
            public Version GetApplicationVersion() => null;
            public string FormatWithTwoDigits() => null;
            public string FormatWithThreeDigits() => null;
            public string FormatWithBuildNumber() => "4.2.1 (Build 3527)";
            public bool IsInstalled() => false;
            public void CopyAndInstallInBackground(UserInput userInput) { }
            public string CopyInstallerToInstallDir(UserInput userInput) => null;
            public void SetCmpValues(PdfArchitectParameters parameters) { }
            public void InitSetup() { }
            public string VersionString => null;
            public string LogFile => "setup.log";
            /// <summary>
            /// Hands back whatever the test placed in Result, without running an installer.
            /// </summary>
            public Task<InstallResult> RunInstall(UserInput userInput) => Task.FromResult(Result);
            /// <summary>
            /// The empty accessors drop any subscriptions, so progress and action events are never
            /// raised during the progress step.
            /// </summary>
            public event EventHandler<ProgressEventArgs> ProgressPercentageChanged { add { } remove { } }
            public event EventHandler<string> CurrentActionChanged { add { } remove { } }
        }
    }
}
