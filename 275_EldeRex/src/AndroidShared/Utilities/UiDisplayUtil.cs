/*
 * Static helpers for common UI tasks. They build toasts centered or at the bottom, show a styled
 * snackbar with an action, and convert between dp and pixels. They also size dialogs to a
 * configured share of screen width, show and hide the soft keyboard, and match the screen-size
 * class. Density and screen sizes come from the application context's display metrics, while
 * GetPixels uses the system resources' metrics. The toast helpers return the toast without showing
 * it, so callers must call Show.
 */
namespace EldeRex.AndroidShared.Utilities
{
    using System;
    using System.Collections.Generic;
    using Android.App;
    using Android.Content;
    using Android.Content.Res;
    using Android.Graphics;
    using Android.Support.Design.Widget;
    using Android.Support.V4.Content;
    using Android.Runtime;
    using Android.Util;
    using Android.Views;
    using Android.Views.InputMethods;
    using Android.Widget;
    using Shared.IoC;
    using Shared.Logging;
    using AnalyticsStrings = Shared.Logging.AnalyticsStrings;

    public static class UiDisplayUtil
    {
        public static Toast MakeCenteredToast(Context context, int resId, ToastLength duration)
        {
            // Resolves the string resource through the given context, then uses the string
            // overload so both are positioned the same way.
            return MakeCenteredToast(context, context.GetString(resId), duration);
        }

        public static Toast MakeCenteredToast(Context context, string msg, ToastLength duration)
        {
            var toast = Toast.MakeText(context, msg, duration);
            // Zero offsets place the toast exactly at the gravity position.
            toast.SetGravity(GravityFlags.Center, 0, 0);
            return toast;
        }

        public static Toast MakeBottomToast(Context context, string msg, ToastLength duration)
        {
            var toast = Toast.MakeText(context, msg, duration);
            toast.SetGravity(GravityFlags.Bottom, 0, 0);
            return toast;
        }
        
        public static void ShowSnackBar(Context context, View snackBarLayout, string buttonLabel, Action<View> onClick, string message)
        {
            try
            {
                // Snackbar.Make throws IllegalArgumentException when it finds no suitable parent
                // for the given view; that case is caught below.
                var snackBar = Snackbar.Make(snackBarLayout, message, Snackbar.LengthLong);
                snackBar.View.FindViewById<TextView>(Resource.Id.snackbar_text).SetTextColor(Color.White);
                snackBar.SetAction(buttonLabel, onClick);
                snackBar.View.FindViewById<TextView>(Resource.Id.snackbar_action).SetTextColor(new Color(ContextCompat.GetColor(context, Resource.Color.forceRedText)));
                snackBar.Show();
            }
            catch (Java.Lang.IllegalArgumentException e)
            {
                // Only null or not-null is recorded for the layout, its parent and the context.
                // The error is logged at Info level and no snackbar is shown.
                var layoutValue = snackBarLayout == default(View) ? "null" : "not null";
                var parentValue = snackBarLayout?.Parent == default(IViewParent) ? "null" : "not null";
                var contextValue = context == default(Context) ? "null" : "not null";
                var data = new Dictionary<string, string>
                {
                    { AnalyticsStrings.LoggingKey.Snackbar, layoutValue },
                    { AnalyticsStrings.LoggingKey.SnackbarParent, parentValue },
                    { AnalyticsStrings.LoggingKey.Context, contextValue }             
                };
                // When the container returns no logger, nothing is recorded.
                IoCContainer.Instance.Resolve<IMobileLogger>()?.LogException(ExceptionLevel.Info, e, data);
            }
        }

        /// <summary>
        /// Read on every call, so a changed configuration is picked up. For example, at density
        /// 2.0, DpToPx(16) is 32 and PxToDp(32) is 16.
        /// </summary>
        private static float Density => Application.Context.Resources.DisplayMetrics.Density;

        public static float DpToPx(float dpValue)
        {
            return dpValue * Density;
        }

        public static float PxToDp(float pxValue)
        {
            return pxValue / Density;
        }

        public static int GetScreenWidth()
        {
            return Application.Context.Resources.DisplayMetrics.WidthPixels;
        }

        public static int GetScreenHeight()
        {
            return Application.Context.Resources.DisplayMetrics.HeightPixels;
        }

        public static int GetPixels(Android.Util.ComplexUnitType unit, float size)
        {
            var metrics = Android.Content.Res.Resources.System.DisplayMetrics;
            // The cast truncates the result. For example, 7 dip at density 1.5 is 10.5, which
            // becomes 10.
            return (int)Android.Util.TypedValue.ApplyDimension(unit, size, metrics);
        }

        //Take the configured percentage of the screen width for the dialog width
        public static void SetFixedDialogWidth(this Activity activity)
        {
            var metrics = new Android.Util.DisplayMetrics();
            activity.Window.WindowManager.DefaultDisplay.GetMetrics(metrics);
            // Dividing by 100.0 keeps the percentage from being truncated to 0. For example, 80 on
            // a screen 1080 pixels wide gives 864; the height wraps its content.
            float percent = (float)(activity.Resources.GetInteger(Resource.Integer.xact_dialog_width_percent) / 100.0);
            float dialogWidth = metrics.WidthPixels * percent;
            activity.Window.SetLayout((int) dialogWidth, ViewGroup.LayoutParams.WrapContent);
        }

        //Take the configured percentage of the screen width for the dialog width
        public static void SetFixedDialogWidth(this Dialog dlg)
        {
            var metrics = new Android.Util.DisplayMetrics();
            dlg.Window.WindowManager.DefaultDisplay.GetMetrics(metrics);
            // Same calculation as the Activity overload, reading the percentage through the
            // dialog's context.
            float percent = (float)(dlg.Context.Resources.GetInteger(Resource.Integer.xact_dialog_width_percent) / 100.0);
            float dialogWidth = metrics.WidthPixels * percent;
            dlg.Window.SetLayout((int) dialogWidth, ViewGroup.LayoutParams.WrapContent);
        }

        public static void CloseSoftKeyboard(Context context, View rootView)
        {
            // A null context or view is ignored.
            if (context != null && rootView != null)
            {
                var inputManager = (InputMethodManager) context.GetSystemService(Context.InputMethodService);
                if (inputManager.IsActive)
                {
                    // The root view's window token identifies the window, so the keyboard hides
                    // whichever field in it has focus.
                    inputManager.HideSoftInputFromWindow(rootView.WindowToken, HideSoftInputFlags.None);
                }
            }
        }

        public static void OpenSoftKeyboard(Context context, EditText editText)
        {
            if (context != null && editText != null)
            {
                if (context.GetSystemService(Context.InputMethodService) is InputMethodManager inputMethodManager)
                {
                    // Shows the keyboard only when the input method service resolves to an
                    // InputMethodManager.
                    inputMethodManager.ShowSoftInput(editText, ShowFlags.Forced);
                }
            }
        }

        public static bool IsDeviceSize(params ScreenLayout[] sizes)
        {
            // Every given size is compared without stopping early. The result is true if the
            // current size class equals any of them, and false for an empty list.
            var ret = false;
            foreach (var size in sizes)
            {
                ret |= ((int) (XactApplication.Instance.Resources.Configuration.ScreenLayout &
                               ScreenLayout.SizeMask) ==
                        (int) size);
            }
            return ret;
        }
    }
}
