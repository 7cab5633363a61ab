/*
 * Starts other apps for email, maps and phone calls from a Context. Each method builds an implicit
 * intent from a URI and starts it at once.
 */
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.Telephony;
using Shared.Util;
using Shared.Res;

namespace EldeRex.AndroidShared.Utilities
{
    public static class IntentUtils
    {
        public static void SendEmail(Context context, string email)
        {
            var mailIntent = new Intent(Intent.ActionSendto);
            mailIntent.SetData(Uri.Parse("mailto:" + email));
            // The chooser lets the user pick the mail app and is titled with the RS.SEND_EMAIL
            // string.
            context.StartActivity(Intent.CreateChooser(mailIntent, RS.SEND_EMAIL));
        }


        public static void ShowMap(Context context, string address)
        {
            var mapIntent = new Intent(Intent.ActionView, Uri.Parse("http://maps.google.com/maps?q=" + Uri.Encode(address)));
            // NewTask lets the activity start from a non-activity context, such as the application
            // context.
            mapIntent.AddFlags(ActivityFlags.NewTask);
            context.StartActivity(mapIntent);
        }

        public static void PhoneCall(Context context, string number)
        {
            // In global regions the number is normalized first; for example, "+1 555-0100" becomes
            // "+15550100".
            if (RegionUtil.IsGlobal)
            {
                number = PhoneNumberUtils.NormalizeNumber(number);
            }
            // ActionCall places the call directly, which Android permits only when the app holds
            // the CALL_PHONE permission.
            var callIntent = new Intent(Intent.ActionCall, Uri.Parse($"tel:{number}"));
            callIntent.AddFlags(ActivityFlags.NewTask);
            context.StartActivity(callIntent);
        }

        public static void PhoneDial(Context context, string number)
        {
            if (RegionUtil.IsGlobal)
            {
                number = PhoneNumberUtils.NormalizeNumber(number);
            }
            // ActionDial only opens the dialer with the number filled in; the user must press
            // call.
            var callIntent = new Intent(Intent.ActionDial, Uri.Parse($"tel:{number}"));
            callIntent.AddFlags(ActivityFlags.NewTask);
            context.StartActivity(callIntent);
        }
        public static bool HasTelephonyFeature(Context context)
        {
            return context.PackageManager.HasSystemFeature(PackageManager.FeatureTelephony);
        }
    }
}
