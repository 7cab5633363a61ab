/*
 * Shows and dismisses dialog fragments by tag through a support FragmentManager, in two styles.
 * The AllowingStateLoss pair commits even after the activity state has been saved and adds nothing
 * to the back stack. Show and Dismiss replace any dialog already under the same tag and record the
 * transaction on the back stack.
 */
using Android.Support.V4.App;

namespace EldeRex.AndroidShared.Utilities
{
    public static class DialogFragmentPresenter
    {
        public static void ShowAllowingStateLoss(FragmentManager manager, string tag, DialogFragment dialog,
            bool commitNow = false)
        {
            if (manager == null) return;

            // A dialog already under this tag is kept and the new one is dropped, so repeated
            // calls show only one instance.
            if (manager.FindFragmentByTag(tag) != null) return;

            var transaction = manager.BeginTransaction();
            if (commitNow)
            {
                transaction.Add(dialog, tag).CommitNowAllowingStateLoss();
            }
            else
            {
                transaction.Add(dialog, tag).CommitAllowingStateLoss();
            }
        }

        public static void DismissAllowingStateLoss(FragmentManager manager, string tag)
        {
            (manager?.FindFragmentByTag(tag) as DialogFragment)?.DismissAllowingStateLoss();
        }

        public static void Show(FragmentManager manager, string tag, DialogFragment dialog)
        {
            var transaction = manager.BeginTransaction();

            var prev = manager.FindFragmentByTag(tag);
            if (prev != null)
            {
                transaction.Remove(prev);
            }
            transaction.AddToBackStack(null);

            dialog.Show(transaction, tag);
        }

        public static void Dismiss(FragmentManager manager, string tag)
        {
            var prev = manager.FindFragmentByTag(tag);
            ((DialogFragment)prev)?.Dismiss();
        }
    }
}
