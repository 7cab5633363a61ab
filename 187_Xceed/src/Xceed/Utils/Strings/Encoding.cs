/*
 * Lazily looks up the machine's OEM code page in the registry and caches the matching text
 * encoding on first access.
 */
using System;
using System.Text;
using Microsoft.Win32;

namespace Xceed.Utils.Strings
{
  class Encoding
  {
    public static System.Text.Encoding OEMEncoding
    {
      get
      {
        if(!m_codePageSet)
        {
          // Used when the registry key or value is missing or does not parse.
          int oemCP = 437;

          try
          {
            RegistryKey Key = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Control\\Nls\\CodePage");
            oemCP = Int32.Parse((string) Key.GetValue("OEMCP"));
          }
          catch
          {
          }

          try
          {
            m_oemEncoding = System.Text.Encoding.GetEncoding(oemCP);
          }
          catch
          {
            // we shouldn't get excpetions reading the OEMCP code page. Just in case, use the OS recommended method.
            m_oemEncoding = System.Text.Encoding.Default;
          }

          // Set whichever path was taken, so later calls return the cached encoding without
          // reading the registry again.
          m_codePageSet = true;
        }


        return m_oemEncoding;
      }
    }



    private static System.Text.Encoding m_oemEncoding = System.Text.Encoding.Default;
    private static bool m_codePageSet = false;
  }
}
