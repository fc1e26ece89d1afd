/*
 * Holds the values one install statistics report gives about the setup run, read-only after
 * construction. InstallCheckHelper reads them into the query alongside the machine's runtime
 * properties.
 */
using System;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// What the install statistics report about this setup run.
    /// </summary>
    public class InstallCheckProperties
    {
        /// <summary>
        /// Takes every value in one call and checks none of them, so null strings reach the query
        /// as empty values.
        /// </summary>
        public InstallCheckProperties(string productId, Version applicationVersion, string setupLanguage,
            string source, string medium, string campaign, bool isUpdate, bool pdfArchitectSelected,
            PdfArchitectSecondChance secondChanceSelection, bool pdfArchitectAlreadyInstalled,
            bool openedAdvancedSettings, InstallCheckHelper.ExitStatus exitStatus, int lastStep,
            int durationInSeconds, int setupPageCount, InstallCheckHelper.ExitReason exitReason)
        {
            ProductId = productId;
            ApplicationVersion = applicationVersion;
            SetupLanguage = setupLanguage;
            Source = source;
            Medium = medium;
            Campaign = campaign;
            IsUpdate = isUpdate;
            PdfArchitectSelected = pdfArchitectSelected;
            SecondChanceSelection = secondChanceSelection;
            PdfArchitectAlreadyInstalled = pdfArchitectAlreadyInstalled;
            OpenedAdvancedSettings = openedAdvancedSettings;
            ExitStatus = exitStatus;
            LastStep = lastStep;
            DurationInSeconds = durationInSeconds;
            SetupPageCount = setupPageCount;
            ExitReason = exitReason;
        }

        public string ProductId { get; }
        /// <summary>
        /// Sent formatted by Version.ToString, e.g. version=5.0.3 for major 5, minor 0, build 3.
        /// </summary>
        public Version ApplicationVersion { get; }
        public string SetupLanguage { get; }
        public string Source { get; }
        public string Medium { get; }
        public string Campaign { get; }
        public bool IsUpdate { get; }
        public bool PdfArchitectSelected { get; }
        public PdfArchitectSecondChance SecondChanceSelection { get; }
        public bool PdfArchitectAlreadyInstalled { get; }
        public bool OpenedAdvancedSettings { get; }
        /// <summary>
        /// ExitStatus and ExitReason use the enums nested in InstallCheckHelper and are sent as
        /// their member names, such as Cancel.
        /// </summary>
        public InstallCheckHelper.ExitStatus ExitStatus { get; }
        public int LastStep { get; }
        /// <summary>
        /// Sent as whole seconds in invariant form, so a run of 1 minute 35 seconds gives
        /// duration=95.
        /// </summary>
        public int DurationInSeconds { get; }
        public int SetupPageCount { get; }
        public InstallCheckHelper.ExitReason ExitReason { get; }
    }
}
