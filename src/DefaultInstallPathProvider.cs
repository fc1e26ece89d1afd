/*
 * Picks the default install folder: the ApplicationPath value under the program's HKLM key when it
 * is non-empty, otherwise a PDFCreator folder under PROGRAMFILES. Any exception along the way
 * gives the fixed path below.
 */
using System;

using Microsoft.Win32;
using SystemInterface.IO;

namespace taldario.PDFCreator.Setup.GUI
{
    public class DefaultInstallPathProvider : IDefaultInstallPathProvider
    {
        public string GetPath()
        {
            try
            {
                var programFiles = Environment.GetEnvironmentVariable("PROGRAMFILES");
                using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\taldario\PDFCreator\Program"))
                {
                    var path = key?.GetValue("ApplicationPath")?.ToString();

                    return !string.IsNullOrEmpty(path) ? path : PathSafe.Combine(programFiles, "PDFCreator");
                }
            }
            catch (Exception)
            {
                return @"C:\Program Files\PDFCreator";
            }
        }
    }
}
