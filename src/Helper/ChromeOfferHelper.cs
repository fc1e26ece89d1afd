/*
 * Decides whether setup shows a Chrome offer checkbox by running a chain of checks each time
 * ShowChromeCheckbox is read. The checkbox shows only before a fixed cutoff time, in the free
 * edition, when Chrome is not found, and while the offer is active. The first failing check
 * returns false. Chrome counts as installed only when its App Paths entry under HKLM has a default
 * value that names an existing file.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using taldario.PDFCreator.Setup.GUI.Workflow;
using SystemInterface.IO;
using SystemInterface.Microsoft.Win32;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    [ExcludeFromCodeCoverage]
    public class ChromeOfferHelper : IChromeOfferHelper
    {
        private readonly IEditionProperties _editionProperties;
        private readonly IRegistry _registry;
        private readonly IFile _file;
        private readonly DateTime _maxCheckboxDate = new DateTime(2021, 1, 1);

        /// <summary>
        /// Computed on every read, so the value can change between reads, for example once the
        /// clock passes the cutoff.
        /// </summary>
        public bool ShowChromeCheckbox => TestForChrome();

        public ChromeOfferHelper(IEditionProperties editionProperties, IRegistry registry, IFile file)
        {
            _editionProperties = editionProperties;
            _registry = registry;
            _file = file;
        }

        private bool TestForChrome()
        {
            // Past the cutoff the offer is never shown, whatever the edition or Chrome state.
            if (DateTime.Now > _maxCheckboxDate)
                return false;

            if (!IsFreeEdition())
                return false;

            if (ChromeIsInstalled())
                return false;

            if (!OfferIsActive())
                return false;

            return true;
        }
        private bool IsFreeEdition()
        {
            // Compares names with a freshly built free-edition properties object, so the check
            // follows whatever name that class reports.
            FreeEditionProperties free = new FreeEditionProperties();
            return _editionProperties.EditionName == free.EditionName;
        }

        private bool ChromeIsInstalled()
        {
            try
            {
                //Two check: Registry Key for Chrome should exist and Chrome.exe should exist as file on this path
                const string chromeRegistry = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\chrome.exe";
                using (var chromeKey = _registry.LocalMachine.OpenSubKey(chromeRegistry))
                {
                    // An empty value name reads the key's default value. A missing key yields null
                    // through the null-conditional, which counts as not installed.
                    var chromePath = chromeKey?.GetValue("");

                    if (chromePath != null)
                        if (_file.Exists(chromePath.ToString()))
                            return true;

                    return false;
                }
            }
            catch
            {
                // Any registry or file error counts as Chrome not installed, which leaves the
                // offer possible.
                return false;
            }
        }

        private bool OfferIsActive()
        {
            // Always true, so this check never blocks the offer.
            return true;
        }
    }
}
