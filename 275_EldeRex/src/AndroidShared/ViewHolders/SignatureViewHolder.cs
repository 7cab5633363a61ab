/*
 * Shows a signature field in a list row and writes each new signature image straight into the
 * field state. The change callback is attached once in the constructor and reads _fieldState when
 * it runs, so after a rebind it updates whichever field was bound last.
 */
using System;
using Android.Support.V7.Widget;
using Ixdalor.Helpers.States;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.ViewHolders.Savers;
using EldeRex.AndroidShared.ViewManagers;
using Android.Views;
using Android.Widget;

namespace EldeRex.AndroidShared.ViewHolders {
  public class SignatureViewHolder : RecyclerView.ViewHolder, IFieldStateViewHolder, IErrorViewHolder {
    SignatureFieldState _fieldState;
    XactSignature _xactSignature;

    public SignatureViewHolder (View view, IFieldStateEventListener eventListener) : base (view) {
      _xactSignature = view.FindViewById<XactSignature> (Resource.Id.signatureView);
      _xactSignature.OnSignatureChanged = OnSignatureChanged;
      EventListener = eventListener;
    }

    public IState State => _fieldState;
    public IFieldStateSaver Saver { get; private set; }
    public IFieldStateEventListener EventListener { get; private set; }

    public void Bind (IFieldState field, IFieldStateSaver saver) {
      _fieldState = field as SignatureFieldState;

      if (_fieldState == null) throw new ArgumentException ($"{GetType().Name}Bind() arguments are invalid.");
      // The saver is stored as given, with no type or null check, and signature changes below do
      // not go through it.
      Saver = saver;

      _xactSignature.Title = _fieldState.Title;
      _xactSignature.SetSignatureImage (_fieldState.Val);

      _xactSignature.Id = _fieldState.ViewId;
      _xactSignature.Enabled = !_fieldState.ReadOnly;

      // Visibility follows the field's Visible flag; Gone also removes the signature view from the
      // layout.
      _xactSignature.Visibility = _fieldState.Visible ? ViewStates.Visible : ViewStates.Gone;
      
      ShowHideError();
    }

    void OnSignatureChanged (XactSignature view, byte[] imageBytes) {
      _fieldState.Val = imageBytes;
      // ValChanged runs before Error is cleared, so its handlers still see the old error on the
      // field.
      _fieldState.ValChanged (_fieldState.Id);
      _fieldState.Error = null;
      ShowHideError ();
    }

    public void ShowHideError () {
      if (!string.IsNullOrEmpty (_fieldState.Error))
        _xactSignature.ShowError (_fieldState.Error);
      else
        _xactSignature.HideError ();
    }
  }
}
