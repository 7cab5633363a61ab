using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Core.Data.Res;
using Core.Sys;

namespace Core.UI {
  /// <summary>
  /// UserControl that wraps another control and indiactes a warning state by rendering its Child elements inside
  /// a border.  The border will be visible if the IsWarningVisible DP is true.
  /// </summary>
  /// 

  [LanguageReplacerHelper(ShouldBeTranslatedFromParent = true)]
  public class WarningBorderWrapperWPF : ControlBase {

    #region Static members

    /// <summary>
    /// Child dependency property
    /// </summary>
    [NotNull]
    public static DependencyProperty ChildProperty =
      DependencyProperty.Register("Child", typeof (UIElement), typeof (WarningBorderWrapperWPF),
                                  new PropertyMetadata(null, ChildChangedCallback));

    /// <summary>
    /// IsWarningVisible dependency property
    /// </summary>
    [NotNull]
    public static DependencyProperty IsWarningVisibleProperty =
      DependencyProperty.Register("IsWarningVisible", typeof (bool), typeof (WarningBorderWrapperWPF),
                                  new PropertyMetadata(false, ErrorBorderVisibleChangedCallback));

    /// <summary>
    /// Text Dependency Property
    /// </summary>
    [NotNull]
    public static DependencyProperty TextProperty =
      DependencyProperty.Register("Text", typeof (string), typeof (WarningBorderWrapperWPF),
                                  new PropertyMetadata(RS.INVALID_VALUE, ErrorTextChangedCallback));

    /// <summary>
    /// Warning Border Thickness Property
    /// </summary>
    [NotNull]
    public static DependencyProperty WarningWrapperThicknessProperty =
      DependencyProperty.Register("WarningWrapperThickness", typeof (double?), typeof (WarningBorderWrapperWPF),
                                  new PropertyMetadata((double) 1, WarningWrapperThicknessChangedCallback));

    /// <summary>
    /// Corner Radius Property
    /// </summary>
    [NotNull]
    public static DependencyProperty CornerRadiusProperty =
      DependencyProperty.Register("CornerRadius", typeof (double?), typeof (WarningBorderWrapperWPF),
                                  new PropertyMetadata((double) 10, CornerRadiusChangedCallback));

    #endregion //Static members

    #region Data Members

    /// <summary>
    /// Control Container
    /// </summary>
    private readonly Border _controlContainer = new Border();

    /// <summary>
    /// Border Thickness properties
    /// </summary>
    private readonly Thickness _emptyThickness = new Thickness(0);

    #endregion //Data Members

    #region Constructor

    /// <summary>
    /// Default Constructor
    /// </summary>
    public WarningBorderWrapperWPF() {
      // The wrapper's content is a single Border that holds Child. The warning is shown by giving
      // that Border a red outline, a margin and a tooltip. BorderThickness is left at zero here,
      // which matches IsWarningVisible starting false.
      VerticalAlignment = VerticalAlignment.Center;

      _controlContainer.BorderBrush = new SolidColorBrush(Colors.Red);
      // This matches the CornerRadius default of 10. That default never raises its callback,
      // because a default value is not a change.
      _controlContainer.CornerRadius = new CornerRadius(10);
      Content = _controlContainer;
      Child = null;
    }

    #endregion //Constructor

    #region Public Methods

    /// <summary>
    /// Child changed callback
    /// </summary>
    /// <param name="d"></param>
    /// <param name="e"></param>
    private static void ChildChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e) {
      var wrapper = (WarningBorderWrapperWPF) d;
      // Child is read back from the property, so the Border always holds the current value, and
      // null removes it.
      if (wrapper != null)
        wrapper.SetChildElement();
    }

    /// <summary>
    /// Error border visiblity changed callback
    /// </summary>
    /// <param name="d"></param>
    /// <param name="e"></param>
    public static void ErrorBorderVisibleChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e) {
      var wrapper = (WarningBorderWrapperWPF) d;
      if (wrapper != null)
        wrapper.SetBorderErrorVisibility();
    }


    /// <summary>
    /// Error text changed callback
    /// </summary>
    /// <param name="d"></param>
    /// <param name="e"></param>
    public static void ErrorTextChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e) {
      var wrapper = (WarningBorderWrapperWPF) d;
      if (wrapper != null)
        wrapper.SetErrorText();
    }


    /// <summary>
    /// Warning border thickness changed
    /// </summary>
    /// <param name="d"></param>
    /// <param name="e"></param>
    public static void WarningWrapperThicknessChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e) {
      var wrapper = (WarningBorderWrapperWPF) d;
      if (wrapper != null)
        wrapper.SetWarningWrapperThickness();
    }


    /// <summary>
    /// Border Corners Radius Changed
    /// </summary>
    /// <param name="d"></param>
    /// <param name="e"></param>
    public static void CornerRadiusChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e) {
      var wrapper = (WarningBorderWrapperWPF) d;
      if (wrapper != null)
        wrapper.SetBorderCorner();
    }

    #endregion //Methods

    #region Properties

    public UIElement Child {
      get { return (UIElement) GetValue(ChildProperty); }
      set { SetValue(ChildProperty, value); }
    }

    public bool IsWarningVisible {
      get { return (bool) GetValue(IsWarningVisibleProperty); }
      set { SetValue(IsWarningVisibleProperty, value); }
    }

    public string Text {
      get { return (string) GetValue(TextProperty); }
      set { SetValue(TextProperty, value); }
    }

    public double WarningWrapperThickness {
      get { return (double) GetValue(WarningWrapperThicknessProperty); }
      set { SetValue(WarningWrapperThicknessProperty, value); }
    }

    public double BorderCornerRadius {
      get { return (double) GetValue(CornerRadiusProperty); }
      set { SetValue(CornerRadiusProperty, value); }
    }

    #endregion //Properties

    #region Overrides

    /// <summary>
    /// Clean up
    /// </summary>
    public override void CleanUpControl() {
      base.CleanUpControl();
    }

    #endregion //Overrides


    #region Private members

    /// <summary>
    /// Sets the child element of the border control
    /// </summary>
    private void SetChildElement() {
      _controlContainer.Child = Child;
    }


    /// <summary>
    /// Sets the error visibility of the border control
    /// </summary>
    private void SetBorderErrorVisibility() {
      // Showing the warning adds 2 pixels above and below, plus the border on every side. With
      // thickness 1 the wrapper grows by 6 pixels in height and 2 in width; hiding returns both to
      // zero.
      _controlContainer.Margin = IsWarningVisible ? new Thickness(0, 2, 0, 2) : _emptyThickness;
      _controlContainer.BorderThickness = IsWarningVisible ? new Thickness(WarningWrapperThickness) : _emptyThickness;
      // The tooltip text is shown only while the warning is visible.
      ToolTipService.SetIsEnabled(_controlContainer, IsWarningVisible);
    }

    /// <summary>
    /// Sets the error text
    /// </summary>
    private void SetErrorText() {
      // The tooltip stays empty until Text is assigned, because the RS.INVALID_VALUE default never
      // raises this callback. That default is read once, when the type is initialised.
      _controlContainer.ToolTip = Text;
    }

    /// <summary>
    /// Sets the warning wrapper thickness of the border control
    /// </summary>
    private void SetWarningWrapperThickness() {
      // A new thickness shows at once only while the warning is visible. Otherwise
      // SetBorderErrorVisibility picks it up when the warning is next shown.
      _controlContainer.Margin = IsWarningVisible ? new Thickness(0, 2, 0, 2) : _emptyThickness;
      _controlContainer.BorderThickness = IsWarningVisible ? new Thickness(WarningWrapperThickness) : _emptyThickness;
    }

    /// <summary>
    /// Sets the corners of the border
    /// </summary>
    private void SetBorderCorner() {
      // Only a value set through BorderCornerRadius reaches the Border; until then the
      // constructor's 10 is used.
      _controlContainer.CornerRadius = new CornerRadius(BorderCornerRadius);
    }

    #endregion //Private members
  }
}
