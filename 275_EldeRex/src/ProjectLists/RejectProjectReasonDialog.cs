/*
 * Builds a text input dialog that confirms rejecting an assignment, with the estimate key stored
 * in its arguments. The positive button is refused until a reason has been typed.
 */
using System;
using Android.OS;
using Shared.Res;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.ProjectLists
{
    public class RejectProjectReasonDialog : TextInputDialog
    {
        public static RejectProjectReasonDialog Create(
            string title, Ixrerio.Interface.ITables.EstimateKeyPlus estKey)
        {
            // Only the confirmation message is supplied here. The title and button texts go
            // through the constructor.
            var args =
                GetArguments(null, null, message: RS.CONFIRM_REJECT_ASSIGNMENT);

            var dialogResult = new RejectProjectReasonDialog(title, RS.REJECT, RS.CANCEL)
            {
                Arguments = args
            };

            // The key is written into the Arguments bundle assigned just above, under this string
            // key. Anything reading it back has to use the same key.
            EstimateKeyUtil.SetEstimateKey(
                dialogResult.Arguments, estKey, "com.fendanex.jalterel.EstimateKeyUtil.EstimateKey");

            return dialogResult;
        }

        protected RejectProjectReasonDialog
            (string title, string positiveText, string negativeText) :
                base(title, positiveText, negativeText)
        {
        }

        protected override void OnPositiveButton(object sender, EventArgs e)
        {
            // A null or empty reason shows an input error, and the base positive-button handling
            // is skipped.
            if (string.IsNullOrEmpty(TextValue))
            {
                SetInputError(RS.REASON_TO_REJECT_REQUIRED);
            }
            else
            {
                base.OnPositiveButton(sender, e);
            }
        }
    }
}
