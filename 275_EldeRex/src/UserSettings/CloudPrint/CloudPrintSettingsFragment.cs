/*
 * Settings page for cloud printing that lets the user pick a Google account and a printer, shows a
 * one-entry auth-type list, and has a link that opens the setup page in a browser. The printer
 * list fills asynchronously: the loader built in OnCreateLoader from the stored email queries
 * printers, and OnLoadFinished passes its result to OnPrintersLoaded. Changing the account, or
 * being granted access after a credential prompt, restarts the loader. _reportedError is kept
 * across saved instance state and limits the credential prompt and the error toast to one each,
 * until a success or a fresh attempt clears it.
 */
using Android.Accounts;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.Preferences;
using Android.Views;
using Android.Widget;
using Shared;
using Shared.CloudPrint;
using Shared.Logging;
using Shared.Res;
using System;
using System.Linq;
using Android.Runtime;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Utilities;
using Loader = Android.Support.V4.Content.Loader;

namespace EldeRex.UserSettings.CloudPrint
{
  public class CloudPrintSettingsFragment
    : PreferenceFragmentCompat, Preference.IOnPreferenceClickListener,
      Preference.IOnPreferenceChangeListener, LoaderManager.ILoaderCallbacks
  {
    public const string FragmentTag = "CloudPrintSettings";
    private const string GoogleCloudPrintSetupUrl = "http://www.google.com/landing/cloudprint/";
    private const string GoogleUriScheme = "http";
    private const string GoogleUriAuthority = "www.google.com";
    private const string GoogleUriPathLanding = "landing";
    private const string GoogleUriPathCloudPrint = "cloudprint";
    private const string ReportedErrorKey = "reported_error_key";
    private const int LoaderId = 1010;
    private const int AccessRequestCode = 1011;

    private ListPreference _accountChooser;
    private ListPreference _authTypes;
    private ListPreference _cloudPrintPrinter;
    private Preference _cloudPrintSetupLink;
    /// <summary>
    /// True once a credential prompt has been launched or a load error has been reported; restored
    /// in OnCreatePreferences and saved in OnSaveInstanceState.
    /// </summary>
    private bool _reportedError;

    public override void OnCreatePreferences(Bundle savedInstanceState, string rootKey)
    {
      AddPreferencesFromResource(Resource.Xml.cloudprint_preferences);

      if (savedInstanceState != null)
      {
        _reportedError = savedInstanceState.GetBoolean(ReportedErrorKey);
      }
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
      var manager = Activity.GetSystemService(Context.AccountService) as AccountManager;
      // Names of the device's "com.google" accounts; null when the account manager is unavailable.
      var accounts = manager?.GetAccountsByType("com.google")?.Select(x => x.Name).ToArray();
      var temp = accounts?.FirstOrDefault(accountName => accountName == Preferences.Instance.CloudPrintEmail);
      // The stored email is cleared when it matches no account on the device, so the chooser and
      // later loads do not use an account that is gone.
      if (temp == null)
      {
        Preferences.Instance.CloudPrintEmail = null;
      }

      // Each of the three list preferences must exist in the preference XML as a ListPreference;
      // otherwise creating the view throws.
      _accountChooser = PreferenceScreen.FindPreference(Resources.GetString(Resource.String.pref_cloud_print_google_account_name_key)) as ListPreference;
      if (_accountChooser == null)
      {
        throw new Exception("AccountChooser should be " + nameof(ListPreference));
      }
      _accountChooser.Title = RS.LBL_FIELD_ACCOUNT;
      _accountChooser.OnPreferenceChangeListener = this;
      // Account names serve as both displayed entries and stored values; summary and value are the
      // matched stored email, or null when none matched.
      _accountChooser.SetEntries(accounts);
      _accountChooser.SetEntryValues(accounts);
      _accountChooser.Summary = temp;
      _accountChooser.SetDefaultValue(_accountChooser.Summary);
      _accountChooser.Value = temp;

      _authTypes = PreferenceScreen.FindPreference(Resources.GetString(Resource.String.pref_cloud_print_auth_types_key)) as ListPreference;
      if (_authTypes == null)
      {
        throw new Exception("AuthTypes should be " + nameof(ListPreference));
      }
      _authTypes.Title = RS.LBL_FIELD_ACCOUNT_TYPE;
      _authTypes.OnPreferenceChangeListener = this;
      // Only one auth type is offered, so that single entry is always the value.
      var authTypes = new[] { RS.DEVICE_MANAGED };
      _authTypes.SetEntries(authTypes);
      _authTypes.SetEntryValues(authTypes);
      _authTypes.Summary = authTypes[0];
      _authTypes.SetDefaultValue(_authTypes.Summary);
      _authTypes.Value = authTypes[0];

      _cloudPrintPrinter = PreferenceScreen.FindPreference(Resources.GetString(Resource.String.pref_cloud_print_google_printer_key)) as ListPreference;
      if (_cloudPrintPrinter == null)
      {
        throw new Exception("CloudPrintPrinter should be " + nameof(ListPreference));
      }
      _cloudPrintPrinter.Title = RS.LBL_FIELD_PRINTER;
      _cloudPrintPrinter.OnPreferenceChangeListener = this;
      // The printer list stays disabled with a loading summary until OnPrintersLoaded re-enables
      // it.
      SetPrintersAsLoading();

      _cloudPrintSetupLink = PreferenceScreen.FindPreference(Resources.GetString(Resource.String.pref_cloud_print_setup_link_key));
      _cloudPrintSetupLink.Title = RS.LBL_CLOUDPRINT_SETUP;
      _cloudPrintSetupLink.Summary = GoogleCloudPrintSetupUrl;
      _cloudPrintSetupLink.OnPreferenceClickListener = this;

      return base.OnCreateView(inflater, container, savedInstanceState);
    }

    public override void OnStart()
    {
      base.OnStart();
      NavigationLogger.EnteredPage(NavigationPage.GoogleCloudPrint);
    }

    public override void OnStop()
    {
      base.OnStop();
      NavigationLogger.LeftPage(NavigationPage.GoogleCloudPrint);
    }

    public override void OnActivityCreated(Bundle savedInstanceState)
    {
      base.OnActivityCreated(savedInstanceState);

      // InitLoader reuses a loader with this id if one survived; otherwise it calls
      // OnCreateLoader. Results arrive in OnLoadFinished.
      LoaderManager.GetInstance(this).InitLoader(LoaderId, null, this);
    }

    public override void OnActivityResult(int requestCode, int resultCode, Intent data)
    {
      base.OnActivityResult(requestCode, resultCode, data);

      // When we ask for account access again, this is the callback that we'll get
      if (requestCode == AccessRequestCode)
      {
        // Access granted! Try fetching printers again
        if (resultCode == (int)Android.App.Result.Ok)
        {
          // We'd better find printers now, or we would have the printer list out of sync with the account used
          _reportedError = false;
          SetPrintersAsLoading();
          // RestartLoader discards the previous loader, so OnCreateLoader builds a new query with
          // the current email.
          LoaderManager.GetInstance(this).RestartLoader(LoaderId, null, this);
        }
        // Denied...device can't use this feature, let the user know and reset our printer display appropriately
        else
        {
          // Marking the error as reported stops a later failed load from launching the credential
          // prompt again or showing another toast.
          _reportedError = true;
          Preferences.Instance.CloudPrintPrinter = null;
          var entries = new[] { RS.MSG_NO_PRINTER_SELECTED };
          _cloudPrintPrinter.SetEntries(entries);
          _cloudPrintPrinter.SetEntryValues(entries);
          _cloudPrintPrinter.Summary = RS.MSG_NO_PRINTER_SELECTED;
          _cloudPrintPrinter.Value = RS.MSG_NO_PRINTER_SELECTED;

          UiDisplayUtil.MakeCenteredToast(Activity, RS.COULD_NOT_ACCESS_PRINTERS_FROM_ACCOUNT, ToastLength.Short).Show();
        }
      }
    }

    public override void OnSaveInstanceState(Bundle outState)
    {
      base.OnSaveInstanceState(outState);
      outState.PutBoolean(ReportedErrorKey, _reportedError);
    }

    private void SetPrintersAsLoading()
    {
      // Returns early when called before OnCreateView has looked up the printer preference.
      if (_cloudPrintPrinter == null)
      {
        return;
      }

      _cloudPrintPrinter.Summary = RS.MOBILE_LOADING;
      _cloudPrintPrinter.Enabled = false;
    }

    private static void HandleCloudPrintSetup(Context context)
    {
      var intent = new Intent();
      intent.SetAction(Intent.ActionView);
      intent.AddCategory(Intent.CategoryBrowsable);

      // The address is built from the scheme, authority and path constants rather than from the
      // summary string.
      var intentUriBuilder = new Android.Net.Uri.Builder();
      intentUriBuilder.Scheme(GoogleUriScheme).Authority(GoogleUriAuthority).AppendPath(GoogleUriPathLanding).AppendPath(GoogleUriPathCloudPrint);
      var uri = intentUriBuilder.Build();
      intent.SetData(uri);

      context.StartActivity(intent);
    }

    private void OnPrintersLoaded(GoogleCloudPrinterResult result)
    {
      // Both lists are re-enabled first; the no-accounts error path disables the account chooser
      // again.
      _cloudPrintPrinter.Enabled = true;
      _accountChooser.Enabled = true;

      // A null result, such as data that was not the expected wrapper, takes the error path with
      // no credential intent and noAccounts false.
      if (result?.Success == true)
      {
        _reportedError = false;
        FixAccountIfNecessary();
        SetupPrinters(result.Printers);
      }
      else
      {
        HandlePrinterLoadError(result?.CredentialIntent, result?.NoAccounts == true);
      }
    }

    private void SetupPrinters(string[] printers)
    {
      var entries = new string[printers.Length + 1]; // Plus 1 to accommodate for our 'no selection' option
      entries[0] = RS.MSG_NO_PRINTER_SELECTED; // Add our 'no selection' option
      Array.Copy(printers, 0, entries, 1, printers.Length); // Pick up the rest of the account printers here...

      string printerSummary;
      // If the stored printer is not among the loaded names, or none is stored, the stored choice
      // is cleared. For example, printers ["A","B"] with "C" stored give entries [no selection,
      // "A", "B"], the no-selection entry as summary and value, and a null stored printer.
      if (printers.Contains(Preferences.Instance.CloudPrintPrinter))
      {
        printerSummary = Preferences.Instance.CloudPrintPrinter;
      }
      else
      {
        printerSummary = RS.MSG_NO_PRINTER_SELECTED;
        Preferences.Instance.CloudPrintPrinter = null;
      }

      _cloudPrintPrinter.SetEntries(entries);
      _cloudPrintPrinter.SetEntryValues(entries);
      _cloudPrintPrinter.SetDefaultValue(printerSummary);
      _cloudPrintPrinter.Summary = printerSummary;
      _cloudPrintPrinter.Value = printerSummary;
    }

    private void FixAccountIfNecessary()
    {
      // If the account is empty, make sure we set it to the first found!
      if (string.IsNullOrEmpty(Preferences.Instance.CloudPrintEmail))
      {
        // The first account entry is also the one OnCreateLoader falls back to when no email is
        // stored, so the saved email matches the account the printers came from.
        Preferences.Instance.CloudPrintEmail = _accountChooser.GetEntries().FirstOrDefault();
        _accountChooser.Summary = Preferences.Instance.CloudPrintEmail;
        _accountChooser.Value = Preferences.Instance.CloudPrintEmail;
      }
    }

    /// <summary>
    /// On the first failure that carries a credential intent, the intent is launched and the answer
    /// comes back to OnActivityResult. Every other failure resets the printer list to the
    /// no-selection entry and shows a toast only if nothing was reported yet. So a credential
    /// intent that arrives after an error was already reported resets the list without a message.
    /// </summary>
    private void HandlePrinterLoadError(Intent credentialIntent, bool noAccounts)
    {
      // The user needs to grant us access, and we haven't complained yet...
      if (!_reportedError && credentialIntent != null)
      {
        _reportedError = true;
        StartActivityForResult(credentialIntent, AccessRequestCode);
      }
      else // Unknown error, just throw up a toast with an error since we probably can't get the information anyway :
      {
        Preferences.Instance.CloudPrintPrinter = null;
        var entries = new[] { RS.MSG_NO_PRINTER_SELECTED };
        _cloudPrintPrinter.SetEntries(entries);
        _cloudPrintPrinter.SetEntryValues(entries);
        _cloudPrintPrinter.Summary = RS.MSG_NO_PRINTER_SELECTED;
        _cloudPrintPrinter.Value = RS.MSG_NO_PRINTER_SELECTED;

        if (!_reportedError)
        {
          string errorMessage;
          // With no accounts the chooser is disabled and the stored email cleared; otherwise the
          // message depends on whether an email is stored.
          if (noAccounts)
          {
            errorMessage = RS.MSG_NO_COMPATIBLE_ACCOUNTS_FOUND;
            _accountChooser.Summary = RS.MSG_NO_ACCOUNTS;
            _accountChooser.Enabled = false; // Block account chaning until accounts are available
            Preferences.Instance.CloudPrintEmail = null;
          }
          else
          {
            errorMessage = string.IsNullOrEmpty(Preferences.Instance.CloudPrintEmail)
              ? RS.CLOUD_PRINT_ERROR_MISSING_EMAIL
              : RS.CLOUD_PRINT_ERROR_MISSING_SETUP;
          }

          UiDisplayUtil.MakeCenteredToast(Activity, errorMessage, ToastLength.Short).Show();
        }

        // Set on every error path, so later failures stay silent until a success, an account
        // change or granted access clears it.
        _reportedError = true;
      }
    }

    // Called once the PreferenceScreen (our setting page) is clicked in the UI
    public bool OnPreferenceClick(Preference preference)
    {
      // Only the setup link is handled; other preferences return false and keep their default
      // click handling.
      if (preference == _cloudPrintSetupLink)
      {
        HandleCloudPrintSetup(preference.Context);
        return true;
      }

      return false;
    }

    // Called during/before the loading of the Printer accounts, so we can modify stuff before we start
    // hitting the Google Cloud Print service!
    public bool OnPreferenceChange(Preference preference, Java.Lang.Object newValue)
    {
      // Account change...
      if (preference == _accountChooser)
      {
        _accountChooser.Summary = newValue.ToString();
        // The new email must be stored before RestartLoader, because OnCreateLoader reads it from
        // Preferences to build the new query.
        Preferences.Instance.CloudPrintEmail = _accountChooser.Summary;
        _reportedError = false;
        SetPrintersAsLoading();
        LoaderManager.GetInstance(this).RestartLoader(LoaderId, null, this);
        // Returning true lets the preference store the new value.
        return true;
      }

      // Printer change
      if (preference == _cloudPrintPrinter)
      {
        _cloudPrintPrinter.Summary = newValue.ToString();
        // The no-selection entry is stored as null rather than as its display text.
        Preferences.Instance.CloudPrintPrinter = (_cloudPrintPrinter.Summary != RS.MSG_NO_PRINTER_SELECTED) ?
          _cloudPrintPrinter.Summary : null;

        return true;
      }

      // Auth type choice 'change'??  Meh...
      if (preference == _authTypes)
      {
        // Only the summary changes; returning false below tells the preference not to store the
        // new value.
        _authTypes.Summary = newValue.ToString();
      }

      return false;
    }

    // This final part uses the new loader API to do the initial loading of Google cloud print users/printers
    public Loader OnCreateLoader(int id, Bundle args)
    {
      var printService = new CloudPrintService { Email = Preferences.Instance.CloudPrintEmail };
      // With no stored email the first account entry is used; if there are no entries the email
      // stays null.
      if (string.IsNullOrEmpty(printService.Email))
      {
        // _accountChooser summary should be the one taken from entries, this is safe
        printService.Email = _accountChooser.GetEntries().FirstOrDefault();
      }
      return new GoogleCloudPrinterLoader(Activity, printService);
    }

    public void OnLoaderReset(Loader loader)
    {

    }

    public void OnLoadFinished(Loader loader, Java.Lang.Object data)
    {
      // Anything other than the expected wrapper becomes null and takes the error path.
      OnPrintersLoaded((data as JavaObject<GoogleCloudPrinterResult>)?.Value);
    }
  }
}
