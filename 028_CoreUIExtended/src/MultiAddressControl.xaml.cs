/*
 * Hosts the editor for one address picked from a list of address items, built around an inner
 * single-address control, an address-type dropdown and a "same as" check box and link. Dependency
 * properties carry the settings in, and the change callbacks push the new values into the child
 * controls: the GPS flag goes to the inner control, and the "same as" text and visibility go to
 * the check box and link. Showing the link also collapses the check box, so when both are turned
 * on, whichever of the two properties was set last decides the check box. The constructor has to
 * run InitializeComponent before it sizes the columns and aliases the named "same as" elements.
 * CleanUpControl releases the inner control, and the members that forward to it depend on it still
 * being present.
 */
using System;
using Core.Data;
using Core.Data.Res;
using Core.MP.Presenter;
using Core.Sys;
using Telerik.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Collections.Generic;
namespace Core.UI.Extended
{
    [LanguageReplacerHelper(ShouldBeTranslatedFromParent = true, NamesOfControlsThatShouldNeverBeTranslated = new[] { "_sameAsChk_LeaveNameAloneForL10nPurposes_MultAddControl" , "_sameAsLnk_LeaveNameAloneForL10nPurposes_MultAddControl" })]
    public partial class MultiAddressControl : ControlBase
    {
        // Each field registers a property under the same name as its CLR wrapper below. The Show*
        // flags default to false and the Enable* flags to true. Change callbacks fire only when
        // the effective value actually changes, so an unset Show* flag never runs its callback.
        public static readonly DependencyProperty ShowGPSCoordinatesProperty = DependencyProperty.Register("ShowGPSCoordinates", typeof (bool), typeof (MultiAddressControl), new PropertyMetadata(false, OnShowGPSCoordinatesChanged));
        public static readonly DependencyProperty ShowCustomTypeCommandProperty = DependencyProperty.Register("ShowCustomTypeCommand", typeof (ICommand), typeof (MultiAddressControl), new PropertyMetadata(null));
        public static readonly DependencyProperty SameAsCommandProperty = DependencyProperty.Register("SameAsCommand", typeof (ICommand), typeof (MultiAddressControl), new PropertyMetadata(null));
        public static readonly DependencyProperty ShowSameAsLinkProperty = DependencyProperty.Register("ShowSameAsLink", typeof(bool), typeof (MultiAddressControl), new PropertyMetadata(false, OnShowSameAsLinkChanged));
        public static readonly DependencyProperty ShowSameAsCheckBoxProperty = DependencyProperty.Register("ShowSameAsCheckBox", typeof(bool), typeof (MultiAddressControl), new PropertyMetadata(false, OnShowSameAsCheckBoxChanged));
        public static readonly DependencyProperty SameAsTextProperty = DependencyProperty.Register("SameAsText", typeof (string), typeof (MultiAddressControl), new PropertyMetadata(string.Empty, OnSameAsTextChanged));
        // Defaults to null, and nothing in this class reads it.
        public static readonly DependencyProperty AddressItemsProperty = DependencyProperty.Register("AddressItems", typeof (IEnumerable<IMultiAddressItem>), typeof (MultiAddressControl), new PropertyMetadata(null));
        public static readonly DependencyProperty SelectedItemIsPrimaryChangedCommandProperty = DependencyProperty.Register("SelectedItemIsPrimaryChangedCommand", typeof (ICommand), typeof (MultiAddressControl), new PropertyMetadata(null));
        public static readonly DependencyProperty UseSameAsAddressProperty = DependencyProperty.Register("UseSameAsAddress", typeof (bool), typeof (MultiAddressControl), new PropertyMetadata(false));
        public static readonly DependencyProperty EnableStreetInputProperty = DependencyProperty.Register("EnableStreetInput", typeof (bool), typeof (MultiAddressControl), new PropertyMetadata(true));
        public static readonly DependencyProperty EnableCityInputProperty = DependencyProperty.Register("EnableCityInput", typeof (bool), typeof (MultiAddressControl), new PropertyMetadata(true));
        public static readonly DependencyProperty EnablePostalInputProperty =
            DependencyProperty.Register("EnablePostalInput", typeof (bool), typeof (MultiAddressControl), new PropertyMetadata(true));
        public static readonly DependencyProperty EnableStateChangesProperty = DependencyProperty.Register("EnableStateChanges", typeof(bool), typeof (MultiAddressControl), new PropertyMetadata(true));
        public static readonly DependencyProperty EnableCountryChangesProperty = DependencyProperty.Register("EnableCountryChanges", typeof(bool), typeof (MultiAddressControl), new PropertyMetadata(true));
        // No change callback is registered, so this class's own code never reacts to this flag.
        public static readonly DependencyProperty EnableAddressModificationsProperty = DependencyProperty.Register("EnableAddressModifications", typeof (bool), typeof (MultiAddressControl), new PropertyMetadata(true));
        public static readonly DependencyProperty SelectedAddressProperty = DependencyProperty.Register("SelectedAddress", typeof(IMultiAddressItem), typeof (MultiAddressControl), new PropertyMetadata(null));
        // These alias the XAML-named elements and are set once in the constructor. The callbacks
        // below use them, so a callback that fires before InitializeComponent would find them
        // null.
        private readonly CheckBox _sameAsCheck;
        private readonly LinkLabelView _sameAsLink;

		// Stores nothing here; get and set both go straight to the inner single-address control.
		public Action StateLostFocus
		{
			get
			{
				return _singleAddressControl.StateLostFocus;
			}
			set
			{
				_singleAddressControl.StateLostFocus = value;
			}
		}

		public bool EnableAddressModifications
		{
			get => (bool) GetValue(EnableAddressModificationsProperty);
			set => SetValue(EnableAddressModificationsProperty, value);
		}

		public bool EnableStreetInput
		{
			get
			{
				return (bool)GetValue(EnableStreetInputProperty);
			}
			set
			{
				SetValue(EnableStreetInputProperty, value);
			}
		}

		public bool EnableCityInput
		{
			get
			{
				return (bool)GetValue(EnableCityInputProperty);
			}
			set
			{
				SetValue(EnableCityInputProperty, value);
			}
		}

        public bool EnableStateChanges
        {
            get
            {
                return (bool)GetValue(EnableStateChangesProperty);
            }
            set
            {
                SetValue(EnableStateChangesProperty, value);
            }
        }

		public bool EnablePostalInput
		{
			get
			{
				return (bool)GetValue(EnablePostalInputProperty);
			}
			set
			{
				SetValue(EnablePostalInputProperty, value);
			}
		}

		public bool EnableCountryChanges
        {
            get
            {
                return (bool)GetValue(EnableCountryChangesProperty);
            }
            set
            {
                SetValue(EnableCountryChangesProperty, value);
            }
        }

       public bool UseSameAsAddress
	   {
		   get
		   {
		         return (bool)GetValue(UseSameAsAddressProperty);
		   }
		   set
		   {
		         SetValue(UseSameAsAddressProperty, value);
           }
	   }

        public bool ShowSameAsLink
	   {
		   get
		   {
			   return (bool)GetValue(ShowSameAsLinkProperty);
		   }
		   set
		   {
			   SetValue(ShowSameAsLinkProperty, value);
           }
	   }

        public bool ShowSameAsCheckBox
        {
            get
            {
                return (bool)GetValue(ShowSameAsCheckBoxProperty);
            }
            set
            {
                SetValue(ShowSameAsCheckBoxProperty, value);
            }
        }

	   public string SameAsText
	   {
		   get
		   {
			   return (string)GetValue(SameAsTextProperty);
		   }
		   set
		   {
			   SetValue(SameAsTextProperty, value);
           }
	   }

       public ICommand SameAsCommand
	   {
		   get
		   {
               return (ICommand)GetValue(SameAsCommandProperty);
		   }
		   set
		   {
			   SetValue(SameAsCommandProperty, value);
           }
	   }

	   public ICommand ShowCustomTypeCommand
	   {
		   get
		   {
			   return (ICommand)GetValue(ShowCustomTypeCommandProperty);
		   }
		   set
		   {
			   SetValue(ShowCustomTypeCommandProperty, value);
           }
	   }

	   public ICommand SelectedItemIsPrimaryChangedCommand
	   {
		   get
		   {
			   return (ICommand)GetValue(SelectedItemIsPrimaryChangedCommandProperty);
		   }
		   set
		   {
			   SetValue(SelectedItemIsPrimaryChangedCommandProperty, value);
           }
	   }

       public IEnumerable<IMultiAddressItem> AddressItems
	   {
		   get
		   {
               return (IEnumerable<IMultiAddressItem>)GetValue(AddressItemsProperty);
		   }
		   set
		   {
			   SetValue(AddressItemsProperty, value);
           }
	   }

       public IMultiAddressItem SelectedAddress
	   {
		   get
		   {
               return (IMultiAddressItem)GetValue(SelectedAddressProperty);
		   }
		   set
		   {
			   SetValue(SelectedAddressProperty, value);
           }
	   }

		public bool ShowGPSCoordinates
		{
			get
			{
				return (bool)GetValue(ShowGPSCoordinatesProperty);
			}
			set
			{
				SetValue(ShowGPSCoordinatesProperty, value);
			}
		}

		// Pushes the new flag to the inner control. A null sender or a non-bool value is ignored.
		private static void OnShowGPSCoordinatesChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			var multiAddressControl = sender as MultiAddressControl;
			if (multiAddressControl == null || !(args.NewValue is bool))
			{
				return;
			}

			bool newValue = (bool)args.NewValue;
			multiAddressControl._singleAddressControl.ShowGPSCoordinates = newValue;
		}

        // Copies the text into both the check box content and the link text.
        private static void OnSameAsTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var multAddCtrl = sender as MultiAddressControl;
            // This is null when the new value is null, and that null is then written to both
            // controls.
            var newSameAsText = args.NewValue as string;
            if (multAddCtrl == null)
            {
                return;
            }
    
            multAddCtrl._sameAsCheck.Content = multAddCtrl._sameAsLink.Text = newSameAsText;
        }

        // Shows or collapses only the check box. It does not consult ShowSameAsLink, so setting
        // this to true after the link is shown makes both visible.
        private static void OnShowSameAsCheckBoxChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var multAddCtrl = sender as MultiAddressControl;
            if (multAddCtrl == null || !(args.NewValue is bool))
            {
                return;
            }

            bool newShowSameAsCheckBox = (bool)args.NewValue;
            var chk = multAddCtrl._sameAsCheck;
            chk.Visibility = newShowSameAsCheckBox ? Visibility.Visible : Visibility.Collapsed;
        }

        // Toggles the link and hides the check box while the link is visible. Hiding the link does
        // not restore the check box; the check box stays collapsed until ShowSameAsCheckBox
        // changes again.
        private static void OnShowSameAsLinkChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var multAddCtrl = sender as MultiAddressControl;
            if (multAddCtrl == null || !(args.NewValue is bool))
            {
                return;
            }

            bool newShowSameAsLink = (bool)args.NewValue;
            var chk = multAddCtrl._sameAsCheck;
            multAddCtrl._sameAsLink.Visibility = newShowSameAsLink ? Visibility.Visible : Visibility.Collapsed;
            if (newShowSameAsLink)
            {
                chk.Visibility = Visibility.Collapsed;
            }
        }

		public MultiAddressControl()
		{
			InitializeComponent();
            // Short labels get the narrower 100 column; long labels get 140 and the panels widen
            // by 40 to match, so both layouts keep the same input width.
            if (!SingleAddressControl.UseLongAddressLabels())
            {
                _labelWidth.Width = new GridLength(100);
            }
            else
            {
                // For example, a panel that is 300 wide becomes 340, which absorbs the 40 extra
                // label width.
                _labelWidth.Width = new GridLength(140);
                _addressPanel.Width += 40;
                _singleAddressControl.Width += 40;
            }
			
			//IF YOU CHANGE THE FOLLOWING LINES YOU MUST CHANGE THE LangugeReplacerHelper ATTRIBUTE
			_sameAsCheck = _sameAsChk_LeaveNameAloneForL10nPurposes_MultAddControl;
			_sameAsLink = _sameAsLnk_LeaveNameAloneForL10nPurposes_MultAddControl;
			//ALL DOWNSTREAM REFERENCES TO _sameAsCheck AND _sameAsLink SHOULD BE REPLACED AFTER CHANGING THIS LINE

			_inputType.SmartListLinkText = RS.CUSTOM_SELECT;
		}

		// Cleans up the inner control before the base cleanup runs. The null check lets a second
		// call skip that step.
		public override void CleanUpControl()
		{
			if (_singleAddressControl != null)
			{
				_singleAddressControl.CleanUpControl();
				// After this line, StateLostFocus, SetFocusToFirstEmptyField, CloseStateDropdown
				// and SetLabelWidth have no inner control to forward to.
				_singleAddressControl = null;
			}
			base.CleanUpControl();
		}

       // Relays the inner control's primary-flag change to the bound command with a null
       // parameter. Nothing happens when no command is bound or when CanExecute returns false.
       private void _singleAddressControl_AddressIsPrimaryChanged([CanBeNull] object sender, [CanBeNull] EventArgs e)
        {
            var fireSelectedIsPrimaryChanged = SelectedItemIsPrimaryChangedCommand;
            if (fireSelectedIsPrimaryChanged != null && fireSelectedIsPrimaryChanged.CanExecute(null))
            {
                fireSelectedIsPrimaryChanged.Execute(null);
            }
        }

		public bool SetFocusToFirstEmptyField()
		{
			return _singleAddressControl.SetFocusToFirstEmptyField();
		}

		public void CloseAddressTypeDropdown()
		{
			_inputType.IsDropDownOpen = false;
		}

		public void CloseStateDropdown()
		{
			_singleAddressControl.CloseStateDropDown();
		}

        // Collapses only the address-type label and dropdown. The address fields themselves stay
        // visible.
        public void HideAddress()
        {
            _lblType.Visibility = System.Windows.Visibility.Collapsed;
		    _inputType.Visibility = Visibility.Collapsed;
        }

        // Left-aligning the inner control keeps its labels flush with the edge once their width no
        // longer matches the column set in the constructor.
        public void SetLabelWidth(int width)
        {
            _singleAddressControl.SetLabelWidth(width);
            _singleAddressControl.HorizontalAlignment = HorizontalAlignment.Left;
        }

		// When the selection is cleared (SelectedIndex -1), this puts SelectedAddress back so the
		// dropdown does not show an empty choice. If SelectedAddress is null, the dropdown stays
		// empty.
		private void _inputType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (_inputType.SelectedIndex < 0)
			{
				_inputType.SelectedItem = SelectedAddress;
			}
		}
	}
}
