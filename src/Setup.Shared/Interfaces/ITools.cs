/*
 * Declares the lookup of the installed PDF Architect version, which Tools implements from the
 * registry.
 */
using System;

namespace taldario.PDFCreator.Setup.Shared.Interfaces
{
    public interface ITools
    {
        Version GetInstalledPdfArchitectVersion();
    }
}
