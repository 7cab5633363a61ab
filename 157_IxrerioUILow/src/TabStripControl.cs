using System;
using System.Windows;
using System.Windows.Controls;
using Core.UI;

namespace Ixrerio.UI.Low
    {
    /// <summary>
    /// Upon states changes in the app life cycle, a control must react accordingly and act appropriately.
    /// Depending on the role, the control may have a simple UiComponent or be combined with insert logic
    /// of additional Controls in the TabStrip area or even define more than one UiComponent and sets 
    /// certain graphical properties.
    /// </summary>
    public class TabStripControl
        {

        /// <summary>
        /// Backing delegate for UIComponentSetAndNotNull; the explicit add/remove lets handlers
        /// attach to a private field that the setter invokes directly.
        /// </summary>
        private Action _onComponentSetNotNull;

        /// <summary>
        /// This event is fired whenever the UiComponent of this <see cref="TabStripControl"/> is being set
        /// and has a value after the set. (It will be fired, even if the previous UiComponent had the same
        /// value).
        /// This event gets immediately raised after the UiComponent has been set to the new value.
        /// </summary>
        public event Action UIComponentSetAndNotNull
            {
            add => this._onComponentSetNotNull += value;
            remove => this._onComponentSetNotNull -= value;
            }


        private FrameworkElement _uiComponent;

        /// <summary>
        /// The current state the control is in. Allows closer control over what is displayed, provides
        /// the ability to hide controls and overrides general logic if applicable.
        /// </summary>
        public TabStripButtonState State { get; set; }

        /// <summary>
        /// The main UI component that will be displayed in this TabStrip. This component must also have
        /// a Visibility property, the rest of the logic though is controlled by this base class.
        /// </summary>
        public FrameworkElement UiComponent
            {
            get => _uiComponent;
            set
                {
                // The field is assigned before the event fires, so handlers already read the new
                // component through UiComponent.
                _uiComponent = value;

                // Setting null raises nothing, so handlers never see a null component; setting the
                // same instance again still raises the event.
                if (_uiComponent != null)
                    this._onComponentSetNotNull?.Invoke();
                }
            }

        public object Tag { get; set; }

        public TabStripControl()
            {
            State = TabStripButtonState.Normal;
            }

        /// <summary>
        /// Will govern how elements of the Ui strip will behave when adjusting to state changes. Called when
        /// the state of the component has changed. Override this to control state-specific behavior in
        /// your own control.
        /// </summary>
        public virtual void Update()
            {
            // Requires UiComponent to be set; with a null component every listed state throws a
            // NullReferenceException.
            switch (State)
                {
                case TabStripButtonState.Hidden:
                    UiComponent.Visibility = Visibility.Collapsed;
                    break;
                case TabStripButtonState.Normal:
                case TabStripButtonState.Highlight:
                case TabStripButtonState.Selected:
                    UiComponent.Visibility = Visibility.Visible;
                    break;
                // Any state not listed leaves the current visibility untouched.
                default: return;
                }
            }


        /// <summary>
        /// Called when the tab is cleaned up. Override this to free resources.
        /// </summary>
        public virtual void CleanUp()
            {
            (this._uiComponent as ControlBase)?.CleanUpControl();
            }
        }



    }
