/*
 * Keeps a text box and the PostCode dependency property in step, passing text through
 * EuropeanPostCodeHelper in both directions. A PostCode set from outside is formatted into the box
 * by PostCodeChanged, while typing is formatted, written back to PostCode and the caret shifted by
 * the change in length. The _textIsChanging flag stops each path from re-entering the other, and
 * IsExactMatch raises IsExactMatchChanged only when the helper's exact-match result flips.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;

using Core.Sys;

namespace Core.UI
{
    /// <summary>
    /// Interaction logic for EuropeanStandardPostCode.xaml
    /// </summary>
    public partial class EuropeanStandardPostCode : ControlBase
    {
        public string PostCode
        {
            get => (string)GetValue( PostCodeProperty );
            set => SetValue( PostCodeProperty, value );
        }
        public static readonly DependencyProperty PostCodeProperty =
                DependencyProperty.Register("PostCode", typeof(string), typeof(EuropeanStandardPostCode), new PropertyMetadata(null, PostCodeChanged));

        static private void PostCodeChanged( DependencyObject sender, DependencyPropertyChangedEventArgs e ) {
            var postCode = sender as EuropeanStandardPostCode;
            if (null != postCode) {
                var newPostCode = e.NewValue as string;
                // Skipped while the text handler is itself writing PostCode, and when the box
                // already shows the value, so a round trip does not reformat the text.
                if (! postCode._textIsChanging && ( postCode._postCode.Text != newPostCode )) {
                    bool isExact;
                    var newText = Busi.EuropeanPostCodeHelper.GetEuropeanPostCodeString( newPostCode, out isExact );
                    postCode._postCode.Text = newText;
                    postCode.IsExactMatch = isExact;
                }

            }
        }

        public event Action<EuropeanStandardPostCode, bool> IsExactMatchChanged;

        public EuropeanStandardPostCode()
        {
            InitializeComponent();
        }

        private bool _textIsChanging             = false;

        private bool _isExactMatch               = false;

        // we need OnTextChanged because Binding.OnSourceUpdate 
        // is fired BEFORE the text is changed in the Textbox ...
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0"), SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "1")]
		private void _postCode_TextChanged( [CanBeNull] object sender, [CanBeNull] TextChangedEventArgs e )
        {
            if ( _textIsChanging ||
                _postCode.Text == PostCode )
                return;
            
            // Set before writing _postCode.Text and PostCode below, because both writes re-enter
            // this handler or PostCodeChanged.
            _textIsChanging = true;

            string currentText = _postCode.Text;
            int currentCursorPosition = _postCode.SelectionStart;
            int currentLength = currentText.Length;
            
            bool isExact;
            currentText = Busi.EuropeanPostCodeHelper.GetEuropeanPostCodeString( currentText, out isExact );

            int lengthChanged = currentText.Length - currentLength;
            // The caret moves by the length difference: at position 4 in a 4-character text that
            // formats to 5 characters, it lands at 5; a negative result is clamped to 0 below.
            int positionChanged = currentCursorPosition + lengthChanged;

            _postCode.Text = currentText;
            _postCode.SelectionStart = positionChanged > 0 ? positionChanged : 0;

            PostCode = currentText;
            IsExactMatch = isExact;

            _textIsChanging = false;
        }

        public bool IsExactMatch {
            get => _isExactMatch;

            private set {
                // Only a real change raises the event; copying the handler to h keeps the null
                // check and the call on the same delegate.
                if (value != _isExactMatch) {
                    _isExactMatch = value;
                    var h = IsExactMatchChanged;
                    if (null != h) {
                        h( this, _isExactMatch );
                    }
                }
            }
        }
    }
}
