/*
 * Answers the system and user UI language ids. On Win32NT platforms it calls kernel32; elsewhere
 * it falls back to the LCIDs of the installed and current UI cultures.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// System language ids sent with the install statistics; without kernel32 (Mono on Unix) the
    /// managed cultures answer.
    /// </summary>
    public class Kernel32
    {
        /// <summary>
        /// The platform is read once; the extern functions run only when it is true.
        /// </summary>
        private static readonly bool HasKernel32 = Environment.OSVersion.Platform == PlatformID.Win32NT;

        [DllImport("kernel32.dll", EntryPoint = "GetSystemDefaultUILanguage")]
        private static extern ushort NativeGetSystemDefaultUILanguage();

        [DllImport("kernel32.dll", EntryPoint = "GetUserDefaultUILanguage")]
        private static extern ushort NativeGetUserDefaultUILanguage();

        public int GetSystemDefaultUILanguage()
        {
            // The native 16-bit id widens to int unchanged.
            return HasKernel32 ? NativeGetSystemDefaultUILanguage() : CultureInfo.InstalledUICulture.LCID;
        }

        public int GetUserDefaultUILanguage()
        {
            return HasKernel32 ? NativeGetUserDefaultUILanguage() : CultureInfo.CurrentUICulture.LCID;
        }
    }
}
