/*
 * Holds fixed values used across the setup: the upgrade code GUID, the current PDF Architect major
 * version and the registry settings path.
 */
using System;

namespace taldario.PDFCreator.Setup.Shared
{
    public static class ProjectConstants
    {
        public static readonly Guid UpgradeCode = new Guid("5d3b2ba5-7a36-4b4c-9f0e-1c5f8e2a6d41");
        public const int CurrentPDFArchitectMajorVersion = 7;
        public const string RegistrySettingsPath = @"SOFTWARE\taldario\PDFCreator\Program";
    }
}
