/*
 * Checks language switching and the proxy settings dialog on the start view model, which each test
 * builds anew with the professional edition and a shared TranslationFactory. CurrentLanguage
 * accepts a code or a native name and reads back the native name. A switch also reaches
 * translations created later from the same factory. The proxy test replaces ShowInteraction to
 * answer the dialog, so no window opens.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI;
using taldario.PDFCreator.Setup.GUI.Banners;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Helper.Translations;
using taldario.PDFCreator.Setup.Shared.Helper;
using Xunit;

namespace GUI.Tests
{
    public class TranslationTests
    {
        private readonly TranslationFactory _factory = new TranslationFactory();
        private readonly InteractionRequest _request = new InteractionRequest();
        private readonly StartViewModel _vm;

        public TranslationTests()
        {
            _vm = new StartViewModel(new ProfessionalEditionProperties(), new TranslationUpdater(_factory), new TranslationHelper(_factory),
                new EmptyLicenseCheckerBuilder(), _request, null, null, null, null, null, null, new SetupStatusProvider(),
                new InstallDirectoryHelper(null), null, new BannerManagerFactory(), null);
        }

        [Fact]
        public void LanguageIsSetByCodeAndReadBackAsNativeName()
        {
            var changed = new List<string>();
            _vm.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            // Setting a language code updates the button text, raises PropertyChanged for it and
            // switches the shared factory.
            _vm.CurrentLanguage = "de";

            Assert.Equal("Installieren", _vm.InstallButtonText);
            Assert.Equal("Deutsch", _vm.CurrentLanguage);
            Assert.Contains(nameof(_vm.InstallButtonText), changed);
            // A translation created after the switch comes out in German, so the language is held
            // by the factory itself.
            Assert.Equal("PDFCreator wird installiert", _factory.CreateTranslation<SetupRunnerTranslation>().InstallingPDFCreator);

            // Native names are accepted as well as codes.
            _vm.CurrentLanguage = "English";
            Assert.Equal("Install", _vm.InstallButtonText);
        }

        [Fact]
        public void UnknownLanguageGivesEnglish()
        {
            _vm.CurrentLanguage = "de";
            // An unknown code falls back to English rather than keeping the previous German.
            _vm.CurrentLanguage = "xx";

            Assert.Equal("English", _vm.CurrentLanguage);
            Assert.Equal("Install", _vm.InstallButtonText);
        }

        [Fact]
        public async Task ProxySettingsGoOnWithTheUsersAnswer()
        {
            var userInput = new UserInput { LanguageIso2LetterCode = "en", InstallDirectory = "/tmp" };
            userInput.ProxySettings.ProxyAddress = "old";
            // The step is taken first so the command works on this userInput; the returned step
            // itself is not needed.
            _ = _vm.ExecuteWorkflowStep(userInput);
            var success = false;
            _request.ShowInteraction = async interaction =>
            {
                // Yielding makes the answer arrive asynchronously, so the command must await the
                // interaction before reading it.
                await Task.Yield();
                var proxy = (ProxySettingsInteraction)interaction;
                proxy.Address = "proxy:3128";
                proxy.Success = success;
            };

            // With Success false, the address entered in the dialog is discarded.
            await _vm.ProxySettingsCommand.ExecuteAsync(null);
            Assert.Equal("old", userInput.ProxySettings.ProxyAddress);

            success = true;
            // With Success true, the address is copied into the user's proxy settings.
            await _vm.ProxySettingsCommand.ExecuteAsync(null);
            Assert.Equal("proxy:3128", userInput.ProxySettings.ProxyAddress);
        }
    }
}
