/*
 * Background loader that queries cloud printers for the Google account whose name matches the
 * service's email. GetPrinters runs off the main thread: it finds the account and gets an auth
 * token through AccountManager, invalidating the token and retrying once when that may help. It
 * then queries printer names and packs the outcome into a GoogleCloudPrinterResult. The result is
 * cached so a restarted loader delivers it again without a new query, and reset drops the cache.
 */
using Android.Accounts;
using Android.Content;
using Android.OS;
using Android.Support.V4.Content;
using Java.IO;
using Shared.CloudPrint;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.UserSettings.CloudPrint
{
  public class GoogleCloudPrinterLoader : Android.Support.V4.Content.AsyncTaskLoader
  {
    private const string AuthTokeyType = "cloudprint";

    private readonly CloudPrintService _printService;

    private GoogleCloudPrinterResult _result;

    /// <summary>
    /// Runtime constructor for wrapping an existing Java instance; _printService stays null when
    /// the loader is created this way.
    /// </summary>
    public GoogleCloudPrinterLoader(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public GoogleCloudPrinterLoader(Context context, CloudPrintService printService) : base(context)
    {
      _printService = printService;
    }

    public override Java.Lang.Object LoadInBackground()
    {
      // The result is wrapped in JavaObject because the loader passes results as Java objects.
      return new JavaObject<GoogleCloudPrinterResult>(GetPrinters());
    }

    public override void DeliverResult(Java.Lang.Object data)
    {
      // Results that arrive after reset are dropped; while the loader is stopped the result is
      // cached but not delivered.
      if (IsReset)
      {
        return;
      }

      _result = (data as JavaObject<GoogleCloudPrinterResult>)?.Value;
      if (IsStarted)
      {
        base.DeliverResult(data);
      }
    }

    protected override void OnStartLoading()
    {
      // A cached result is delivered at once; a new query runs only when content changed or
      // nothing is cached.
      if (_result != null)
      {
        DeliverResult(new JavaObject<GoogleCloudPrinterResult>(_result));
      }

      if (TakeContentChanged() || _result == null)
      {
        ForceLoad();
      }
    }

    protected override void OnStopLoading()
    {
      CancelLoad();
    }

    protected override void OnReset()
    {
      OnStopLoading();
      _result = null;
    }

    private GoogleCloudPrinterResult GetPrinters()
    {
      var manager = Context.GetSystemService(Context.AccountService) as AccountManager;
      var allAccounts = manager?.GetAccountsByType("com.google");
      // A device with no Google accounts reports NoAccounts. With no account manager, or no
      // account matching the email, an empty result returns with Success false and no credential
      // intent.
      if (allAccounts != null && !allAccounts.Any())
      {
        return new GoogleCloudPrinterResult { NoAccounts = true };
      }

      var result = new GoogleCloudPrinterResult();
      var account = allAccounts?.FirstOrDefault(curAccount => curAccount.Name == _printService.Email);

      if (account != null)
      {
        var somethingChangedWithAccount = false;

        var authBundle = GetAuthBundle(manager, account, out somethingChangedWithAccount);
        // Retries once, after invalidating the token stored in the service, only when the first
        // call gave no bundle and GetAuthBundle signalled that a retry may help.
        if (authBundle == null && somethingChangedWithAccount)
        {
          manager.InvalidateAuthToken("com.google", _printService.AuthToken);
          authBundle = GetAuthBundle(manager, account, out somethingChangedWithAccount);
        }

        var token = authBundle?.Get("authtoken")?.ToString();

        if (token != null)
        {
          // Fetch the printers....the long, heavy call to Google that the loader is for...
          _printService.AuthToken = token;
          var googleCloudPrinters = _printService.QueryPrinters();
          var printers = new List<string>(googleCloudPrinters.Count);
          for (var i = 0; i < googleCloudPrinters.Count; i++)
          {
            printers.Add(googleCloudPrinters[i].DisplayName);
          }

          result.Printers = printers.ToArray();
          // Success needs at least one printer. For example, a valid token with zero printers
          // gives Success false and no credential intent, which the fragment reports as a missing
          // email or missing setup.
          result.Success = printers.Any();
        }
        else // Guess it wasn't successful..
        {
          // A bundle without a token is read for an intent the user must run to grant access, and
          // it is passed back as CredentialIntent.
          result.CredentialIntent = authBundle?.Get("intent") as Intent;
        }
      }

      return result;
    }

    /// <summary>
    /// tryAgain is true after a returned bundle or an I/O or authenticator error, and false after
    /// cancellation; the caller retries only when the bundle is null and tryAgain is true.
    /// </summary>
    private Bundle GetAuthBundle(AccountManager mgr, Account acct, out bool tryAgain)
    {
      try
      {
        // notifyAuthFailure is false, so when user approval is needed the result bundle carries an
        // intent instead of a notification being posted.
        var future = mgr.GetAuthToken(acct, AuthTokeyType, null, false, null, null);
        if (future.IsCancelled)
        {
          tryAgain = false;
          return null;
        }

        // Reading Result blocks until the account manager answers, which is why this runs inside
        // LoadInBackground.
        var bundle = future.Result as Bundle;
        tryAgain = true;

        return bundle;
      }
      catch (OperationCanceledException)
      {
        tryAgain = false;
      }
      catch (System.Exception e) when (e is IOException || e is AuthenticatorException)
      {
        tryAgain = true;
      }

      return null;
    }
  }
}
