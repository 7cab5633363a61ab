using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace Core.Interface.IDatabase
{
    /// <summary>
    /// Runs the code inside a using block as another Windows account (the database server's
    /// impersonation user, for the blob and backup folders on the server). With no user name
    /// nothing changes. The logon goes through advapi32's LogonUser, which only Windows has:
    /// elsewhere constructing it with a user name fails.
    /// </summary>
    public sealed class ImpersonationContext : IDisposable
    {
        private const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
        private const int LOGON32_PROVIDER_WINNT50 = 3;

        private readonly WindowsImpersonationContext _context;
        private readonly IntPtr _token = IntPtr.Zero;

        public ImpersonationContext(string user, string password)
        {
            if (string.IsNullOrEmpty(user))
                return;
            string domain = null;
            int slash = user.IndexOf('\\');
            if (slash >= 0)
            {
                domain = user.Substring(0, slash);
                user = user.Substring(slash + 1);
            }
            if (!LogonUser(user, domain, password, LOGON32_LOGON_NEW_CREDENTIALS, LOGON32_PROVIDER_WINNT50, out _token))
                throw new Win32Exception(Marshal.GetLastWin32Error());
            _context = WindowsIdentity.Impersonate(_token);
        }

        public void Dispose()
        {
            _context?.Undo();
            if (_token != IntPtr.Zero)
                CloseHandle(_token);
        }

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string user, string domain, string password, int logonType, int logonProvider, out IntPtr token);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);
    }
}
