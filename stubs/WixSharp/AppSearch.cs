// Stand-in for WixSharp.CommonTasks.AppSearch (needs msi.dll): finds the products GenericSetup recorded in the registry.
using System;
using System.Linq;
using Microsoft.Win32;
using WixSharp.UI;

namespace WixSharp.CommonTasks
{
    public static class AppSearch
    {
        public static string[] GetRelatedProducts(string upgradeCode)
        {
            var wanted = new Guid(upgradeCode);
            using (var uninstall = Registry.LocalMachine.OpenSubKey(GenericSetup.UninstallPath))
            {
                if (uninstall == null)
                    return new string[0];
                return uninstall.GetSubKeyNames().Where(name =>
                {
                    using (var key = uninstall.OpenSubKey(name))
                        return Guid.TryParse(key?.GetValue("UpgradeCode") as string, out var code) && code == wanted;
                }).ToArray();
            }
        }

        public static Version? GetProductVersionFromUpgradeCode(string upgradeCode)
        {
            var product = GetRelatedProducts(upgradeCode).FirstOrDefault();
            if (product == null)
                return null;
            using (var key = Registry.LocalMachine.OpenSubKey(GenericSetup.UninstallPath + "\\" + product))
                return Version.TryParse(key?.GetValue("DisplayVersion") as string, out var version) ? version : null;
        }
    }
}
