/*
 * Button that carries two string dependency properties, Icon and Text, for its XAML to display;
 * both default to null and have no change callbacks.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Ixrerio.UI.ControlCenter
{
    public partial class HelpTileButton : Button, IComponentConnector
    {
        /// <summary>
        /// Owner type used by both registrations. Static fields initialise in textual order, so
        /// this must stay above them, or the registrations would receive null.
        /// </summary>
        private static Type _myType = typeof(HelpTileButton);

        public HelpTileButton()
        {
            InitializeComponent();
        }

        public string Icon
        {
            get { return (String)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register(nameof(Icon), typeof(String), _myType, new UIPropertyMetadata(null));

        public string Text
        {
            get { return (String)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register(nameof(Text), typeof(String), _myType, new UIPropertyMetadata(null));
    }
}
