/*
 * A WPF control that exposes three bindable dependency properties: a flag that defaults to true, a
 * source list of LegalActivity items, and the LegalActivity currently selected. It has no logic of
 * its own beyond loading its XAML. Callers and the control's XAML exchange values with it only
 * through these properties.
 */
using System;
using System.Collections.Generic;
using Ixrerio.Busi.EDPL;
using System.Windows;
using Core.UI;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Collections;

namespace Ixrerio.UI.EWD.ParameterInformation
{
    /// <summary>
    /// Interaction logic for ActivityParameter.xaml
    /// </summary>
    public partial class ActivityParameter : Core.UI.ControlBase
    {
        //Dependency properties
        public static readonly DependencyProperty UseDefaultsProperty = DependencyProperty.Register("UseDefaults", typeof(Boolean),
            typeof(ActivityParameter), new PropertyMetadata(true));
        /// <summary>
        /// No default list is given, so the source is null until a caller sets or binds it.
        /// </summary>
        public static readonly DependencyProperty LegalActivitiesProperty = DependencyProperty.Register("LegalActivities", typeof(IEnumerable<LegalActivity>),
            typeof(ActivityParameter), new PropertyMetadata(null));
        public static readonly DependencyProperty SelectedActivityProperty = DependencyProperty.Register("SelectedActivity", typeof(LegalActivity),
            typeof(ActivityParameter), new PropertyMetadata(null));

        /// <summary>
        /// The wrappers only call GetValue and SetValue; WPF bindings set the dependency property
        /// directly, so code added to these setters would not run for bound values.
        /// </summary>
        public bool UseDefaults
        {
            get { return (bool)GetValue(UseDefaultsProperty); }
            set { SetValue(UseDefaultsProperty, value); }
        }
        /// <summary>
        /// Collection to use as source for control SmartEditor
        /// </summary>
        public IEnumerable<LegalActivity> LegalActivities
        {
            get { return (IEnumerable<LegalActivity>)GetValue(LegalActivitiesProperty); }
            set { SetValue(LegalActivitiesProperty, value); }
        }
        /// <summary>
        /// Actually selected item of type LegalActivity
        /// </summary>
        public LegalActivity SelectedActivity
        {
            get { return (LegalActivity)GetValue(SelectedActivityProperty); }
            set { SetValue(SelectedActivityProperty, value); }
        }
        public ActivityParameter()
        {

            InitializeComponent();
        }


    }
}
