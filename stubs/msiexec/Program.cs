// Stand-in for Windows Installer's msiexec.exe: "/qn /x<ProductCode>" removes a product recorded by WixSharp's GenericSetup stand-in, and its printers.
using System;
using System.Linq;
using Microsoft.Win32;

namespace Msiexec
{
    public static class Program
    {
        private const int ErrorUnknownProduct = 1605;
        private const int ErrorInvalidCommandLine = 1639;

        public static int Main(string[] args)
        {
            // Only /x is acted on; other switches such as /qn are ignored, while msiexec.exe also
            // installs, repairs and logs.
            var remove = args.FirstOrDefault(a => a.StartsWith("/x", StringComparison.OrdinalIgnoreCase));
            if (remove == null || !Guid.TryParse(remove.Substring(2), out var productCode))
                return ErrorInvalidCommandLine;

            using (var uninstall = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall", true))
            {
                var key = productCode.ToString("B").ToUpperInvariant();
                if (uninstall?.OpenSubKey(key) == null)
                    return ErrorUnknownProduct;

                uninstall.DeleteSubKeyTree(key);
            }
            using (var printers = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Print\Printers", true))
                foreach (var printer in printers?.GetSubKeyNames() ?? new string[0])
                    if (printers.OpenSubKey(printer)?.GetValue("Port") as string == "PDFCreator:")
                        printers.DeleteSubKeyTree(printer);
            return 0;
        }
    }
}
