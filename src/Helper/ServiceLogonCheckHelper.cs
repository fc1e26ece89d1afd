/*
 * Tests whether an account name and password can log on as a service, using the Win32 LogonUser
 * function.
 */
using System;
using System.Runtime.InteropServices;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public class ServiceLogonCheckHelper : IServiceLogonCheckHelper
    {
        public bool CanLogon(string fullName, string password)
        {
            // LogonType 5 = LOGON32_LOGON_SERVICE                
            IntPtr token = IntPtr.Zero;
            string username, domain;

            if (fullName.Contains("\\"))
            {
                username = fullName.Split('\\')[1];
                domain = fullName.Split('\\')[0];
            }
            else
            {
                username = fullName;
                domain = "";
            }

            // Provider 0 is the default logon provider. The method returns LogonUser's success
            // flag as is.
            return LogonUser(username, domain, password, 5, 0, ref token);
        }

        [DllImport("advapi32.dll", EntryPoint = "LogonUser", SetLastError = true)]
        private static extern bool LogonUser(string pszUsername, string pszDomain, string pszPassword,
            int dwLogonType, int dwLogonProvider, ref IntPtr phToken);
    }
}
