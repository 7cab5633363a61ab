/*
 * Provides a button that shows an image and an optional text label, acting either as a plain
 * button or as a toggle. A RadButton and a RadToggleButton both exist, and ButtonType chooses
 * which one is visible. ReorderControl refills the visible button's StackPanel so the image sits
 * left or right of the text, with margins derived from LabelStyle and whether text exists. Text
 * changes are cased by LabelStyle, then TextVisible is re-announced through PropertyChanged and
 * the layout rebuilt. Automation ids for both inner buttons come from AutomationID, or from Name
 * as a fallback when the template is applied.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Core.Sys;
using Core.Sys.NoRes;
using Telerik.Windows.Controls;

namespace Ixrerio.UI.Proj {
  /// <summary>
  /// User control supports image, text button using a toggle
  /// </summary>
  public partial class ImageButton : UserControl, INotifyPropertyChangedHandler, INotifyPropertyChanged {
    /// <summary>
    /// Define the properties used
    /// DependencyProperty.Register(propertyName, returnType, classType, controlPropertyChanged)
    /// </summary>
    /// 
    #region Properties
    public event RoutedEventHandler _click;
    /// <summary>
    /// Handlers attach to the inner RadButton only, so clicks on the toggle variant do not reach
    /// them.
    /// </summary>
    public event RoutedEventHandler Click {
      add => _radButton.Click += value;
      remove => _radButton.Click -= value;
    }

    // ImageAlign - Default is Right
    [NotNull]
    public static DependencyProperty ImageAlignProperty = DependencyProperty.Register("ImageAlign", typeof(ImageAlign), typeof(ImageButton), new UIPropertyMetadata(ImageAlign.Right, OnImageAlignChanged));
    /// <summary>
    /// Defaults to Right. Any change calls ReorderControl to move the image to the chosen side.
    /// </summary>
    public ImageAlign ImageAlign {
      get {
        return (ImageAlign)GetValue(ImageAlignProperty);
      }
      set {
        SetValue(ImageAlignProperty, value);
      }
    }

    // ButtonType - Default(Normal), Toggle
    [NotNull]
    public static DependencyProperty ButtonTypeProperty = DependencyProperty.Register("ButtonType", typeof(ButtonType), typeof(ImageButton), new UIPropertyMetadata(ButtonType.Default, OnButtonTypeChanged));
    /// <summary>
    /// A change here only switches which inner button is visible. Content order is rebuilt by
    /// ReorderControl on text or alignment changes.
    /// </summary>
    public ButtonType ButtonType {
      get {
        return (ButtonType)GetValue(ButtonTypeProperty);
      }
      set {
        SetValue(ButtonTypeProperty, value);
      }
    }

    // LabelStyle - AllCaps, AllLowerCase - Default is AllCaps
    [NotNull]
    public static DependencyProperty LabelStyleProperty = DependencyProperty.Register("LabelStyle", typeof(LabelStyle), typeof(ImageButton), new UIPropertyMetadata(LabelStyle.AllCaps));
    /// <summary>
    /// Has no change callback. It takes effect on the next Text change, which applies the casing,
    /// and through TopTextPadding when the layout is rebuilt.
    /// </summary>
    public LabelStyle LabelStyle {
      get {
        return (LabelStyle)GetValue(LabelStyleProperty);
      }
      set {
        SetValue(LabelStyleProperty, value);
      }
    }

    // Label Text
    [NotNull]
    public static DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(ImageButton), new UIPropertyMetadata(string.Empty, OnTextChanged));
    /// <summary>
    /// Stored in the casing chosen by LabelStyle, so the value read back can differ from the value
    /// assigned.
    /// </summary>
    public string Text {
      get {
        return (string)GetValue(TextProperty);
      }
      set {
        SetValue(TextProperty, value);
      }
    }

    // AutomationID
    [NotNull]
    public static DependencyProperty AutomationIDProperty = DependencyProperty.Register("AutomationID", typeof(string), typeof(ImageButton), new UIPropertyMetadata(string.Empty, OnAutomationIDChanged));
    public string AutomationID {
      get {
        return (string)GetValue(AutomationIDProperty);
      }
      set {
        SetValue(AutomationIDProperty, value);
      }
    }

    // Image Command
    [NotNull]
    public static DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(System.Windows.Input.ICommand), typeof(ImageButton));
    public System.Windows.Input.ICommand Command {
      get {
        return (System.Windows.Input.ICommand)GetValue(CommandProperty);
      }
      set {
        SetValue(CommandProperty, value);
      }
    }

    // Image Source
    [NotNull]
    public static DependencyProperty ImageSourceProperty = DependencyProperty.Register("ImageSource", typeof(BitmapImage), typeof(ImageButton), new PropertyMetadata(null));
    public BitmapImage ImageSource {
      get {
        return (BitmapImage)GetValue(ImageSourceProperty);
      }
      set {
        SetValue(ImageSourceProperty, value);
      }
    }

    [NotNull]
    public static DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(ImageButton), new PropertyMetadata(false));
    public bool IsChecked {
      get {
        return (bool)GetValue(IsCheckedProperty);
      }
      set {
        SetValue(IsCheckedProperty, value);
      }
    }

    [NotNull]
    public static DependencyProperty ImageTextSizeProperty = DependencyProperty.Register("ImageTextSize", typeof(double), typeof(ImageButton), new PropertyMetadata(9.0));
    public double ImageTextSize {
      get {
        return (double)GetValue(ImageTextSizeProperty);
      }
      set {
        SetValue(ImageTextSizeProperty, value);
      }
    }

    /// <summary>
    /// Top margin for the label: 5 for AllCaps, 0 otherwise. ReorderControl uses it.
    /// </summary>
    public int TopTextPadding => (LabelStyle == LabelStyle.AllCaps) ? 5 : 0;

    /// <summary>
    /// Computed from Text rather than stored, so it only changes with Text. OnTextChanged raises
    /// PropertyChanged for it so bindings re-read it.
    /// </summary>
    public Visibility TextVisible {
      get {
        if (!string.IsNullOrEmpty(Text))
          return Visibility.Visible;
        else
          return Visibility.Collapsed;
      }
    }
    #endregion

    /// <summary>
    /// Constructor
    /// </summary>
    public ImageButton()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// Name and AutomationID may be assigned after construction, so the Name-based fallback is
    /// checked here. It only applies while AutomationID is still empty.
    /// </summary>
    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();
      SetupAutomationID();
    }

    /// <summary>
    /// Test only
    /// </summary>
    public void testclick()
    {
      _click(null, null);
    }

    /// <summary>
    /// String text changed, check if string and make sure visibility is set to hidden if no text
    /// </summary>
    /// <param name="d"></param>
    /// <param name="e"></param>
    private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var myButtonControl = d as ImageButton;
      var newValue = e.NewValue as string;

      if (myButtonControl != null)
      {
        // Null or empty text skips casing but still updates visibility and layout. For example,
        // with AllCaps, assigning "save" stores "SAVE". Setting Text re-enters this callback once
        // with "SAVE". Casing it again gives an equal string, which raises no further change, so
        // the recursion stops.
        if (!string.IsNullOrEmpty(newValue))
        {
          if (myButtonControl.LabelStyle == LabelStyle.AllCaps)
            myButtonControl.Text = newValue.ToUpper();
          else if (myButtonControl.LabelStyle == LabelStyle.AllLowercase)
            myButtonControl.Text = newValue.ToLower();
        }

        myButtonControl.OnChange(() => myButtonControl.TextVisible);
        // Side margins depend on whether text is visible, so the layout is rebuilt after every
        // text change.
        myButtonControl.ReorderControl();
      } // end if
    }

    /// <summary>
    /// Set automationID
    /// </summary>
    private static void OnAutomationIDChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var myButtonControl = d as ImageButton;
      var newValue = e.NewValue as string;

      // A null or empty id is ignored, leaving earlier ids in place. For example, AutomationID
      // "Save" gives "_toggleBtn_Save" and "_btn_Save".
      if (myButtonControl != null && !string.IsNullOrEmpty(newValue)) {
        AutomationProperties.SetAutomationId(myButtonControl._radToggleButton, "_toggleBtn_" + myButtonControl.AutomationID);
        AutomationProperties.SetAutomationId(myButtonControl._radButton, "_btn_" + myButtonControl.AutomationID);
      }
    }

    /// <summary>
    /// Check if we need to set automationID with Name
    /// </summary>
    private void SetupAutomationID()
    {
      // if we have a name, and no automationID, set it
      if (!string.IsNullOrEmpty(Name) && string.IsNullOrEmpty(AutomationID)) {
        // For example, Name "OkButton" yields "_toggleBtn_OkButton" and "_btn_OkButton".
        if (_radToggleButton != null & _radButton != null) {
          AutomationProperties.SetAutomationId(_radToggleButton, "_toggleBtn_" + Name);
          AutomationProperties.SetAutomationId(_radButton, "_btn_" + Name);
        }
      }
    }

    /// <summary>
    /// Image align changed check
    /// </summary>
    private static void OnImageAlignChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var myButtonControl = d as ImageButton;
      if (myButtonControl != null)
        myButtonControl.ReorderControl();
    }

    /// <summary>
    /// Rebuilds the content StackPanel of the button ButtonType selects. The panel is cleared and
    /// the image and text are re-added in ImageAlign order, so repeated calls never duplicate
    /// children. The 5-unit gap is on the text's side facing the image. Example: text "OK",
    /// AllCaps, Left gives text margin (5,5,0,0), panel margin (10,0,10,0), image then text. Empty
    /// text gives panel margin 0.
    /// </summary>
    public void ReorderControl()
    {
      // 10 on each side when a label is shown, otherwise 0.
      var marginSides = (TextVisible == Visibility.Visible) ? 10 : 0;

      if (ButtonType == ButtonType.Default)
      {
        if (ImageAlign == ImageAlign.Left)
        {
          _radImageText.Margin = new Thickness(5, TopTextPadding, 0, 0);
          var content = _radButton.Content as StackPanel;

          // Content that is not a StackPanel is left untouched.
          if (content != null)
          {
            content.Margin = new Thickness(marginSides, 0, marginSides, 0);
            content.Children.Clear();
            content.Children.Add(_radImage);
            content.Children.Add(_radImageText);
          }
        }
        else
        {
          _radImageText.Margin = new Thickness(0, TopTextPadding, 5, 0);
          var content = _radButton.Content as StackPanel;

          if (content != null)
          {
            content.Margin = new Thickness(marginSides, 0, marginSides, 0);
            content.Children.Clear();
            content.Children.Add(_radImageText);
            content.Children.Add(_radImage);
          }
        }
      } // end default
      else if (ButtonType == ButtonType.Toggle)
      {
        if (ImageAlign == ImageAlign.Left)
        {
          _radToggleText.Margin = new Thickness(5, TopTextPadding, 0, 0);
          var content = _radToggleButton.Content as StackPanel;

          if (content != null)
          {
            content.Margin = new Thickness(marginSides, 0, marginSides, 0);
            content.Children.Clear();
            content.Children.Add(_radToggleImage);
            content.Children.Add(_radToggleText);
          }
        }
        else
        {
          _radToggleText.Margin = new Thickness(0, TopTextPadding, 5, 0);
          var content = _radToggleButton.Content as StackPanel;

          if (content != null)
          {
            content.Margin = new Thickness(marginSides, 0, marginSides, 0);
            content.Children.Clear();
            content.Children.Add(_radToggleText);
            content.Children.Add(_radToggleImage);
          }
        }
      } // end toggle
    }

    /// <summary>
    /// Shows exactly one inner button for Default or Toggle. Any other value leaves visibility as
    /// it is.
    /// </summary>
    private static void OnButtonTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var myButtonControl = d as ImageButton;
      var newValue = (ButtonType)e.NewValue;
      if (myButtonControl != null) {
        if (newValue == ButtonType.Default) {
          myButtonControl._radToggleButton.Visibility = Visibility.Collapsed;
          myButtonControl._radButton.Visibility = Visibility.Visible;
        } else if (newValue == ButtonType.Toggle) {
          myButtonControl._radToggleButton.Visibility = Visibility.Visible;
          myButtonControl._radButton.Visibility = Visibility.Collapsed;
        }
      }
    }

    #region INotifyPropertyChanged

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// The null-conditional invoke does nothing when there are no subscribers.
    /// </summary>
    public void OnChange(string propertyName)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Hands this control and the property expression to the INotifyPropertyChangedExtensions
    /// helper.
    /// </summary>
    public void OnChange<T>(Expression<Func<T>> propertyExpression)
    {
      INotifyPropertyChangedExtensions.OnChange<T>(this, propertyExpression);
    }

    #endregion
  } // end class
} // end namespace
