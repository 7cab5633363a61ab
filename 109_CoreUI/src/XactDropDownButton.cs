/*
 * Wraps a templated RadButton and RadContextMenu into a button that toggles the menu. _isOpen
 * mirrors the menu state as the inner button sees it. A click flips the flag and pushes it to the
 * menu, and the menu closing resets it only when the pointer is outside this control.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Core.Sys;
using Core.Data.Res;

namespace Core.UI
{
    public class XactDropDownButton : Button
    {
        private RadButton _button;
        private RadContextMenu _contextMenu;
        private bool _isOpen;

        [CanBeNull]
        public ObservableCollection<ContextMenuController> ContextMenuItemSource
        {
            get { return (ObservableCollection<ContextMenuController>) GetValue(ContextMenuItemSourceProperty); }
            set {  SetValue(ContextMenuItemSourceProperty, value); }
        }

        public static readonly DependencyProperty ContextMenuItemSourceProperty =
            DependencyProperty.Register("ContextMenuItemSource",
                typeof (ObservableCollection<ContextMenuController>),
                typeof (XactDropDownButton), new PropertyMetadata(null));

        public XactDropDownButton():base()
        {
            DefaultStyleKey = typeof (XactDropDownButton);
            LanguageReplacer.Replace(this);
            ResourceDictionaryBase.SetDictionaryForControl(this);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Unhooks parts from a previous template before looking up the new ones, so reapplying
            // the template leaves no handlers on stale parts and no double subscriptions.
            if (null != _button)
            {
                _button.Click -= OnButtonClick;
            }
            _button = GetTemplateChild("_dropDownButton") as RadButton;
            if(null != _button)
            {
                _button.Click+= OnButtonClick;    
            }

            if (null != _contextMenu)
            {
                _contextMenu.Closed -= contextMenu_Closed;
            }

            _contextMenu = GetTemplateChild("_rcm") as RadContextMenu;
            if(null != _contextMenu)
            {
                _contextMenu.Closed += contextMenu_Closed;
            }
        }

        void OnButtonClick(object sender, RoutedEventArgs e)
        {
            _isOpen = !_isOpen;
            // Assumes the template supplies _rcm whenever it supplies _dropDownButton.
            _contextMenu.IsOpen = _isOpen;
        }

        void contextMenu_Closed(object sender, RoutedEventArgs e)
        {
            var position = System.Windows.Input.Mouse.GetPosition(this);
            // A close caused by clicking the button leaves _isOpen true. That click's toggle then
            // sets it false, so the menu stays shut instead of reopening.
            if (position.X < 0 || position.Y < 0 || position.X > ActualWidth || position.Y > ActualHeight)
            {
                _isOpen = false;
            }
        }
    }
}
