/*
 * Drives licence key checks through the start page, the offline activation page and the very
 * silent installer, using a real LicenseCheckerBuilder. Every path here ends with the licence not
 * valid. Empty and malformed keys get syntax messages, a well-formed key is normalised but still
 * refused, and the very silent run stops with LicenseCheckFailed. StartPage runs the workflow step
 * before returning, so the view model holds the user input that later checks write into.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using taldario.LicenseValidator.Interface.Tools;
using taldario.Obsidian;
using taldario.Obsidian.Interaction;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI;
using taldario.PDFCreator.Setup.GUI.Banners;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Helper.Translations;
using taldario.PDFCreator.Setup.Shared.Helper;
using Xunit;

namespace GUI.Tests
{
    public class LicenseTests
    {
        /// <summary>
        /// The upper-case, trimmed form that a lower-case key with surrounding spaces is expected
        /// to be normalised to.
        /// </summary>
        private const string WellFormedKey = "ABCDE-12345-FGHIJ-67890-KLMNO-PQRST";

        private static StartViewModel StartPage(InteractionRequest request, UserInput userInput)
        {
            var factory = new TranslationFactory();
            // The edition offers no PDF Architect, so no architect tool is asked.
            var vm = new StartViewModel(new ProfessionalEditionProperties(), new TranslationUpdater(factory),
                new TranslationHelper(factory), new LicenseCheckerBuilder(), request, new InteractionInvoker(), null,
                new LicenseStatusHelper(), null, null, null, new SetupStatusProvider(), new InstallDirectoryHelper(null),
                null, new BannerManagerFactory(), null);
            // Hands the user input to the view model; the key check later writes the normalised
            // key back into this same object.
            vm.ExecuteWorkflowStep(userInput);
            return vm;
        }

        [Theory]
        [InlineData("", nameof(StartViewTranslation.PleaseEnterLicenseKey))]
        [InlineData("abcde-12345", nameof(StartViewTranslation.InvalidLicenseKeySyntax))]
        public void StartPage_EmptyOrMalformedKey_SaysSo(string key, string text)
        {
            // The initial key is replaced by setting LicenseKey, which updates LicenseStatus
            // directly without running the check command.
            var vm = StartPage(new InteractionRequest(), new UserInput { LicenseKey = "MALFORMED", LanguageIso2LetterCode = "en" });

            vm.LicenseKey = key;

            Assert.False(vm.LicenseStatus.LicenseIsValid);
            // The expected message is looked up by property name on the active translation, so
            // each row names a StartViewTranslation property rather than literal text.
            Assert.Equal(typeof(StartViewTranslation).GetProperty(text).GetValue(vm.Translation), vm.LicenseStatus.StatusString);
        }

        [Fact]
        public async Task StartPage_WellFormedKey_IsRefusedAndInstallDoesNotStart()
        {
            IInteraction shown = null;
            // Captures the interaction instead of showing it and completes at once, so the command
            // can continue.
            var request = new InteractionRequest { ShowInteraction = i => { shown = i; return Task.CompletedTask; } };
            var userInput = new UserInput { LicenseKey = "MALFORMED", LanguageIso2LetterCode = "en" };
            var vm = StartPage(request, userInput);

            // Lower case with spaces: the check must trim and upper-case it to WellFormedKey
            // before refusing it.
            vm.LicenseKey = " abcde-12345-fghij-67890-klmno-pqrst ";
            await vm.CheckLicenseKeyCommand.ExecuteAsync(null);

            Assert.Equal(WellFormedKey, userInput.LicenseKey);
            Assert.False(vm.LicenseStatus.LicenseIsValid);
            Assert.Contains("refused", vm.LicenseStatus.StatusString);

            // The step is taken before StartInstallCommand so the test can confirm it stays
            // incomplete when the install is blocked.
            var step = vm.ExecuteWorkflowStep(userInput);
            await vm.StartInstallCommand.ExecuteAsync(null);

            // With the licence refused, starting the install shows a message with
            // LicenseActivationFailed instead of completing the step.
            Assert.Equal(vm.Translation.LicenseActivationFailed, Assert.IsType<MessageInteraction>(shown).Text);
            Assert.False(step.IsCompleted);
        }

        [Fact]
        public void OfflineActivation_BuildsTheStringAndRefusesEveryAnswer()
        {
            var vm = new OfflineActivationViewModel(new TranslationUpdater(new TranslationFactory()), new LicenseCheckerBuilder(),
                new LicenseStatusHelper(), new InteractionRequest(), null, new LicenseKeySyntaxChecker());
            vm.ExecuteWorkflowStep(new UserInput { LicenseKey = "abcde-12345-fghij-67890-klmno-pqrst" });

            // The activation string is Base64 of UTF-8 text that begins with the normalised key
            // and a pipe.
            var sent = Encoding.UTF8.GetString(Convert.FromBase64String(vm.OfflineActivationString));
            Assert.StartsWith(WellFormedKey + "|", sent);

            // A whitespace-only answer counts as empty.
            vm.LicenseServerAnswer = " ";
            Assert.Equal(vm.Translation.LicenseServerAnswerIsEmpty, vm.LicenseStatus.StatusString);

            // An answer made by echoing the request with a suffix is still rejected as
            // unverifiable, and Continue stays disabled.
            vm.LicenseServerAnswer = Convert.ToBase64String(Encoding.UTF8.GetBytes(sent + "|ACTIVATED"));
            Assert.False(vm.LicenseStatus.LicenseIsValid);
            Assert.Contains("could not be verified", vm.LicenseStatus.StatusString);
            Assert.False(vm.ContinueButtonCommand.CanExecute(null));

            // A key that fails the syntax check replaces the activation string with the syntax
            // error text.
            vm.LicenseKey = "ABCDE";
            Assert.Equal(vm.Translation.InvalidLicenseKeySyntax, vm.OfflineActivationString);
        }

        /// <summary>
        /// Both a well-formed key and a truncated one must end in LicenseCheckFailed.
        /// </summary>
        [Theory]
        [InlineData(WellFormedKey)]
        [InlineData("ABCDE-12345")]
        public async Task VerySilent_LicensedBuild_FailsTheLicenseCheck(string key)
        {
            // No installer is given: the run must stop at the licence check.
            var installer = new VerySilentInstaller(new LicenseCheckerBuilder(), new LicenseStatusHelper(), null, null, null);

            Assert.Equal(ExitReason.LicenseCheckFailed, await installer.Run(new UserInput { LicenseKey = key }));
        }
    }
}
