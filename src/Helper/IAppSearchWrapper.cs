/*
 * Looks up the installed product's version and product code by upgrade code.
 */
using System;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IAppSearchWrapper
    {
        Version GetProductVersionFromUpgradeCode();
        string GetProductCodeFromUpgradeCode();
    }
}
