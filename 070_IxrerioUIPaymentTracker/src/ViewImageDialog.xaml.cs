/*
 * Modal viewer for one image held as bytes. It binds its own commands and properties as
 * DataContext, rotates the image by 90 degrees either way, exports the bytes to a file the user
 * picks, and can ask the caller to remove the image. Callers use only the static ShowDialog, which
 * stores the optional callbacks that report rotations and removal back to the owner of the image.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using Core.Data.Res;
using Core.Sys;
using Core.UI;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Ixrerio.UI.Converters;

namespace Ixrerio.UI.PaymentTracker
{
  public partial class ViewImageDialog : DialogBase, INotifyPropertyChanged
  {
    [NotNull]
    public RelayCommand RotateLeftCommand { get; set; }
    [NotNull]
    public RelayCommand RotateRightCommand { get; set; }
    [NotNull]
    public RelayCommand ExportCommand { get; set; }
    [NotNull]
    public RelayCommand RemoveCommand { get; set; }
    [NotNull]
    public RelayCommand CloseCommand { get; set; }
    private string _imageName;
    [NotNull]
    public string ImageName
    {
      // Bindings never see null here; a missing name reads as "(Unnamed)", which also becomes the
      // suggested export file name.
      get { return _imageName ?? "(Unnamed)"; }
      private set
      {
        _imageName = value;
        OnChange("ImageName");
      }
    }
    private byte[] _imageData;
    [NotNull]
    public byte[] ImageData
    {
      get { return _imageData; }
      private set
      {
        _imageData = value;
        OnChange("ImageData");
      }
    }

    private ViewImageDialog()
      : base(true)
    {
      InitializeComponent();

      RotateLeftCommand = new RelayCommand(OnRotateLeft);
      RotateRightCommand = new RelayCommand(OnRotateRight);
      ExportCommand = new RelayCommand(OnExport);
      RemoveCommand = new RelayCommand(OnRemove);
      CloseCommand = new RelayCommand(OnClose);
      // The dialog is its own view model, so XAML bindings reach the commands and the two
      // properties raised through OnChange.
      this.DataContext = this;
    }

    public static void ShowDialog([NotNull]byte[] image, [NotNull]string name,
                                  [CanBeNull]Action removeCallback,
                                  [CanBeNull]Action<byte[]> rotateCallback)
    {
      // One rotate callback serves both directions, since it receives the already-rotated bytes
      // rather than the angle.
      var dialog = new ViewImageDialog() { ImageData = image, ImageName = name,
        _removeCallback = removeCallback, _rotateLeftCallback = rotateCallback,
        _rotateRightCallback = rotateCallback};
      dialog.ShowDialog();
    }

    public event PropertyChangedEventHandler PropertyChanged;

    private void OnChange([NotNull]string prop)
    {
      var handler = PropertyChanged;
      if (handler != null) handler(this, new PropertyChangedEventArgs(prop));
    }

    private Action<byte[]> _rotateLeftCallback;
    private void OnRotateLeft()
    {
      // ImageData is replaced before the callback runs, so the caller gets the new bytes; -90
      // turns the image left and 90 turns it right.
      ImageData = PhotoObjectToRotatedImageConverter.RotateImage(ImageData, -90);
      var callback = _rotateLeftCallback;
      if (callback != null) callback(this.ImageData);
    }

    private Action<byte[]> _rotateRightCallback;
    private void OnRotateRight()
    {
      ImageData = PhotoObjectToRotatedImageConverter.RotateImage(ImageData, 90);
      var callback = _rotateRightCallback;
      if (callback != null) callback(this.ImageData);
    }

    private void OnExport()
    {
      if (ImageData == null) return;
      // The name passes through SysFile.MakeFileNameLegal before it is used as the suggested file
      // name. The raw bytes are written unchanged, whatever their format.
      ShowSaveFileDialog(SysFile.MakeFileNameLegal(ImageName),
                         (stream) =>
                         {
                           if (stream != null)
                           {
                             if (ImageData != null)
                               stream.Write(ImageData, 0, ImageData.Length);
                             stream.Close();
                           }
                         });
    }

    private static void ShowSaveFileDialog([CanBeNull]string fileName, [CanBeNull]Action<Stream> onComplete)
    {
        var dlg = new SaveFileDialog();
        dlg.Filter = RS.IMAGE_FILES + " (*.JPG)|*.JPG";
        dlg.FilterIndex = 1;
        dlg.FileName = fileName;

        var result = dlg.ShowDialog();
        // onComplete runs only when the user confirms; cancelling opens no file.
        if (result == true) SysAction.RunAction(onComplete, dlg.OpenFile());

    }

    private Action _removeCallback;

    private void OnRemove()
    {
      var callback = _removeCallback;
      if (callback != null) callback();
      this.Close();

    }

    private void OnClose()
    {
      Close();
    }
  }
}
