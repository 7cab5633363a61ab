/*
 * Finds the device's Google account whose name matches the cloud print service's email, gets a
 * "cloudprint" auth token for it through AccountManager, and asks the service for that account's
 * printers. DoInBackground runs the fetch. Once a token is stored on the service, PublishProgress
 * leads to OnProgressUpdate and the show-progress callback. OnPostExecute then hides progress and
 * passes _cloudPrinters, which is null when no account matches, to the update callback. The
 * service instance is shared state: each token fetch overwrites its AuthToken, and the retry path
 * reads that token back to invalidate it.
 */
using Android.Accounts;
using Android.App;
using Android.OS;
using Shared.CloudPrint;
using System;
using Java.Lang;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.AndroidShared.CloudPrint
{
    public class AsyncCloudPrinterRetriever : EldeRex.AndroidShared.Utilities.XactAsyncTaskOld
    {
        /// <summary>
        /// Each of these three callbacks is optional; an unset one is skipped rather than called.
        /// </summary>
        public ShowPrinterProgressDelegate OnShowPrinterProgress { get; set; }
        public HidePrinterProgressDelegate OnHidePrinterProgress { get; set; }
        public UpdatePrintersDelegate OnUpdatePrinters { get; set; }

        Activity _activity;
        private readonly CloudPrintService _cloudPrtService;
        /// <summary>
        /// Only OnPostExecute reads this result. It is set to null when no account matches and is
        /// left as it was when the token fetch fails before a query.
        /// </summary>
        CloudPrinters _cloudPrinters;

        public AsyncCloudPrinterRetriever(Activity activity, CloudPrintService service)
        {
            _activity = activity;
            _cloudPrtService = service;
        }
        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] parameters)
        {
            base.DoInBackground(parameters);
            FetchAccountPrinters();
            // The task result is always null; the printers reach OnPostExecute through
            // _cloudPrinters instead.
            return null;
        }

        protected override void OnProgressUpdate(params Java.Lang.Object[] values)
        {
            base.OnProgressUpdate(values);
            if (OnShowPrinterProgress != null)
            {
                OnShowPrinterProgress();
            }
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            base.OnPostExecute(result);
            if (OnHidePrinterProgress != null)
            {
                OnHidePrinterProgress();
            }
            if (OnUpdatePrinters != null)
            {
                OnUpdatePrinters(_cloudPrinters);
            }
        }

        void FetchAccountPrinters()
        {
            AccountManager mgr = _activity.GetSystemService(Android.Content.Context.AccountService) as AccountManager;
            // Only accounts of type "com.google" are searched, and the first one whose name equals
            // the service email is used.
            var accts = mgr.GetAccountsByType("com.google");

            Account acct = null;
            foreach (var item in accts)
            {
                if (item.Name == _cloudPrtService.Email)
                {
                    acct = item;
                    break;
                }
            }

            if (acct != null)
            {
                bool tryAgain;
                // There is at most one retry. A false result with tryAgain set covers
                // authenticator and IO errors, and also a successful query that returned zero
                // printers. In each of these cases the stored token is invalidated and the whole
                // fetch runs once more, and the second result is not checked.
                if (!UpdatePrinters(mgr, acct, out tryAgain))
                    if (tryAgain)
                    {
                        // The token retrieved from accounts manager probably expired. No problem.
                        mgr.InvalidateAuthToken("com.google", _cloudPrtService.AuthToken);

                        // Start again
                        UpdatePrinters(mgr, acct, out tryAgain);
                    }
            }
            else
            {
                _cloudPrinters = null;
            }
        }

        bool UpdatePrinters(AccountManager mgr, Account acct, out bool tryAgain)
        {
            try
            {
                // Reading future.Result blocks until the account manager delivers the token bundle
                // or throws. A cancelled request reports failure without a retry.
                var future = mgr.GetAuthToken(acct, "cloudprint", null, _activity, null, null);
                if (future.IsCancelled)
                {
                    tryAgain = false;
                    return false;
                }

                Bundle bundle = future.Result as Bundle;
                // The token is kept on the shared service, so that FetchAccountPrinters can pass
                // it to InvalidateAuthToken if a retry is needed.
                _cloudPrtService.AuthToken = bundle.Get("authtoken").ToString();
            }
            catch (AuthenticatorException)
            {
                tryAgain = true;
                return false;
            }
            catch (Android.Accounts.OperationCanceledException)
            {
                tryAgain = false;
                return false;
            }
            catch (Java.IO.IOException)
            {
                tryAgain = true;
                return false;
            }

            // An empty argument array is enough to raise the progress callback, so the progress
            // indicator appears before the printer query runs.
            PublishProgress(new Java.Lang.Object[0]);
            _cloudPrinters = _cloudPrtService.QueryPrinters();
            tryAgain = true;

            // Zero printers gives false while tryAgain is true. The caller then retries once with
            // a fresh token, as in the retry step above.
            return _cloudPrinters.Count > 0;
        }
        /// <summary>
        /// Gets printers through the service's own Authorize step instead of AccountManager, and
        /// sets _cloudPrinters to null when authorization fails.
        /// </summary>
        void DoUserDefinedQuery()
        {
            bool authorized = _cloudPrtService.Authorize();
            if (authorized)
                _cloudPrinters = _cloudPrtService.QueryPrinters();
            else
                _cloudPrinters = null;
        }
    }
}
