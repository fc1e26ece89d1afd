// Stand-in for the product's printer installer PrinterHelper.exe: records each printer to add in the spooler's registry.
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace PrinterHelper
{
    public static class Program
    {
        // The product's port, as taldario.PDFCreator.Setup.Helper.PrinterHelper reads it.
        private const string Port = "PDFCreator:";

        // PrinterHelper.exe /InstallDir=<folder> /AddPrinter=<name> [/AddPrinter=<name> ...]
        public static int Main(string[] args)
        {
            var installDir = Value(args, "/InstallDir=").FirstOrDefault();
            var printers = Value(args, "/AddPrinter=").Where(p => p != "").ToList();

            if (!Directory.Exists(installDir) || printers.Count == 0)
            {
                Console.Error.WriteLine("Usage: PrinterHelper.exe /InstallDir=<installed product> /AddPrinter=<name> ...");
                return 1;
            }

            foreach (var printer in printers)
                using (var key = Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Control\Print\Printers\" + printer))
                    key.SetValue("Port", Port);
            return 0;
        }

        private static string[] Value(string[] args, string prefix) =>
            args.Where(a => a.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)).Select(a => a.Substring(prefix.Length)).ToArray();
    }
}
