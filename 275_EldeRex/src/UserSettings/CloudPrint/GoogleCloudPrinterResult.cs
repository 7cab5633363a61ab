/*
 * Outcome of one printer query, passed from the loader to the settings fragment.
 */
using Android.Content;

namespace EldeRex.UserSettings.CloudPrint
{
  public class GoogleCloudPrinterResult
  {
    public bool Success { get; set; }

    public bool NoAccounts { get; set; }

    public string[] Printers { get; set; }

    public Intent CredentialIntent { get; set; }
  }
}
