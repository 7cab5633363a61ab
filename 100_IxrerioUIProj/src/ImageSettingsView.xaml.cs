/*
 * Code-behind for an image settings panel. It takes an ImageSettingsPresenter as its DataContext
 * and forwards the close button to the CloseSettingsView callback supplied by the host. It also
 * opens or toggles the drop-downs of the stroke color, font color and stroke thickness pickers in
 * response to clicks and selections.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Ixrerio.MP.Proj.Presenter.UI;

namespace Ixrerio.UI.Proj
{
  public partial class ImageSettingsView : UserControl
  {
    #region Properties

    public static readonly DependencyProperty CloseButtonTextProperty =
        DependencyProperty.Register("CloseButtonText", typeof(string), typeof(ImageSettingsView), new PropertyMetadata(null));

    /// <summary>
    /// Set by the host. When it is null, clicking close does nothing.
    /// </summary>
    public Action CloseSettingsView { get; set; }
    public string CloseButtonText {
      get { return (string)this.GetValue(CloseButtonTextProperty); }
      set { this.SetValue(CloseButtonTextProperty, value); }
    }

    #endregion

    public ImageSettingsView()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Initialize view with presenter
    /// </summary>
    /// <param name="presenter">UI presenter for this view</param>
    public void Initialize(ImageSettingsPresenter presenter)
    {
      // Replaces any earlier DataContext, so calling Initialize again switches the view to another
      // presenter.
      DataContext = presenter;
    }

    private void OnCloseClick(object sender, RoutedEventArgs e)
    {
      if (CloseSettingsView != null)
        CloseSettingsView();
    }


    private void StrokeColorPicker_OnSelectedColorChanged(object sender, EventArgs e)
    {
      if (_strokeColorPicker == null || _strokeColorPicker.SelectedItem == null)
        return;

      // Toggles rather than closes, so a selection made while the drop-down is open closes it. A
      // cleared selection is ignored.
      _strokeColorPicker.IsDropDownOpen = !_strokeColorPicker.IsDropDownOpen;
    }

    private void OnStrokeThicknessSelectionChanged(object sender, EventArgs e)
    {
      if (_strokeThicknessDropDown == null)
        return;

      // Toggles the thickness drop-down on each selection change.
      _strokeThicknessDropDown.IsOpen = !_strokeThicknessDropDown.IsOpen;
    }

    void OnStrokeColorPickerClicked(object sender, RoutedEventArgs e)
    {
      if (_strokeColorPicker == null)
        return;

      // Sets rather than toggles, so clicking an already open picker keeps it open.
      _strokeColorPicker.IsDropDownOpen = true;
    }

    void OnFontColorPickerClicked(object sender, RoutedEventArgs e)
    {
      if (_fontColorPicker == null)
        return;

      _fontColorPicker.IsDropDownOpen = true;
    }
  } // end of class
} // end of namespace
