/*
 * Hosts a control in ControlPlaceHolder over a LayoutRoot whose background brush forms the
 * backdrop, with the brush opacity set for each added control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Core.UI;

namespace Sketch.UI.Controls
{
    public partial class ModalDialog : UserControl
    {
        public ModalDialog()
        {
            InitializeComponent();
            Core.UI.LanguageReplacer.Replace(this);
        }

        public void AddControl<T>(T userControl) where T: Control
        {
            // The default opacity of 1.0 gives a fully opaque backdrop.
            AddControl<T>(userControl, 1.0);
        }

        public void AddControl<T>(T userControl, double opacity) where T : Control
        {
            ControlPlaceHolder.Children.Add(userControl);
            LayoutRoot.Background.Opacity = opacity;
         }
    }
}
