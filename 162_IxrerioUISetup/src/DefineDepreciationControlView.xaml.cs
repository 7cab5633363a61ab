/*
 * Lets the user choose how depreciation is calculated and how it is defined, using two pairs of
 * radio buttons, and enter a maximum depreciation percent. Each choice is a dependency property
 * that binds two-way by default. A radio button click sets the matching property, and that
 * property's change callback then checks the right button of its pair, so bound values and button
 * state stay in step whichever side changes first. The percent is clamped by a coerce callback
 * before its change callback copies it into _maxDepPct. The upper bound of that clamp comes from a
 * separate one-way property.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Core.UI;
using Ixrerio.MP.Proj.Model.Preferences;
using Ixrerio.MP.Proj.Model.Preferences.Valuation;

namespace Ixrerio.UI.Setup
{
  public partial class DefineDepreciationControlView : ControlBase
  {
    /// <summary>
    /// UseACV (default false) and IncludePercent (default true) have no callbacks, so setting them
    /// touches no control from this code.
    /// </summary>
    public static readonly DependencyProperty UseACVProperty = DependencyProperty.Register("UseACV", typeof(bool), typeof(DefineDepreciationControlView), new FrameworkPropertyMetadata((object)false)
    {
      BindsTwoWayByDefault = true
    });
    public static readonly DependencyProperty IncludePercentProperty = DependencyProperty.Register("IncludePercent", typeof(bool), typeof(DefineDepreciationControlView), new FrameworkPropertyMetadata((object)true){ BindsTwoWayByDefault = true});
    public static readonly DependencyProperty DepreciationTypeProperty = DependencyProperty.Register("DepreciationType", typeof(DepreciationType), typeof(DefineDepreciationControlView), new FrameworkPropertyMetadata((object)(DepreciationType.ComponentBased), new PropertyChangedCallback(DepreciationTypeDPChanged))
    {
      BindsTwoWayByDefault = true
    });
    public static readonly DependencyProperty DepreciationDefineTypeProperty = DependencyProperty.Register("DepreciationDefineType", typeof(DepreciationDefinedBy), typeof(DefineDepreciationControlView), new FrameworkPropertyMetadata((object)(DepreciationDefinedBy.EffectiveAge), new PropertyChangedCallback(DepreciationDefineTypeDPChanged))
    {
      BindsTwoWayByDefault = true
    });
    /// <summary>
    /// Every value assigned here goes through MaxDepreciationPercentCoerce first, so
    /// MaxDepreciationPercentDPChanged only ever sees the clamped value.
    /// </summary>
    public static readonly DependencyProperty MaxDepreciationPercentProperty = DependencyProperty.Register("MaxDepreciationPercent", typeof(double), typeof(DefineDepreciationControlView), new FrameworkPropertyMetadata((object)0.0, new PropertyChangedCallback(MaxDepreciationPercentDPChanged), new CoerceValueCallback(MaxDepreciationPercentCoerce))
    {
      BindsTwoWayByDefault = true
    });
    /// <summary>
    /// Unlike the other properties, this one binds one-way by default. Its value, 100 by default,
    /// is the upper clamp for MaxDepreciationPercent.
    /// </summary>
    public static readonly DependencyProperty MaxDepreciationPercentMaximumProperty = DependencyProperty.Register("MaxDepreciationPercentMaximum", typeof(double), typeof(DefineDepreciationControlView), new FrameworkPropertyMetadata((object)100.0, new PropertyChangedCallback(MaxDepreciationPercentMaximumDPChanged))
    {
      BindsTwoWayByDefault = false
    });

    public bool UseACV
    {
      get { return (bool)GetValue(UseACVProperty); }
      set { SetValue(UseACVProperty, value); }
    }

    public bool IncludePercent
    {
      get { return (bool)GetValue(IncludePercentProperty); }
      set { SetValue(IncludePercentProperty, value); }
    }

    public DepreciationType DepreciationType
    {
      get { return (DepreciationType)GetValue(DepreciationTypeProperty); }
      set { SetValue(DepreciationTypeProperty, value); }
    }

    public DepreciationDefinedBy DepreciationDefineType
    {
      get { return (DepreciationDefinedBy)GetValue(DepreciationDefineTypeProperty); }
      set { SetValue(DepreciationDefineTypeProperty, value); }
    }

    public double MaxDepreciationPercent
    {
      get { return (double)GetValue(MaxDepreciationPercentProperty); }
      set { SetValue(MaxDepreciationPercentProperty, value); }
    }

    public double MaxDepreciationPercentMaximum
    {
      get { return (double)GetValue(MaxDepreciationPercentMaximumProperty); }
      set { SetValue(MaxDepreciationPercentMaximumProperty, value); }
    }

    public DefineDepreciationControlView()
    {
      InitializeComponent();
      Loaded += OnLoad;
    }

    private void OnLoad(object s, System.EventArgs e)
    {
      InitializeUI();
    }

    private void InitializeUI()
    {
      // Change callbacks fire only when a value changes, so properties still at their defaults
      // (EffectiveAge, ComponentBased, a maximum of 100) never reached the buttons or _maxDepPct;
      // this pushes the current values once on load.
      _rbEffectiveAge.IsChecked = DepreciationDefinedBy.EffectiveAge == DepreciationDefineType;
      _rbCondition.IsChecked = DepreciationDefinedBy.Condition == DepreciationDefineType;
      _rbStraightLine.IsChecked = DepreciationType.StraightLine == DepreciationType;
      _rbComponentBased.IsChecked = DepreciationType.ComponentBased == DepreciationType;
      _maxDepPct.MaxValue = MaxDepreciationPercentMaximum;
    }

    private void RadioButton_Click(object sender, RoutedEventArgs e)
    {
      // Each branch sets only the property for the clicked button's pair, and the change callback
      // then updates both buttons of that pair. A sender that is not a RadioButton, or matches
      // none of the four buttons, changes nothing.
      var selected = sender as RadioButton;
      if (_rbComponentBased == selected)
        DepreciationType = DepreciationType.ComponentBased;
      else if (_rbCondition == selected)
        DepreciationDefineType = DepreciationDefinedBy.Condition;
      else if (_rbEffectiveAge == selected)
        DepreciationDefineType = DepreciationDefinedBy.EffectiveAge;
      else if (_rbStraightLine == selected)
        DepreciationType = DepreciationType.StraightLine;   
    }

    static private void MaxDepreciationPercentMaximumDPChanged(DependencyObject obj, DependencyPropertyChangedEventArgs eventArgs)
    {
      var view = obj as DefineDepreciationControlView;
      if (view != null)
      {
        // Only forwards the new bound to _maxDepPct; MaxDepreciationPercent is clamped only when
        // it is itself set or coerced.
        view._maxDepPct.MaxValue = (double)eventArgs.NewValue;
      }
    }

    static private void MaxDepreciationPercentDPChanged(DependencyObject obj, DependencyPropertyChangedEventArgs eventArgs)
    {
      var view = obj as DefineDepreciationControlView;
      if (view != null)
      {
        view._maxDepPct.DoubleVal = (double)eventArgs.NewValue;
      }
    }

    /// <summary>
    /// Clamps the value into the range from 0 to the MaxDepreciationPercentMaximum of the same
    /// object. With a maximum of 100, -5 becomes 0, 120 becomes 100 and 35 stays 35. If the maximum
    /// is below 0, the second check wins and the result is that maximum.
    /// </summary>
    static private object MaxDepreciationPercentCoerce(DependencyObject obj, object value)
    {
      var newValue = (double)value;
      var maxValue = (double)obj.GetValue(MaxDepreciationPercentMaximumProperty);
      if (newValue < 0)
        newValue = 0;
      if (newValue > maxValue) newValue = maxValue;
      return newValue;
    }

    static private void DepreciationTypeDPChanged(DependencyObject obj, DependencyPropertyChangedEventArgs eventArgs)
    {
      var view = obj as DefineDepreciationControlView;
      if (view != null)
      {
        // Both buttons are set from the new value rather than just the chosen one, so a change
        // that arrives through a binding also clears the other button of the pair.
        var depType = (DepreciationType) eventArgs.NewValue;
        view._rbStraightLine.IsChecked = DepreciationType.StraightLine == depType;
        view._rbComponentBased.IsChecked = DepreciationType.ComponentBased == depType;
      }
    }

    static private void DepreciationDefineTypeDPChanged(DependencyObject obj, DependencyPropertyChangedEventArgs eventArgs)
    {
      var view = obj as DefineDepreciationControlView;
      if (view != null)
      {
        // As with DepreciationType, both buttons of the definition pair are set from the new
        // value, and a value matching neither leaves both unchecked.
        var defType = (DepreciationDefinedBy) eventArgs.NewValue;
        view._rbEffectiveAge.IsChecked = DepreciationDefinedBy.EffectiveAge == defType;
        view._rbCondition.IsChecked = DepreciationDefinedBy.Condition == defType;        
      }
    }
  }
}
