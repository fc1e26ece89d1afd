/*
 * Reads the installed product's version and product code through WixSharp AppSearch, keyed by the
 * shared upgrade code in braced "B" format.
 */
using System;
using WixSharp.CommonTasks;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public class AppSearchWrapper : IAppSearchWrapper
    {
        public Version GetProductVersionFromUpgradeCode()
        {
            return AppSearch.GetProductVersionFromUpgradeCode(Shared.ProjectConstants.UpgradeCode.ToString("B"));
        }

        public string GetProductCodeFromUpgradeCode()
        {
            var productIds = AppSearch.GetRelatedProducts(Shared.ProjectConstants.UpgradeCode.ToString("B"));

            // With no related product this returns an empty string. With several, only the first
            // code is used.
            return productIds.Length == 0 ? "" : productIds[0];
        }
    }
}
