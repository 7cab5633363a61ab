/*
 * Shows a signature capture view under a title with Save and Cancel buttons, and hands the
 * captured bytes to OnSaveSignature when Save is pressed. Create goes through the private
 * constructor that gives the layout and button texts to XactDialogFragment. Initialize finds the
 * Signature view and sets the width and content description.
 */
using System;
using Android.Views;
using Shared.Res;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.AndroidShared.Dialogs
{
    public class SignatureDialog : XactDialogFragment
    {
        /// <summary>
        /// The new modifier hides the inherited Fragment Tag member with this constant.
        /// </summary>
        public new const string Tag = "com.fendanex.jalterel.SignatureDialog";
        const string TitleKey = "Title";

        public Action<byte[]> OnSaveSignature;

        Signature _signature;

        public SignatureDialog() { }

        SignatureDialog(string title)
            : base(Resource.Layout.signatureDialog, title, positiveText: RS.SAVE, negativeText: RS.CANCEL)
        {

        }

        public override void Initialize(Android.OS.Bundle savedInstanceState, View view)
        {
            _signature = view.FindViewById<Signature>(Resource.Id.signature);
            AdjustDialogWidth(false);
            SetContentDescription(Resource.String.signatureDialogContentDescription);
        }

        public override void OnPositiveButton()
        {
            if (OnSaveSignature != null)
            {
                var bmp = _signature.GetSignatureBytes();

                // A null result from GetSignatureBytes skips the callback, so nothing is saved.
                if (bmp != null)
                {
                    OnSaveSignature(bmp);
                }
            }
        }

        public static SignatureDialog Create(string title)
        {
            return new SignatureDialog(title);
        }
    }
}
